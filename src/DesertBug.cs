using UnityEngine;

/// <summary>
/// Bug that patrols by force, turning around when stopped or when it touches a Death trigger.
/// </summary>
public class DesertBug : MonoBehaviour
{
    public int direction = 1;
    public Rigidbody2D bugRB;
    public Vector3 bugScale;

    // Start is called before the first frame update
    void Start()
    {
        bugRB.AddForce(Vector2.right * direction, ForceMode2D.Impulse);
    }

    // FixedUpdate is called before each physics step
    void FixedUpdate()
    {
        bugScale = transform.localScale;
        // A constant push keeps it moving; over 2 units per second a counter force against the
        // motion, larger than the push, caps the speed.
        bugRB.AddForce(Vector2.right * direction * 2);
        if(bugRB.velocity.x > 2 || bugRB.velocity.x < -2)
        {
            bugRB.AddForce(Vector2.right * -bugRB.velocity.x);
        }
        // Zero horizontal speed means it hit something, so it turns around and the sprite flips to
        // face the new direction.
        if (bugRB.velocity.x == 0)
        {
            direction *= -1;
            bugScale.x *= -1;
            bugRB.AddForce(Vector2.right * direction * 5);
        }
        // The scale is written every step, so a flip made here persists.
        transform.localScale = bugScale;
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Death"))
        {
            direction *= -1;
            Vector3 temp = transform.localScale;
            temp.x *= -1;
            transform.localScale = temp;
            bugRB.AddForce(Vector2.right * direction * 5);
        }
    }
}
