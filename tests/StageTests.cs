/*
 * Checks stage objects one at a time: the level timer, coins, keys and doors, falling spikes,
 * cracked ice, snowball turrets, the desert bug and the scrolling background. Each is made on an
 * empty scene and driven by frames and by collision messages sent by hand. Count reads how many
 * objects carry a tag, which shows whether an object has been destroyed.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    [Fact]
    public void LevelTimerCountsTheSecondsSinceItsFlagWasSet()
    {
        Make<TimerManager>();
        Host.Run(1f);
        // Without the flag the timer stays at 0.
        Assert.Equal(0f, TimerManager.levelTime);
        TimerManager.startLevelTimer = true;
        Host.Run(2f);
        // Two seconds of frames read as 1.95 to 2, within a frame of the time run.
        Assert.InRange(TimerManager.levelTime, 1.95f, 2f);
    }

    [Fact]
    public void CoinCountsOnceForThePlayerAndGoes()
    {
        var player = Player();
        var coin = Make<Coin>("Coin");
        Host.Step();
        // A collider not tagged Player does not count.
        coin.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>());
        Assert.Equal(0, GameManager.coins);
        // Both sides of the touch are told twice, but the coin counts only once.
        for (int touch = 0; touch < 2; touch++)
        {
            coin.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
            player.gameObject.SendMessage("OnTriggerEnter2D", coin.GetComponent<Collider2D>());
        }
        Assert.Equal(1, GameManager.coins);
        Assert.True(player.coinSound.isPlaying);
        Host.Step();
        // The coin is gone a frame later.
        Assert.Equal(0, Count("Coin"));
    }

    [Fact]
    public void KeyOpensItsDoorForThePlayerOnly()
    {
        var key = Make<Key>("Key");
        key.doorScript = Make<Door>();
        Host.Step();
        key.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>());
        Host.Run(0.5f);
        // An untagged touch leaves the door at y 0 and the key in place.
        Assert.Equal(0f, key.doorScript.transform.position.y);
        Assert.Equal(1, Count("Key"));

        key.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>("Player"));
        Host.Run(0.5f);
        // A Player touch raises the door by 3 within half a second and removes the key.
        Assert.Equal(3f, key.doorScript.transform.position.y, 3);
        Assert.Equal(0, Count("Key"));
    }

    [Fact]
    public void SpikeFallsForGoodOnceThePlayerIsBelowAndBreaksOnImpact()
    {
        var spike = Make<FallingSpike>("Spike");
        spike.player = Player();
        spike.transform.position = new Vector3(0, 5, 0);
        spike.player.transform.position = new Vector3(0.6f, 0, 0);
        // With the player 0.6 to the side, the spike does not drop.
        Host.Run(0.5f);
        Assert.Equal(5f, spike.transform.position.y);
        spike.player.transform.position = new Vector3(-0.4f, 0, 0);
        // At 0.4 to the side it starts to fall, and moving the player away afterwards does not
        // stop it.
        Host.Step();
        spike.player.transform.position = new Vector3(9, 0, 0);
        Host.Run(0.5f);
        // 31 frames (the triggering one and 30 more) each drop 0.03: 5 - 0.93 = 4.07.
        Assert.Equal(5f - 31 * 0.03f, spike.transform.position.y, 3);

        // Any collision breaks the spike by the next frame.
        spike.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Host.Step();
        Assert.Equal(0, Count("Spike"));
    }

    [Fact]
    public void CrackedIceBreaksSevenTenthsOfASecondAfterATouch()
    {
        var ice = Make<CrackedIce>("Ice");
        Host.Step();
        ice.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>());
        Assert.True(ice.iceAnim.GetBool("Touched"));
        // The ice is still there 0.68 s after the touch and gone by 0.73 s.
        Host.Run(0.68f);
        Assert.Equal(1, Count("Ice"));
        Host.Run(0.05f);
        Assert.Equal(0, Count("Ice"));
    }

    [Fact]
    public void TurretsFireTheirSnowballsEachCycleAndSnowballsFlyTillOutOfRange()
    {
        // Makes a snowball prefab with its tag and its moving script, so each shot can be counted
        // by tag.
        GameObject Shot<T>(string tag) where T : Component, new()
        {
            var prefab = Host.Prefab(tag);
            prefab.tag = tag;
            prefab.AddComponent<T>();
            return prefab;
        }
        var shots = new[] { Shot<SnowballRight>("Right"), Shot<SnowballDown>("Down"), Shot<SnowballLeft>("Left"), Shot<SnowballUp>("Up") };
        var ways = new[] { new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0), new Vector2(0, 1) };
        var angles = new[] { 0f, 270f, 180f, 90f };
        // Turret directions 1 to 4 pick right, down, left and up; each turret starts turned 45
        // degrees.
        var turrets = Enumerable.Range(1, 4).Select(direction =>
        {
            var turret = Make<Turret>();
            (turret.direction, turret.initialDelay, turret.shootDelay) = (direction, 0.5f, 2f);
            (turret.snowballRight, turret.snowballDown, turret.snowballLeft, turret.snowballUp) = (shots[0], shots[1], shots[2], shots[3]);
            turret.transform.eulerAngles = new Vector3(0, 0, 45);
            return turret;
        }).ToArray();

        StepUntil(() => Count("Right") > 0);
        // The first shots come between 1.1 and 1.15 s.
        Assert.InRange(Time.time, 1.1f, 1.15f);
        var first = shots.Select(s => GameObject.FindGameObjectsWithTag(s.tag).Single()).ToArray();
        for (int i = 0; i < 4; i++)
        {
            // Each snowball appears 0.3 from its turret, along its way.
            Assert.Equal(0.3f * ways[i].x, first[i].transform.position.x, 3);
            Assert.Equal(0.3f * ways[i].y, first[i].transform.position.y, 3);
            // Each turret has been turned to face its own direction.
            Assert.Equal(angles[i], turrets[i].transform.eulerAngles.z);
        }
        Host.Step();
        for (int i = 0; i < 4; i++)
        {
            // One frame later each snowball has moved 0.05 further.
            Assert.Equal(0.35f * ways[i].x, first[i].transform.position.x, 3);
            Assert.Equal(0.35f * ways[i].y, first[i].transform.position.y, 3);
        }
        Host.Run(1.3f);
        // The next shots come between about 1.3 and 2.1 s after the first.
        Assert.All(shots, s => Assert.Equal(1, Count(s.tag)));
        Host.Run(0.8f);
        Assert.All(shots, s => Assert.Equal(2, Count(s.tag)));

        Host.Run(4.3f);
        // The first snowballs are still there 4.3 s later and gone 0.3 s after that, out of range.
        Assert.All(first, s => Assert.Contains(s, GameObject.FindGameObjectsWithTag(s.tag)));
        Host.Run(0.3f);
        Assert.All(first, s => Assert.DoesNotContain(s, GameObject.FindGameObjectsWithTag(s.tag)));

        var right = GameObject.FindGameObjectsWithTag("Right").First();
        // A snowball touching any collider is gone the next frame.
        right.SendMessage("OnTriggerEnter2D", Make<Collider2D>());
        Host.Step();
        Assert.DoesNotContain(right, GameObject.FindGameObjectsWithTag("Right"));
    }

    [Fact]
    public void DesertBugPatrolsAndTurnsWhenStoppedOrAtDeath()
    {
        // Twice the physics rate, so some frames pass with no physics step.
        Host.FrameRate = 120;
        var bug = Make<DesertBug>();
        bug.bugRB = bug.gameObject.AddComponent<Rigidbody2D>();
        bug.bugRB.gravityScale = 0;
        // Off at 1 a second, then 2 a second faster each second of play, at any frame rate.
        Host.Run(0.25f);
        // 1 + 2 × 0.25 = 1.5, checked to two places.
        Assert.Equal(1.5f, bug.bugRB.velocity.x, 2);

        // A wall holds it still for a physics step; it turns once.
        bug.bugRB.constraints = RigidbodyConstraints2D.FreezePositionX;
        Host.Run(1 / 60f);
        bug.bugRB.constraints = RigidbodyConstraints2D.None;
        Host.Run(1f);
        // A second later the turn shows: scale x -1 and moving left.
        Assert.Equal(-1f, bug.transform.localScale.x);
        Assert.True(bug.bugRB.velocity.x < 0);

        // A Death-tagged trigger turns the bug back the other way.
        bug.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>("Death"));
        Host.Run(1f);
        Assert.Equal(1f, bug.transform.localScale.x);
        Assert.True(bug.bugRB.velocity.x > 0);

        // Over 2 a second, it slows back.
        bug.bugRB.velocity = new Vector2(3, 0);
        Host.Run(1f);
        Assert.InRange(bug.bugRB.velocity.x, 2f, 2.5f);
    }

    [Fact]
    public void BackgroundScrollsLeftAndWrapsPastMinus25()
    {
        var piece = Make<BGmover>();
        Host.Step();
        // Each frame moves the piece 0.01 to the left.
        Assert.Equal(-0.01f, piece.transform.position.x);
        piece.transform.position = new Vector3(-24.995f, 0, 0);
        Host.Step();
        // -24.995 - 0.01 = -25.005, which is past -25, so the piece jumps 66 to the right: 40.995.
        Assert.Equal(40.995f, piece.transform.position.x, 3);
    }
}
