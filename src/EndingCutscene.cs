/*
 * Plays the closing cutscene, timed from Start, and returns to the Title scene after 45 seconds.
 * Start sets the song to 0 and records completion in GameManager.gameCompleted, which FarmerAI
 * reads to choose its dialogue. Each frame Update checks fixed thresholds in source order, driving
 * the dummy's two walks, the dialogue, the camera's rise and the closing texts. soundCount lets
 * each text sound play once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class EndingCutscene : MonoBehaviour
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
    public int playermovement;
    public int soundCount;
    public TextMeshProUGUI gameName;
    public TextMeshProUGUI thanks;
    public GameObject Camera;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.song = 0;
        GameManager.gameCompleted = true;
        timerdiff = Time.time;
        playermovement = 1;
        textbox.GetComponent<Renderer>().enabled = false;
        textbox2.GetComponent<Renderer>().enabled = false;
        gameName.text = "";
        thanks.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        txtsfx.volume = GameManager.sfxV;
        timer = Time.time - timerdiff;
        // The three movement thresholds run in rising order so the latest one wins: walk until 7
        // s, stop, walk again from 15 to 20 s, then stop.
        if (timer > 7)
        {
            playermovement = 0;
        }

        if (timer > 15)
        {
            playermovement = 1;
        }
        if(timer > 20)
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
            text.text = "Finally,  I  am  home.";
            if (soundCount == 0)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 11)
        {
            // The box opened at 9 s stays up; only its text changes, with a second sound.
            text.text = "Again.";
            if (soundCount == 1)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 13)
        {
            textbox.GetComponent<Renderer>().enabled = false;
            textbox2.GetComponent<Renderer>().enabled = false;
            text.text = "";
        }
        if (timer > 22)
        {
            // Movement ended at 20 s, so nothing moves the dummy after it is destroyed here.
            Destroy(playerDummy);
        }
        if (timer > 25)
        {
            gameName.text = "The   End";
            if (soundCount == 2)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        // The first title text is cleared at 30 s, then the camera rises 0.05 per frame until 35
        // s.
        if (timer > 30)
        {
            gameName.text = "";
            if (timer < 35)
            {
                Camera.transform.Translate(Vector2.up * 0.05f);
            }
        }
        if (timer > 35)
        {
            gameName.text = "A  Cube  Named Jimmy";
            if (soundCount == 3)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 37)
        {
            thanks.text = "Thank  You  For  Playing!";
            if (soundCount == 4)
            {
                txtsfx.PlayOneShot(txtsfxsound);
                soundCount+=1;
            }
        }
        if (timer > 45)
        {
            // Loads Title on every frame past 45 s until the scene changes.
            SceneManager.LoadScene("Title");
        }
    }
}
