using UnityEngine;

/// <summary>
/// Spike that drops once the player is within 0.5 units horizontally, whatever the vertical gap.
/// </summary>
public class FallingSpike : MonoBehaviour
{
    public PlayerController player;
    public float distanceFromPlayer;
    public bool isFalling;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        distanceFromPlayer = Mathf.Abs(player.transform.position.x - transform.position.x);

        if(distanceFromPlayer < 0.5)
        {
            // Once set, isFalling never returns to false, so the spike keeps falling until it
            // collides.
            isFalling = true;
        }

        if (isFalling)
        {
            fall();
        }
    }

    public void fall()
    {
        transform.Translate(Vector3.up * -0.03f);

    }
    /// <summary>
    /// Any collision removes the spike.
    /// </summary>
    private void OnCollisionEnter2D()
    {
        Debug.Log("broke");
        Destroy(gameObject);
    }
}
