using UnityEngine;

/// <summary>
/// Coin pickup that counts once per coin.
/// </summary>
public class Coin : MonoBehaviour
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
        // The collected flag prevents a second count if another trigger event arrives before the
        // destroy takes effect.
        if (other.gameObject.CompareTag("Player") && collected == false)
        {
            collected = true;
            Destroy(gameObject);
            GameManager.coins+=1;
        }
    }
}
