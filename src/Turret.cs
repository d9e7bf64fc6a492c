/*
 * Fires a snowball on a repeating cycle timed from timerdelay: past initialDelay the IsShooting
 * animation flag goes on, 0.1 s later off, and at 0.6 s one snowball prefab is spawned 0.3 units
 * out in the chosen direction with the turret turned to face it. Once shootDelay has passed the
 * cycle restarts and initialDelay is zeroed, so only the first cycle is offset.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    public float shootDelay;
    public Animator turretAnim;
    public float timerdelay;
    public bool snowballShot;
    public GameObject snowballUp;
    public GameObject snowballDown;
    public GameObject snowballRight;
    public GameObject snowballLeft;
    public float initialDelay;
    /// <summary>
    /// 1 is right, 2 down, 3 left, 4 up; snowballShot is set even if no value matches, so other
    /// values spawn nothing.
    /// </summary>
    public int direction;

    // Start is called before the first frame update
    void Start()
    {
        timerdelay = Time.time;

    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time-timerdelay >initialDelay){
            turretAnim.SetBool("IsShooting", true);
        }

        if(Time.time-timerdelay >.1+initialDelay){
            turretAnim.SetBool("IsShooting", false);
        }

        if(Time.time-timerdelay >.6+initialDelay && !snowballShot){
            if(direction==1){
                Instantiate(snowballRight,new Vector3(transform.position.x + .3f, transform.position.y, .5f),snowballRight.transform.rotation);
                transform.eulerAngles = Vector3.forward * 0;
            }

            if(direction==2){
                Instantiate(snowballDown,new Vector3(transform.position.x, transform.position.y-.3f, .5f),snowballDown.transform.rotation);
                transform.eulerAngles = Vector3.forward * 270;
            }

            if(direction==3){
                Instantiate(snowballLeft,new Vector3(transform.position.x - .3f, transform.position.y, .5f),snowballLeft.transform.rotation);
                transform.eulerAngles = Vector3.forward * 180;
            }

            if(direction==4){
                Instantiate(snowballUp,new Vector3(transform.position.x, transform.position.y+.3f, .5f),snowballUp.transform.rotation);
                transform.eulerAngles = Vector3.forward * 90;
            }
            
            snowballShot = true;
        }


        // Example: initialDelay 2 and shootDelay 3 give a first shot at 2.6 s and a restart at 5
        // s, then a shot 0.6 s into every 3 s cycle.
        if(Time.time-timerdelay >shootDelay+initialDelay){
            turretAnim.SetBool("IsShooting", true);
            timerdelay=Time.time;
            snowballShot=false;
            initialDelay = 0;
        }


    }
}
