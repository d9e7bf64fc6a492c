/*
 * Checks the town's farmer and the town camera. A C press starts the farmer's talk and steps it
 * line by line while the player is held in a cutscene, and the opening line depends on the game's
 * progress flags. The camera follows the player's x no further left than -7 and sends the game to
 * the world map once the player goes far enough left.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TownTests : GameTest
{
    [Fact]
    public void FarmerTalksLineByLineHoldingThePlayerWithLinesForTheGamesProgress()
    {
        var farmer = Make<FarmerAI>();
        farmer.playerController = Player();
        var player = farmer.playerController.GetComponent<Collider2D>();
        var prompt = farmer.ckey.GetComponent<Renderer>();
        var box = farmer.textBox.GetComponent<Renderer>();
        Host.Step();
        void Press()
        {
            Host.Press(KeyCode.C);
            Host.Step();
        }

        // Entering the farmer's trigger shows the C prompt.
        farmer.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.True(prompt.enabled);
        Press();
        Assert.Equal("Hello  There!", farmer.topText.text);
        Assert.True(box.enabled);
        Assert.True(farmer.playerController.IsInCutscene);
        Press();
        Assert.Equal("I  am  Alex,  a  farmer  of  these  lands.", farmer.topText.text);
        Press();
        // The third line goes unchecked; the fourth press ends the talk.
        Press();
        Assert.Equal("", farmer.topText.text);
        Assert.False(box.enabled);
        Assert.False(farmer.playerController.IsInCutscene);
        // Once the talk is over, another C press without re-entering the trigger does not restart
        // it.
        Press();
        Assert.Equal("", farmer.topText.text);

        GameManager.level2done = true;
        farmer.gameObject.SendMessage("OnTriggerEnter2D", player);
        // With level2done set, the talk opens with a different line.
        Press();
        Assert.Equal("So  you  want  to  go  home,  huh.", farmer.topText.text);
        GameManager.gameCompleted = true;
        Press();
        Assert.Equal("Or  you  got a  new  one...", farmer.topText.text);
        // Leaving mid-talk hides the box and prompt and frees the player.
        farmer.gameObject.SendMessage("OnTriggerExit2D", player);
        Assert.False(box.enabled);
        Assert.False(prompt.enabled);
        Assert.False(farmer.playerController.IsInCutscene);
    }

    [Fact]
    public void TownCameraFollowsThePlayerNoFurtherLeftThanMinus7AndTheLeftEdgeLeadsToTheMap()
    {
        var camera = Make<TownCamera>();
        camera.player.transform.position = new Vector3(3, 0, 0);
        Host.Step();
        Assert.Equal(3f, camera.transform.position.x, 1);
        camera.player.transform.position = new Vector3(-12, 0, 0);
        Host.Step();
        Assert.Equal(-7f, camera.transform.position.x, 1);

        // At x -20.5 the player has gone far enough left to leave for the map.
        camera.player.transform.position = new Vector3(-20.5f, 0, 0);
        Host.Step();
        Assert.Equal("Worldmap", SceneManager.GetActiveScene().name);
    }
}
