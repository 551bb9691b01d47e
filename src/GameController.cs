/*
 * Runs the game from static state: it loads sounds and settings, shows the title and then level
 * select, builds a level from LevelData into Object records and players, and drives everything
 * from Update. Each level begins with moveObjectsIn sliding every tile into place in random order.
 * When the last one lands, the first player rises and startGame staggers the players. Clicks are
 * raycast into the world and either start the players or place or erase the item selected in
 * GameUI, keeping the levelData grid in step with the scene. Quitting or ending a level sends
 * objects out the same way; once all have moved, gameQuit and gameEnded choose between level
 * select and loading the current level number.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	// GLOBALS
	public static int rows = 10;
	public static int cols = 10;
	public static int depth = 10;
	/// <summary>
	/// Both count in getDeltaTime units, where 50 make one second. Their sum, 37, is the wait
	/// before a gate animates and the unit of the per-player start stagger.
	/// </summary>
	public static int moveSpeed = 25;
	public static int moveDelay = 12; /* the delay when turn is over and the player is about to move */

	public static int sw = 1080; // design size
	public static int sh = 1920; // design size
	public static float scale; // screen scale vs design

	/// <summary>
	/// Objects start this far below their resting height when moving in, and end this far below it
	/// when moving out.
	/// </summary>
	public static int worldHeight = 15; // how far the world objects fall before the level begins

	public static List<Player> arrPlayers = new List<Player>();
	public static List<Object> arrObjects = new List<Object>();
	public static LevelData levelData;
	public static GameUI gameUI;
	public static MenuLevelSelect menuLevelSelect;
	public static MenuTitle menuTitle;

	public static bool gameStarted = false;
	public static bool gameEnded = false;
	public static bool gameQuit = false;

	public static int level = 1;
	public static int highestLevel = 1;
	/// <summary>
	/// Counts how many objects have finished the current move in or out; moveObject compares it
	/// with arrObjects.Count to detect the end.
	/// </summary>
	private static int objectsMoved;

	// audio
	public static AudioSource audioSource;
	public static AudioClip placeSound;
	public static AudioClip dieSound;
	public static AudioClip eraseSound;
	public static AudioClip buttonSound;
	public static AudioClip clickSound;
	public static AudioClip winSound;
	public static AudioClip playerLandSound;

	/// <summary>
	/// Static reference to the scene instance, so that the static stopGame can call CancelInvoke on
	/// it.
	/// </summary>
	private static GameController gameController;

	// Use this for initialization
	void Start()
	{
		gameController = this;

		// work out scale
		float designRatio = (float)sw / sh;
		float screenRatio = (float)Screen.width / Screen.height;
		// Fits the design to the tighter screen dimension. For a 1080x1080 screen the ratio 1
		// exceeds 0.5625, so scale = 1080/1920 = 0.5625; for 1440x2560 the ratios match and scale
		// = 1440/1080 ≈ 1.33.
		if (screenRatio > designRatio)
		{
			scale = (float)Screen.height / sh;
		}
		else
		{
			scale = (float)Screen.width / sw;
		}

		// setup sounds
		audioSource = gameObject.AddComponent<AudioSource>();
		placeSound = Resources.Load("audio/place") as AudioClip;
		dieSound = Resources.Load("audio/die") as AudioClip;
		eraseSound = Resources.Load("audio/erase") as AudioClip;
		buttonSound = Resources.Load("audio/button") as AudioClip;
		clickSound = Resources.Load("audio/click") as AudioClip;
		winSound = Resources.Load("audio/win") as AudioClip;
		playerLandSound = Resources.Load("audio/playerLand") as AudioClip;

		setMusic();
		setSound();

		// Defaults to 1 when nothing has been saved yet.
		highestLevel = PlayerPrefs.GetInt("highestLevel", 1);

		showTitle();
	}

	public static void playSound(AudioClip clip)
	{
		audioSource.PlayOneShot(clip);
	}

	static void showTitle()
	{
		menuTitle = new MenuTitle();
	}

	static void clearTitle()
	{
		menuTitle.fadeOut();
	}

	/// <summary>
	/// Disposes of the title menu and clears the reference, so Update stops ticking it and clicks
	/// go to the world instead.
	/// </summary>
	public static void titleClosed()
	{
		menuTitle.clear();
		menuTitle = null;
		showLevelSelect();
	}

	static void showLevelSelect()
	{
		menuLevelSelect = new MenuLevelSelect();
	}

	/// <summary>
	/// The order matters: the lists are reset before drawScene because addTile appends to them, and
	/// moveObjectsIn needs every object in its final position so it can record targetY before
	/// lowering it.
	/// </summary>
	public static void initGame(int _level)
	{
		// sort globals
		level = _level;
		gameStarted = false;
		gameEnded = false;
		gameQuit = false;
		// seup arrays
		arrPlayers = new List<Player>();
		arrObjects = new List<Object>();
		// get level data
		levelData = new LevelData(level);
		// draw the current level
		drawScene();
		// move the level into position
		moveObjectsIn();
		// setup ui
		gameUI = new GameUI(levelData.objectAmounts);
		// check if we need to add arrows and steps
		gameUI.checkAddTutorialPointer();
	}

	public static void loadNextLevel()
	{
		// The level is advanced before the move out, so that when every object has moved,
		// moveObject's gameEnded branch loads this new number.
		level = level + 1;
		if (level > highestLevel)
		{
			highestLevel = level;
			PlayerPrefs.SetInt("highestLevel", highestLevel);
		}

		moveObjectsOut();
		gameUI.initMoveIconsOut();
	}

	static void drawScene()
	{
		for (int i = 0; i < depth; i++)
		{
			for (int j = rows - 1; j >= 0; j--)
			{
				for (int k = 0; k < cols; k++)
				{
					string type = levelData.getObject(i, j, k);
					if (type != null)
					{
						addTile(i, j, k, type);
					}
				}
			}
		}
	}

	/// <summary>
	/// Unlike drawScene, this also writes the type into the levelData grid, so the placed object
	/// takes part in the game logic.
	/// </summary>
	public static GameObject addObject(int i, int j, int k, string type)
	{
		levelData.setObjectPosition(i, j, k, type);

		return addTile(i, j, k, type);
	}

	static GameObject addTile(int i, int j, int k, string type)
	{
		Vector3 myPos;
		GameObject myGO;
		Object myObj;

		// for each object, create the approriate prefab object
		string prefabName = string.Empty;
		int id = -1;
		string prefabType = type;
		// A player cell spawns levelData.players player objects, all at the same spot and hidden,
		// with their records one row above. The cell itself becomes grass in both the grid and the
		// scene.
		if (type == Objects.PLAYER)
		{
			for (int p = 0; p < levelData.players; p++)
			{
				myPos = new Vector3(i, j, k);
				myGO = (GameObject)Instantiate(Resources.Load("objects/player"), myPos, Quaternion.identity);
				Player player = new Player(i, j + 1, k, myGO);
				arrPlayers.Add(player); // have to add this now so the targetY ref is local, otherwise as soon as this object is destroyed, we get a nullref
				player.playerObject.SetActive(false); // hide until we need them to rise
				// object
				myObj = new Object(myGO, i, j + 1, k, type);
				arrObjects.Add(myObj);
			}
			// these are the blocks at the start
			prefabName = "ground";
			type = Objects.GRASS;
			levelData.setObjectPosition(i, j, k, type);
		}
		else if (type == Objects.GRASS)
		{
			prefabName = "ground";
		}
		else if (type == Objects.ARROW_NORTH)
		{
			prefabName = "arrow_north";
		}
		else if (type == Objects.ARROW_EAST)
		{
			prefabName = "arrow_east";
		}
		else if (type == Objects.ARROW_SOUTH)
		{
			prefabName = "arrow_south";
		}
		else if (type == Objects.ARROW_WEST)
		{
			prefabName = "arrow_west";
		}
		else if (type == Objects.SPRING)
		{
			prefabName = "spring";
		}
		else if (type == Objects.TRAMPOLINE)
		{
			prefabName = "trampoline";
		}
		else if (type == Objects.PILLOW)
		{
			prefabName = "pillow";
		}
		else if (type == Objects.BOX)
		{
			prefabName = "box";
		}
		else if (type == Objects.FROZEN_PLAYER)
		{
			prefabName = "frozen_player";
		}
		else if (type == Objects.FREEZER)
		{
			prefabName = "freezer";
		}
		else if (type == Objects.GATE1 || type == Objects.GATE_UP1)
		{
			prefabName = "gate1";
			prefabType = type;
			type = Objects.GATE1;
			// update the levelData for gates
			levelData.setObjectPosition(i, j, k, type);
			// add the gate meta data
			id = 1;
		}
		else if (type == Objects.GATE2 || type == Objects.GATE_UP2)
		{
			prefabName = "gate2";
			prefabType = type;
			type = Objects.GATE2;
			levelData.setObjectPosition(i, j, k, type);
			id = 2;
		}
		else if (type == Objects.GATE3 || type == Objects.GATE_UP3)
		{
			prefabName = "gate3";
			prefabType = type;
			type = Objects.GATE3;
			levelData.setObjectPosition(i, j, k, type);
			id = 3;
		}
		else if (type == Objects.BUTTON1)
		{
			prefabName = "button1";
		}
		else if (type == Objects.BUTTON2)
		{
			prefabName = "button2";
		}
		else if (type == Objects.BUTTON3)
		{
			prefabName = "button3";
		}
		else if (type == Objects.HOME)
		{
			prefabName = "home";
		}
		else
		{
			prefabName = "ground";
		}

		myPos = new Vector3(i, j, k);
		myGO = (GameObject)Instantiate(Resources.Load("objects/" + prefabName), myPos, Quaternion.identity);
		// The name carries the normalised type, because the click handlers compare gameObj.name.
		// For example, a player start tile is named as grass and accepts placements.
		myGO.name = type;
		myObj = new Object(myGO, i, j, k, type);
		arrObjects.Add(myObj);

		if (id != -1)
		{
			setGate(myGO, prefabType, id, i, j, k);
		}

		return myGO;
	}

	/// <summary>
	/// If the object found at this cell is the one most recently placed, undo is turned off.
	/// </summary>
	public static void useObject(int aisle, int row, int col)
	{
		GameObject obj = getObjectByPosition(aisle, row, col);
		if (gameUI.lastObjectAdded != null && obj == gameUI.lastObjectAdded)
		{
			gameUI.toggleUndo("off");
		}
	}

	public static void updateMcPos(GameObject gameObj, int j, int k, int l)
	{
		for (int n = 0; n < arrObjects.Count; n++)
		{
			if (arrObjects[n].gameObj == gameObj)
			{
				arrObjects[n].aisle = j;
				arrObjects[n].row = k;
				arrObjects[n].col = l;
				break;
			}
		}
	}

	/// <summary>
	/// A linear search that returns the first record at the cell, or null if there is none. Several
	/// player records can share one cell.
	/// </summary>
	public static GameObject getObjectByPosition(int j, int k, int l)
	{
		for (int n = 0; n < arrObjects.Count; n++)
		{
			if (arrObjects[n].aisle == j && arrObjects[n].row == k && arrObjects[n].col == l)
			{
				return arrObjects[n].gameObj;
			}
		}
		return null;
	}

	public static void removeObjectFromArray(GameObject gameObj)
	{
		for (int n = 0; n < arrObjects.Count; n++)
		{
			if (arrObjects[n].gameObj == gameObj)
			{
				arrObjects.RemoveAt(n);
				break;
			}
		}
	}

	/// <summary>
	/// Removing the last remaining player counts as a loss.
	/// </summary>
	public static void removePlayerFromArray(Player player)
	{
		for (int a = 0; a < arrPlayers.Count; a++)
		{
			if (arrPlayers[a] == player)
			{
				arrPlayers.RemoveAt(a);
				break;
			}
		}

		// lose game?
		if (arrPlayers.Count == 0)
		{
			loseGame();
		}
	}

	// GATES
	static void setGate(GameObject gameObj, string type, int id, int aisle, int row, int col)
	{
		// A raised gate blocks the cell above it by marking it "closed" in the grid. A lowered
		// gate's "gate" child is shifted down 0.9 to the low height of 0.1 that the gate
		// animations stop at.
		if (type == Objects.GATE_UP1 || type == Objects.GATE_UP2 || type == Objects.GATE_UP3)
		{
			// if it's set up, then setup accordingly
			levelData.setObjectPosition(aisle, row + 1, col, "closed");
		}
		else
		{
			// if it's set down, then move it down. this is because it's scale is 1 for up and should be 0.1 for down
			gameObj.transform.Find("gate").transform.Translate(0, -0.9f, 0);
		}
	}

	/// <summary>
	/// Toggles every record whose type equals "g" followed by the id; for id 2 that is "g2".
	/// </summary>
	public static void toggleGates(int id)
	{
		for (int i = 0; i < arrObjects.Count; i++)
		{
			if (arrObjects[i].type == "g" + id)
			{
				toggleGate(arrObjects[i], id);
			}
		}
	}

	/// <summary>
	/// The grid cell above the gate is what the game checks, and it flips at once. The animation
	/// only starts after moveDelay + moveSpeed = 37 units, about 0.74 s.
	/// </summary>
	static void toggleGate(Object obj, int id)
	{
		if (levelData.getObject(obj.aisle, obj.row + 1, obj.col) == "closed")
		{
			levelData.setObjectPosition(obj.aisle, obj.row + 1, obj.col, null);
			obj.state = "gateDown";
			obj.delay = moveDelay + moveSpeed;
		}
		else
		{
			levelData.setObjectPosition(obj.aisle, obj.row + 1, obj.col, "closed");
			obj.state = "gateUp";
			obj.delay = moveDelay + moveSpeed;
		}
	}

	/// <summary>
	/// The gate child rises 0.05 per unit, so the climb from 0.1 to 1 takes 18 units (about 0.36
	/// s), and it snaps to exactly 1 at the end. The sound plays only on the first step, because a
	/// lowered gate rests at exactly 0.1.
	/// </summary>
	static void doGateUp(Object obj, float deltaTime)
	{
		obj.delay -= getDeltaTime();
		if (obj.delay <= 0)
		{
			if (obj.gameObj.transform.Find("gate").gameObject.transform.localPosition.y == 0.1f)
			{
				playSound(buttonSound);
			}
			obj.gameObj.transform.Find("gate").gameObject.transform.Translate(0, 0.05f * deltaTime, 0);
			if (obj.gameObj.transform.Find("gate").gameObject.transform.localPosition.y >= 1)
			{
				obj.state = string.Empty;
				obj.gameObj.transform.Find("gate").gameObject.transform.localPosition = new Vector3(0, 1, 0);
			}
		}
	}

	/// <summary>
	/// The mirror image of doGateUp: it descends from 1 and snaps to exactly 0.1, which is the
	/// value doGateUp checks before playing its sound.
	/// </summary>
	static void doGateDown(Object obj, float deltaTime)
	{
		obj.delay -= getDeltaTime();
		if (obj.delay <= 0)
		{
			if (obj.gameObj.transform.Find("gate").gameObject.transform.localPosition.y == 1)
			{
				playSound(buttonSound);
			}
			obj.gameObj.transform.Find("gate").gameObject.transform.Translate(0, -0.05f * deltaTime, 0);
			if (obj.gameObj.transform.Find("gate").gameObject.transform.localPosition.y <= 0.1f)
			{
				obj.state = string.Empty;
				obj.gameObj.transform.Find("gate").gameObject.transform.localPosition = new Vector3(0, 0.1f, 0);
			}
		}
	}

	/// <summary>
	/// Frame time in units where 50 make one second, so at 50 fps each frame counts as 1.
	/// </summary>
	public static float getDeltaTime()
	{
		return Time.deltaTime * 50;
	}

	// UPDATE
	void Update()
	{
		float deltaTime = getDeltaTime();

		// Iterates backwards, so that if a player's update removes it from arrPlayers, the players
		// not yet updated are still visited.
		for (int i = arrPlayers.Count - 1; i >= 0; i--)
		{
			arrPlayers[i].update(deltaTime);
		}

		// move in out objects at the start / end of the level
		foreach (Object obj in arrObjects)
		{
			if (obj.state == "moveIn" || obj.state == "moveOut")
			{
				moveObject(obj, deltaTime);
			}
			else
			{

				if (obj.state == "gateUp")
				{
					doGateUp(obj, deltaTime);
				}
				else if (obj.state == "gateDown")
				{
					doGateDown(obj, deltaTime);
				}
			}
		}

		if (menuTitle != null)
		{
			menuTitle.update(deltaTime);
		}

		if (menuLevelSelect != null)
		{
			menuLevelSelect.update(deltaTime);
		}

		if (gameUI != null)
		{
			gameUI.update(deltaTime);
		}

		// input is for the world not the UI
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit))
			{
				if (menuTitle != null)
				{
					clearTitle();
				}
				else if (arrPlayers.Count > 0)
				{
					// Uses the root, because the hit collider may be on a child part while the
					// records hold the top-level object.
					GameObject go = hit.transform.gameObject.transform.root.gameObject;
					// if we are clikcing on player we havent started yet, start!
					if (go == arrPlayers[0].playerObject)
					{
						// While a tutorial target is set, a click on anything else is ignored.
						if (gameUI.notTutorialObject(arrPlayers[0].playerObject))
						{
							return;
						}
						gameUI.showNextTutPointer(arrPlayers[0].playerObject);
						if (gameStarted == false)
						{
							playSound(buttonSound);
							startGame();
						}
					}
					else
					{
						// check if the object is the next tutorial target
						if (gameUI.notTutorialObject(go))
						{
							return;
						}
						clickObject(go);
						gameUI.showNextTutPointer(go);
					}
				}
			}
		}
	}

	// BUTTONS

	void clickObject(GameObject gameObj)
	{
		// Clicks do nothing after the level has ended or while no item is selected.
		if (gameEnded || gameUI.selectedObject == string.Empty)
		{
			return;
		}
		if (gameUI.selectedObject == Objects.ERASER)
		{
			checkEraseObject(gameObj);
		}
		else
		{
			checkAddObject(gameObj);
		}
	}

	void checkAddObject(GameObject gameObj)
	{
		// Only grass tiles accept placements.
		if (gameObj.name == Objects.GRASS)
		{
			addNewObject(gameObj);
		}
	}

	void addNewObject(GameObject gameObj)
	{
		for (int i = 0; i < arrObjects.Count; i++)
		{
			if (arrObjects[i].gameObj == gameObj)
			{
				Object obj = arrObjects[i];
				// Checks the cell above the clicked grass. A box sits on that cell and keeps the
				// grass, while other items replace the grass in the same cell. In both cases
				// lastRowAddedTo records the grass row.
				if (levelData.tileIsFree(obj.aisle, obj.row + 1, obj.col))
				{
					GameObject newObject;
					if (gameUI.selectedObject == Objects.BOX)
					{
						newObject = addObject(obj.aisle, obj.row + 1, obj.col, gameUI.selectedObject);
						gameUI.lastObjectUsed = gameUI.selectedObject;
						gameUI.lastObjectAdded = newObject;
						gameUI.lastAisleAddedTo = obj.aisle;
						gameUI.lastRowAddedTo = obj.row;
						gameUI.lastColAddedTo = obj.col;
						// if this isnt the next tutorial objective then auto toggle off since they might need the space later
						if (gameUI.tutorialTargetGameObject == null || gameUI.tutorialTargetGameObject != gameObj)
						{
							gameUI.toggleUndo("on");
						}
					}
					else
					{
						newObject = addObject(obj.aisle, obj.row, obj.col, gameUI.selectedObject);
						gameUI.lastObjectUsed = gameUI.selectedObject;
						gameUI.lastObjectAdded = newObject;
						gameUI.lastAisleAddedTo = obj.aisle;
						gameUI.lastRowAddedTo = obj.row;
						gameUI.lastColAddedTo = obj.col;
						// if this isnt the next tutorial objective then auto toggle off since they might need the space later
						if (gameUI.tutorialTargetGameObject == null || gameUI.tutorialTargetGameObject != gameObj)
						{
							gameUI.toggleUndo("on");
						}
						// remove grass
						removeObjectFromArray(gameObj);
						Destroy(gameObj);
					}
					// sound and deduct from icon
					playSound(placeSound);
					// Reduces the selected item's remaining count in the UI.
					gameUI.useObject(gameUI.selectedObject);
				}
				break;
			}
		}
	}

	static void checkEraseObject(GameObject gameObj)
	{
		// Only placeable kinds can be erased; grass, gates, buttons, home tiles and players are
		// ignored.
		if (gameObj.name == Objects.ARROW_EAST || gameObj.name == Objects.ARROW_SOUTH || gameObj.name == Objects.ARROW_WEST || gameObj.name == Objects.ARROW_NORTH || gameObj.name == Objects.SPRING || gameObj.name == Objects.TRAMPOLINE || gameObj.name == Objects.FREEZER || gameObj.name == Objects.FROZEN_PLAYER || gameObj.name == Objects.PILLOW || gameObj.name == Objects.BOX)
		{
			playSound(eraseSound);
			eraseObject(gameObj);
		}
	}

	static void eraseObject(GameObject gameObj)
	{
		for (int i = 0; i < arrObjects.Count; i++)
		{
			if (arrObjects[i].gameObj == gameObj)
			{
				string type = arrObjects[i].type;
				GameObject newObject;
				// A box or frozen player leaves an empty cell, and any other item gives its grass
				// back. addObject appends its new record at the end, so index i still points at
				// the erased record for the reads below.
				if (arrObjects[i].type == Objects.FROZEN_PLAYER || arrObjects[i].type == Objects.BOX)
				{
					levelData.setObjectPosition(arrObjects[i].aisle, arrObjects[i].row, arrObjects[i].col, null);
					newObject = null;
				}
				else
				{
					newObject = addObject(arrObjects[i].aisle, arrObjects[i].row, arrObjects[i].col, Objects.GRASS);
				}
				gameUI.lastObjectUsed = Objects.ERASER;
				gameUI.lastObjectAdded = newObject;
				gameUI.lastAisleAddedTo = arrObjects[i].aisle;
				gameUI.lastRowAddedTo = arrObjects[i].row;
				gameUI.lastColAddedTo = arrObjects[i].col;
				gameUI.erasedType = type;
				// if this isnt the next tutorial objective then auto toggle off since they might need the space later
				if (gameUI.tutorialTargetGameObject == null || gameUI.tutorialTargetGameObject != gameObj)
				{
					gameUI.toggleUndo("on");
				}
				// remove object
				removeObjectFromArray(gameObj);
				Destroy(gameObj);
				// sound and deduct from icon
				gameUI.useObject(gameUI.selectedObject);
				break;
			}
		}
	}

	// SORT
	static List<Object> randomiseArray(List<Object> arr)
	{
		List<Object> output = new List<Object>();
		List<Object> copy = new List<Object>();
		for (int i = 0; i < arr.Count; i++)
		{
			copy.Add(arr[i]);
		}
		while (copy.Count > 0)
		{
			int r = random(copy.Count);
			output.Add(copy[r]);
			copy.RemoveAt(r);
		}
		return output;
	}

	/// <summary>
	/// Returns 0 to n-1, because the integer overload of Range excludes its upper bound.
	/// </summary>
	public static int random(int n)
	{
		return UnityEngine.Random.Range(0, n);
	}

	/// <summary>
	/// The setting is stored in PlayerPrefs as 1 for on and 0 for off, and counts as on when unset.
	/// </summary>
	public static void toggleMusic()
	{
		if (musicOn() == true)
		{
			PlayerPrefs.SetInt("musicOn", 0);
		}
		else
		{
			PlayerPrefs.SetInt("musicOn", 1);
		}
		setMusic();
	}

	public static void toggleSound()
	{
		if (soundOn() == true)
		{
			PlayerPrefs.SetInt("soundOn", 0);
		}
		else
		{
			PlayerPrefs.SetInt("soundOn", 1);
		}
		setSound();
	}

	/// <summary>
	/// Looks up the scene object named "Music" on every call and sets its AudioSource volume to 0.6
	/// or 0.
	/// </summary>
	public static void setMusic()
	{
		if (musicOn() == true)
		{
			GameObject.Find("Music").GetComponent<AudioSource>().volume = 0.6f;
		}
		else
		{
			GameObject.Find("Music").GetComponent<AudioSource>().volume = 0;
		}
	}

	/// <summary>
	/// Mutes or restores the AudioSource on the object named "Main Camera".
	/// </summary>
	public static void setSound()
	{
		if (soundOn() == true)
		{
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 1f;
		}
		else
		{
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 0;
		}
	}

	public static bool musicOn()
	{
		return PlayerPrefs.GetInt("musicOn", 1) == 1;
	}

	public static bool soundOn()
	{
		return PlayerPrefs.GetInt("soundOn", 1) == 1;
	}

	// GAME END
	public static void returnToMenu()
	{
		// Setting gameQuit makes the end of the move out show level select instead of loading a
		// level.
		gameQuit = true;
		stopGame();
		moveObjectsOut();
		gameUI.initMoveIconsOut();
	}

	/// <summary>
	/// This does not start a move out. Every other player is stopped, while the winner is left
	/// running.
	/// </summary>
	public static void winGame(Player winningPlayer)
	{
		playSound(winSound);
		gameEnded = true;
		stopGame(winningPlayer);
	}

	public static void loseGame()
	{
		// level is not changed here, so the same level is reloaded after the move out.
		gameEnded = true;
		stopGame();
		moveObjectsOut();
		gameUI.initMoveIconsOut();
	}

	static void stopGame(Player winningPlayer = null)
	{
		// Cancels a pending delayed startGame that was scheduled when the level finished moving
		// in.
		gameController.CancelInvoke();
		for (int i = 0; i < arrPlayers.Count; i++)
		{
			if (arrPlayers[i] != winningPlayer)
			{
				arrPlayers[i].stopPlayer();
			}
		}
	}

	/// <summary>
	/// Destroys every scene object and resets the lists and the UI. levelData is left in place,
	/// because moveObject reads levelData.levels right after this.
	/// </summary>
	static void clearGame()
	{
		for (int i = 0; i < arrPlayers.Count; i++)
		{
			arrPlayers[i].stopPlayer();
		}
		for (int i = 0; i < arrObjects.Count; i++)
		{
			Destroy(arrObjects[i].gameObj);
		}
		arrPlayers = new List<Player>();
		arrObjects = new List<Object>();

		gameUI.clear();
		gameUI = null;
	}

	// MOVE

	static void moveObjectsIn()
	{
		// Each resting y is stored, the object is dropped worldHeight below, and starts are
		// staggered by 3 units in shuffled order. With 100 objects, the last one waits 297 units,
		// about 6 s.
		objectsMoved = 0;
		List<Object> newArr = randomiseArray(arrObjects);
		for (int i = 0; i < newArr.Count; i++)
		{
			newArr[i].targetY = newArr[i].gameObj.transform.position.y;
			newArr[i].gameObj.transform.Translate(0, -worldHeight, 0);
			newArr[i].delay = 3 * i;
			newArr[i].state = "moveIn";
		}
	}

	static void moveObjectsOut()
	{
		objectsMoved = 0;
		List<Object> newArr = randomiseArray(arrObjects);
		for (int i = 0; i < newArr.Count; i++)
		{
			// The target is worldHeight below the current height; the objects slide down there
			// with the same stagger as moveObjectsIn.
			newArr[i].targetY = newArr[i].gameObj.transform.position.y - worldHeight;
			newArr[i].delay = 3 * i;
			newArr[i].state = "moveOut";
		}
	}

	void moveObject(Object obj, float deltaTime)
	{
		if (obj.delay > 0)
		{
			obj.delay -= getDeltaTime();
		}
		else
		{
			// This is an easing: each unit covers 1/6 (moving in) or 1/12 (moving out) of the
			// remaining gap. At one unit per frame, a 15-unit gap closes to within 0.01 in about
			// 40 frames moving in and about 84 moving out.
			int timeToMove = obj.state == "moveIn" ? 6 : 12;
			float move = (obj.gameObj.transform.position.y - obj.targetY) / timeToMove * deltaTime;
			obj.gameObj.transform.Translate(0, -move, 0);
			if (Mathf.Abs(obj.gameObj.transform.position.y - obj.targetY) <= 0.01)
			{
				obj.gameObj.transform.position = new Vector3(obj.gameObj.transform.position.x, obj.targetY, obj.gameObj.transform.position.z);
				obj.state = string.Empty;
				objectsMoved++;
				// Each object counts once when it snaps into place, so equality means the whole
				// scene has finished moving.
				if (objectsMoved == arrObjects.Count)
				{
					if (gameQuit)
					{
						clearGame();
						showLevelSelect();
					}
					else if (gameEnded)
					{
						clearGame();
						if (level <= levelData.levels)
						{
							initGame(level);
						}
						else
						{
							showLevelSelect();
						}
					}
					else
					{
						// show then rise the first player
						arrPlayers[0].state = "rising";
						arrPlayers[0].playerObject.SetActive(true);
						// Invoke takes seconds. With an initial delay of 0 nothing is scheduled,
						// and the game waits for the player to be clicked.
						if (levelData.initialDelay != 0)
						{
							Invoke("startGame", levelData.initialDelay);
						}
						gameUI.addPlayerIndicator(arrPlayers[0].playerObject, arrPlayers.Count, levelData.initialDelay);
					}
				}
			}
		}
	}

	/// <summary>
	/// The guard makes this run once, whether it is reached through the click or through Invoke.
	/// Player i gets a delay of 37 × playerDelay × i: with playerDelay 2 that gives 0, 74 and 148.
	/// Only players whose delay is 0 are started here.
	/// </summary>
	void startGame()
	{
		if (gameStarted == false)
		{
			gameStarted = true;
			int delayFactor = moveDelay + moveSpeed;
			for (int i = 0; i < arrPlayers.Count; i++)
			{
				arrPlayers[i].delay = (delayFactor * levelData.playerDelay) * i;
				if (arrPlayers[i].delay == 0)
				{
					arrPlayers[i].start();
				}
			}
			if (arrPlayers.Count == 1)
			{
				gameUI.clearPlayerIndicator();
			}
		}
	}

	/// <summary>
	/// The loop stops one short, so the last player has no successor. The next player is shown with
	/// the state "riseAndStart".
	/// </summary>
	public static void riseNextPlayer(Player player)
	{
		for (int i = 0; i < arrPlayers.Count - 1; i++)
		{
			if (arrPlayers[i] == player)
			{
				arrPlayers[i + 1].state = "riseAndStart";
				arrPlayers[i + 1].playerObject.SetActive(true);
				gameUI.updateIndicatorCount();
				break;
			}
		}
	}

}
