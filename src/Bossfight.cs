/*
 * Runs the boss encounter: at Start the boss is placed at a fixed offset from the camera, then it
 * drifts left, bobs on a 0.75 s repeat and picks an attack on a 5 s repeat. An attack sets the
 * animator's AttackNumber and, one second later through a coroutine, either spawns a rocket or
 * starts a laser sweep that Update rotates and then hides. KeyBoss pickups raise the static
 * keysCollected, and Update hides one lock per key. The fourth key ends the fight, stops the
 * repeats and starts a coroutine chain that drops the boss, plays the impact, starts the fade and
 * loads Ending 18 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bossfight : MonoBehaviour
{
    public GameObject Camera;
    public Animator houseAnim;
    public int moveNumber;
    public int attNumber;
    public GameObject rocket;
    public Vector3 rocketPos;
    public GameObject laser;
    public float laserRotation;
    public int laserType;
    public static int keysCollected;
    public GameObject keylock1;
    public GameObject keylock2;
    public GameObject keylock3;
    public GameObject keylock4;
    public bool fallDown;
    public AudioSource impact;
    public GameObject BG;
    public SpriteRenderer BGrenderer;
    public float BGgreen;
    
    // Start is called before the first frame update
    void Start()
    {
        GameManager.song = 5;
        // keysCollected is static and keeps its value across scene loads, so it has to be zeroed
        // here for each new fight.
        keysCollected = 0;
        moveNumber = 1;
        transform.position = new Vector3(Camera.transform.position.x + 6.1f, Camera.transform.position.y - 6.02f, Camera.transform.position.z + 11.5f);
        // InvokeRepeating finds methods by their string names, so renaming moveVert, attackPattern
        // or bgColor stops these calls without a compile error.
        InvokeRepeating("moveVert", 0.0f, 0.75f);
        InvokeRepeating("attackPattern", 3.0f, 5.0f);
        laser.SetActive(false);
        BGgreen = 0.8f;
        BGrenderer.color = new Color(0.6f, BGgreen, 0.9f, 1f);
        InvokeRepeating("bgColor", 1.0f, 0.5f);

    }

    // Update is called once per frame
    void Update()
    {
        impact.volume = GameManager.sfxV;
        if (!GameManager.bossDefeated)
        {
            transform.Translate(Vector2.right * -0.015f);
        }
        
        if(attNumber == 0)
        {
            houseAnim.SetInteger("AttackNumber", 0); //sets animation to idle
        }
        // A sweep turns 0.5 degrees per frame: type 1 runs from 270 up past 360 and type 2 from 90
        // down past 0, 180 frames each, and then the check below hides the laser.
        if(laserType == 1)
        {
            laserRotation += 0.5f;
            laser.transform.eulerAngles = Vector3.forward * laserRotation;
        }
        if (laserType == 2)
        {
            laserRotation -= 0.5f;
            laser.transform.eulerAngles = Vector3.forward * laserRotation;
        }
        if (laserRotation < 0 || laserRotation > 360)
        {
            laserType = 0;
            laser.SetActive(false);
        }
        // Each lock hides when the count reaches its number; because the count only rises, the
        // locks hidden earlier stay hidden.
        if(keysCollected == 1)
        {
            keylock1.SetActive(false);
        }
        if (keysCollected == 2)
        {
            keylock2.SetActive(false);
        }
        if (keysCollected == 3)
        {
            keylock3.SetActive(false);
        }
        // Runs once, as the count then moves past 4; CancelInvoke stops the repeating attacks, bob
        // and colour fade, and attNumber 3 keeps the idle check above off the defeat animation.
        if (keysCollected == 4)
        {
            keylock4.SetActive(false);
            GameManager.bossDefeated = true;
            CancelInvoke();
            attNumber = 3;
            houseAnim.SetInteger("AttackNumber", 3);
            GameManager.song = 0;
            StartCoroutine(fallTimer());
            keysCollected += 1;
        }
        if (fallDown)
        {
           transform.Translate(Vector2.up* -0.03f);
        }

    }

    /// <summary>
    /// Alternates 0.25 up and 0.25 down while always stepping 0.225 left, so each pair of calls
    /// (1.5 s) nets 0.45 left with no vertical change.
    /// </summary>
    private void moveVert()
    {
        if (moveNumber == 1)
        {
            transform.Translate(Vector2.up * 0.25f);
            transform.Translate(Vector2.right * -0.225f);
            moveNumber = 2;
            return;
        }
        if (moveNumber == 2)
        {
            transform.Translate(Vector2.up * -0.25f);
            transform.Translate(Vector2.right * -0.225f);
            moveNumber = 1;
        }
    }

    private void attackPattern()
    {
        // Integer Random.Range excludes its maximum, so this gives 1 or 2.
        attNumber = Random.Range(1, 3);
        if (attNumber == 1)
        {
            houseAnim.SetInteger("AttackNumber", 1);
            StartCoroutine(rocketTimer());
            new WaitForSeconds(5f);
            attNumber = 0;
        }
        if (attNumber == 2)
        {
            houseAnim.SetInteger("AttackNumber", 2);
            StartCoroutine(laserTimer());
            new WaitForSeconds(15f);
            attNumber = 0;
        }
    }
    private IEnumerator rocketTimer()
    {
        yield return new WaitForSeconds(1f);
        spawnRockets();
    }
    private void spawnRockets()
    {
        // The rocket spawns 2.5 right of, 8.5 above and 1 nearer the camera than the boss's
        // current position.
        rocketPos = new Vector3(transform.position.x + 2.5f, transform.position.y + 8.5f, transform.position.z - 1f);
        Instantiate(rocket, rocketPos, transform.rotation);
    }
    private IEnumerator laserTimer()
    {
        yield return new WaitForSeconds(1f);
        startLaser();
    }
    private void startLaser()
    {
        // As with attacks, this picks 1 or 2, which sets the starting angle and the sweep
        // direction.
        laserType = Random.Range(1, 3);
        if(laserType == 1)
        {
            laserRotation = 270;
            laser.transform.eulerAngles = Vector3.forward * laserRotation;
        }
        if (laserType == 2)
        {
            laserRotation = 90;
            laser.transform.eulerAngles = Vector3.forward * laserRotation;
        }
        laser.SetActive(true);
    }
    /// <summary>
    /// Each link waits 5 s except the last: the fall starts at 5 s, the impact plays at 10 s, the
    /// fade starts at 15 s and Ending loads at 18 s after defeat.
    /// </summary>
    private IEnumerator fallTimer()
    {
        yield return new WaitForSeconds(5f);
        fallDown = true;
        StartCoroutine(groundTimer());
    }
    private IEnumerator groundTimer()
    {
        yield return new WaitForSeconds(5f);
        impact.Play();
        StartCoroutine(endTimer());

    }
    private IEnumerator endTimer()
    {
        yield return new WaitForSeconds(5f);
        Fadeout.IsFading = true;
        StartCoroutine(endingTimer());
    }
    private IEnumerator endingTimer()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Ending");
    }

    /// <summary>
    /// Called every 0.5 s until defeat; green drops by 0.2% per call, so 0.8 becomes about 0.655
    /// after 100 calls (50 s).
    /// </summary>
    public void bgColor()
    {
        BGgreen *= 0.998f;
        BGrenderer.color = new Color(0.6f, BGgreen, 0.9f, 1f);
    }

}
