/*
 * Builds a grid of level buttons under the scene's Canvas, slides them in from off-screen, and
 * after a click slides them back out before starting the chosen level. The constructor places and
 * numbers the buttons and records each one's frame delay and its on-screen and off-screen X.
 * update, called every frame, counts delays down and eases buttons toward their targets. A click
 * turns the targets into the off-screen positions; when the last button lands, the holder is
 * destroyed and GameController starts the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuLevelSelect
{
    GameObject iconHolder;
    List<GameObject> arrButtons = new List<GameObject>();
    /// <summary>
    /// Frames each button still waits; an entry is removed when its button reaches its target, so
    /// an empty dictionary means the slide has finished.
    /// </summary>
    Dictionary<GameObject, int> buttonTweenDelays = new Dictionary<GameObject, int>();
    Dictionary<GameObject, float> buttonTargetX = new Dictionary<GameObject, float>();
    Dictionary<GameObject, float> buttonStartX = new Dictionary<GameObject, float>();
    /// <summary>
    /// Unchanging copy of the delays, so the exit replays the same staggered order.
    /// </summary>
    Dictionary<GameObject, int> buttonTweenDelaysMaster = new Dictionary<GameObject, int>();

    /// <summary>
    /// Zero until a click; levels start at 1, so any non-zero value marks the slide-out.
    /// </summary>
    int selectedLevel;

    public MenuLevelSelect()
    {
        iconHolder = new GameObject();
        iconHolder.transform.SetParent(GameObject.Find("Canvas").transform);

        int level = 0;
        int totalRows = 6;
        for (int row = 0; row < totalRows; row++)
        {

            // Rows alternate 3 and 4 columns, giving 21 buttons numbered 1 to 21.
            int numCols = row % 2 == 0 ? 3: 4;
            

            for (int col = 0; col < numCols; col++)
            {


                // Centres each row: with 3 columns col 0 sits one scaled 180-unit step left of
                // centre, with 4 columns 1.5 steps; row 0 sits 2.5 row heights above centre.
                float posX = 180 * GameController.scale * (col - numCols / 2f + .5f) + Screen.width / 2;
                float posY = 150 * GameController.scale * (-row + totalRows / 2f - .5f) + Screen.height / 2;

                level += 1;

                GameObject btn = UnityEngine.Object.Instantiate(Resources.Load("btnLevelSelect"), iconHolder.transform) as GameObject;
                btn.name = level.ToString();

                float scale = .5f * GameController.scale;
                btn.transform.localScale = new Vector3(scale, scale, 0);
                btn.transform.position = new Vector3(posX, posY, 0);

                GameObject txt = UnityEngine.Object.Instantiate(Resources.Load("objects/TextLevel"), new Vector3(posX, posY, 0), Quaternion.identity) as GameObject;
                txt.name = "text";
                txt.transform.SetParent(btn.transform);
                txt.transform.localScale = new Vector3(1.5f, 1.5f, 0);

                btn.GetComponent<Button>().onClick.AddListener(() => {
                    selectObject(btn);
                });

                // Levels above highestLevel show no number and cannot be clicked.
                if (level <= GameController.highestLevel){
                    btn.transform.Find("text").GetComponent<Text>().text = level.ToString();
                }
                else {
                    btn.transform.Find("text").GetComponent<Text>().text = string.Empty;
                    btn.GetComponent<Button>().interactable = false;
                }

                // Example: row 1, col 3 gives distance 1 and a delay of 1*2 + 1*2 = 4 frames.
                int centerDist = col <= 2 ? 2 - col : col - 2;
                int tweenDelay = centerDist * 2 + row * 2;
                buttonTweenDelays.Add(btn, tweenDelay);
                buttonTweenDelaysMaster.Add(btn, tweenDelay);
                buttonTargetX.Add(btn, posX);

                // Columns 0 and 1, plus column 2 on rows 0 and 4, start one screen width left; the
                // rest start one screen width right.
                if (col < 2 || (numCols == 6 && col == 2 || row % 4 == 0 && col == 2)) {
                    btn.transform.Translate(-Screen.width, 0, 0);
                }
                else {
                    btn.transform.Translate(Screen.width, 0, 0);
                }
                
                arrButtons.Add(btn);
                // Read after the shift, so this is the off-screen X.
                buttonStartX.Add(btn, btn.transform.position.x);
            }
        }
        
    }


	//---------- UPDATE

	public void update (float deltaTime)
    {
        foreach (GameObject btn in arrButtons)
        {
            if (buttonTweenDelays.ContainsKey(btn))
            {
                var delay = buttonTweenDelays[btn];

                delay -= 1;
                buttonTweenDelays[btn] = delay;

                if (delay <= 0)
                    moveButtonIn(btn, deltaTime);
            }
        }
        
    }

    void moveButtonIn(GameObject btn, float deltaTime){

        float targX = buttonTargetX[btn];
        float distF = btn.transform.position.x - targX;
        // Moves a sixth of the remaining gap, scaled by deltaTime, so buttons slow near the
        // target; 600 units away at deltaTime 1 moves 100.
        float moveBy = distF / 6f * deltaTime;

        btn.transform.Translate(-moveBy, 0, 0);

        // Proportional easing never lands exactly, so it snaps within 1 unit.
        if (Mathf.Abs(btn.transform.position.x - targX) <= 1)
        {
            btn.transform.position = new Vector3(targX, btn.transform.position.y, btn.transform.position.z);
            buttonTweenDelays.Remove(btn);
            buttonTargetX.Remove(btn);

            if (selectedLevel != 0 && buttonTweenDelays.Count == 0)
                loadLevel();
        }
    }

    void selectObject(GameObject btn) {

        GameController.playSound(GameController.clickSound);

        selectedLevel = int.Parse(btn.name);

        initMoveButtonsOut();
         
    }

    void initMoveButtonsOut()
    {
        // Every button, including any still sliding in, restarts from its master delay toward its
        // off-screen X.
        buttonTweenDelays = new Dictionary<GameObject, int>();
        buttonTargetX = new Dictionary<GameObject, float>();

        for (int i = 0; i < arrButtons.Count; i++)
        {
            buttonTweenDelays.Add(arrButtons[i], buttonTweenDelaysMaster[arrButtons[i]]);
            buttonTargetX.Add(arrButtons[i], buttonStartX[arrButtons[i]]);
        }
    }


    void loadLevel() {

        clear();
        GameController.initGame(selectedLevel);
    }

    void clear() {
        UnityEngine.Object.Destroy(iconHolder);
    }
}
