/*
 * Holds game-wide state in static fields, which keep their values across scene loads and are read
 * and written directly by the scene scripts; the instance methods are empty. Scripts set song, set
 * bossDefeated and gameCompleted as the story advances, and several copy sfxV into their audio
 * volumes every frame.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int deaths;
    public static int totalDeaths;
    public static int Level1falls;
    public static int Level1timer;
    public static int Level1minutes;
    public static int Level2falls;
    public static int Level2timer;
    public static int Level2minutes;
    public static int Level3falls;
    public static int Level3timer;
    public static int Level3minutes;
    public static int coins;
    public static bool L1M1;
    public static bool L1M2;
    public static bool L1M3;
    public static bool L2M1;
    public static bool L2M2;
    public static bool L2M3;
    public static bool L3M1;
    public static bool L3M2;
    public static bool L3M3;
    public static bool bossDefeated;
    public static int song;
    public static int screen = 1;
    public static int level = 1;
    public static float musicV = 0.7f;
    public static float sfxV = 0.9f;
    public static bool gameCompleted;
    public static bool level2done;
    public static bool level3done;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
   
}
