/*
 * Moves one player across a 3D grid whose aisle, row and col become the x, y and z of the world
 * position. getMovePoints reads the tile under the player (row - 1) and plans the next step. That
 * step can be a fall, a bounce, a freeze, reaching home, an arrow turn, a jump or a turn-around,
 * and it queues target cells in movePoints. Each frame, update dispatches on state to the home,
 * rise or move animation. movePlayer steps toward movePoints[0]; finishedMoving pops that point
 * and, when the queue empties, newMovePoints plans again. start must run first so the queue and
 * the speed exist before movement begins.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Player {
	/// <summary>
	/// Copied once at construction. getMoveSteps picks speed per point, and pointSpeed is 1.5 /
	/// speed * deltaTime, so a larger value moves slower: with speed 15, each call moves 0.1 *
	/// deltaTime.
	/// </summary>
	private int moveSpeed = GameController.moveSpeed;
	private int speed;
	private int jumpSpeed = 15;

	public float delay;

	/// <summary>
	/// Each entry is {aisle, row, col}, that is, world x, y, z. Index 0 is the current target.
	/// </summary>
	private List<int[]> movePoints = new List<int[]>();

	public GameObject playerObject;
	private GameController gc;

	private bool falling; // if falling, ignore arrows, jump ups, and jump downs
	/// <summary>
	/// Set when a plan queues a jump. Once the queue empties, delay is reset to
	/// GameController.moveDelay. A fall plan leaves it false, so falls chain with no pause.
	/// </summary>
	private bool addDelay;

	public int aisle, row, col;

	public string state = String.Empty;
	public string dir = "east"; // north, east, south, west

	private bool started;

	public Player(int i, int j, int k, GameObject _player) {
		aisle = i;
		row = j;
		col = k;
		playerObject = _player;
	}

	/// <summary>
	/// getMoveSteps reads movePoints, so getMovePoints must run before it. The started flag stops
	/// doPlayerRise from calling this again.
	/// </summary>
	public void start() {
		started = true;
		GameController.riseNextPlayer(this);
		getMovePoints();
		getMoveSteps();
	}

	/* RISE */
	public void doPlayerRise(float deltaTime) {
		// Rises 0.02 * deltaTime per call until y reaches row, then snaps to the exact cell.
		if (playerObject.transform.position.y < row) {
			playerObject.transform.Translate(0, 0.02f * deltaTime, 0);
		}
		else {
			playerObject.transform.position = new Vector3(aisle, row, col);
			if (state == "riseAndStart") {
				if (delay <= 0 && ! started) {
					start();
					// Only when the last player in arrPlayers starts is the indicator cleared.
					if (this == GameController.arrPlayers[GameController.arrPlayers.Count - 1])
						GameController.gameUI.clearPlayerIndicator();
				}
			}
			else {
				state = "standing";
			}
		}
	}

	/* MOVEMENT */
	private void getMovePoints() {
		if (GameController.gameEnded)
			return;

		// Reset each plan, so only the plan that finishes the queue decides whether a pause
		// follows.
		addDelay = false;

		// falling?
		if (GameController.levelData.tileIsFree(aisle, row - 1, col)) {
			// Only one row is queued per call, so a long fall is planned one cell at a time. The
			// player is marked falling so the landing check below runs on the next plan.
			row -= 1;
			updatePos();
			addMovePoint();
			falling = true;
			state = "standing";
			return;
		}
		else /* break box */ if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.BOX) {
			// Control does not return here, so the checks below still read this same cell after it
			// is used.
			GameController.useObject(aisle, row - 1, col);
		}
		
		// A drop that ends on anything but a spring, trampoline or pillow kills the player.
		if (falling) {

			// jump up on bounce
			if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.SPRING ||
				GameController.levelData.getObject(aisle, row - 1, col) == Objects.TRAMPOLINE ||
				GameController.levelData.getObject(aisle, row - 1, col) == Objects.PILLOW)
				GameController.useObject(aisle, row - 1, col);

			// die
			else {
				killPlayer();
				return;
			}
			
		}

		/* FREEZE */

		if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.FREEZER) {
			GameController.useObject(aisle, row - 1, col);
			// The player is replaced by a frozen-player object at its own cell and then removed.
			GameController.addObject(aisle, row, col, Objects.FROZEN_PLAYER);
			
			clearPlayer();
			return;
		}

		/* HOME? */
		if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.HOME) {
			reachHome();
			return;
		}

		// Cleared only after a surviving landing and the freezer and home checks.
		falling = false;

		/* ARROWS */
		if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.ARROW_NORTH) {
			dir = "north";
			GameController.useObject(aisle, row - 1, col);
		}
		else if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.ARROW_EAST) {
			dir = "east";
			GameController.useObject(aisle, row - 1, col);
		}
		else if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.ARROW_SOUTH) {
			dir = "south";
			GameController.useObject(aisle, row - 1, col);
		}
		else if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.ARROW_WEST) {
			dir = "west";
			GameController.useObject(aisle, row - 1, col);
		}

		// modify according to dir of arrow
		int modifyCol = 0, modifyAisle = 0;
		string opposite = string.Empty;
		if (dir == "east") {
			modifyCol = 1;
			opposite = "west";
		}
		else if (dir == "west") {
			modifyCol = -1;
			opposite = "east";
		}
		else if (dir == "south") {
			modifyAisle = 1;
			opposite = "north";
		}
		else if (dir == "north") {
			modifyAisle = -1;
			opposite = "south";
		}


		// False only in the spring-continue branch. There, the grid position is pushed by
		// finishedMoving once one point remains, not at planning time.
		bool posUpdated = true;

		/* SPRING: JUMP AHEAD TO TOP */
		if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.SPRING &&
		    GameController.levelData.tileIsFree(aisle, row + 1, col)) {
				// The spring is used even if neither follow-up cell is free, in which case no
				// point is queued.
				GameController.useObject(aisle, row - 1, col);
			// continue spring
			if (GameController.levelData.tileIsFree(aisle + modifyAisle, row + 1, col + modifyCol)) {
				// Queues two points: straight up to row + 1, then one cell ahead at that height.
				posUpdated = false;
				row += 1;
				addMovePoint();
				col += modifyCol;
				aisle += modifyAisle;
				addMovePoint();
				state = "springing";
				addDelay = true;
			}
			else if (GameController.levelData.tileIsFree(aisle - modifyAisle, row, col - modifyCol)) {
				dir = opposite;
				col -= modifyCol;
				aisle -= modifyAisle;
				addMovePoint();
				state = "jumping";
				addDelay = true;
			}
		}

		/* TRAMPOLINE: JUMP 2 AHEAD */
		else if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.TRAMPOLINE &&
			GameController.levelData.tileIsFree(aisle + modifyAisle, row, col + modifyCol)) {
				// The first cell ahead was checked free, so it is always queued here.
				GameController.useObject(aisle, row - 1, col);
				col += modifyCol;
				aisle += modifyAisle;
				addMovePoint();
			// continue jump
			if (GameController.levelData.tileIsFree(aisle + modifyAisle, row, col + modifyCol)) {
				col += modifyCol;
				aisle += modifyAisle;
				addMovePoint();
				// Two cells queued, so setJumpHeight draws one tall arc over both cells instead of
				// two small ones.
				state = "tramping";
				addDelay = true;
			}
			else {
				state = "jumping";
				addDelay = true;
			}
		}

		/* DEFAULT: JUMP AHEAD 1 */
		else if (GameController.levelData.tileIsFree(aisle + modifyAisle, row, col + modifyCol)) {
			col += modifyCol;
			aisle += modifyAisle;
			addMovePoint();
			state = "jumping";
			addDelay = true;
		}

		/* TURNING AROUND */
		else if (GameController.levelData.tileIsFree(aisle - modifyAisle, row, col - modifyCol)) {
			// The direction flips, and the next plan moves away from the blocked side.
			dir = opposite;
			col -= modifyCol;
			aisle -= modifyAisle;
			addMovePoint();
			state = "jumping";
			addDelay = true;
		}

		/* MOVING GATES */
		if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.BUTTON1 ) {
			GameController.toggleGates(1);
		}
		else if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.BUTTON2 ) {
			GameController.toggleGates(2);
		}
		else if (GameController.levelData.getObject(aisle, row - 1, col) == Objects.BUTTON3 ) {
			GameController.toggleGates(3);
		}

		// update array pos
		if (posUpdated)
			updatePos();
	}

	private void addMovePoint() {
		movePoints.Add(new int[] { aisle, row, col});
	}

	private void getMoveSteps() {
		/* GET SPEED */
		if (movePoints.Count > 0) {
			// A target at the same height uses moveSpeed; any height change uses jumpSpeed. For
			// example, falling from y 3 to row 2 gives distance -1, so jumpSpeed is used.
			float distance = movePoints[0][1] - playerObject.transform.position.y;

			if (distance == 0)
				speed = moveSpeed;
			else
				speed = jumpSpeed;
		}
	}

	private void updatePos() {
		GameController.updateMcPos(playerObject, aisle, row, col);
	}

	public void update(float deltaTime) {
		if (GameController.gameEnded || GameController.gameQuit || state == "stopped") {
			// After end, quit or stop, only a player in the home state keeps animating.
			if (state != "home")
				return;
		}

		// Counts down using GameController.getDeltaTime(), not the deltaTime parameter.
		delay -= GameController.getDeltaTime();

		/* HOME */

		if (state == "home") {
			doPlayerHome(deltaTime);
			return;
		}
		else if (state == "rising" || state == "riseAndStart") {
			doPlayerRise(deltaTime);
			return;
		}
		else {
			movePlayer(deltaTime);
			return;
		}
	}

	private void movePlayer(float deltaTime) {
		// Nothing moves while the queue is empty or a delay is pending.
		if (movePoints.Count > 0 && delay <= 0) {
			float pointSpeed = 1.5f / speed * deltaTime; /* some magic number lol */
			bool finishedMoving = false;

			/* FALLING? */
			if (falling) {
				playerObject.transform.Translate(0, -pointSpeed, 0);
				if (playerObject.transform.position.y <= movePoints[0][1]) {
					finishedMoving = true;
				}
			}

			/* SPRING UP? */
			else if (state == "springing" && movePoints.Count > 1) {
				playerObject.transform.Translate(0, pointSpeed, 0);
				if (playerObject.transform.position.y >= movePoints[0][1]) {
					finishedMoving = true;
				}
			}
			else {
				// Each direction moves along one axis and finishes once it reaches or passes the
				// target coordinate. It also sets y to draw the arc.
				if (dir == "east") {
					playerObject.transform.Translate(0, 0, pointSpeed);
					if (playerObject.transform.position.z >= movePoints[0][2])
						finishedMoving = true;

					setJumpHeight(playerObject.transform.position.z, col);
				}

				else if (dir == "south") {
					playerObject.transform.Translate(pointSpeed, 0, 0);
					if (playerObject.transform.position.x >= movePoints[0][0])
						finishedMoving = true;

					setJumpHeight(playerObject.transform.position.x, aisle);
				}
				else if (dir == "west") {
					playerObject.transform.Translate(0, 0, -pointSpeed);
					if (playerObject.transform.position.z <= movePoints[0][2])
						finishedMoving = true;
					
					setJumpHeight(playerObject.transform.position.z, col);
				}
				else if (dir == "north") {
					playerObject.transform.Translate(-pointSpeed, 0, 0);
					if (playerObject.transform.position.x <= movePoints[0][0])
						finishedMoving = true;
					
					setJumpHeight(playerObject.transform.position.x, aisle);
				}
			}

			/* OUT OF MAP? */
			if (playerObject.transform.position.y < -2) {
				// Leaving through an open edge ends here once y drops below -2.
				killPlayer();
			}
			else if (finishedMoving) {
				this.finishedMoving();
			}
		}
	}

	/* SET POS y VALUE TO FORM A JUMP! */
	private void setJumpHeight(float position, int target) {
		// For a jump, y = row + (0.5 - |target - 0.5*sign - pos|) / 2. Moving east from z 3 to 4
		// gives 0 at both ends and 0.25 at z 3.5. For tramping, the target is two cells away, so
		// the peak 0.5 falls on the middle cell.
		int modifyPos = target > position ? 1 : -1;

		// TRAMPOLINE
		if (state == "tramping") {
			float distance = Mathf.Abs(target - modifyPos - position);
			float fraction = (1 - distance) / 2;

			playerObject.transform.position = new Vector3(playerObject.transform.position.x, row + fraction, playerObject.transform.position.z);
		}

		// JUMP
		else {
			float distance = Mathf.Abs(target - 0.5f * modifyPos - position);
			float fraction = (0.5f - distance) / 2;
			
			playerObject.transform.position = new Vector3(playerObject.transform.position.x, row + fraction, playerObject.transform.position.z);
		}

	}

	private void finishedMoving() {
		// install player exactly in the point
		if (state != "tramping" || movePoints.Count == 1)
			playerObject.transform.position = new Vector3(movePoints[0][0], movePoints[0][1], movePoints[0][2]);
		
		// move to next point
		movePoints.RemoveAt(0);

		// update position in the middle
		if (movePoints.Count <= 1)
			updatePos();

		// get new move points or next speed value
		if (movePoints.Count == 0) {
			// The pause is set after planning, so it applies before the newly queued step starts.
			newMovePoints();
			if (addDelay)
				delay = GameController.moveDelay;
		}
		else
			getMoveSteps();
	}
	
	private void newMovePoints() {
		// The sound plays only when there is ground under the player.
		if (! GameController.levelData.tileIsFree(aisle, row-1, col) )
			GameController.playSound(GameController.playerLandSound);

		getMovePoints();
		getMoveSteps();
	}

	private void reachHome() {
		GameController.winGame(this);

		stopPlayer();
		state = "home";
	}

	private void doPlayerHome(float deltaTime) {
		// Shrinks by 0.05 * deltaTime per call while drifting up. At scale 0 the player is hidden
		// and the next level loads.
		float shrinkValue = playerObject.transform.localScale.x - 0.05f * deltaTime;
		playerObject.transform.Translate(0, 0.02f * deltaTime, 0);

		if (shrinkValue <= 0) {
			playerObject.SetActive(false);
			state = "out";

			GameController.loadNextLevel();
		}
		else
		{
			playerObject.transform.localScale = new Vector3(shrinkValue, shrinkValue, shrinkValue);
		}
	}

	public void killPlayer() {
		GameController.playSound(GameController.dieSound);

		addDeadEffect(aisle, row, col);
		clearPlayer();
	}

	private void addDeadEffect(int aisle, int row, int col) {
		// Spawns 12 separate effect instances, all at the same cell.
		for (int i = 0; i < 12; i++) {
			Vector3 vec = new Vector3(aisle, row, col);
			UnityEngine.Object.Instantiate(Resources.Load("objects/playerDeadEffect"), vec, Quaternion.identity);
		}
	}

	public void stopPlayer() {
		state = "stopped";
	}

	private void clearPlayer() {
		stopPlayer();

		// Removes the player from the GameController lists before destroying its GameObject.
		GameController.removeObjectFromArray(playerObject);
		GameController.removePlayerFromArray(this);
		UnityEngine.Object.Destroy(playerObject);
	}
}
