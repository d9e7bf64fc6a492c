/*
 * Runs a three-line conversation with a character when the player is inside its trigger and
 * presses C. The trigger callbacks show the C prompt and set playerInRadius. Each press freezes
 * the player through playerController.IsInCutscene, opens the text boxes and advances
 * cutsceneNumber through NextLine. Update rewrites the top text every frame from cutsceneNumber
 * and picks the set of lines from progress flags in GameManager.
 */
using UnityEngine;
using TMPro;

public class FarmerAI : MonoBehaviour
{
    public GameObject ckey;
    public bool playerInRadius;
    public PlayerController playerController;
    public bool cutsceneOn;
    public int cutsceneNumber;
    public TextMeshProUGUI topText;
    public GameObject textBox;
    public GameObject textBox2;
    // Start is called before the first frame update
    void Start()
    {
        ckey.GetComponent<Renderer>().enabled = false;
        playerInRadius = false;
        cutsceneOn = false;
        cutsceneNumber = 0;
        textBox.GetComponent<Renderer>().enabled = false;
        textBox2.GetComponent<Renderer>().enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
       // GetKeyDown is true only on the frame of the press, so one press advances one line.
       if (Input.GetKeyDown(KeyCode.C)&&playerInRadius==true)
        {
            playerController.IsInCutscene = true;
            textBox.GetComponent<Renderer>().enabled = true;
            textBox2.GetComponent<Renderer>().enabled = true;
            NextLine();
        }
        if (cutsceneNumber == 0)
        {
            topText.text = "";
        }
        if (cutsceneNumber == 1)
        {
            // gameCompleted is checked first, so it outranks level2done; with neither flag set,
            // the greeting lines are shown.
            if (GameManager.gameCompleted)
            {
                topText.text = "Wow,  you  made  it home!";
            }
            else if (GameManager.level2done)
            {
                topText.text = "So  you  want  to  go  home,  huh.";
            }
            else
            {
                topText.text = "Hello  There!";
            }
        }
        if (cutsceneNumber == 2)
        {
            if (GameManager.gameCompleted)
            {
                topText.text = "Or  you  got a  new  one...";
            }
            else if (GameManager.level2done)
            {
                topText.text = "That  doesn't  sound  very  easy.";
            }
            else
            {
                topText.text = "I  am  Alex,  a  farmer  of  these  lands.";
            }
        }
        if (cutsceneNumber == 3)
        {
            if (GameManager.gameCompleted)
            {
                topText.text = "Well,  good  job  anyway.";
            }
            else if (GameManager.level2done)
            {
                topText.text = "Well,  good  luck.";
            }
            else
            {
                topText.text = "I  don't  know  what  you  want,  so  I  can't  help  you  much.";
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            ckey.GetComponent<Renderer>().enabled = true;
            playerInRadius = true;
            Debug.Log("Ez");
        }
    }

    /// <summary>
    /// Leaving closes the boxes and frees the player but keeps cutsceneNumber, so coming back and
    /// pressing C continues from the next line.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            ckey.GetComponent<Renderer>().enabled = false;
            textBox.GetComponent<Renderer>().enabled = false;
            textBox2.GetComponent<Renderer>().enabled = false;
            playerInRadius = false;
            playerController.IsInCutscene = false;
        }
    }
    public void NextLine()
    {
        cutsceneNumber++;
        if (cutsceneNumber > 3)
        {
            cutsceneNumber = 0;
            playerController.IsInCutscene = false;
            ckey.GetComponent<Renderer>().enabled = false;
            textBox.GetComponent<Renderer>().enabled = false;
            textBox2.GetComponent<Renderer>().enabled = false;
            playerInRadius = false;
        }
    }
}
