/*
 * Tests the three cutscenes by running the clock to set seconds and checking the shown text,
 * renderers, sounds, GameManager's flags and the scene loaded at the end. Most checks bracket a
 * moment: false at a second, true 0.05 s later, which is three frames at 60 a second.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CutsceneTests : GameTest
{
    /// <summary>
    /// Runs to an absolute second of Time.time, so the times below read as a timeline.
    /// </summary>
    static void RunTo(float seconds) => Host.Run(seconds - Time.time);

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The line is not shown until the given second, and is shown just after it.
    /// </summary>
    static void Says(TextMeshProUGUI text, float seconds, string line)
    {
        RunTo(seconds);
        Assert.NotEqual(line, text.text);
        RunTo(seconds + 0.05f);
        Assert.Equal(line, text.text);
    }

    [Fact]
    public void OpeningShowsItsLinesOnTimeAndLeavesForTheFirstStage()
    {
        var cutscene = Make<CutsceneTimer>();
        var dummy = cutscene.playerDummy.GetComponent<Renderer>();
        var boxes = new[] { cutscene.textbox.GetComponent<Renderer>(), cutscene.textbox2.GetComponent<Renderer>() };
        RunTo(3f);
        Assert.False(dummy.enabled);
        RunTo(3.05f);
        Assert.True(dummy.enabled);

        Says(cutscene.text, 9f, "Today seems like a good day.");
        Assert.All(boxes, box => Assert.True(box.enabled));
        Assert.True(cutscene.txtsfx.isPlaying);
        // soundCount rises by one for each line, reaching 2 after the second.
        Assert.Equal(1, cutscene.soundCount);
        RunTo(11.05f);
        Assert.Equal("", cutscene.text.text);
        Assert.All(boxes, box => Assert.False(box.enabled));
        Says(cutscene.text, 17f, "A star! I want it!");
        Assert.Equal(2, cutscene.soundCount);

        // The empty name shows the first stage is not loaded at 28 s; by 28.05 s it is, with the
        // stage's song and timer set.
        RunTo(28f);
        Assert.Equal("", Scene);
        RunTo(28.05f);
        Assert.Equal("1-1", Scene);
        Assert.Equal(1, GameManager.song);
        Assert.True(TimerManager.startLevelTimer);
    }

    [Fact]
    public void BossIntroSpeaksRaisesTheBossHouseAndLeavesForTheFight()
    {
        var cutscene = Make<BossCutscene>();
        var house = cutscene.house.GetComponent<Renderer>();
        var bossHouse = cutscene.houseboss.GetComponent<Renderer>();
        Says(cutscene.text, 9f, "Finally, I am home.");
        Says(cutscene.text, 13f, "What is that noise?");
        Says(cutscene.text, 23f, ". . .");
        Assert.True(house.enabled);
        Assert.False(bossHouse.enabled);
        RunTo(30.05f);
        // By 30.05 s the house has been swapped for the boss house.
        Assert.False(house.enabled);
        Assert.True(bossHouse.enabled);
        Says(cutscene.text, 35f, "Oh no!");

        RunTo(39.05f);
        Assert.Equal(3f, cutscene.houseboss.transform.localScale.x);
        RunTo(45f);
        Assert.Equal("", Scene);
        RunTo(45.05f);
        Assert.Equal("BossFite", Scene);
    }

    [Fact]
    public void EndingMarksTheGameCompletedShowsTheCreditsAndReturnsToTheTitle()
    {
        var ending = Make<EndingCutscene>();
        // One frame is enough for the completed flag to be set.
        Host.Step();
        Assert.True(GameManager.gameCompleted);

        Says(ending.gameName, 25f, "The   End");
        // Between 35 and 35.05 s the title is replaced by another text that is not empty.
        RunTo(35f);
        Assert.Equal("", ending.gameName.text);
        RunTo(35.05f);
        Assert.NotEqual("", ending.gameName.text);
        Assert.NotEqual("The   End", ending.gameName.text);
        Says(ending.thanks, 37f, "Thank  You  For  Playing!");

        RunTo(45f);
        Assert.Equal("", Scene);
        RunTo(45.05f);
        Assert.Equal("Title", Scene);
    }
}
