/*
 * Sets a finished stage's level, falls, time and coins in the game's statics, then builds a score
 * screen. It steps the screen until it asks for the world map, recording that request instead of
 * building the scene. The tests check that the screen counts up falls, then time, then coins, and
 * shows one of four messages. They also check that it lights and saves the medals earned, keeps
 * the stage's total falls and best time, marks stages 2 and 3 done, and clears the coins.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ScoreScreenTests : GameTest
{
    string loaded;

    ScoreScreen Show(int level, int falls, float seconds, int coins)
    {
        (GameManager.level, GameManager.deaths, TimerManager.levelTime, GameManager.coins) = (level, falls, seconds, coins);
        // Cleared so that Finish waits for this screen's own load.
        loaded = null;
        Host.SceneBuilder = name => loaded = name;
        return Make<ScoreScreen>();
    }

    /// <summary>
    /// Runs the screen until it fades back to the map.
    /// </summary>
    void Finish()
    {
        StepUntil(() => loaded != null);
        Assert.Equal("Worldmap", loaded);
        Assert.True(Fadeout.IsFading);
        // Coins are back at 0 once the screen hands over to the map.
        Assert.Equal(0, GameManager.coins);
    }

    bool[] Score(int level, int falls, float seconds, int coins)
    {
        var screen = Show(level, falls, seconds, coins);
        Finish();
        return Medals(screen);
    }

    static bool[] Medals(ScoreScreen screen) => new[] { screen.Medal1, screen.Medal2, screen.Medal3 }.Select(m => m.GetComponent<Renderer>().enabled).ToArray();

    [Fact]
    public void CountsFallsTimeAndCoinsAwardsMedalsAndSavesTheStage()
    {
        var screen = Show(1, 4, 64.6f, 30);
        StepUntil(() => screen.falls.text == "Falls: 4");
        Assert.Equal(("Time: 0:00", "Coins: 0"), (screen.time.text, screen.coin.text));
        // 64.6 s shows as 1:05.
        StepUntil(() => screen.time.text == "Time: 1:05");
        Assert.Equal("Coins: 0", screen.coin.text);
        StepUntil(() => screen.coin.text == "Coins: 30");
        Assert.Contains(screen.ScoreScreenMessage.text, new[] { "Good Job!", "Amazing!", "Wonderful!", "Marvelous!" });
        Finish();
        Assert.Equal(new[] { true, false, true }, Medals(screen));
        Assert.Equal((true, false, true), (GameManager.L1M1, GameManager.L1M2, GameManager.L1M3));
        // The best time is kept as whole minutes and seconds: 65 s is stored as 1 and 5.
        Assert.Equal((4, 1, 5), (GameManager.Level1falls, GameManager.Level1minutes, GameManager.Level1timer));

        Assert.Equal(new[] { false, true, false }, Score(1, 5, 35, 29));
        // Falls add up across visits (4 + 5 = 9), and 35 s beats 65 s as the best time.
        Assert.Equal((9, 0, 35), (GameManager.Level1falls, GameManager.Level1minutes, GameManager.Level1timer));
        Score(1, 0, 50, 0);
        // A slower 50 s leaves the best time at 0:35.
        Assert.Equal((0, 35), (GameManager.Level1minutes, GameManager.Level1timer));

        Assert.Equal(new[] { false, true, false }, Score(2, 5, 75, 0));
        Assert.True(GameManager.level2done);
        Assert.Equal(new[] { true, false, false }, Score(3, 0, 66, 0));
        Assert.True(GameManager.level3done);
        // 66 s is kept as 1 minute 6 seconds.
        Assert.Equal((1, 6), (GameManager.Level3minutes, GameManager.Level3timer));
    }
}
