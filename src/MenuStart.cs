/*
 * Title-menu handlers: Start asks MusicPlayer for the title track, and each button loads a scene
 * by name. StartButton sets song 0 so the music stops, then opens Worldmap after a completed game
 * and OpeningCutscene otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuStart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameManager.song = 4;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartButton()
    {
        GameManager.song = 0;

        if (GameManager.gameCompleted)
        {
            SceneManager.LoadScene("Worldmap");
        }
        else
        {
            SceneManager.LoadScene("OpeningCutscene");
        }

    }

    public void OptionsBackButton()
    {
        SceneManager.LoadScene("Title");
    }

    public void OptionsButton()
    {
        SceneManager.LoadScene("Options");
    }

    public void CreditsButton()
    {
        SceneManager.LoadScene("Credits");
    }
}
