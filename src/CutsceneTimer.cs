/*
 * Plays the opening cutscene, timed from Start, and then hands off to the first level. Each frame
 * Update recomputes the elapsed seconds and checks fixed thresholds in source order, toggling
 * flags for the walk and the falling star and applying their motion in the same frame. soundCount
 * lets each sound play once. At 28 seconds it sets TimerManager.startLevelTimer, sets
 * GameManager.song to 1 and loads scene 1-1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class CutsceneTimer : MonoBehaviour
{
    public float timer;
    public float timerdiff;
    public GameObject playerDummy;
    public GameObject textbox;
    public GameObject textbox2;
    public Animator dummyAnim;
    public TextMeshProUGUI text;
    public AudioSource txtsfx;
    public AudioClip txtsfxsound;
    public AudioClip impact;
    public bool playermove1;
    public bool starmove;
    public int soundCount;
    public GameObject star;
    public bool jump;
    public float jumpx;
    public float jumpy;
    public GameObject rock;
    // Start is called before the first frame update
    void Start()
    {
        soundCount = 0;
        timerdiff = Time.time;
        playerDummy.GetComponent<Renderer>().enabled = false;
        textbox.GetComponent<Renderer>().enabled = false;
        textbox2.GetComponent<Renderer>().enabled = false;
        starmove = false;
        playermove1 = false;
        // Starting jump steps; Update shrinks them every frame during the jump, so they are set
        // here.
        jumpy = 0.15f;
        jumpx = -0.35f;
    }

    // Update is called once per frame
    void Update()
    {
        txtsfx.volume = GameManager.sfxV;
        timer = Time.time - timerdiff;
        if (timer > 3)
        {
            playerDummy.GetComponent<Renderer>().enabled = true;
        }
        // The walk runs from 5 to 7 s at 0.01 left per frame, with the animator's IsIdle set true
        // for that span and false after it.
        if (timer > 5)
        {
            playermove1 = true;
            dummyAnim.SetBool("IsIdle", true);
        }
        if (timer > 7)
        {
            playermove1 = false;
            dummyAnim.SetBool("IsIdle", false);
        }
        if (playermove1)
        {
            playerDummy.transform.Translate(Vector2.right * -0.01f);
        }
        if (timer > 9)
        {
            textbox.GetComponent<Renderer>().enabled = true;
            textbox2.GetComponent<Renderer>().enabled = true;
            text.text = "Today seems like a good day.";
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
        // The star falls from 13 to 16 s at 0.035 per frame.
        if (timer > 13)
        {
            starmove = true;
        }
        if (timer > 16)
        {
            starmove = false;
        }
        if (starmove)
        {
            star.transform.Translate(Vector2.up * -0.035f);
        }
        if (timer > 17)
        {
            textbox.GetComponent<Renderer>().enabled = true;
            textbox2.GetComponent<Renderer>().enabled = true;
            text.text = "A star! I want it!";
            if (soundCount == 1)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 19)
        {
            textbox.GetComponent<Renderer>().enabled = false;
            textbox2.GetComponent<Renderer>().enabled = false;
            text.text = "";
        }
        if (timer > 20)
        {
            dummyAnim.SetBool("IsJumping", true);
            // From 20 to 22 s each frame moves by the current steps and then shrinks them by 5%,
            // so the total approaches 0.15/0.05 = 3 units up and 0.35/0.05 = 7 units left; the
            // frame rate decides how close it gets.
            if (timer < 22)
            {
                playerDummy.transform.Translate(Vector2.up * jumpy);
                playerDummy.transform.Translate(Vector2.right * jumpx);
                jumpy *= 0.95f;
                jumpx *= 0.95f;
            }
        }
        if (timer > 22)
        {
            rock.transform.Translate(Vector2.up * -0.3f);
        }
        // The dummy falls at the rock's speed but starts 0.2 s later, so it trails the rock.
        if (timer > 22.2)
        {
            playerDummy.transform.Translate(Vector2.up * -0.3f);
        }
        // The two line sounds have raised soundCount to 2 by now, so the impact plays once.
        if (timer > 25 && soundCount == 2)
        {
            txtsfx.PlayOneShot(impact);
            soundCount+=1;
        }
        if (timer > 28)
        {
            TimerManager.startLevelTimer = true;
            Debug.Log(TimerManager.startLevelTimer);
            GameManager.song = 1;
            SceneManager.LoadScene("1-1");
        }
    }
}
