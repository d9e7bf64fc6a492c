using UnityEngine;

/// <summary>
/// Key that opens its linked door on player contact and then removes itself.
/// </summary>
public class Key : MonoBehaviour
{
    public GameObject door;
    public Door doorScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Only the Door script is used to open the door; the door field is not used here.
            doorScript.isMoving = true;
            Destroy(gameObject);
        }
    }
}
