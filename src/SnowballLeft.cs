using UnityEngine;

/// <summary>
/// Moves left 0.05 units per frame and removes itself once it leaves the -20 to 20 square.
/// </summary>
public class SnowballLeft : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * -.05f);
        if(transform.position.x > 20 || transform.position.x < -20 || transform.position.y > 20 || transform.position.y < -20){
            Destroy(gameObject);
        }
    }
}
