/*
 * Plays the game end to end through Host commands, then checks GameController's statics, the
 * scene's objects and the printed output. start resets the statics and builds a fresh Host, play
 * goes on from there through the title and the level select into one level, and run sends more
 * commands to the same host. PlayerPrefs.path keeps pointing at this instance's prefs file, so
 * settings outlive a call to start. At 50 frames a second, wait 250 is 5 seconds.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// GameController keeps its state in statics: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    Host host;
    /// <summary>
    /// xUnit builds a new GameTests for each test, so each test has its own empty temporary prefs
    /// file, shared only by its own start and play calls
    /// </summary>
    string prefs = Path.GetTempFileName();

    // the game started afresh through the host, as after a restart, with the saved preferences kept
    string start(params string[] commands)
    {
        PlayerPrefs.path = prefs;
        // these statics outlive each Host, so they are emptied before the new game fills them
        GameController.arrPlayers = new List<Player>();
        GameController.arrObjects = new List<Object>();
        GameController.gameUI = null;
        GameController.menuLevelSelect = null;
        host = new Host();
        return run(commands);
    }

    string run(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands)
            output += host.run(command);
        return output;
    }

    // the level opened from the level select, then the commands
    string play(int level, params string[] commands)
    {
        PlayerPrefs.path = prefs;
        PlayerPrefs.SetInt("highestLevel", level);
        // highestLevel equals the level, so its button is interactable; the title gets 5 s to fade
        // in, the tap opens the level select, and the last 250 frames leave the level risen but
        // not yet started
        start("wait 250", "tap 0 0", "wait 150", "click " + level, "wait 250");
        return run(commands);
    }

    // frames pass until the sound plays
    string waitFor(string sound)
    {
        string output = string.Empty;
        // at most 2000 single frames (40 s); the output comes back whether or not the sound
        // played, so the caller's Contains fails if it never did
        for (int i = 0; i < 2000 && !output.Contains("sound " + sound); i++)
            output += run("wait 1");
        return output;
    }

    static GameObject button(string name)
    {
        // inactive objects are included, so a hidden undo button is still found; null when there
        // is no such button
        return Scene.objects.Find(go => go.name == name && go.GetComponent<Button>() != null);
    }

    static string label(string name)
    {
        return button(name).transform.Find("text").GetComponent<Text>().text;
    }

    static string tile(int aisle, int row, int col)
    {
        // aisle and col are the x and z that the tap command aims at; a box placed on grass shows
        // up one row higher, at row 3 over row 2
        return GameController.levelData.getObject(aisle, row, col);
    }

    [Fact]
    public void StartFadesTheTitleInAndATapOpensTheLevelSelect()
    {
        start("wait 100");
        float alpha = GameObject.Find("title(Clone)").GetComponent<Image>().color.a;
        Assert.True(alpha > 0 && alpha < 1);
        Assert.Equal(1, GameController.scale);

        run("wait 150", "tap 0 0", "wait 150");
        Assert.Null(GameObject.Find("title(Clone)"));
        // on a fresh prefs file only level 1 is open, and locked buttons show no number
        for (int n = 1; n <= 21; n++)
        {
            Assert.Equal(n == 1, button(n.ToString()).GetComponent<Button>().interactable);
            Assert.Equal(n == 1 ? "1" : string.Empty, label(n.ToString()));
        }
        // Host.click passes over buttons that are not interactable, so it reports the miss
        Assert.Contains("no button 2 to press", run("click 2"));

        Assert.Contains("sound click", run("click 1", "wait 200"));
        Assert.Equal(1, GameController.level);
        Assert.Equal("gr", tile(3, 2, 5));
    }

    [Fact]
    public void LevelRisesWithItsObjectsAndPlayersStartAfterTheInitialDelay()
    {
        play(2);
        Assert.Equal(2f, GameObject.Find("hm").transform.position.y);
        foreach (string type in new string[] { "as", "aw", "an", "ae" })
            Assert.Equal("1", label(type));
        Assert.Equal(3f, GameController.arrPlayers[0].playerObject.transform.position.y);
        Assert.Matches("^1 [1-6]s$", GameObject.Find("indicator").GetComponent<Text>().text);
        Assert.False(GameController.gameStarted);

        run("wait 300");
        Assert.True(GameController.gameStarted);
        Assert.Null(GameObject.Find("indicator"));
    }

    [Fact]
    public void PlacingReplacesGrassStacksABoxAndRefusesOtherTiles()
    {
        Assert.Contains("sound place", play(2, "click as", "tap 3 5"));
        Assert.Equal("as", tile(3, 2, 5));
        // the only as is used up, so its button can no longer be pressed, and the selection is
        // cleared
        Assert.Equal("0", label("as"));
        Assert.Contains("no button as to press", run("click as"));
        Assert.Equal(string.Empty, GameController.gameUI.selectedObject);

        // neither the hm tile at 5 5 nor the as just placed at 3 5 takes the aw, so its count
        // stays 1
        run("click aw", "tap 5 5", "tap 3 5");
        Assert.Equal("hm", tile(5, 2, 5));
        Assert.Equal("as", tile(3, 2, 5));
        Assert.Equal("1", label("aw"));

        play(4, "click bx", "tap 3 1");
        Assert.Equal("gr", tile(3, 2, 1));
        // the box goes on top: the grass stays at row 2 and the box sits at row 3
        Assert.Equal("bx", tile(3, 3, 1));
        Assert.Equal("2", label("bx"));
    }

    [Fact]
    public void EraserTurnsAnArrowBackToGrass()
    {
        Assert.Contains("sound erase", play(15, "click eraser", "tap 3 3"));
        Assert.Equal("gr", tile(3, 2, 3));
        Assert.Equal("0", label("eraser"));
    }

    [Fact]
    public void UndoRestoresObjectAndAmountUntilAPlayerStepsOnIt()
    {
        play(16, "click as", "tap 3 2", "click undo");
        Assert.Equal("gr", tile(3, 2, 2));
        Assert.Equal("1", label("as"));
        Assert.False(button("undo").activeSelf);

        // undo reverses only the last action, here the erase, and gives the eraser back
        run("click as", "tap 3 2", "click eraser", "tap 3 2");
        Assert.Equal("gr", tile(3, 2, 2));
        run("click undo");
        Assert.Equal("as", tile(3, 2, 2));
        Assert.Equal("1", label("eraser"));

        play(2, "click ae", "tap 3 5");
        Assert.True(button("undo").activeSelf);
        run("wait 400");
        Assert.False(button("undo").activeSelf);
    }

    [Fact]
    public void TutorialIgnoresTapsOffItsPath()
    {
        play(1, "tap 3 5", "tap 3 0");
        Assert.Equal("gr", tile(3, 2, 5));
        Assert.False(GameController.gameStarted);

        run("click as", "tap 3 0", "tap 3 4");
        Assert.False(GameController.gameStarted);
        Assert.Equal("gr", tile(3, 2, 4));

        // only once the arrow is on 3 5 does the tap on 3 0 start the game and take the pointer
        // away
        run("tap 3 5", "tap 3 0");
        Assert.Equal("as", tile(3, 2, 5));
        Assert.True(GameController.gameStarted);
        Assert.Null(GameObject.Find("pointer(Clone)"));
    }

    [Fact]
    public void MenuButtonLeavesTheLevelForTheLevelSelect()
    {
        play(2, "click menu", "wait 300");
        Assert.Empty(GameController.arrObjects);
        Assert.Null(GameController.gameUI);
        Assert.True(button("2").GetComponent<Button>().interactable);
    }

    [Fact]
    public void MusicAndSoundSwitchesAreSavedAcrossARestart()
    {
        play(2, "click music", "click sound");
        Assert.Equal(0f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal("sound off", label("sound"));
        // with sound off no click is printed, since the audio stub records only clips played above
        // volume 0
        Assert.DoesNotContain("sound click", run("click as"));

        start("wait 1");
        Assert.Equal(0f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume);

        play(2, "click music", "click sound");
        Assert.Equal(0.6f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Contains("sound click", run("click as"));
    }

    [Fact]
    public void WinningLoadsTheNextLevelAndSavesTheHighestLevel()
    {
        string output = play(1, "click as", "tap 3 5", "tap 3 0", "wait 600");
        Assert.Contains("sound win", output);
        Assert.Equal(2, GameController.level);
        Assert.Equal("hm", tile(5, 2, 5));

        // a new Host reading the same prefs file opens level 2 but not level 3
        start("wait 250", "tap 0 0", "wait 150");
        Assert.True(button("2").GetComponent<Button>().interactable);
        Assert.False(button("3").GetComponent<Button>().interactable);
    }

    [Fact]
    public void WinningTheLastLevelOpensTheLevelSelect()
    {
        play(21, "click as", "tap 5 2", "click pi", "tap 6 2", "click ae", "tap 7 2", "click an", "tap 7 4", "tap 5 0", "wait 150", "click eraser", "tap 5 2");
        // 1200 frames, 24 s, to the win; after level 21 the game goes back to the level select
        Assert.Contains("sound win", run("wait 1200"));
        Assert.Null(GameController.gameUI);
        Assert.True(button("21").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PlayerFallingOffDiesInParticlesAndTheLevelStartsAgain()
    {
        play(2);
        LevelData before = GameController.levelData;
        Assert.Contains("sound die", waitFor("die"));
        Assert.Equal(12, Scene.objects.FindAll(go => go.GetComponent<DeadEffect>() != null).Count);

        run("wait 400");
        Assert.Empty(Scene.objects.FindAll(go => go.GetComponent<DeadEffect>() != null));
        // a new LevelData object means level 2 was loaded again, and the list is back to one
        // player
        Assert.NotSame(before, GameController.levelData);
        Assert.Equal(2, GameController.level);
        Assert.Single(GameController.arrPlayers);
    }

    [Fact]
    public void SecondPlayerComesOutAfterTheFirstAndStartsAfterThePlayerDelay()
    {
        play(13, "click fr", "tap 4 6", "tap 4 2", "wait 40");
        Player second = GameController.arrPlayers[1];
        Assert.Equal("riseAndStart", second.state);
        Assert.NotEqual(2, GameController.arrPlayers[0].col);
        Assert.Equal(2, second.col);

        // the second player stays on col 2 for 100 more frames and has moved within the 60 after
        // that, so it leaves 140 to 200 frames (2.8 to 4 s) after the tap on 4 2
        run("wait 100");
        Assert.Equal(2, second.col);
        run("wait 60");
        Assert.NotEqual(2, second.col);
    }

    // movement rules: each level is won only through its object
    [Theory]
    [InlineData(11, "sp", 4, 4, 4, 0)] // a spring jumps up a level
    [InlineData(8, "tr", 4, 3, 4, 0)] // a trampoline jumps two tiles
    [InlineData(6, "pi", 3, 3, 3, 0)] // a pillow catches a fall
    public void ObjectCarriesThePlayerHome(int level, string icon, int aisle, int col, int playerAisle, int playerCol)
    {
        // each row gives the level, the object, the tile to place it on and a second tap; the game
        // must end without a die sound and on the next level
        string output = play(level, "click " + icon, "tap " + aisle + " " + col, "tap " + playerAisle + " " + playerCol, "wait 500");
        Assert.DoesNotContain("sound die", output);
        Assert.Equal(level + 1, GameController.level);
    }

    [Fact]
    public void FreezerTurnsThePlayerIntoABlockThatTurnsTheNextRound()
    {
        string output = play(13, "click fr", "tap 4 6", "tap 4 2", "wait 300");
        Assert.Equal("fp", tile(4, 3, 6));
        Assert.Equal("west", GameController.arrPlayers[0].dir);
        Assert.Contains("sound win", run("wait 400"));
    }

    [Fact]
    public void ButtonLowersTheGatesOfItsNumber()
    {
        play(5, "click an", "tap 7 7", "click aw", "tap 4 7", "click an", "tap 4 4");
        // the gate at aisle 3, row 3, col 4 stays closed until the tap on 7 2 and 150 frames (3 s)
        // clear that tile to null
        Assert.Equal("closed", tile(3, 3, 4));
        run("tap 7 2", "wait 150");
        Assert.Null(tile(3, 3, 4));
        Assert.Contains("sound win", run("wait 600"));
    }
}
