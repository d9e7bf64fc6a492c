/*
 * Moves a world-map marker one grid cell per arrow press, and Z enters the level at the current
 * cell. A press clears IsMovable, sets a Moving flag that translates the marker each frame, and
 * starts a coroutine that clears both after 0.3 seconds, so only one step runs at a time. After
 * input, the grid position picks level and the open directions, with some exits opened by
 * GameManager progress flags. MapManager reads level for its panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Mapplayermover : MonoBehaviour
{
    public int level = 1;
    public bool IsMovable = true;

    public bool MovableRight = true;
    public bool MovableLeft = true;
    public bool MovableUp = true;
    public bool MovableDown = true;

    /// <summary>
    /// The grid cells map to levels as follows: (0, -1) is 0, (0, 0) is 1, (1, 0) is 2, (1, -1) is
    /// 3, (1, -2) is 4 and (0, -2) is 5.
    /// </summary>
    public int xlocation;
    public int ylocation;

    public bool MovingRight;
    public bool MovingLeft;
    public bool MovingUp;
    public bool MovingDown;

    // Start is called before the first frame update
    void Start()
    {
        // Song 0 makes MusicPlayer stop every AudioSource. Resetting audioStopped forces that stop
        // to run even if an earlier scene already latched it.
        GameManager.song = 0;

        MusicPlayer.audioStopped = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.RightArrow) && MovableRight && IsMovable)
        {
            // Clearing IsMovable first makes the later direction checks and the Z check fail for
            // the rest of this frame, so with right and up held together, right wins.
            IsMovable = false;
            MovingRight = true;
            // The coordinate changes when the step starts, so the cell rules below switch level
            // and exits to the destination while the marker is still sliding.
            xlocation += 1;
            StartCoroutine(MoveRight());
        }

        if (MovingRight)
        {
            // Moves 6 units a second for 0.3 seconds, so a step covers the same ground at any frame
            // rate.
            transform.Translate(Vector3.right * 6f * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.LeftArrow) && MovableLeft && IsMovable)
        {
            IsMovable = false;
            MovingLeft = true;
            xlocation -= 1;
            StartCoroutine(MoveLeft());
        }

        if (MovingLeft)
        {
            // At 6 units a second for 0.3 seconds, a step covers about 1.8 units, the same as a
            // right step, so left undoes right up to frame timing.
            transform.Translate(Vector3.right * -6f * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.UpArrow) && MovableUp && IsMovable)
        {
            IsMovable = false;
            MovingUp = true;
            ylocation += 1;
            StartCoroutine(MoveUp());
        }

        if (MovingUp)
        {
            transform.Translate(Vector3.up * 6f * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.DownArrow) && MovableDown && IsMovable)
        {
            IsMovable = false;
            MovingDown = true;
            ylocation -= 1;
            StartCoroutine(MoveDown());
        }

        if (MovingDown)
        {
            transform.Translate(Vector3.up * -6f * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.Z) && IsMovable)
        {
            // PlayerController.NextScreen builds later scene names from GameManager.level and
            // screen.
            GameManager.level = level;
            if (level < 4)
            {
                GameManager.song = level;
            }
            

            GameManager.screen = 1;
            GameManager.deaths = 0;
            TimerManager.startLevelTimer = true;

            // Levels 1 to 3 load their first screen; for example, level 2 loads "2-1". Levels 4
            // and 5 load BossCutscene or Ending and leave GameManager.song unchanged.
            if (level < 4)
            {
                SceneManager.LoadScene(level + "-1");
            }
            else
            {
                if (level == 4)
                {
                    SceneManager.LoadScene("BossCutscene");
                }

                if (level == 5)
                {
                    SceneManager.LoadScene("Ending");
                }
            }
        }


        // Each listed cell rewrites level and the four exits every frame, so the exits describe
        // the current cell. A cell not listed here changes neither.
        if (xlocation == 0 && ylocation == -1)
        {
            MovableRight = false;
            MovableLeft = false;
            MovableDown = false;
            MovableUp = true;

            level = 0;
        }

        if (xlocation == 0 && ylocation == 0)
        {
            MovableRight = true;
            MovableLeft = false;
            MovableDown = true;
            MovableUp = false;

            level = 1;
        }

        if (xlocation == 1 && ylocation == 0)
        {
            MovableRight = false;
            MovableLeft = true;


            // The path down to level 3 opens only once level 2 is done; the same holds below for
            // level 3 and the boss stop.
            if (GameManager.level2done)
            {
                MovableDown = true;
            }
            else
            {
                MovableDown = false;
            }

            MovableUp = false;

            level = 2;
        }

        if (xlocation == 1 && ylocation == -1)
        {
            MovableRight = false;
            MovableLeft = false;

            if (GameManager.level3done)
            {
                MovableDown = true;
            }
            else
            {
                MovableDown = false;
            }

            MovableUp = true;

            level = 3;
        }

        if (xlocation == 1 && ylocation == -2)
        {
            MovableRight = false;

            // The left exit to the level 5 stop needs the boss beaten.
            if (GameManager.bossDefeated)
            {
                MovableLeft = true;
            }
            else
            {
                MovableLeft = false;
            }


            MovableDown = false;
            MovableUp = true;

            level = 4;
        }

        if (xlocation == 0 && ylocation == -2)
        {
            MovableRight = true;
            MovableLeft = false;
            MovableDown = false;
            MovableUp = false;

            level = 5;
        }


    }

    /// <summary>
    /// After 0.3 seconds the step ends; if the key is still held, the next Update starts another
    /// step at once.
    /// </summary>
    IEnumerator MoveRight()
    {

        yield return new WaitForSeconds(0.3f);
        MovingRight = false;
        IsMovable = true;

    }

    IEnumerator MoveLeft()
    {

        yield return new WaitForSeconds(0.3f);
        MovingLeft = false;
        IsMovable = true;

    }

    IEnumerator MoveUp()
    {


        yield return new WaitForSeconds(0.3f);
        MovingUp = false;
        IsMovable = true;

    }

    IEnumerator MoveDown()
    {

        yield return new WaitForSeconds(0.3f);
        MovingDown = false;
        IsMovable = true;
    }
}
