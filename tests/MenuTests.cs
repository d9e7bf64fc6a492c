/*
 * Builds single menu and sound objects and checks their effects after a frame. The title picks
 * song 4, its buttons load their scenes, and Start goes to the map once the game is completed. The
 * option sliders set music and effect volumes, which music tracks and cutscenes apply. The music
 * object plays only the current song's track, and a second music object made by a scene load does
 * not survive. The frame rate is pinned, and the fade darkens by a fixed step each frame.
 */
using System.Linq;
using StandIn;
using UnityEngine;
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

        // Presses a button in code, steps one frame so the load takes effect, and checks the
        // active scene.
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

public class SoundAndScreenTests : GameTest
{
    [Fact]
    public void OptionsSlidersSetTheVolumesThatMusicAndCutscenesApply()
    {
        var sliders = Make<MusicVolume>();
        sliders.volChange(0.3f);
        sliders.sfxChange(0.2f);
        var cutscene = Make<CutsceneTimer>();
        Host.Step();
        // The cutscene takes the effects volume by its first frame. Music arriving later leaves it
        // at 0.2.
        Assert.Equal(0.2f, cutscene.txtsfx.volume);

        var music = Make<MusicPlayer>("music");
        Host.Step();
        Assert.All(new[] { music.L1, music.L2, music.L3, music.Title, music.finalBattle }, track => Assert.Equal(0.3f, track.volume));
        Assert.Equal(0.2f, cutscene.txtsfx.volume);
    }

    [Fact]
    public void MusicPlaysTheChosenSongOnlyAndOneMusicObjectSurvivesSceneLoads()
    {
        var music = Make<MusicPlayer>("music");
        var tracks = new[] { music.L1, music.L2, music.L3, music.Title, music.finalBattle };
        // Song 0 after the battle music must stop it, and the title's song then start.
        foreach (var song in new[] { 1, 2, 3, 5, 4 })
        {
            GameManager.song = song;
            Host.Step();
            // Song n plays the nth track, so song 5 is finalBattle and song 4 is Title; every
            // other track must be stopped.
            Assert.Equal(tracks.Select(t => t == tracks[song - 1]), tracks.Select(t => t.isPlaying));
            GameManager.song = 0;
            Host.Step();
            Assert.DoesNotContain(tracks, t => t.isPlaying);
        }

        // Each scene load now builds a new music object. After the load, only the one made first
        // still carries the tag.
        Host.SceneBuilder = name => Make<MusicPlayer>("music");
        SceneManager.LoadScene("Title");
        Host.Step();
        Assert.Equal(new[] { music.gameObject }, GameObject.FindGameObjectsWithTag("music"));
    }

    [Fact]
    public void FrameRateIsFixedAtSixty()
    {
        Make<FPSFix>();
        Host.Step();
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void FadeStartsFromClearOnceSetAndDarkensEachFrame()
    {
        var fade = Make<Fadeout>();
        // Raised before the fade's first frame, the flag leaves the fade fully clear half a second
        // later.
        Fadeout.IsFading = true;
        Host.Run(0.5f);
        Assert.Equal(0f, fade.fadeRenderer.color.a);

        Fadeout.IsFading = true;
        Host.Step();
        // Each frame after the flag is raised adds 0.025 to alpha.
        Assert.Equal(0.025f, fade.fadeRenderer.color.a);
        Host.Step();
        Assert.Equal(0.05f, fade.fadeRenderer.color.a);
    }
}
