/*
 * Keeps the camera's x on the player's x and loads the Worldmap scene once the player goes past x
 * = -20. Each frame it steps the camera 0.01 units at a time inside a loop until it crosses the
 * player, so it catches up within one frame rather than easing, then pushes it back to at least x
 * = -7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TownCamera : MonoBehaviour
{
    public GameObject player;
    public float xpos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if(transform.position.x>player.transform.position.x){
            for(float x = xpos; x > player.transform.position.x; x=xpos){
                transform.Translate(Vector2.right * -.01f);
                xpos = transform.position.x;
            }
        }
        if(transform.position.x<player.transform.position.x){
            for(float y = xpos; y < player.transform.position.x; y=xpos){
                transform.Translate(Vector2.right * .01f);
                xpos = transform.position.x;
            }
        }

        if(transform.position.x< -7){
            for(float z = xpos; z < -7; z=xpos){
                transform.Translate(Vector2.right * .01f);
                xpos = transform.position.x;
            }
        }

        if(player.transform.position.x < -20){
            SceneManager.LoadScene("Worldmap");
        }
        // Each loop starts from xpos, so it must match the camera's x going into the next frame.
        xpos = transform.position.x;
    }
}
