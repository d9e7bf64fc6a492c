/*
 * Plays the scripted lead-in to the boss fight, timed by the seconds elapsed since Start. Each
 * frame Update recomputes that time and runs a fixed list of threshold checks in source order, so
 * when two cues both match, the later block's settings win for that frame. Flags such as
 * playermovement, cameraRumble and moveall are switched by thresholds and then applied as
 * per-frame motion further down. soundCount lets each cue's one-shot sound play once, and after 45
 * seconds the scene BossFite is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class BossCutscene : MonoBehaviour
{
    public float timer;
    /// <summary>
    /// Time.time captured in Start, so timer counts from when this object started rather than from
    /// game launch.
    /// </summary>
    public float timerdiff;
    public GameObject playerDummy;
    public GameObject textbox;
    public GameObject textbox2;
    public Animator dummyAnim;
    public TextMeshProUGUI text;
    public AudioSource txtsfx;
    public AudioClip txtsfxsound;
    /// <summary>
    /// 0 stands still, 1 walks the dummy right at 0.01 per frame (start to 7 s), 2 walks the dummy
    /// and the cloud left at 0.02 per frame (40 to 44 s).
    /// </summary>
    public int playermovement;
    public GameObject Camera;
    public bool cameraRumble;
    /// <summary>
    /// Step index for one-shot sounds: a cue plays only while this equals its step, then increments
    /// it, so later frames past the same threshold stay silent.
    /// </summary>
    public int soundCount;
    public bool moveall;
    public AudioClip rumble;
    public AudioClip impact;
    public GameObject house;
    public GameObject houseboss;
    public GameObject player;
    public GameObject cloud;
    // Start is called before the first frame update
    void Start()
    {
        timerdiff = Time.time;
        playermovement = 1;
        cameraRumble = false;
        textbox.GetComponent<Renderer>().enabled = false;
        textbox2.GetComponent<Renderer>().enabled = false;
        houseboss.GetComponent<Renderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        txtsfx.volume = GameManager.sfxV;
        timer = Time.time - timerdiff;
        if (timer > 7)
        {
            playermovement = 0;
        }
        if (playermovement == 1)
        {
            playerDummy.transform.Translate(Vector2.right * 0.01f);
        }
        if (timer > 9)
        {
            textbox.GetComponent<Renderer>().enabled = true;
            textbox2.GetComponent<Renderer>().enabled = true;
            text.text = "Finally, I am home.";
            if (soundCount == 0)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 11)
        {
            textbox.GetComponent<Renderer>().enabled = false;
            textbox2.GetComponent<Renderer>().enabled = false;
            text.text = "";
        }
        // Rumble windows are 11 to 13 s and 15 to 23 s; the rumble clip is step 1 and plays once
        // at the first window's start.
        if (timer > 11)
        {
            cameraRumble = true;
            if (soundCount == 1)
            {
                txtsfx.PlayOneShot(rumble);
                soundCount+=1;
            }
        }
        if (timer > 13)
        {
            cameraRumble = false;
        }
        if (timer > 15)
        {
            cameraRumble = true;
        }
        if (timer > 23)
        {
            cameraRumble = false;
        }
        if (cameraRumble)
        {
            // Translate is relative, so each frame's random nudge of up to 0.02 adds to the
            // earlier ones instead of resetting the camera.
            Camera.transform.Translate(Vector2.up * Random.Range(-0.02f, 0.02f));
        }
        // Runs after the 11 s block has hidden the boxes, so from 13 s this reopens them; the 15 s
        // block below closes them again, which is why the blocks must stay in this order.
        if (timer > 13)
        {
            textbox.GetComponent<Renderer>().enabled = true;
            textbox2.GetComponent<Renderer>().enabled = true;
            text.text = "What is that noise?";
            if (soundCount == 0)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 15)
        {
            textbox.GetComponent<Renderer>().enabled = false;
            textbox2.GetComponent<Renderer>().enabled = false;
            text.text = "";
        }
        if (timer > 23)
        {
            textbox.GetComponent<Renderer>().enabled = true;
            textbox2.GetComponent<Renderer>().enabled = true;
            text.text = ". . .";
            if (soundCount == 2)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 25)
        {
            textbox.GetComponent<Renderer>().enabled = false;
            textbox2.GetComponent<Renderer>().enabled = false;
            text.text = "";
        }
        // From 30 to 32 s the plain house is swapped for the boss house sprite while the whole
        // shot rises.
        if (timer > 30)
        {
            moveall = true;
            house.GetComponent<Renderer>().enabled = false;
            houseboss.GetComponent<Renderer>().enabled = true;
            if (soundCount == 3)
            {
                txtsfx.PlayOneShot(impact);
                soundCount+=1;
            }
        }
        if (timer > 32)
        {
            moveall = false;
        }
        if (moveall)
        {
            playerDummy.transform.Translate(Vector2.up * 0.05f);
            Camera.transform.Translate(Vector2.up * 0.05f);
            textbox.transform.Translate(Vector2.up * 0.05f);
            // textbox2 is snapped onto textbox rather than moved separately, so the two stay
            // aligned.
            textbox2.transform.position = textbox.transform.position;
            houseboss.transform.Translate(Vector2.up * 0.05f);
            houseboss.GetComponent<Renderer>().enabled = true;
            cloud.transform.Translate(Vector2.up * 0.05f);
        }
        if (timer > 35)
        {

            textbox.GetComponent<Renderer>().enabled = true;
            textbox2.GetComponent<Renderer>().enabled = true;
            text.text = "Oh no!";
            if (soundCount == 4)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 37)
        {
            textbox.GetComponent<Renderer>().enabled = false;
            textbox2.GetComponent<Renderer>().enabled = false;
            text.text = "";

        }
        // Scale is assigned outright, so repeating it every frame is harmless; the relative drop
        // sits inside the soundCount gate so it happens once, together with the impact sound.
        if (timer > 38)
        {
            houseboss.transform.localScale = new Vector3(2, 2, 1);
            if (soundCount == 5)
            {
                txtsfx.PlayOneShot(impact);
                houseboss.transform.Translate(Vector2.up * -1f);
                soundCount+=1;
            }
        }
        if (timer > 39)
        {
            houseboss.transform.localScale = new Vector3(3, 3, 1);
            if (soundCount == 6)
            {
                txtsfx.PlayOneShot(impact);
                houseboss.transform.Translate(Vector2.up * -2f);
                // The second growth step, to scale 3, shifts the house down 2 and left 1, also
                // once.
                houseboss.transform.Translate(Vector2.right * -1f);
                soundCount+=1;
            }
        }
        if (timer > 40)
        {
            playermovement = 2;
        }
        if (timer > 44)
        {
            playermovement = 0;
        }
        if (playermovement == 2)
        {
            playerDummy.transform.Translate(Vector2.right * -0.02f);
            cloud.transform.Translate(Vector2.right * -0.02f);
        }
        if(timer > 45)
        {
            // Reached on every frame past 45 s until the new scene replaces this one.
            SceneManager.LoadScene("BossFite");
        }
    }
}
