/*
 * Runs the end-of-level score screen as a chain of counting stages driven from Update. After a 2
 * second wait, a falls count climbs to GameManager.deaths, then a clock climbs to the rounded
 * level time, then a coin count climbs to GameManager.coins. Each stage starts one short coroutine
 * per step, guarded by a bool so only one step is pending at a time, and raises the next stage's
 * flag once its count matches the target. Medal checks then run, the level's falls and best time
 * are written into GameManager, and after a fade the Worldmap scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
public class ScoreScreen : MonoBehaviour
{
    /// <summary>
    /// Holds 1 to 4 after Start and picks which praise message Update shows.
    /// </summary>
    public float textnumber;
    public TextMeshProUGUI ScoreScreenMessage;
    public TextMeshProUGUI falls;
    public TextMeshProUGUI time;
    public TextMeshProUGUI coin;
    public GameObject Medal1;
    public GameObject Medal2;
    public GameObject Medal3;

    /// <summary>
    /// Displayed falls count; starts at 0 and is raised one step at a time by deathCounter until it
    /// equals GameManager.deaths.
    /// </summary>
    public int deaths;
    /// <summary>
    /// True while a deathCounter step is pending, so Update starts at most one at a time.
    /// </summary>
    public bool deathtimerup;
    public bool startCount;
    public bool startTimerCount;

    /// <summary>
    /// Seconds part of the displayed clock, 0 to 59; timerseconds holds whole minutes, so the total
    /// is timer + 60 * timerseconds.
    /// </summary>
    public int timer;
    /// <summary>
    /// Target clock value in whole seconds, copied once in Start.
    /// </summary>
    public float levelTimer;
    public bool coinTimerup;
    public bool startCoinCount;
    public bool timerup;
    public int timerseconds;
    public bool medalTimerStart;
    public bool medalTimerUp;
    public bool endScene;
    public bool doneAddingDeaths;
    public bool Medal1earned;
    public bool Medal2earned;
    public bool Medal3earned;
    /// <summary>
    /// Selects which medal medalAdder may reveal on its current run: 1, then 2, then 3.
    /// </summary>
    public int medalRound;

    public int coins;

    // Start is called before the first frame update
    void Start()
    {
        // Medals stay hidden until medalAdder enables the one earned in its round.
        Medal1.GetComponent<Renderer>().enabled = false;
        Medal2.GetComponent<Renderer>().enabled = false;
        Medal3.GetComponent<Renderer>().enabled = false;
        endScene = false;
        timerseconds = 0;
        timer = 0;
        doneAddingDeaths = false;
        // The int overload of Random.Range excludes the max, so this yields 1, 2, 3 or 4, one per
        // message in Update.
        textnumber = Mathf.Round(Random.Range(1, 5));
        // Rounds the elapsed level time, e.g. 74.6 becomes 75, so the whole-second count in
        // timerCounter can reach it exactly.
        levelTimer = Mathf.Round(TimerManager.levelTime);
        startCount = false;
        startTimerCount = false;
        // Death counting begins only after this 2 second delay.
        StartCoroutine(countStarter());
        medalRound = 1;
        
    }

    // Update is called once per frame
    void Update()
    {
        if(textnumber == 1){
            ScoreScreenMessage.text = "Good Job!";
        }

        if(textnumber == 2){
            ScoreScreenMessage.text = "Amazing!";
        }

        if(textnumber == 3){
            ScoreScreenMessage.text = "Wonderful!";
        }

        if(textnumber == 4){
            ScoreScreenMessage.text = "Marvelous!";
        }

        // Adds one fall per 0.25 s: with 3 deaths the count reaches 3 after about 0.75 s, and only
        // the equal case hands over to the clock stage.
        if(startCount){
            if(deaths < GameManager.deaths && !deathtimerup){
            StartCoroutine(deathCounter());
            deathtimerup = true;
            }else if(deaths == GameManager.deaths){
                startTimerCount = true;
            }
        }

        if(startTimerCount){
            // Each step adds one second every 0.05 s; for a levelTimer of 75 the clock passes
            // 0:59, wraps to 1:00 and stops at 1:15, when the sum equals the target and coins
            // start counting.
            if(timer+60*timerseconds < levelTimer && !timerup){
            StartCoroutine(timerCounter());
            timerup = true;
            }else if(timer+60*timerseconds == levelTimer){
                startCoinCount = true;
            }
        }

        if(startCoinCount){
            // Coins climb by one every 0.1 s until they match GameManager.coins, which then opens
            // the medal stage.
            if(coins < GameManager.coins && !coinTimerup){
            StartCoroutine(coinCounter());
            coinTimerup = true;
            }else if(coins == GameManager.coins){
                medalTimerStart = true;
            }
        }

        

        // medalTimerUp blocks reentry until medalAdder clears it one second later, so each pass
        // starts one medalAdder run; the checks give medal 1 for under 5 falls, medal 2 for a
        // clock under 36, 76 or 66 seconds on levels 1, 2 or 3, and medal 3 for 30 or more coins.
        if(medalTimerStart && !medalTimerUp){
            medalTimerUp = true;
            if(GameManager.level == 1){
                if(deaths < 5){
                    Medal1earned = true;
                }
                if((timerseconds*60)+timer<36){
                    Medal2earned = true;
                }
                if(coins > 29 ){
                    Medal3earned = true;
                }
            }
            if(GameManager.level == 2){
                if(deaths < 5){
                    Medal1earned = true;
                }
                if((timerseconds*60)+timer<76){
                    Medal2earned = true;
                }
                if(coins > 29 ){
                    Medal3earned = true;
                }
            }
            if(GameManager.level == 3){
                if(deaths < 5){
                    Medal1earned = true;
                }
                if((timerseconds*60)+timer<66){
                    Medal2earned = true;
                }
                if(coins > 29 ){
                    Medal3earned = true;
                }
            }
            StartCoroutine(medalAdder());
            endScene = true;
        }
        falls.text = "Falls: "+deaths;
        // Pads seconds below 10 with a zero, so 1 minute 5 seconds reads 1:05; the two conditions
        // together cover every value from 0 to 59.
        if(timer < 10){
        time.text = "Time: "+timerseconds +":" +"0"+timer;
        }

        if(timer > 9){
            time.text = "Time: "+timerseconds +":" + timer;
        }
        coin.text = "Coins: " + coins;

        // doneAddingDeaths lets the save below run on a single frame, so this run's falls are
        // added to the level total once.
        if(endScene){
            StartCoroutine(fadeTimer());
            if(!doneAddingDeaths){
                //saving levels completed
                if(GameManager.level == 2){
                    GameManager.level2done = true;
                }

                if(GameManager.level == 3){
                    GameManager.level3done = true;
                }
                //saving deaths
                if(GameManager.level == 1){
                    GameManager.Level1falls = GameManager.Level1falls + deaths;

                    // Stores this run's time as the best when it beats the saved total, e.g. saved
                    // 1:20 (80 s) against this run's 1:15 (75 s); the else branch covers a saved
                    // time whose parts sum below 1, as with 0:00, which the first test could never
                    // replace.
                    if((GameManager.Level1minutes*60)+GameManager.Level1timer > timerseconds*60+timer){
                        GameManager.Level1minutes= timerseconds;
                        GameManager.Level1timer = timer;
                    }else if(GameManager.Level1minutes  + GameManager.Level1timer < 1){
                        GameManager.Level1minutes= timerseconds;
                        GameManager.Level1timer = timer;
                    }
                    doneAddingDeaths = true;
                }
                if(GameManager.level == 2){
                    GameManager.Level2falls = GameManager.Level2falls + deaths;
                    if((GameManager.Level2minutes*60)+GameManager.Level2timer > timerseconds*60+timer){
                        GameManager.Level2minutes= timerseconds;
                        GameManager.Level2timer = timer;
                    }else if(GameManager.Level2minutes + GameManager.Level2timer < 1){
                        GameManager.Level2minutes= timerseconds;
                        GameManager.Level2timer = timer;
                    }
                    doneAddingDeaths = true;
                }
                if(GameManager.level == 3){
                    GameManager.Level3falls = GameManager.Level3falls + deaths;
                    if((GameManager.Level3minutes*60)+GameManager.Level3timer > timerseconds*60+timer){
                        GameManager.Level3minutes= timerseconds;
                        GameManager.Level3timer = timer;
                    }else if(GameManager.Level3minutes  + GameManager.Level3timer < 1){
                        GameManager.Level3minutes= timerseconds;
                        GameManager.Level3timer = timer;
                    }
                    doneAddingDeaths = true;
                }
            }
            
        }

        
    }

    /// <summary>
    /// Delays the first stage so the screen is shown before any counting starts.
    /// </summary>
    IEnumerator countStarter()
    {
        yield return new WaitForSeconds(2f);
        startCount = true;
    }

    IEnumerator deathCounter()
    {
        yield return new WaitForSeconds(0.25f);
        deaths++;
        deathtimerup = false;
    }

    /// <summary>
    /// Clears timerup only after adding the second, letting Update schedule the next step; reaching
    /// 60 rolls over into one more minute.
    /// </summary>
    IEnumerator timerCounter()
    {
        yield return new WaitForSeconds(.05f);
        timer++;
        timerup = false;
        if(timer == 60){
            timer = 0;
            timerseconds++;
        }
    }

    IEnumerator coinCounter()
    {
        yield return new WaitForSeconds(.1f);
        coins++;
        coinTimerup = false;
        
    }

    /// <summary>
    /// After one second, reveals the medal whose number equals medalRound if it was earned, records
    /// it in GameManager for the current level, then advances medalRound and clears medalTimerUp so
    /// Update starts the next round.
    /// </summary>
    IEnumerator medalAdder()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log(medalRound+Medal3earned.ToString());
        if(Medal1earned && medalRound == 1){
            Medal1.GetComponent<Renderer>().enabled = true;
            if(GameManager.level == 1){
                GameManager.L1M1 = true;
            }
            if(GameManager.level == 2){
                GameManager.L2M1 = true;
            }
            if(GameManager.level == 3){
                GameManager.L3M1 = true;
            }
            
        }else if (Medal2earned && medalRound == 2)
        {
            Medal2.GetComponent<Renderer>().enabled = true;
            if(GameManager.level == 1){
                GameManager.L1M2 = true;
            }
            if(GameManager.level == 2){
                GameManager.L2M2 = true;
            }
            if(GameManager.level == 3){
                GameManager.L3M2 = true;
            }
        }else if(Medal3earned && medalRound == 3){
            Debug.Log("2");
            Medal3.GetComponent<Renderer>().enabled = true;
            if(GameManager.level == 1){
                Debug.Log("3");
                GameManager.L1M3 = true;
            }
            if(GameManager.level == 2){
                GameManager.L2M3 = true;
            }
            if(GameManager.level == 3){
                GameManager.L3M3 = true;
            }
        }
        
        medalRound++;
        medalTimerUp = false;
        
    }

    /// <summary>
    /// Six seconds after starting, clears the message, sets Fadeout.IsFading and starts
    /// returnTimer, which two seconds later resets GameManager.coins to 0 and loads Worldmap.
    /// </summary>
    IEnumerator fadeTimer()
    {
        
        yield return new WaitForSeconds(6f);
        ScoreScreenMessage.text = "";
        
        Fadeout.IsFading = true;
        StartCoroutine(returnTimer());
        
        
    }

    IEnumerator returnTimer()
    {
        yield return new WaitForSeconds(2f);
        GameManager.coins = 0;
        SceneManager.LoadScene("Worldmap");

    }
}
