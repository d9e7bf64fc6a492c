/*
 * Runs a 2D platformer character on a Rigidbody2D. Each Update reads horizontal input and applies
 * forces for running, a soft speed cap, turning and braking. It then handles jump, double jump,
 * dash, wall jump, falling death and the level-end sequence. Contact state comes from the
 * collision callbacks, where any contact counts as ground. Short coroutines end dashes, open the
 * double jump, reload the scene after a death, and move on to ScoreScreen after the star.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// This allows the first jump. Landing and resting contact set it; the jump, leaving contact
    /// and wallTimer clear it.
    /// </summary>
    public bool jumpLeft = true;

    public float hInput;
    public bool grounded;
    /// <summary>
    /// Marks that the body has started falling, so the next frame with vertical speed of exactly 0
    /// counts as a landing.
    /// </summary>
    public bool jumpTime;

    public Rigidbody2D playerRigidbody;

    public bool canMove = true;

    public bool dashRight;
    public bool dashLeft;

    public bool dashOnCooldown;

    public bool doubleJumpLeft;

    public bool doubleJumpAvalible;

    public Animator playerAnim;

    public bool wallslide;

    /// <summary>
    /// Holds the last non-zero facing; dash and wall jump use it when no direction is held.
    /// </summary>
    public int lastHinput = 1;

    public bool lastYvelocity;

    public bool isDead;

    public bool levelOver;

    public int level = 1;

    public int screen = 1;

    public GameObject smallstar;

    public StarMovement smallstarscript;

    public bool portalEntered;

    public bool IsInCutscene;

    public AudioSource coinSound;

    public AudioSource deathSound;

    public AudioSource starSound;

    // Start is called before the first frame update
    void Start()
    {
        playerRigidbody = GetComponent<Rigidbody2D>();

        lastHinput = 1;

        smallstar.GetComponent<Renderer>().enabled = false;
        smallstarscript = smallstar.GetComponent<StarMovement>();
        smallstarscript.IsEnding = false;
        portalEntered = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Sound-effect volume is reapplied every frame, so a change in options takes effect at
        // once.
        coinSound.volume = GameManager.sfxV;
        deathSound.volume = GameManager.sfxV;
        starSound.volume = GameManager.sfxV;

        // After the star is collected, hInput keeps its last value and the keys are ignored.
        if (!levelOver)
        {
            hInput = Input.GetAxisRaw("Horizontal");
        }


        if (canMove&&!IsInCutscene)
        {
            playerRigidbody.AddForce(Vector2.right * hInput * 90f);
        }

        // This uses GetKey, so holding Z jumps again as soon as landing restores jumpLeft.
        if (Input.GetKey(KeyCode.Z) && grounded && jumpLeft && !levelOver && !IsInCutscene)
        {
            playerAnim.SetBool("IsJumping", true);

            playerRigidbody.AddForce(Vector2.up * 70f, ForceMode2D.Impulse);
            grounded = false;
            jumpLeft = false;

            // doubleJumpTimer opens the second jump 0.2 s later; starting to fall opens it sooner.
            StartCoroutine(doubleJumpTimer());
        }

        if (Input.GetKeyDown(KeyCode.Z) && doubleJumpLeft && grounded == false && doubleJumpAvalible && !levelOver && !IsInCutscene)
        {
            playerAnim.SetBool("IsJumping", true);
            playerAnim.SetBool("IsFalling", false);

            doubleJumpLeft = false;
            playerRigidbody.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
            playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;

            // The impulse is 15 × (5 − 0.55 × vy), so it grows with fall speed: at vy = -10 it is
            // 157.5, and at vy = 2 it is 58.5.
            playerRigidbody.AddForce(Vector2.up * 15f * (5f + (playerRigidbody.velocity.y * -0.55f)), ForceMode2D.Impulse);

        }

        // Any downward speed flags falling, which also makes a double jump available.
        if (playerRigidbody.velocity.y < 0)
        {
            playerAnim.SetBool("IsJumping", false);
            playerAnim.SetBool("IsFalling", true);

            jumpTime = true;

            doubleJumpAvalible = true;
        }
        // A vertical speed of exactly zero after falling is taken as a landing. It reopens the
        // first jump and closes the double jump until the next fall.
        if (playerRigidbody.velocity.y == 0 && jumpTime)
        {
            playerAnim.SetBool("IsFalling", false);

            jumpLeft = true;
            doubleJumpAvalible = false;
            jumpTime = false;
        }

        playerAnim.SetFloat("xSpeed", Mathf.Abs(playerRigidbody.velocity.x));

        //max speeds
        if (playerRigidbody.velocity.x > 6f)
        {
            // Above 6 units a second, a constant push of 200 acts back against the motion each
            // frame, so speed can overshoot briefly rather than being clamped.
            playerRigidbody.AddForce(Vector2.right * -200f);
        }
        if (playerRigidbody.velocity.x < -6f)
        {
            playerRigidbody.AddForce(Vector2.right * 200f);
        }

        //turn arounds
        if (playerRigidbody.velocity.x > 0f && hInput < 0)
        {
            // The reversal force is proportional to speed: moving right at 4 with left held gives
            // -1200, so turning is quick at any speed.
            playerRigidbody.AddForce(Vector2.right * -300f * playerRigidbody.velocity.x);
        }
        if (playerRigidbody.velocity.x < 0f && hInput > 0)
        {
            playerRigidbody.AddForce(Vector2.right * -300f * playerRigidbody.velocity.x);
        }

        //freezeing
        if (playerRigidbody.velocity.x > 0f && hInput == 0)
        {
            // With no input, a constant 100 pushes against the current direction of motion.
            playerRigidbody.AddForce(Vector2.right * -100f);
        }
        if (playerRigidbody.velocity.x < 0f && hInput == 0)
        {
            playerRigidbody.AddForce(Vector2.right * 100f);
        }

        // The scale is copied here, changed by input and wall jumps, and written back at the end
        // of Update; an x of 4 or -4 mirrors the sprite.
        Vector3 characterScale = transform.localScale;
        if (hInput == 1)
        {
            lastHinput = 1;
            characterScale.x = 4;

        }
        if (hInput == -1)
        {
            lastHinput = -1;
            characterScale.x = -4;

        }

        // A dash stops the run force and freezes Y so gravity does not act. It takes its direction
        // from held input, or from lastHinput if none is held. It then pushes 400 each frame for
        // 0.15 s.
        if (Input.GetKeyDown(KeyCode.X) && !dashOnCooldown && !levelOver && !IsInCutscene)
        {
            canMove = false;
            dashOnCooldown = true;

            playerRigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
            playerRigidbody.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

            if (hInput == 1)
            {
                dashRight = true;
                StartCoroutine(dashTimer());
            }

            if (hInput == -1)
            {
                dashLeft = true;
                StartCoroutine(dashTimer());
            }

            if (hInput == 0)
            {
                if (lastHinput == -1)
                {
                    dashLeft = true;
                    StartCoroutine(dashTimer());
                }

                if (lastHinput == 1)
                {
                    dashRight = true;
                    StartCoroutine(dashTimer());
                }
            }

        }

        if (dashRight)
        {
            playerAnim.SetBool("IsDashing", true);
            playerRigidbody.AddForce(Vector2.right * 400f);
        }

        if (dashLeft)
        {
            playerAnim.SetBool("IsDashing", true);
            playerRigidbody.AddForce(Vector2.right * -400f);
        }

        // For a wall jump, the held direction points toward the wall, so the 110 sideways push
        // goes the other way. With nothing held, the push is 40 away from the facing, and the
        // facing flips.
        if (Input.GetKey(KeyCode.Z) && wallslide && !levelOver && !IsInCutscene)
        {
            if (hInput == 1)
            {
                playerRigidbody.AddForce(Vector2.up * 15f * (5f + (playerRigidbody.velocity.y * -0.55f)), ForceMode2D.Impulse);
                playerRigidbody.AddForce(Vector2.right * -110f, ForceMode2D.Impulse);

                playerAnim.SetBool("IsWallsliding", false);
                playerAnim.SetBool("IsFalling", false);
                playerAnim.SetBool("IsJumping", true);

                wallslide = false;
            }

            if (hInput == -1)
            {
                playerRigidbody.AddForce(Vector2.up * 15f * (5f + (playerRigidbody.velocity.y * -0.55f)), ForceMode2D.Impulse);
                playerRigidbody.AddForce(Vector2.right * 110f, ForceMode2D.Impulse);

                playerAnim.SetBool("IsWallsliding", false);
                playerAnim.SetBool("IsFalling", false);
                playerAnim.SetBool("IsJumping", true);

                wallslide = false;
            }

            if (hInput == 0)
            {
                if (lastHinput == 1)
                {
                    playerRigidbody.AddForce(Vector2.up * 15f * (5f + (playerRigidbody.velocity.y * -0.55f)), ForceMode2D.Impulse);
                    playerRigidbody.AddForce(Vector2.right * -40f, ForceMode2D.Impulse);

                    playerAnim.SetBool("IsWallsliding", false);
                    playerAnim.SetBool("IsFalling", false);
                    playerAnim.SetBool("IsJumping", true);

                    wallslide = false;

                    lastHinput = -1;
                    characterScale.x = -4;
                }
                else if (lastHinput == -1)
                {
                    playerRigidbody.AddForce(Vector2.up * 15f * (5f + (playerRigidbody.velocity.y * -0.55f)), ForceMode2D.Impulse);
                    playerRigidbody.AddForce(Vector2.right * 40f, ForceMode2D.Impulse);

                    playerAnim.SetBool("IsWallsliding", false);
                    playerAnim.SetBool("IsFalling", false);
                    playerAnim.SetBool("IsJumping", true);

                    wallslide = false;

                    lastHinput = 1;
                    characterScale.x = 4;
                }
            }

        }

        // Falling below y = -15 counts as death, just like touching a Death trigger.
        if(transform.position.y < -15)
        {
            isDead = true;
        }


        // While isDead stays true, each frame freezes the body and starts another deathTimer. The
        // scene reload after 1.25 s rebuilds the player with isDead false.
        if (isDead)
        {

            playerRigidbody.constraints = RigidbodyConstraints2D.FreezeAll;

            playerAnim.SetBool("IsWallsliding", false);
            playerAnim.SetBool("IsJumping", false);
            playerAnim.SetBool("IsDashing", false);
            playerAnim.SetBool("IsFalling", false);

            playerAnim.SetFloat("xSpeed", 0f);

            playerAnim.SetBool("IsDead", true);

            StartCoroutine(deathTimer());

        }

        // Once grounded after the star, the ending animation plays and the small star shows.
        // fadeTimer sets Fadeout.IsFading 1.5 s later, and ScoreScreen loads 1.5 s after that,
        // about 3 s from landing.
        if (levelOver)
        {
            TimerManager.TimerActive = false;
            playerRigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
            if (grounded)
            {
                playerAnim.SetBool("LevelEnding", true);
                smallstar.GetComponent<Renderer>().enabled = true;
                smallstarscript.IsEnding = true;

                StartCoroutine(fadeTimer());

                if (Fadeout.IsFading)
                {
                    StartCoroutine(transportFadeTimer());
                }
            }

        }

        transform.localScale = characterScale;
    }

    /// <summary>
    /// Any collision counts as ground, including walls and ceilings.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        grounded = true;
    }

    /// <summary>
    /// Leaving contact removes the ground jump; a slide that ends here switches to the falling
    /// animation.
    /// </summary>
    void OnCollisionExit2D()
    {
        grounded = false;

        jumpLeft = false;

        if (wallslide)
        {
            playerAnim.SetBool("IsWallsliding", false);
            playerAnim.SetBool("IsFalling", true);

            wallslide = false;
        }
    }

    void OnCollisionStay2D()
    {
        grounded = true;

        // A new wallTimer starts on every physics step of contact.
        StartCoroutine(wallTimer());

        // Resting contact with no vertical speed restores both jumps and ends any slide.
        if (playerRigidbody.velocity.y == 0)
        {

            doubleJumpLeft = true;
            jumpLeft = true;
            wallslide = false;

            playerAnim.SetBool("IsWallsliding", false);

        }

        // Touching something while moving down faster than 0.7 units a second counts as wall
        // sliding, which enables the wall jump.
        if (playerRigidbody.velocity.y < -0.7)
        {
            wallslide = true;
            playerAnim.SetBool("IsWallsliding", true);

        }






    }

    //timers and collisions and such.
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Portal"))
        {
            NextScreen();
        }

        // Death triggers are ignored once the star is taken.
        if (other.gameObject.CompareTag("Death"))
        {
            if (!levelOver)
            {
                isDead = true;

                deathSound.Play();
            }
        }
        if (other.gameObject.CompareTag("Star"))
        {
            levelOver = true;
            starSound.Play();
            // Destroying the star keeps its trigger from firing again.
            Destroy(other.gameObject);
        }
        if (other.gameObject.CompareTag("Coin"))
        {
            coinSound.Play();
        }

    }

    public void NextScreen()
    {
        // The flag stops a second portal trigger from skipping a screen before the scene changes.
        // For example, level 2 at screen 1 loads "2-2". The new scene's Start clears the flag.
        if (!portalEntered)
        {
            GameManager.screen += 1;
            portalEntered = true;
            SceneManager.LoadScene(GameManager.level + "-" + GameManager.screen);

            Debug.Log("" + GameManager.level + "-" + GameManager.screen + " was loaded");
        }
    }

    /// <summary>
    /// After 0.15 s, a held direction gets a push of 1800 and the one-second cooldown starts, so
    /// dashes are at least 1.15 s apart.
    /// </summary>
    IEnumerator dashTimer()
    {
        yield return new WaitForSeconds(0.15f);

        dashRight = false;
        dashLeft = false;

        canMove = true;

        if (hInput == 1)
        {
            playerRigidbody.AddForce(Vector2.right * 1800f);
        }

        if (hInput == -1)
        {
            playerRigidbody.AddForce(Vector2.right * -1800f);
        }

        StartCoroutine(dashCooldown());

        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;

        playerAnim.SetBool("IsDashing", false);

    }

    IEnumerator dashCooldown()
    {
        yield return new WaitForSeconds(1f);

        dashOnCooldown = false;

    }

    IEnumerator doubleJumpTimer()
    {
        yield return new WaitForSeconds(0.2f);

        doubleJumpAvalible = true;

    }

    /// <summary>
    /// 0.1 s after a contact step, any non-zero vertical speed removes the ground jump, so brushing
    /// a wall in mid-air gives no jump.
    /// </summary>
    IEnumerator wallTimer()
    {
        yield return new WaitForSeconds(0.1f);

        if (playerRigidbody.velocity.y < 0)
        {
            jumpLeft = false;
        }
        if (playerRigidbody.velocity.y > 0)
        {
            jumpLeft = false;
        }

    }

    IEnumerator deathTimer()
    {
        yield return new WaitForSeconds(1.25f);

        // The count lives on GameManager, so it survives the reload; Mapplayermover resets it when
        // a level is entered.
        GameManager.deaths += 1;

        Debug.Log("Deaths: " + GameManager.deaths);



        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    IEnumerator fadeTimer()
    {
        yield return new WaitForSeconds(1.5f);

        Fadeout.IsFading = true;
    }

    IEnumerator transportFadeTimer()
    {
        yield return new WaitForSeconds(1.5f);

        SceneManager.LoadScene("ScoreScreen");
    }



}
