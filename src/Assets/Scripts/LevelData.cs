/*
 * Builds the starting state of one numbered level: how many players there are, two delay values,
 * how many of each placeable object is available, optional tutorial markers, and a grid of string
 * tokens. The constructor first fills every (depth, row) slot with an empty ten-column list and
 * then overwrites some of those rows with the chosen level's layout. Afterwards the grid is read
 * through getObject and tileIsFree and changed through setObjectPosition. All three address a cell
 * as depth, then row, then column. The array dimensions come from GameController's static values.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one level's data in public fields. Any caller can read or change them directly, so the
/// grid accessors below are not the only way the grid can be modified.
/// </summary>
public class LevelData {
    /// <summary>
    /// Set to 1 or 2 in every level defined here. It stays 0 when the constructor gets a level
    /// number it does not handle.
    /// </summary>
    public int players;
    /// <summary>
    /// Nonzero in exactly the levels that set players to 2, with values from 2 to 10. Every
    /// single-player level sets it to 0.
    /// </summary>
    public int playerDelay;
    /// <summary>
    /// Nonzero in levels 2, 4, 12, 14, 16 and 19 only, with values 6, 8, 10, 6, 6 and 16. It is 0
    /// in every other level.
    /// </summary>
    public int initialDelay;
    /// <summary>
    /// Equals the highest level number the constructor has a branch for (1 through 21). Nothing in
    /// this class reads it.
    /// </summary>
    public int levels = 21;
    /// <summary>
    /// Indexed [depth, row], and each element is a List&lt;string&gt; whose index is the column.
    /// The array is sized once from GameController.depth and GameController.rows when the object is
    /// created. The layouts below write depth indices up to 9 and row indices up to 3, so those
    /// dimensions must be at least 10 and 4 or the constructor throws IndexOutOfRangeException.
    /// </summary>
    public List<string>[,] arrGrid = new List<string>[GameController.depth, GameController.rows];
    /// <summary>
    /// Maps an Objects constant to a count. Each key is written at most once per level, through the
    /// indexer, so a repeated key would overwrite the earlier count rather than throw. A key that
    /// is never set is simply absent, not present with a zero value.
    /// </summary>
    public Dictionary<string, int> objectAmounts = new Dictionary<string, int>();
    /// <summary>
    /// Empty for most levels. The levels that use it (1, 3, 6, 8, 11, 13, 15) each add exactly
    /// three markers, in the same order every time.
    /// </summary>
    public List<TutorialMarker> tutorialMarkers = new List<TutorialMarker>();

    /// <summary>
    /// Accepts any int. A level outside 1 to 21 matches no branch, which leaves an all-null grid,
    /// zero players and delays, and empty amounts and markers, with no exception raised.
    /// </summary>
    public LevelData(int level) {
        //create grid
        for (int d = 0; d < GameController.depth; d++) {
            // Every (depth, row) slot gets its own list before any level code runs. Without this,
            // the rows a layout does not mention would be null, and setObjectPosition would throw
            // NullReferenceException on them. getObject and tileIsFree do guard against null rows.
            for (int r = 0; r < GameController.rows; r++) {
                // Each list has exactly ten entries, so column indices 0 to 9 are valid. Because
                // every slot gets a new list, changing one row never affects another row.
                arrGrid[d, r] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            }
        }

        // Only one branch runs, because the chain uses else-if on a single level number. Each
        // branch replaces whole row lists, so a row assignment in a layout wipes that row's
        // defaults completely rather than merging with them.
        if (level == 1) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            // Every tutorial level adds its markers in this order. First comes a marker built with
            // false and an Objects constant that is also a key in that level's objectAmounts.
            // Second comes one built with false, string.Empty and three ints. Last comes one built
            // with true, string.Empty and null.
            tutorialMarkers.Add(new TutorialMarker(false, Objects.ARROW_SOUTH, null));
            // In every tutorial level, the three ints match a [depth, row][col] index of a
            // non-null cell in that same level's layout. Here, {3, 2, 5} points at arrGrid[3,
            // 2][5], which holds "gr".
            tutorialMarkers.Add(new TutorialMarker(false, string.Empty, new List<int> { 3, 2, 5 }));
            tutorialMarkers.Add(new TutorialMarker(true, string.Empty, null));

            // Each row list is written out in full, ten entries long, so the column index can be
            // read straight off the entry's position. In this row, "pl" is at column 0 and column
            // 5 holds "gr".
            arrGrid[3, 2] = new List<string> { "pl", "gr", "gr", "gr", "gr", "gr", null, null, null, null };
            // From here down to depth 8, only column 5 is filled. That forms a straight line
            // across depth indices 4 to 8 at row 2, ending in "hm".
            arrGrid[4, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[5, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, null, null, "hm", null, null, null, null };
        } else if (level == 2) {
            // The first level with a nonzero initialDelay (6). It also makes all four arrow types
            // available, one each.
            players = 1; initialDelay = 6; playerDelay = 0;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.ARROW_WEST] = 1;
            objectAmounts[Objects.ARROW_NORTH] = 1;
            objectAmounts[Objects.ARROW_EAST] = 1;

            // Unlike level 1, the "pl" token here starts at column 3 instead of column 0. Layouts
            // are not required to put that token at any fixed column.
            arrGrid[3, 2] = new List<string> { null, null, null, "pl", "gr", "gr", "gr", "gr", null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, null, null, null, null, "gr", null, null };
            arrGrid[5, 2] = new List<string> { null, null, null, "gr", "gr", "hm", null, "gr", null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, "gr", null, null, null, "gr", null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, "gr", null, null, null, "gr", null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, "gr", "gr", "gr", "gr", "gr", null, null };
        } else if (level == 3) {
            players = 1; initialDelay = 0; playerDelay = 0;
            // The first level with no arrow types among its object keys. Only Objects.BOX is
            // available, with a count of 1.
            objectAmounts[Objects.BOX] = 1;
            tutorialMarkers.Add(new TutorialMarker(false, Objects.BOX, null));
            tutorialMarkers.Add(new TutorialMarker(false, string.Empty, new List<int> { 3, 1, 3 }));
            tutorialMarkers.Add(new TutorialMarker(true, string.Empty, null));

            arrGrid[3, 2] = new List<string> { "pl", "gr", "gr", null, "gr", "gr", "hm", null, null, null };
            // Row 1 here holds a single "gr" at column 3. Row 2 has a null at column 3, so that
            // column is filled in one row or the other but not both.
            arrGrid[3, 1] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
        } else if (level == 4) {
            players = 1; initialDelay = 8; playerDelay = 0;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.ARROW_EAST] = 1;
            // Objects.BOX gets a count of 3 here, while both arrows get 1. The counts are
            // independent per key.
            objectAmounts[Objects.BOX] = 3;

            arrGrid[3, 2] = new List<string> { "pl", "gr", null, "gr", "gr", "gr", null, null, null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[5, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            // This is an explicit all-null row, identical to the default row the constructor
            // already created. It leaves column 5 empty at depth 6, row 2, while arrGrid[6, 1][5]
            // below holds "gr".
            arrGrid[6, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[9, 2] = new List<string> { null, null, null, null, null, "gr", "gr", null, "gr", "hm" };
            arrGrid[3, 1] = new List<string> { null, null, "gr", null, null, null, null, null, null, null };
            // Several all-null rows in this branch and later ones just restate the default.
            // Deleting them would not change the resulting grid.
            arrGrid[4, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[5, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[6, 1] = new List<string> { null, null, null, null, null, "gr", null, null, null, null };
            arrGrid[7, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[8, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 1] = new List<string> { null, null, null, null, null, null, null, "gr", null, null };
        } else if (level == 5) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.ARROW_WEST] = 1;
            objectAmounts[Objects.ARROW_NORTH] = 2;

            // Layouts can start at depth index 1, not only 3. Depth 0 is never written by any
            // level, so it always keeps its all-null default.
            arrGrid[1, 2] = new List<string> { null, null, null, null, "hm", null, null, null, null, null };
            arrGrid[2, 2] = new List<string> { null, null, null, null, "gr", null, null, null, null, null };
            // "u1" here and "b1" further down are tokens with a numeric suffix. Levels 10, 14, 16,
            // 19, 20 and 21 also use suffixed tokens, sometimes several different numbers in one
            // level, such as "b1", "b2" and "b3" in level 14.
            arrGrid[3, 2] = new List<string> { null, null, null, null, "u1", null, null, null, null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, null, "gr", "gr", "gr", "gr", null, null };
            arrGrid[5, 2] = new List<string> { null, null, null, null, null, null, null, "gr", null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, null, null, null, null, "gr", null, null };
            arrGrid[7, 2] = new List<string> { null, null, "pl", "gr", "gr", "b1", "gr", "gr", null, null };
        } else if (level == 6) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.PILLOW] = 1;
            tutorialMarkers.Add(new TutorialMarker(false, Objects.PILLOW, null));
            // This marker list is {3, 1, 3}, the same as in level 3. It points at arrGrid[3,
            // 1][3], which holds "gr" in this level as well.
            tutorialMarkers.Add(new TutorialMarker(false, string.Empty, new List<int> { 3, 1, 3 }));
            tutorialMarkers.Add(new TutorialMarker(true, string.Empty, null));

            arrGrid[3, 2] = new List<string> { "pl", "gr", "gr", null, null, null, null, null, null, null };
            arrGrid[3, 1] = new List<string> { null, null, null, "gr", "gr", "hm", null, null, null, null };
        } else if (level == 7) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.PILLOW] = 1;
            objectAmounts[Objects.BOX] = 1;
            objectAmounts[Objects.ARROW_NORTH] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.ARROW_WEST] = 1;

            // This layout uses two rows, 2 and 1. The token at row 2, column 2 is followed by a
            // null at column 3, and row 1 has "gr" at column 3.
            arrGrid[3, 2] = new List<string> { "pl", "gr", "gr", null, "gr", "gr", "gr", null, null, null };
            arrGrid[3, 1] = new List<string> { null, null, null, "gr", null, null, "gr", null, null, null };
            arrGrid[4, 1] = new List<string> { null, null, null, "hm", null, null, "gr", null, null, null };
            arrGrid[5, 1] = new List<string> { null, null, null, "gr", "gr", "gr", "gr", null, null, null };
        } else if (level == 8) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.TRAMPOLINE] = 1;
            tutorialMarkers.Add(new TutorialMarker(false, Objects.TRAMPOLINE, null));
            tutorialMarkers.Add(new TutorialMarker(false, string.Empty, new List<int> { 4, 3, 3 }));
            tutorialMarkers.Add(new TutorialMarker(true, string.Empty, null));

            // The first layout placed at row 3. Its single row has one null gap, at column 4.
            arrGrid[4, 3] = new List<string> { "pl", "gr", "gr", "gr", null, "gr", "gr", "hm", null, null };
        } else if (level == 9) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.TRAMPOLINE] = 1;
            objectAmounts[Objects.ARROW_NORTH] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;

            arrGrid[1, 1] = new List<string> { null, null, null, "hm", null, null, null, null, null, null };
            arrGrid[2, 1] = new List<string> { null, null, null, "u1", null, null, null, null, null, null };
            arrGrid[3, 1] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[4, 1] = new List<string> { "pl", "gr", "gr", "gr", null, null, null, null, null, null };
            arrGrid[5, 1] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[6, 1] = new List<string> { null, null, null, "b1", null, null, null, null, null, null };
            arrGrid[7, 1] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
        } else if (level == 10) {
            // The first two-player level. playerDelay is 3 here, while initialDelay stays 0, so
            // the two delay fields can be set independently.
            players = 2; initialDelay = 0; playerDelay = 3;
            objectAmounts[Objects.TRAMPOLINE] = 2;
            objectAmounts[Objects.ARROW_WEST] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.PILLOW] = 1;

            // In this row "hm" is at column 0 and "pl" at column 2, so the "hm" token does not
            // have to come after "pl" in column order.
            arrGrid[5, 3] = new List<string> { "hm", "u1", "pl", "gr", "gr", null, "gr", "gr", "b1", "gr" };
            // "g2" is another suffixed token. The same level also uses "u1", "b1" and "b2".
            arrGrid[5, 2] = new List<string> { null, null, null, "gr", null, "g2", null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, "b2", null, null, null, null, null, null };
        } else if (level == 11) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.SPRING] = 1;
            tutorialMarkers.Add(new TutorialMarker(false, Objects.SPRING, null));
            tutorialMarkers.Add(new TutorialMarker(false, string.Empty, new List<int> { 4, 2, 4 }));
            tutorialMarkers.Add(new TutorialMarker(true, string.Empty, null));

            // Row 3 and row 2 at depth 4 are set separately. Row 3 fills columns 5 to 7 and row 2
            // fills columns 0 to 4, so between them they cover columns 0 to 7 without overlapping.
            arrGrid[4, 3] = new List<string> { null, null, null, null, null, "gr", "gr", "hm", null, null };
            arrGrid[4, 2] = new List<string> { "pl", "gr", "gr", "gr", "gr", null, null, null, null, null };
        } else if (level == 12) {
            players = 1; initialDelay = 10; playerDelay = 0;
            objectAmounts[Objects.ARROW_WEST] = 1;
            objectAmounts[Objects.ARROW_NORTH] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.PILLOW] = 1;
            objectAmounts[Objects.SPRING] = 2;
            objectAmounts[Objects.BOX] = 1;

            // This branch writes every depth from 1 to 9 for rows 1, 2 and 3, but most of those
            // rows are all-null and so repeat the default grid.
            arrGrid[1, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 3] = new List<string> { null, null, null, null, "hm", null, null, null, null, null };
            arrGrid[3, 3] = new List<string> { null, null, null, null, "gr", null, null, null, null, null };
            arrGrid[4, 3] = new List<string> { null, null, null, null, "gr", null, null, null, null, null };
            arrGrid[5, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[6, 3] = new List<string> { null, null, null, null, "gr", null, null, null, null, null };
            arrGrid[7, 3] = new List<string> { null, null, null, null, "gr", "gr", null, null, null, null };
            arrGrid[8, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[1, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[3, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            // The only filled row at row 2 in this level. It runs from "pl" at column 0 through
            // columns 1 to 6.
            arrGrid[5, 2] = new List<string> { "pl", "gr", "gr", "gr", "gr", "gr", "gr", null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, null, null, null, "gr", null, null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[1, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[3, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[4, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[5, 1] = new List<string> { null, null, null, null, null, null, null, "gr", "gr", null };
            arrGrid[6, 1] = new List<string> { null, null, null, null, null, null, null, null, "gr", null };
            arrGrid[7, 1] = new List<string> { null, null, null, null, null, null, null, "gr", "gr", null };
            arrGrid[8, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
        } else if (level == 13) {
            // This level has two players and a playerDelay of 4, and it sets initialDelay to 0.
            players = 2; initialDelay = 0; playerDelay = 4;
            objectAmounts[Objects.FREEZER] = 1;
            tutorialMarkers.Add(new TutorialMarker(false, Objects.FREEZER, null));
            // The marker list {4, 2, 6} points at arrGrid[4, 2][6], which holds "gr" in the single
            // layout row below.
            tutorialMarkers.Add(new TutorialMarker(false, string.Empty, new List<int> { 4, 2, 6 }));
            tutorialMarkers.Add(new TutorialMarker(true, string.Empty, null));

            arrGrid[4, 2] = new List<string> { "hm", "gr", "pl", "gr", "gr", "gr", "gr", "gr", null, null };
        } else if (level == 14) {
            // The only level with six for both delays. That shows the two delays are separate
            // values that may happen to be equal.
            players = 2; initialDelay = 6; playerDelay = 6;
            objectAmounts[Objects.FREEZER] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;

            // Three differently suffixed "b" tokens sit in one row, at columns 5, 7 and 9. Column
            // 9 is the last index a ten-entry list allows.
            arrGrid[4, 2] = new List<string> { "pl", "gr", "gr", "gr", "gr", "b1", "gr", "b2", "gr", "b3" };
            arrGrid[5, 2] = new List<string> { null, null, null, "g3", null, null, null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, "u2", null, null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, "u1", null, null, null, null, null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, "hm", null, null, null, null, null, null };
        } else if (level == 15) {
            players = 1; initialDelay = 0; playerDelay = 0;
            objectAmounts[Objects.ERASER] = 1;
            tutorialMarkers.Add(new TutorialMarker(false, Objects.ERASER, null));
            // The marker list {3, 2, 3} points at a cell holding "aw" rather than "gr". The marker
            // coordinates only match a non-null cell; they are not always the "gr" token.
            tutorialMarkers.Add(new TutorialMarker(false, string.Empty, new List<int> { 3, 2, 3 }));
            tutorialMarkers.Add(new TutorialMarker(true, string.Empty, null));

            // "aw" appears only in this level's layout.
            arrGrid[3, 2] = new List<string> { "pl", "gr", "gr", "aw", "gr", "hm", null, null, null, null };
        } else if (level == 16) {
            players = 2; initialDelay = 6; playerDelay = 5;
            objectAmounts[Objects.ERASER] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;

            arrGrid[3, 2] = new List<string> { "pl", "gr", "gr", "gr", "gr", "u1", "gr", "hm", null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[5, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, "b1", null, null, null, null, null, null };
        } else if (level == 17) {
            // The largest playerDelay set here, at 10.
            players = 2; initialDelay = 0; playerDelay = 10;
            objectAmounts[Objects.FREEZER] = 1;
            objectAmounts[Objects.PILLOW] = 1;
            // ARROW_SOUTH gets a count of 2 in this level. Any count above 1 comes straight from
            // these assignments.
            objectAmounts[Objects.ARROW_SOUTH] = 2;
            objectAmounts[Objects.ARROW_WEST] = 1;

            arrGrid[3, 2] = new List<string> { "pl", "gr", "gr", "gr", "gr", null, null, null, null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[5, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, "hm", null, null, null, null, null, null };
            arrGrid[3, 1] = new List<string> { null, null, null, null, null, "gr", "gr", null, null, null };
            arrGrid[4, 1] = new List<string> { null, null, null, null, null, null, "gr", null, null, null };
            arrGrid[5, 1] = new List<string> { null, null, null, "gr", "gr", "gr", "gr", null, null, null };
            arrGrid[6, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[7, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
        } else if (level == 18) {
            players = 2; initialDelay = 0; playerDelay = 2;
            objectAmounts[Objects.FREEZER] = 1;
            objectAmounts[Objects.PILLOW] = 1;

            arrGrid[1, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            // Rows 3 and 1 are filled here, and row 2 is left at its all-null default for every
            // depth.
            arrGrid[3, 3] = new List<string> { "pl", "gr", "gr", "gr", null, null, null, null, null, null };
            arrGrid[4, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[5, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[6, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[7, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[1, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[3, 1] = new List<string> { null, null, "hm", "gr", "gr", "gr", "gr", null, null, null };
            arrGrid[4, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[5, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[6, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[7, 1] = new List<string> { null, null, null, null, null, null, null, null, null, null };
        } else if (level == 19) {
            // The largest initialDelay among the levels, at 16, in a single-player level.
            players = 1; initialDelay = 16; playerDelay = 0;
            objectAmounts[Objects.ARROW_EAST] = 2;
            objectAmounts[Objects.ARROW_NORTH] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.SPRING] = 1;
            objectAmounts[Objects.TRAMPOLINE] = 1;

            // Levels 19 and 20 share the same row 2 layout and most of row 3. They differ in
            // player count, object amounts and a few tokens, such as "b2" at [1, 3][5] and "u2" at
            // [8, 3][3] in level 20.
            arrGrid[1, 3] = new List<string> { null, null, null, "gr", "gr", "gr", "gr", null, null, null };
            arrGrid[2, 3] = new List<string> { null, null, null, "gr", null, null, "gr", null, null, null };
            arrGrid[3, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[4, 3] = new List<string> { null, null, null, null, null, null, "gr", null, null, null };
            arrGrid[5, 3] = new List<string> { null, null, null, null, null, null, "gr", "u1", "hm", null };
            arrGrid[6, 3] = new List<string> { null, null, null, null, null, null, "b1", null, null, null };
            arrGrid[7, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[8, 3] = new List<string> { null, null, null, "gr", null, null, "gr", null, null, null };
            arrGrid[9, 3] = new List<string> { null, null, null, "gr", "gr", "gr", "gr", null, null, null };

            arrGrid[1, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[3, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[5, 2] = new List<string> { "pl", "gr", "gr", "gr", null, null, null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
        } else if (level == 20) {
            players = 2; initialDelay = 0; playerDelay = 8;
            // The largest single count in any level: three ARROW_EAST.
            objectAmounts[Objects.ARROW_EAST] = 3;
            objectAmounts[Objects.ARROW_NORTH] = 2;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.SPRING] = 2;
            objectAmounts[Objects.TRAMPOLINE] = 1;
            objectAmounts[Objects.ERASER] = 1;

            arrGrid[1, 3] = new List<string> { null, null, null, "gr", "gr", "b2", "gr", null, null, null };
            arrGrid[2, 3] = new List<string> { null, null, null, "gr", null, null, "gr", null, null, null };
            arrGrid[3, 3] = new List<string> { null, null, null, null, null, null, "gr", null, null, null };
            arrGrid[4, 3] = new List<string> { null, null, null, null, null, null, "gr", null, null, null };
            arrGrid[5, 3] = new List<string> { null, null, null, null, null, null, "gr", "u1", "hm", null };
            arrGrid[6, 3] = new List<string> { null, null, null, null, null, null, "b1", null, null, null };
            arrGrid[7, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[8, 3] = new List<string> { null, null, null, "u2", null, null, "gr", null, null, null };
            arrGrid[9, 3] = new List<string> { null, null, null, "gr", "gr", "gr", "gr", null, null, null };

            arrGrid[1, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[3, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[5, 2] = new List<string> { "pl", "gr", "gr", "gr", null, null, null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, null, "gr", null, null, null, null, null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
        } else if (level == 21) {
            players = 2; initialDelay = 0; playerDelay = 8;
            objectAmounts[Objects.ARROW_EAST] = 1;
            objectAmounts[Objects.ARROW_NORTH] = 1;
            objectAmounts[Objects.ARROW_SOUTH] = 1;
            objectAmounts[Objects.ERASER] = 1;
            objectAmounts[Objects.PILLOW] = 1;

            arrGrid[1, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[3, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[4, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            // This row is fully filled except for a null at column 4. It uses all ten columns,
            // ending with "hm" at column 9.
            arrGrid[5, 3] = new List<string> { "pl", "gr", "gr", "b1", null, "gr", "gr", "gr", "u2", "hm" };
            arrGrid[6, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[7, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[8, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 3] = new List<string> { null, null, null, null, null, null, null, null, null, null };

            arrGrid[1, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[2, 2] = new List<string> { null, null, null, null, "b2", null, null, null, null, null };
            arrGrid[3, 2] = new List<string> { null, null, null, null, "gr", null, null, null, null, null };
            arrGrid[4, 2] = new List<string> { null, null, null, null, "gr", null, null, null, null, null };
            // "g1" sits at the same column 4 as this level's row-2 vertical line. Row 3 above
            // leaves that column null.
            arrGrid[5, 2] = new List<string> { null, null, null, null, "g1", null, null, null, null, null };
            arrGrid[6, 2] = new List<string> { null, null, "gr", null, "gr", null, null, null, null, null };
            arrGrid[7, 2] = new List<string> { null, null, "gr", "gr", "gr", null, null, null, null, null };
            arrGrid[8, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
            arrGrid[9, 2] = new List<string> { null, null, null, null, null, null, null, null, null, null };
        }
    }

    // gets the object at depth, row & col
    public string getObject(int depth, int row, int col) {
        // An out-of-range index returns null, the same value as an empty cell, so callers cannot
        // tell "off the grid" from "nothing here". col is checked against GameController.cols,
        // while each row list holds ten entries.
        if (depth < 0 || depth >= GameController.depth || row < 0 || row >= GameController.rows || col < 0 || col >= GameController.cols) return null;
        // Guards against a row list that has been replaced with null through the public arrGrid
        // field. The constructor itself never leaves a row null.
        if (arrGrid[depth, row] == null || arrGrid[depth, row][col] == null) return null;
        return arrGrid[depth, row][col];
    }

    // sets the object on depth, row & col to the given type
    public void setObjectPosition(int depth, int row, int col, string type) {
        // No bounds or null checks are done here. An out-of-range depth or row throws
        // IndexOutOfRangeException, and an out-of-range col throws ArgumentOutOfRangeException
        // from the List indexer. Passing null as type empties the cell.
        arrGrid[depth, row][col] = type;
    }

    // tells if a tile in the grid is free or not
    public bool tileIsFree(int depth, int row, int col) {
        // Like getObject, an out-of-range position returns true. Any coordinate beyond the grid is
        // reported as free.
        if (depth < 0 || depth >= GameController.depth || row < 0 || row >= GameController.rows || col < 0 || col >= GameController.cols) return true;
        if (arrGrid[depth, row] == null || arrGrid[depth, row][col] == null) return true;
        // A non-null cell counts as free only when its string equals Objects.PLAYER. For example,
        // a cell holding that value returns true, while a cell holding "gr" returns false.
        return arrGrid[depth, row][col] == Objects.PLAYER;
    }
}
