// Plays Unity's part for one pass through the game: it builds each scene's objects when the
// scripts load it, runs the frames, holds the keys, sends the contacts and prints what is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// Acts as the player for one run from the title to the world map. The SceneBuilder hook builds and
// wires each scene's objects when the host loads it. The loop below steps frames, prints each new
// cutscene line and, in 1-1, sends the contacts physics would. The locals are shared: the hook
// fills them and the loop reads them, so each stays null until its scene is built.
MenuStart menu = null;
CutsceneTimer cutscene = null;
PlayerController player = null;
var things = new List<GameObject>();
ScoreScreen score = null;
MapManager map = null;

// Tags each object with its name, so tag lookups find it by name. It also gets a SpriteRenderer,
// which GetComponent<Renderer> finds, and a collider to pass in trigger messages.
GameObject Sprite(string name, float x = 0)
{
    var obj = new GameObject(name) { tag = name };
    obj.transform.position = new Vector3(x, 0, 0);
    obj.AddComponent<SpriteRenderer>();
    obj.AddComponent<Collider2D>();
    return obj;
}

TextMeshProUGUI Text() => new GameObject("Text").AddComponent<TextMeshProUGUI>();

void Fade() => new GameObject("Fade").AddComponent<Fadeout>().fade = Sprite("FadeSprite");

// The host calls this at the end of the Step that loads a scene, after the old scene's objects are
// swept. AddComponent runs Awake at once, before the fields below are set, so scripts see these
// links only from Start, in the next Step.
Host.SceneBuilder = name =>
{
    Console.WriteLine($"== Scene {name}");
    if (name == "Title")
    {
        menu = new GameObject("Menu").AddComponent<MenuStart>();
        new GameObject("FPS").AddComponent<FPSFix>();
        var music = new GameObject("Music") { tag = "music" };
        var musicPlayer = music.AddComponent<MusicPlayer>();
        musicPlayer.finalBattle = music.AddComponent<AudioSource>();
        musicPlayer.L1 = music.AddComponent<AudioSource>();
        musicPlayer.L2 = music.AddComponent<AudioSource>();
        musicPlayer.L3 = music.AddComponent<AudioSource>();
        musicPlayer.Title = music.AddComponent<AudioSource>();
    }
    if (name == "OpeningCutscene")
    {
        cutscene = new GameObject("Cutscene").AddComponent<CutsceneTimer>();
        cutscene.playerDummy = Sprite("Dummy");
        cutscene.dummyAnim = cutscene.playerDummy.AddComponent<Animator>();
        cutscene.textbox = Sprite("Textbox");
        cutscene.textbox2 = Sprite("Textbox2");
        cutscene.text = Text();
        cutscene.txtsfx = cutscene.gameObject.AddComponent<AudioSource>();
        cutscene.txtsfxsound = new AudioClip();
        cutscene.impact = new AudioClip();
        cutscene.star = Sprite("Star");
        cutscene.rock = Sprite("Rock");
    }
    if (name == "1-1")
    {
        var body = Sprite("Player");
        player = body.AddComponent<PlayerController>();
        // The flat floor holds the player up, so its body feels no gravity here.
        player.playerRigidbody = body.AddComponent<Rigidbody2D>();
        player.playerRigidbody.gravityScale = 0;
        player.playerAnim = body.AddComponent<Animator>();
        player.coinSound = body.AddComponent<AudioSource>();
        player.deathSound = body.AddComponent<AudioSource>();
        player.starSound = body.AddComponent<AudioSource>();
        player.smallstar = Sprite("SmallStar");
        player.smallstar.AddComponent<StarMovement>();
        new GameObject("Timer").AddComponent<TimerManager>();
        Fade();
        things.Add(Sprite("Coin", 10));
        things[0].AddComponent<Coin>();
        things.Add(Sprite("Star", 75));
        body.SendMessage("OnCollisionEnter2D", new Collision2D());
        // Press marks the key as pressed in the next frame, the first this scene runs, and it
        // stays held until the score screen releases it.
        Host.Press(KeyCode.RightArrow);
    }
    if (name == "ScoreScreen")
    {
        Host.Release(KeyCode.RightArrow);
        score = new GameObject("Score").AddComponent<ScoreScreen>();
        score.ScoreScreenMessage = Text();
        score.falls = Text();
        score.time = Text();
        score.coin = Text();
        score.Medal1 = Sprite("Medal1");
        score.Medal2 = Sprite("Medal2");
        score.Medal3 = Sprite("Medal3");
        Fade();
    }
    if (name == "Worldmap")
    {
        // The score screen's objects were swept from the scene when this load began, but the
        // fields still reach them, so their texts can be read.
        Console.WriteLine($"{score.falls.text}, {score.time.text}, {score.coin.text}");
        var medals = new[] { score.Medal1, score.Medal2, score.Medal3 }.Where(m => m.GetComponent<Renderer>().enabled);
        Console.WriteLine("Medals shown: " + string.Join(", ", medals.Select(m => m.name)));
        map = new GameObject("Map").AddComponent<MapManager>();
        map.Mapplayermover = Sprite("Cursor").AddComponent<Mapplayermover>();
        map.LevelName = Text();
        map.Falls = Text();
        map.BestTime = Text();
        map.MedalInfo1 = Text();
        map.MedalInfo2 = Text();
        map.MedalInfo3 = Text();
        map.Medal1 = Sprite("Medal1");
        map.Medal2 = Sprite("Medal2");
        map.Medal3 = Sprite("Medal3");
        map.whiteScreen = Sprite("WhiteScreen");
    }
};

// LoadScene only records the scene, and the first Step of this one-second run builds the title, so
// menu is set only after Run.
SceneManager.LoadScene("Title");
Host.Run(1);
menu.StartButton();
// Holds the last text seen, so each cutscene line is printed once, and blank text is skipped.
var line = "";
while (SceneManager.GetActiveScene().name != "Worldmap")
{
    Host.Step();
    if (SceneManager.GetActiveScene().name == "OpeningCutscene" && cutscene.text.text != line)
    {
        line = cutscene.text.text;
        if (line != "")
        {
            Console.WriteLine($"\"{line}\"");
        }
    }
    if (SceneManager.GetActiveScene().name == "1-1")
    {
        // As Unity's physics would: the floor touches the player, and so does what it reaches.
        player.gameObject.SendMessage("OnCollisionStay2D");
        // Iterates over a copy because touched objects are removed from the list inside the loop,
        // and removing each one sends its triggers only once.
        foreach (var thing in things.ToArray())
        {
            // Within half a unit on x counts as contact: the coin sits at 10 and the star at 75.
            if (Math.Abs(thing.transform.position.x - player.transform.position.x) < 0.5f)
            {
                things.Remove(thing);
                thing.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
                player.gameObject.SendMessage("OnTriggerEnter2D", thing.GetComponent<Collider2D>());
            }
        }
    }
}
// The map's behaviours were built at the end of the last Step, so this Step runs their Start
// before their texts are printed.
Host.Step();
Console.WriteLine($"World map: {map.LevelName.text}, {map.Falls.text}, {map.BestTime.text}");
