/*
 * Every frame this reads Mapplayermover.level and rewrites the world-map info panel to match the
 * marker's current stop. Stops 0, 4 and 5 show only a name, blank the stat and medal texts, and
 * turn the whiteScreen renderer on. Any other value turns that renderer off. Stops 1 to 3 then
 * fill in falls, best time and medal captions from GameManager's static per-level fields. Each of
 * those stops shows a medal only while its GameManager flag is set.
 */
using UnityEngine;
using TMPro;

public class MapManager : MonoBehaviour
{
    public TextMeshProUGUI LevelName;
    public TextMeshProUGUI Falls;
    public TextMeshProUGUI BestTime;
    public TextMeshProUGUI MedalInfo1;
    public TextMeshProUGUI MedalInfo2;
    public TextMeshProUGUI MedalInfo3;
    /// <summary>
    /// Each medal object needs a Renderer component; only its enabled flag is switched, so the
    /// object itself stays active.
    /// </summary>
    public GameObject Medal1;
    public GameObject Medal2;
    public GameObject Medal3;
    public GameObject whiteScreen;

    public Mapplayermover Mapplayermover;

    // Start is called before the first frame update
    void Start()
    {
        // Medals start hidden so that nothing shows before the first Update decides for the
        // current level.
        Medal1.GetComponent<Renderer>().enabled = false;
        Medal3.GetComponent<Renderer>().enabled = false;
        Medal2.GetComponent<Renderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // This chain and the three later ifs test disjoint values, so they never both match. A
        // level outside 0 to 5 only hides whiteScreen and leaves every text as the previous stop
        // wrote it.
        if (Mapplayermover.level == 0)
        {
            LevelName.text = "Town";
            Falls.text = "";
            BestTime.text = "";
            MedalInfo1.text = "";
            MedalInfo2.text = "";
            MedalInfo3.text = "";

            // The 0, 4 and 5 branches do not touch the medal renderers, so those keep whatever the
            // last level stop set.
            whiteScreen.GetComponent<Renderer>().enabled = true;

        }
        else if (Mapplayermover.level == 4)
        {
            LevelName.text = "Home";
            Falls.text = "";
            BestTime.text = "";
            MedalInfo1.text = "";
            MedalInfo2.text = "";
            MedalInfo3.text = "";

            whiteScreen.GetComponent<Renderer>().enabled = true;
        }
        else if (Mapplayermover.level == 5)
        {
            LevelName.text = "A New Home";
            Falls.text = "";
            BestTime.text = "";
            MedalInfo1.text = "";
            MedalInfo2.text = "";
            MedalInfo3.text = "";

            whiteScreen.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            whiteScreen.GetComponent<Renderer>().enabled = false;
        }


        if (Mapplayermover.level == 1)
        {
            LevelName.text = "Grassy Cave";
            Falls.text = "Falls: " + GameManager.Level1falls;
            // Built as minutes + ":" + timer, so a timer value under 10 prints without a leading
            // zero.
            BestTime.text = "Best Time: " + GameManager.Level1minutes + ":" + GameManager.Level1timer;
            // These captions are fixed text; whether a medal shows depends only on the GameManager
            // flag, not on these limits.
            MedalInfo1.text = "Finish with 5 or less fails";
            MedalInfo2.text = "Finish in under 0:35";
            MedalInfo3.text = "Finish with 30 coins";

            // Medal1 pairs with the falls caption, Medal2 with the time caption and Medal3 with
            // the coin caption, matching L1M1, L1M2 and L1M3.
            if (GameManager.L1M1)
            {
                Medal1.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal1.GetComponent<Renderer>().enabled = false;
            }

            if (GameManager.L1M2)
            {
                Medal2.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal2.GetComponent<Renderer>().enabled = false;
            }

            if (GameManager.L1M3)
            {
                Medal3.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal3.GetComponent<Renderer>().enabled = false;
            }


        }

        if (Mapplayermover.level == 2)
        {
            LevelName.text = "Dusty Dunes";
            Falls.text = "Falls: " + GameManager.Level2falls;
            // Level 2 reads its own Level2 fields in the same minutes and timer format, so 1 and 5
            // give "Best Time: 1:5".
            BestTime.text = "Best Time: " + GameManager.Level2minutes + ":" + GameManager.Level2timer;
            MedalInfo1.text = "Finish with 5 or less fails";
            MedalInfo2.text = "Finish in under 1:15";
            MedalInfo3.text = "Finish with 30 coins";

            // Each medal is switched on or off every frame, so clearing a flag in GameManager
            // hides the medal at once.
            if (GameManager.L2M1)
            {
                Medal1.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal1.GetComponent<Renderer>().enabled = false;
            }

            if (GameManager.L2M2)
            {
                Medal2.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal2.GetComponent<Renderer>().enabled = false;
            }

            if (GameManager.L2M3)
            {
                Medal3.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal3.GetComponent<Renderer>().enabled = false;
            }


        }

        if (Mapplayermover.level == 3)
        {
            // Chilly City mirrors the two blocks above, using the Level3 fields and the L3 medal
            // flags.
            LevelName.text = "Chilly City";
            Falls.text = "Falls: " + GameManager.Level3falls;
            BestTime.text = "Best Time: " + GameManager.Level3minutes + ":" + GameManager.Level3timer;
            MedalInfo1.text = "Finish with 5 or less fails";
            MedalInfo2.text = "Finish in under 1:05";
            MedalInfo3.text = "Finish with 30 coins";

            if (GameManager.L3M1)
            {
                Medal1.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal1.GetComponent<Renderer>().enabled = false;
            }

            if (GameManager.L3M2)
            {
                Medal2.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal2.GetComponent<Renderer>().enabled = false;
            }

            if (GameManager.L3M3)
            {
                Medal3.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                Medal3.GetComponent<Renderer>().enabled = false;
            }


        }


    }
}
