using UnityEngine;

/// <summary>
/// Fixes the frame rate at 60, which the per-frame movement throughout these scripts depends on.
/// </summary>
public class FPSFix : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // VSync is turned off; targetFrameRate has no effect while VSync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
