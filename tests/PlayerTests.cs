/*
 * Builds a new player for each test, on a body with no gravity, and drives it with arrow keys, Z
 * and X and with collision and trigger messages sent by hand. The tests check the run speed cap,
 * facing and slowing, and ground, air and wall jumps. They also check a flat dash with a cooldown,
 * and that a death or a fall counts once and reloads the same scene. Finally they check that a
 * portal loads the next screen once, and the star's end-of-level sequence through to the score
 * screen.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : GameTest
{
    readonly PlayerController player;

    public PlayerTests()
    {
        player = Player();
    }

    /// <summary>
    /// Looked up on each use, so it reads the body of the player built for this test.
    /// </summary>
    Rigidbody2D Body => player.GetComponent<Rigidbody2D>();

    bool Shows(string parameter) => player.playerAnim.GetBool(parameter);

    void Touch(string tag)
    {
        // Sends the player a trigger entry from a new collider with the given tag.
        player.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>(tag));
    }

    [Fact]
    public void ArrowsPushThePlayerAndTurnItUpToTheSpeedCapAndLettingGoSlowsIt()
    {
        Host.Press(KeyCode.RightArrow);
        Host.Run(0.1f);
        Assert.True(Body.velocity.x > 0);
        // Holding right gives scale x 4; holding left gives -4.
        Assert.Equal(4f, player.transform.localScale.x);
        float fastest = 0;
        for (int frame = 0; frame < 120; frame++)
        {
            Host.Step();
            fastest = Math.Max(fastest, Body.velocity.x);
        }
        // Two more seconds of holding right reach at least 6 but never pass 7.5.
        Assert.InRange(fastest, 6f, 7.5f);

        Host.Release(KeyCode.RightArrow);
        Host.Press(KeyCode.LeftArrow);
        Host.Run(0.5f);
        Assert.True(Body.velocity.x < -5);
        Assert.Equal(-4f, player.transform.localScale.x);
        Host.Release(KeyCode.LeftArrow);
        Host.Run(0.5f);
        Assert.InRange(Body.velocity.x, -2f, 2f);
    }

    [Fact]
    public void ZJumpsFromTheGroundOnceMoreInTheAirAndAwayFromAWall()
    {
        Host.Step();
        // Entering and staying on a collision lets the first Z press jump from the ground.
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        player.gameObject.SendMessage("OnCollisionStay2D");
        Host.Press(KeyCode.Z);
        Host.Step();
        Host.Release(KeyCode.Z);
        Assert.True(Shows("IsJumping"));
        Assert.True(Body.velocity.y > 0);
        // Leaving the collision puts the player in the air.
        player.gameObject.SendMessage("OnCollisionExit2D");

        Body.gravityScale = 30;
        Host.Run(0.5f);
        Assert.True(Shows("IsFalling"));
        Assert.False(Shows("IsJumping"));
        Host.Press(KeyCode.Z);
        Host.Step();
        Assert.True(Shows("IsJumping"));
        Assert.True(Body.velocity.y > 0);
        Host.Release(KeyCode.Z);
        // After the air jump and three seconds of falling, Z gives no more lift: only one jump is
        // allowed in the air.
        Host.Run(3f);
        Host.Press(KeyCode.Z);
        Host.Step();
        Assert.True(Body.velocity.y < 0);

        // Touching a wall while sliding down it, with Z still held.
        player.gameObject.SendMessage("OnCollisionStay2D");
        Assert.True(Shows("IsWallsliding"));
        Host.Step();
        Assert.False(Shows("IsWallsliding"));
        // The frame after the wall slide, the player jumps up and away, moving and facing left.
        Assert.True(Body.velocity.y > 0);
        Assert.True(Body.velocity.x < 0);
        Assert.Equal(-4f, player.transform.localScale.x);
    }

    [Fact]
    public void XDashesFlatTheWayHeldOrFacedOnceACooldown()
    {
        Body.gravityScale = 1;
        Host.Step();
        Host.Press(KeyCode.X);
        Host.Step();
        // Height just as the dash starts. With gravity 1 on the body, the dash must still keep it
        // unchanged.
        var height = player.transform.position.y;
        Host.Run(0.1f);
        Assert.True(Shows("IsDashing"));
        Assert.True(player.dashRight);
        Assert.True(Body.velocity.x > 0);
        Assert.Equal(height, player.transform.position.y);
        Host.Run(0.05f);
        // By 0.15 s after the start the dash is over.
        Assert.False(Shows("IsDashing"));

        Host.Run(0.8f);
        Host.Press(KeyCode.X);
        Host.Step();
        // Under a second after the first dash, X does nothing. 0.3 s later, with left held, it
        // dashes left.
        Assert.False(Shows("IsDashing"));
        Host.Run(0.3f);
        Host.Press(KeyCode.LeftArrow);
        Host.Press(KeyCode.X);
        Host.Step();
        Assert.True(Shows("IsDashing"));
        Assert.True(player.dashLeft);
    }

    [Fact]
    public void DeathCountsOneFallAndReloadsTheSameScene()
    {
        // Copied to a local so the scene builder can swap in the player built by each reload.
        var player = this.player;
        var loads = 0;
        Host.SceneBuilder = name =>
        {
            player = Player();
            loads++;
        };
        SceneManager.LoadScene("1-2");
        // Two frames pass so the first load (loads becomes 1) is done before the death.
        Host.Step();
        Host.Step();
        player.gameObject.SendMessage("OnTriggerEnter2D", Make<Collider2D>("Death"));
        Assert.True(player.deathSound.isPlaying);
        Host.Step();
        Assert.True(player.playerAnim.GetBool("IsDead"));
        // The fall is counted and the scene reloaded together, between 1.2 and 1.3 s after the
        // death.
        Host.Run(1.2f);
        Assert.Equal((0, 1), (GameManager.deaths, loads));
        Host.Run(0.1f);
        Assert.Equal((1, 2), (GameManager.deaths, loads));
        Assert.Equal("1-2", SceneManager.GetActiveScene().name);

        // Another 1.5 s on the count has not risen, so one death counts once.
        Host.Run(1.5f);
        Assert.Equal(1, GameManager.deaths);
        // Falling to y -15.1 also kills the player, with no trigger involved.
        player.transform.position = new Vector3(0, -15.1f, 0);
        Host.Step();
        Assert.True(player.playerAnim.GetBool("IsDead"));
        Host.Run(1.3f);
        Assert.Equal((2, 3), (GameManager.deaths, loads));
    }

    [Fact]
    public void PortalLoadsTheNextScreenOnce()
    {
        var loads = new List<string>();
        // Records each scene name asked for instead of building the scene.
        Host.SceneBuilder = loads.Add;
        GameManager.level = 2;
        Host.Step();
        Touch("Portal");
        Touch("Portal");
        Host.Step();
        Assert.Equal(2, GameManager.screen);
        // Two touches in the same frame load one scene, named from level and screen: 2-2.
        Assert.Equal(new[] { "2-2" }, loads);
    }

    [Fact]
    public void StarEndsTheLevelRaisesTheSmallStarThenFadesToTheScoreScreen()
    {
        Make<TimerManager>();
        TimerManager.startLevelTimer = true;
        Host.Step();
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Host.Run(1f);
        var star = Make<Collider2D>("Star");
        // The star and the player are each told of the touch, as physics would tell both.
        star.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        player.gameObject.SendMessage("OnTriggerEnter2D", star);
        Assert.True(player.starSound.isPlaying);
        var levelTime = TimerManager.levelTime;
        var starHeight = player.smallstar.transform.position.y;

        Host.Step();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Star"));
        Assert.True(Shows("LevelEnding"));
        Assert.True(player.smallstar.GetComponent<Renderer>().enabled);
        Host.Run(1f);
        // The level timer stopped when the star was touched.
        Assert.Equal(levelTime, TimerManager.levelTime);
        // The small star rises about 0.93 in the second after the star.
        Assert.InRange(player.smallstar.transform.position.y - starHeight, 0.92f, 0.94f);
        Host.Run(0.45f);
        // The fade starts between 1.45 and 1.55 s after the star.
        Assert.False(Fadeout.IsFading);
        Host.Run(0.1f);
        Assert.True(Fadeout.IsFading);
        Host.Run(1.4f);
        // The score screen loads between 1.4 and 1.5 s into the fade.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        Assert.Equal("ScoreScreen", SceneManager.GetActiveScene().name);
    }
}
