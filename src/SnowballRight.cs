using UnityEngine;

/// <summary>
/// Moves right 0.05 units per frame; removed outside the -20 to 20 square or on touching any
/// trigger.
/// </summary>
public class SnowballRight : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * .05f);
        if(transform.position.x > 20 || transform.position.x < -20 || transform.position.y > 20 || transform.position.y < -20){
            Destroy(gameObject);
        }
    }


    void OnTriggerEnter2D(Collider2D other){
        Destroy(gameObject);
    }
}
