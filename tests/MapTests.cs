/*
 * Drives the world-map cursor with held and tapped arrow keys and Z. It checks which place the
 * cursor stands on, and that a tile step covers the same distance at 30 and 60 frames a second. It
 * also checks which scenes Z enters, what the game's statics become on entry, and that the ways
 * past places 2, 3 and 4 stay shut until their flags are set. A second test sets the cursor's grid
 * position directly and reads the side panel's texts, medal renderers and white screen, first for
 * a stage and then for the town.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void CursorMovesTileByTileThroughOpenWaysAndEntersTheChosenPlace()
    {
        var cursor = Make<Mapplayermover>();
        // Kept across scene loads, so the moves after each Enter still act on this same cursor.
        Object.DontDestroyOnLoad(cursor.gameObject);
        // Taps a key for one frame and checks the place reached in that same frame. It then waits
        // 0.3 s so the next tap is not lost in the pause between moves.
        void Move(KeyCode key, int level)
        {
            Host.Press(key);
            Host.Step();
            Host.Release(key);
            Assert.Equal(level, cursor.level);
            Host.Run(0.3f);
        }
        // Taps Z for one frame and checks that the load has already happened by the end of that
        // frame.
        void Enter(string scene)
        {
            Host.Press(KeyCode.Z);
            Host.Step();
            Host.Release(KeyCode.Z);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }

        Host.Press(KeyCode.RightArrow);
        Host.Step();
        Host.Release(KeyCode.RightArrow);
        // Left is held right after a move. The cursor stays at 2 for at least 0.25 s and has
        // reached 1 by 0.35 s, so a held key repeats only after a pause.
        Host.Press(KeyCode.LeftArrow);
        Host.Run(0.25f);
        Assert.Equal(2, cursor.level);
        Host.Run(0.1f);
        Assert.Equal(1, cursor.level);
        Host.Release(KeyCode.LeftArrow);
        Host.Run(0.3f);
        // A step covers the same ground at 30 frames a second as at 60, give or take a frame.
        var x = cursor.transform.position.x;
        Move(KeyCode.RightArrow, 2);
        var step = cursor.transform.position.x - x;
        Move(KeyCode.LeftArrow, 1);
        Host.FrameRate = 30;
        Move(KeyCode.RightArrow, 2);
        Assert.Equal(x + step, cursor.transform.position.x, 0.15f);
        Move(KeyCode.LeftArrow, 1);
        Host.FrameRate = 60;

        Move(KeyCode.DownArrow, 0);
        Move(KeyCode.UpArrow, 1);
        // These values are nonzero so the assertion shows that entering a stage resets deaths to 0
        // and screen to 1, and picks song 1.
        GameManager.deaths = 2;
        GameManager.screen = 3;
        Enter("1-1");
        Assert.Equal((1, 1, 1, 0), (GameManager.level, GameManager.song, GameManager.screen, GameManager.deaths));
        Assert.True(TimerManager.startLevelTimer);

        // From place 2 the way down is shut until level2done is set. A frame passes after each
        // flag before the next tap.
        Move(KeyCode.RightArrow, 2);
        Move(KeyCode.DownArrow, 2);
        GameManager.level2done = true;
        Host.Step();
        Move(KeyCode.DownArrow, 3);
        Move(KeyCode.DownArrow, 3);
        GameManager.level3done = true;
        Host.Step();
        Move(KeyCode.DownArrow, 4);
        // Z at place 4 enters the boss cutscene. The way left from place 4 opens only once
        // bossDefeated is set.
        Enter("BossCutscene");
        Move(KeyCode.LeftArrow, 4);
        GameManager.bossDefeated = true;
        Host.Step();
        Move(KeyCode.LeftArrow, 5);
        Enter("Ending");
    }

    [Fact]
    public void PanelShowsTheStageUnderTheCursorWithItsOwnMedalsAndBlanksTheTown()
    {
        var panel = Make<MapManager>();
        panel.Mapplayermover = Make<Mapplayermover>();
        // xlocation 1 shows the stage with the Level2 stats. Only that stage's first medal must
        // light, even though medals of other stages are also set.
        panel.Mapplayermover.xlocation = 1;
        GameManager.Level2falls = 3;
        GameManager.Level2minutes = 1;
        // 1 minute and 15 seconds read as 1:15.
        GameManager.Level2timer = 15;
        GameManager.L2M1 = true;
        GameManager.L1M2 = true;
        GameManager.L3M3 = true;
        Host.Run(0.1f);
        Assert.Equal("Dusty Dunes", panel.LevelName.text);
        Assert.Equal("Falls: 3", panel.Falls.text);
        Assert.Equal("Best Time: 1:15", panel.BestTime.text);
        Assert.Equal("Finish with 5 or less fails", panel.MedalInfo1.text);
        Assert.Equal("Finish in under 1:15", panel.MedalInfo2.text);
        Assert.Equal("Finish with 30 coins", panel.MedalInfo3.text);
        Assert.Equal(new[] { true, false, false }, new[] { panel.Medal1, panel.Medal2, panel.Medal3 }.Select(m => m.GetComponent<Renderer>().enabled));
        Assert.False(panel.whiteScreen.GetComponent<Renderer>().enabled);

        // At this grid position the panel shows Town, blanks every stat and medal line, and
        // switches the white screen on.
        panel.Mapplayermover.xlocation = 0;
        panel.Mapplayermover.ylocation = -1;
        Host.Run(0.1f);
        Assert.Equal("Town", panel.LevelName.text);
        Assert.All(new[] { panel.Falls, panel.BestTime, panel.MedalInfo1, panel.MedalInfo2, panel.MedalInfo3 }, text => Assert.Equal("", text.text));
        Assert.True(panel.whiteScreen.GetComponent<Renderer>().enabled);
    }
}
