using StandIn;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TitleSetsItsSongAndItsButtonsLoadTheirScenes()
    {
        var menu = Make<MenuStart>();
        Host.Step();
        Assert.Equal(4, GameManager.song);

        void Loads(System.Action button, string scene)
        {
            button();
            Host.Step();
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
        Loads(menu.StartButton, "OpeningCutscene");
        Loads(menu.OptionsButton, "Options");
        Loads(menu.CreditsButton, "Credits");
        Loads(menu.OptionsBackButton, "Title");
        GameManager.gameCompleted = true;
        Loads(menu.StartButton, "Worldmap");
    }
}
