/*
 * Update is driven by GameManager.song. Song 0 stops all audio once, latched by audioStopped.
 * Songs 1 to 5 each stop everything and start one track, latched by musicPlayed. Only the song 0
 * branch clears musicPlayed, so a new track starts only after song has passed through 0.
 */
using UnityEngine;

/// <summary>
/// One persistent music object plays the track chosen by GameManager.song and applies the music
/// volume to its tracks.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public AudioSource finalBattle;
    public AudioSource L1;
    public AudioSource L2;
    public AudioSource L3;
    public AudioSource Title;

    public AudioSource[] allAudio;

    public static bool musicPlayed;
    public static bool audioStopped;

    void Awake()
    {
        // Counting tagged objects finds a copy carried over from an earlier scene, and the newly
        // loaded one then removes itself.
        if (GameObject.FindGameObjectsWithTag("music").Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        audioStopped = false;
    }


    void Update()
    {

        if (GameManager.song == 0)
        {

            if (!audioStopped)
            {
                StopAllAudio();

                musicPlayed = false;

                audioStopped = true;

            }

        }

        if (GameManager.song != 0)
        {
            audioStopped = false;
        }

        // The tracks get the music volume here each frame; sound effects keep the sfx volume their
        // scripts set.
        allAudio = new[] { finalBattle, L1, L2, L3, Title };
        // This runs every frame, so a change to GameManager.musicV reaches the tracks immediately.
        foreach (AudioSource audio in allAudio)
        {
            audio.volume = GameManager.musicV;
        }



        // For example, song 2 after song 0 finds musicPlayed false, so L2 starts, and the latch
        // stops it restarting on the next frame.
        if (GameManager.song == 1)
        {
            if (!musicPlayed)
            {
                musicPlayed = true;
                StopAllAudio();
                L1.Play();
            }
        }

        if (GameManager.song == 2)
        {
            if (!musicPlayed)
            {
                musicPlayed = true;
                StopAllAudio();
                L2.Play();
            }
        }

        if (GameManager.song == 3)
        {
            if (!musicPlayed)
            {
                musicPlayed = true;
                StopAllAudio();
                L3.Play();
            }
        }

        if (GameManager.song == 4)
        {
            if (!musicPlayed)
            {
                musicPlayed = true;
                StopAllAudio();
                Title.Play();
            }
        }

        if (GameManager.song == 5)
        {
            if (!musicPlayed)
            {
                musicPlayed = true;
                StopAllAudio();
                finalBattle.Play();
            }
        }



    }

    public void StopAllAudio()
    {
        // This finds every AudioSource in the loaded scenes, sound effects included, not only the
        // five tracks; Update rebuilds allAudio on the next frame.
        allAudio = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audio in allAudio)
        {
            audio.Stop();
        }
    }
}
