/*
 * Builds and drives the in-level on-screen controls: a centred row of icons, one per object type
 * the level allows, each showing how many are left, plus undo, menu, music and sound buttons.
 * Every button is created off screen on the side nearer its spot, and each call to update slides
 * it in; initMoveIconsOut later sends them all back out. The class also keeps the picked object
 * type and the counts, and undo reads the public last-action fields to reverse one placement. It
 * steps through the level's tutorial markers with a pointer and shows a player countdown label.
 * All of these objects hang under one holder, so clear() removes them together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI
{
    /// <summary>
    /// Parent of every button, the tutorial pointer and the indicator, so destroying it in clear()
    /// takes them all away.
    /// </summary>
    GameObject holder;
    GameObject undoButton;
    GameObject musicButton;
    GameObject soundButton;
    GameObject pointer;
    GameObject indicator;
    /// <summary>
    /// The dictionary passed in is kept by reference, so counts changed here also change in the
    /// caller's dictionary.
    /// </summary>
    Dictionary<string, int> objectAmounts;
    Dictionary<string, GameObject> icons = new Dictionary<string, GameObject>();
    List<GameObject> arrButtons = new List<GameObject>();
    /// <summary>
    /// Updates left before each button starts sliding; a button with no entry here is at rest and
    /// update skips it.
    /// </summary>
    Dictionary<GameObject, int> buttonTweenDelays = new Dictionary<GameObject, int>();
    /// <summary>
    /// Where each sliding button stops; its entry is removed together with its delay when it
    /// arrives.
    /// </summary>
    Dictionary<GameObject, float> buttonTargetX = new Dictionary<GameObject, float>();
    /// <summary>
    /// The off-screen x each button started from, kept so initMoveIconsOut can slide it back there.
    /// </summary>
    Dictionary<GameObject, float> buttonStartX = new Dictionary<GameObject, float>();

    /// <summary>
    /// Empty means no object type is picked.
    /// </summary>
    public string selectedObject = string.Empty;

    // the last action, for undo
    public string lastObjectUsed;
    public GameObject lastObjectAdded;
    /// <summary>
    /// The board position of the last action, which undo uses to restore that cell.
    /// </summary>
    public int lastAisleAddedTo, lastRowAddedTo, lastColAddedTo;
    public string erasedType;

    // tutorial
    int tutorialStep;
    GameObject tutorialTarget;
    public GameObject tutorialTargetGameObject;

    // players to come and seconds until they start
    int indicatorCount;
    /// <summary>
    /// Counted down in update and shown rounded up beside the count.
    /// </summary>
    float indicatorTime;

    public GameUI(Dictionary<string, int> _objectAmounts)
    {
        objectAmounts = _objectAmounts;

        holder = new GameObject();
        holder.transform.SetParent(GameObject.Find("Canvas").transform);

        // an icon for each object the level gives
        int i = 0;
        foreach (string type in objectAmounts.Keys)
        {
            // Icons are 150*scale apart and centred on the screen, in the order the dictionary
            // gives its keys: with three types, scale 1 and a width of 1080, x is 390, 540 and
            // 690.
            float posX = 150 * GameController.scale * (i - objectAmounts.Count / 2f + .5f) + Screen.width / 2;
            GameObject icon = addButton(type, posX, 120 * GameController.scale);
            // The loop declares icon anew on each pass, so each listener selects its own icon.
            icon.GetComponent<Button>().onClick.AddListener(() => {
                selectObject(icon);
            });
            icons.Add(type, icon);
            i++;
        }

        undoButton = addButton("undo", Screen.width / 2, 300 * GameController.scale);
        undoButton.GetComponent<Button>().onClick.AddListener(undo);
        // Undo stays hidden until something can be undone.
        toggleUndo("off");

        GameObject menuButton = addButton("menu", 120 * GameController.scale, Screen.height - 120 * GameController.scale);
        menuButton.GetComponent<Button>().onClick.AddListener(() => {
            GameController.playSound(GameController.clickSound);
            GameController.returnToMenu();
        });

        musicButton = addButton("music", Screen.width - 300 * GameController.scale, Screen.height - 120 * GameController.scale);
        musicButton.GetComponent<Button>().onClick.AddListener(() => {
            GameController.toggleMusic();
            // Refreshing the icons also rewrites the music and sound labels.
            showIcons();
        });

        soundButton = addButton("sound", Screen.width - 120 * GameController.scale, Screen.height - 120 * GameController.scale);
        soundButton.GetComponent<Button>().onClick.AddListener(() => {
            GameController.toggleSound();
            showIcons();
        });

        showIcons();
    }

    GameObject addButton(string name, float posX, float posY)
    {
        GameObject btn = UnityEngine.Object.Instantiate(Resources.Load("btnLevelSelect"), holder.transform) as GameObject;
        btn.name = name;

        float scale = .5f * GameController.scale;
        btn.transform.localScale = new Vector3(scale, scale, 0);
        btn.transform.position = new Vector3(posX, posY, 0);

        // The label is created at the button's own position and then parented with the world
        // position kept, so it sits on the button's centre.
        GameObject txt = UnityEngine.Object.Instantiate(Resources.Load("objects/TextLevel"), new Vector3(posX, posY, 0), Quaternion.identity) as GameObject;
        txt.name = "text";
        txt.transform.SetParent(btn.transform);
        txt.transform.localScale = new Vector3(1.5f, 1.5f, 0);
        txt.GetComponent<Text>().text = name;

        // slide in from the nearer side
        buttonTweenDelays.Add(btn, arrButtons.Count * 2);
        buttonTargetX.Add(btn, posX);
        // A target left of centre starts a screen width further left, otherwise a width further
        // right: a target of 390 on a 1080 wide screen starts at -690.
        btn.transform.Translate(posX < Screen.width / 2 ? -Screen.width : Screen.width, 0, 0);
        buttonStartX.Add(btn, btn.transform.position.x);
        arrButtons.Add(btn);

        return btn;
    }

    // amounts, the pick, and the music and sound switches
    void showIcons()
    {
        foreach (string type in icons.Keys)
        {
            icons[type].transform.Find("text").GetComponent<Text>().text = objectAmounts[type].ToString();
            icons[type].GetComponent<Button>().interactable = objectAmounts[type] > 0;
            Color col = icons[type].GetComponent<Image>().color;
            col.a = type == selectedObject ? 1 : .5f;
            icons[type].GetComponent<Image>().color = col;
        }
        musicButton.transform.Find("text").GetComponent<Text>().text = GameController.musicOn() ? "music on" : "music off";
        soundButton.transform.Find("text").GetComponent<Text>().text = GameController.soundOn() ? "sound on" : "sound off";
    }

    //---------- UPDATE

    public void update(float deltaTime)
    {
        foreach (GameObject btn in arrButtons)
        {
            if (buttonTweenDelays.ContainsKey(btn))
            {
                // The delay keeps falling below zero while the button moves, and each call moves
                // it again until moveButton removes the entry.
                buttonTweenDelays[btn] -= 1;
                if (buttonTweenDelays[btn] <= 0)
                    moveButton(btn, deltaTime);
            }
        }

        // the pointer follows its target
        if (pointer != null)
            pointer.transform.position = screenPosition(tutorialTarget) + new Vector3(0, 100 * GameController.scale, 0);

        if (indicator != null && indicatorTime > 0)
        {
            // The call that takes the time to zero or below redraws once more, which drops the
            // seconds from the text. After that the label is only redrawn by updateIndicatorCount.
            indicatorTime -= deltaTime / 50;
            showIndicator();
        }
    }

    void moveButton(GameObject btn, float deltaTime)
    {
        float targX = buttonTargetX[btn];
        // Eases toward the target by a sixth of the remaining gap, times deltaTime: a gap of 600
        // with deltaTime 1 moves 100 and leaves 500.
        btn.transform.Translate(-(btn.transform.position.x - targX) / 6f * deltaTime, 0, 0);

        // Within one unit the button snaps to its target and loses both map entries, so update
        // stops moving it.
        if (Mathf.Abs(btn.transform.position.x - targX) <= 1)
        {
            btn.transform.position = new Vector3(targX, btn.transform.position.y, btn.transform.position.z);
            buttonTweenDelays.Remove(btn);
            buttonTargetX.Remove(btn);
        }
    }

    /// <summary>
    /// Ends the tutorial and removes the indicator, then rebuilds both maps so every button slides
    /// back to its starting x, with the same stagger as when it came in.
    /// </summary>
    public void initMoveIconsOut()
    {
        endTutorial();
        clearPlayerIndicator();

        buttonTweenDelays = new Dictionary<GameObject, int>();
        buttonTargetX = new Dictionary<GameObject, float>();
        for (int i = 0; i < arrButtons.Count; i++)
        {
            buttonTweenDelays.Add(arrButtons[i], i * 2);
            buttonTargetX.Add(arrButtons[i], buttonStartX[arrButtons[i]]);
        }
    }

    //---------- OBJECTS

    void selectObject(GameObject btn)
    {
        // While a tutorial step waits for a different target, picks are ignored without a sound.
        if (notTutorialObject(btn))
            return;

        GameController.playSound(GameController.clickSound);
        selectedObject = btn.name;
        showIcons();
        // Moves the tutorial on only if this icon was the current target.
        showNextTutPointer(btn);
    }

    public void useObject(string type)
    {
        objectAmounts[type] -= 1;
        // When the last item of the picked type is used, the pick is cleared, and showIcons also
        // makes that icon non-interactable.
        if (objectAmounts[type] == 0 && selectedObject == type)
            selectedObject = string.Empty;
        showIcons();
    }

    public void toggleUndo(string state)
    {
        // Any string other than "on" hides the button.
        undoButton.SetActive(state == "on");
    }

    void undo()
    {
        GameController.playSound(GameController.clickSound);

        // Takes the last placed object off the board, if there is one.
        if (lastObjectAdded != null)
        {
            GameController.removeObjectFromArray(lastObjectAdded);
            UnityEngine.Object.Destroy(lastObjectAdded);
        }

        // The eraser's undo puts back an object of erasedType, a box's undo empties the level-data
        // cell one row above the recorded row, and any other type is undone by placing grass
        // there.
        if (lastObjectUsed == Objects.ERASER)
            GameController.addObject(lastAisleAddedTo, lastRowAddedTo, lastColAddedTo, erasedType);
        else if (lastObjectUsed == Objects.BOX)
            GameController.levelData.setObjectPosition(lastAisleAddedTo, lastRowAddedTo + 1, lastColAddedTo, null);
        else
            GameController.addObject(lastAisleAddedTo, lastRowAddedTo, lastColAddedTo, Objects.GRASS);

        // The used item is counted back, and the undo button is hidden again, so only one action
        // can be undone.
        objectAmounts[lastObjectUsed] += 1;
        showIcons();
        toggleUndo("off");
    }

    //---------- TUTORIAL

    public void checkAddTutorialPointer()
    {
        // The pointer is only created when the level has tutorial markers, and the tutorial starts
        // at the first marker.
        if (GameController.levelData.tutorialMarkers.Count > 0)
        {
            pointer = UnityEngine.Object.Instantiate(Resources.Load("images/pointer"), holder.transform) as GameObject;
            tutorialStep = 0;
            setTutorialTarget();
        }
    }

    void setTutorialTarget()
    {
        // A marker's button type is checked first, then a board position, and with neither the
        // first player becomes the target.
        TutorialMarker marker = GameController.levelData.tutorialMarkers[tutorialStep];
        if (marker.btnType != string.Empty)
            tutorialTarget = icons[marker.btnType];
        else if (marker.objectLocation != null)
            tutorialTarget = GameController.getObjectByPosition(marker.objectLocation[0], marker.objectLocation[1], marker.objectLocation[2]);
        else
            tutorialTarget = GameController.arrPlayers[0].playerObject;

        // Set only for board and player targets and null for icons; screenPosition uses it to
        // choose whether to project through the camera.
        tutorialTargetGameObject = marker.btnType == string.Empty ? tutorialTarget : null;
    }

    // true while a tutorial step waits for another target
    public bool notTutorialObject(GameObject go)
    {
        // Gives false whenever no tutorial is running.
        return tutorialTarget != null && go != tutorialTarget;
    }

    public void showNextTutPointer(GameObject go)
    {
        // Any other object leaves the tutorial on the same step.
        if (tutorialTarget == null || go != tutorialTarget)
            return;

        tutorialStep++;
        if (tutorialStep < GameController.levelData.tutorialMarkers.Count)
            setTutorialTarget();
        else
            endTutorial();
    }

    /// <summary>
    /// With no tutorial running this only resets fields that are already null.
    /// </summary>
    void endTutorial()
    {
        tutorialTarget = null;
        tutorialTargetGameObject = null;
        if (pointer != null)
            UnityEngine.Object.Destroy(pointer);
        pointer = null;
    }

    // icons are on the screen already, board objects are seen through the camera
    Vector3 screenPosition(GameObject go)
    {
        // Icons sit under the Canvas holder and already have screen coordinates.
        if (tutorialTargetGameObject == null)
            return go.transform.position;
        return Camera.main.WorldToScreenPoint(go.transform.position);
    }

    //---------- PLAYER INDICATOR

    public void addPlayerIndicator(GameObject player, int players, int initialDelay)
    {
        // The label is placed 80*scale above the player's screen point once, and it does not
        // follow the player afterwards.
        indicator = UnityEngine.Object.Instantiate(Resources.Load("objects/TextLevel"), holder.transform) as GameObject;
        indicator.name = "indicator";
        indicator.transform.position = Camera.main.WorldToScreenPoint(player.transform.position) + new Vector3(0, 80 * GameController.scale, 0);
        indicatorCount = players;
        indicatorTime = initialDelay;
        showIndicator();
    }

    void showIndicator()
    {
        string text = indicatorCount.ToString();
        // Seconds are shown only while time remains and the game has not started: a count of 3
        // with 2.3 left shows "3 3s".
        if (indicatorTime > 0 && !GameController.gameStarted)
            text += " " + System.Math.Ceiling(indicatorTime) + "s";
        indicator.GetComponent<Text>().text = text;
    }

    public void updateIndicatorCount()
    {
        // The count falls even when there is no label, so a later addPlayerIndicator overwrites
        // it.
        indicatorCount -= 1;
        if (indicator != null)
            showIndicator();
    }

    public void clearPlayerIndicator()
    {
        if (indicator != null)
            UnityEngine.Object.Destroy(indicator);
        indicator = null;
    }

    public void clear()
    {
        // Only the holder is destroyed; this object's fields still refer to the destroyed buttons.
        UnityEngine.Object.Destroy(holder);
    }
}
