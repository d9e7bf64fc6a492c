/*
 * Tests the boss fight, its camera and its rockets by stepping the host's frames. They check
 * positions, animator parameters, colours, GameManager's static flags and scene loads against the
 * seconds they should happen at. The long test runs attacks until rockets and both laser sweeps
 * are seen, collects the four keys, then follows the defeat through fall, impact, fade and the
 * loading of Ending.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BossTests : GameTest
{
    /// <summary>
    /// Time.time is Frame / FrameRate, and Run rounds seconds times the rate to frames. From frame
    /// 1, RunTo(2.05) runs round((2.05 - 1/60) * 60) = 122 frames, ending at frame 123.
    /// </summary>
    static void RunTo(float seconds) => Host.Run(seconds - Time.time);

    [Fact]
    public void BossAttacksUntilFourKeysThenFallsAndTheEndingLoads()
    {
        var boss = Make<Bossfight>();
        boss.rocket = Host.Prefab("Rocket");
        boss.rocket.tag = "Rocket";
        boss.rocket.AddComponent<Rocket>();
        boss.Camera.transform.position = new Vector3(1, 2, -10);
        // Set to 3 so the next check shows the first frame puts the count back to 0.
        Bossfight.keysCollected = 3;
        Host.Step();
        Assert.Equal((5, 0), (GameManager.song, Bossfight.keysCollected));
        // Placed from the camera, then its first frame's step left and hop.
        Assert.Equal(1 + 6.1f - 0.015f - 0.225f, boss.transform.position.x, 3);
        Assert.Equal(2 - 6.02f + 0.25f, boss.transform.position.y, 3);
        Assert.Equal(1.5f, boss.transform.position.z, 3);
        Assert.False(boss.laser.activeSelf);
        var x = boss.transform.position.x;
        RunTo(2.05f);
        Assert.True(boss.transform.position.x < x);
        // Three factors of 0.998 on 0.8 give about 0.7952 by 2.05 s.
        Assert.Equal(0.8f * 0.998f * 0.998f * 0.998f, boss.BGrenderer.color.g, 5);

        // Every 5 s from 3 s, rockets or the laser; run attacks till rockets and both sweeps were seen.
        var seen = new HashSet<float>();
        // Attacks come at 3, 8, 13 s and so on. seen gets 0 for a rocket and 270 or 90 for a
        // sweep, so three entries mean all were seen, and the guard gives up after 20 attacks.
        for (float attack = 3; seen.Count < 3; attack += 5)
        {
            Assert.True(attack < 100, "rockets and both sweeps not seen");
            RunTo(attack);
            Assert.Equal(0, boss.houseAnim.GetInteger("AttackNumber"));
            // AttackNumber is still 0 at the attack second and is set one frame later.
            RunTo(attack + 1 / 60f);
            var kind = boss.houseAnim.GetInteger("AttackNumber");
            RunTo(attack + 1 + 1 / 60f);
            var at = boss.transform.position;
            if (kind == 1)
            {
                // The prefab is kept out of the scene, so only copies are found, and Last is the
                // newest because new objects are appended.
                var rocket = GameObject.FindGameObjectsWithTag("Rocket").Last();
                Assert.Equal(at.x + 2.5f, rocket.transform.position.x, 3);
                Assert.Equal(at.y + 8.5f, rocket.transform.position.y, 3);
                seen.Add(0);
            }
            else
            {
                Assert.Equal(2, kind);
                Assert.True(boss.laser.activeSelf);
                var angle = boss.laser.transform.eulerAngles.z;
                Assert.Contains(angle, new[] { 270f, 90f });
                Host.Step();
                // One frame on, a sweep from 270 has moved up by 0.5 and one from 90 down by 0.5.
                Assert.Equal(angle == 270 ? 270.5f : 89.5f, boss.laser.transform.eulerAngles.z);
                RunTo(attack + 4.1f);
                Assert.False(boss.laser.activeSelf);
                seen.Add(angle);
            }
        }

        var player = Make<Collider2D>("Player");
        var keys = Enumerable.Range(0, 4).Select(k => Make<KeyBoss>()).ToArray();
        var locks = new[] { boss.keylock1, boss.keylock2, boss.keylock3 };
        for (int k = 0; k < 3; k++)
        {
            keys[k].gameObject.SendMessage("OnTriggerEnter2D", player);
            keys[k].gameObject.SendMessage("OnTriggerEnter2D", player);
            Host.Step();
            Assert.Equal(k + 1, Bossfight.keysCollected);
            // After k + 1 keys, the first k + 1 locks are off and the rest on; for k = 0 that is
            // off, on, on.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i > k), locks.Select(l => l.activeSelf));
        }
        keys[3].gameObject.SendMessage("OnTriggerEnter2D", player);
        var defeat = Time.time;
        Host.Step();
        Assert.False(boss.keylock4.activeSelf);
        Assert.True(GameManager.bossDefeated);
        Assert.Equal(0, GameManager.song);
        var green = boss.BGrenderer.color.g;
        var height = boss.transform.position.y;
        for (int frame = 0; frame < 300; frame++)
        {
            Host.Step();
            Assert.Equal(3, boss.houseAnim.GetInteger("AttackNumber"));
        }
        Assert.Equal(green, boss.BGrenderer.color.g);
        Assert.Equal(height, boss.transform.position.y);
        RunTo(defeat + 5.2f);
        Assert.True(boss.transform.position.y < height);
        Assert.False(boss.impact.isPlaying);
        RunTo(defeat + 10.1f);
        Assert.True(boss.impact.isPlaying);
        Assert.Equal(GameManager.sfxV, boss.impact.volume);
        // The fall and its impact run once.
        boss.impact.Stop();
        Host.Step();
        Assert.False(boss.impact.isPlaying);
        Assert.False(Fadeout.IsFading);
        RunTo(defeat + 15.1f);
        Assert.True(Fadeout.IsFading);
        // Ending loads between 18 and 18.1 s after the defeat, and the scene name stays empty
        // until then.
        RunTo(defeat + 18f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        RunTo(defeat + 18.1f);
        Assert.Equal("Ending", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BossCameraDriftsLeftUntilTheBossIsDefeated()
    {
        var camera = Make<BossCam>();
        Host.Run(0.5f);
        // Thirty frames move it to -0.6, and once bossDefeated is set it stays there.
        Assert.Equal(-0.6f, camera.Camera.transform.position.x, 3);
        GameManager.bossDefeated = true;
        Host.Run(0.5f);
        Assert.Equal(-0.6f, camera.Camera.transform.position.x, 3);
    }

    [Fact]
    public void RocketDriftsDownForASecondThenSpeedsLeftAndGoesAfterFive()
    {
        var rocket = Make<Rocket>("Rocket");
        Host.Step();
        var drop = rocket.transform.position.y;
        Assert.InRange(drop, -0.09f, 0f);
        Assert.Equal(-0.01f, rocket.transform.position.x, 5);
        Host.Run(0.5f);
        // Expects 31 equal drops: the first frame plus the 30 of the half second.
        Assert.Equal(31 * drop, rocket.transform.position.y, 4);

        RunTo(1.05f);
        var height = rocket.transform.position.y;
        RunTo(2.6f);
        var x = rocket.transform.position.x;
        Host.Step();
        // By 2.6 s it moves 0.175 left each frame and no longer falls.
        Assert.Equal(-0.175f, rocket.transform.position.x - x, 4);
        Assert.Equal(height, rocket.transform.position.y, 4);
        RunTo(5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Rocket"));
        RunTo(5.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Rocket"));
    }
}
