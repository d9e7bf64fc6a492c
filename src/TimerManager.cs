using UnityEngine;

public class TimerManager : MonoBehaviour
{
    public static float levelTime;
    public static bool startLevelTimer;

    public static float timerStart;
    public static bool TimerActive;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Setting startLevelTimer from elsewhere records the start time once and clears the flag,
        // so levelTime counts seconds since that frame.
        if(startLevelTimer)
        {
            Debug.Log("A");
            TimerActive = true;
            timerStart = Time.time;
            startLevelTimer = false;
        }

        if(TimerActive){
        // Keeps updating every frame while active, so levelTime must be read at the moment the
        // level ends.
        levelTime = Time.time - timerStart;
        }
    }
}
