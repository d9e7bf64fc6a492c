/*
 * Stores the volumes handed to it in GameManager, where MusicPlayer and PlayerController read them
 * each frame.
 */
using UnityEngine;

public class MusicVolume : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void volChange(float vol)
    {
        GameManager.musicV = vol;
    }

    public void sfxChange(float sfxvol)
    {
        GameManager.sfxV = sfxvol;
    }
}
