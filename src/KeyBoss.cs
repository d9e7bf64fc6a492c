using UnityEngine;

/// <summary>
/// One of four boss keys; each pickup unlocks one lock in Bossfight.
/// </summary>
public class KeyBoss : MonoBehaviour
{
    public bool collected;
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
        // The flag ensures one key adds only 1 even if triggers overlap before the destroy.
        if (other.gameObject.CompareTag("Player") && collected==false)
        {
            collected = true;
            // Bossfight checks exact counts 1 to 4, so keys beyond four would not unlock anything
            // further.
            Bossfight.keysCollected+=1;
            Destroy(gameObject);
            Debug.Log(Bossfight.keysCollected);
        }
    }
}
