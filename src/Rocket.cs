/*
 * Moves its object left with a random downward drift for the first second, then left ever faster,
 * and destroys it 5 seconds after its Start time.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float timer;

    public float vertDist;

    // Start is called before the first frame update
    void Start()
    {
        timer = Time.time;

        // The range is -3 to 0, so the drift per frame is 0.03 times this: up to 0.09 units
        // downward, or none.
        vertDist = Random.Range(-3f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - timer < 1)
        {
            transform.Translate(Vector2.up * (vertDist * 0.03f));
            transform.Translate(Vector2.right * -0.01f);
        }


        // These checks add up: past 2.5 seconds all seven apply, moving 0.01 + 0.015 + 0.02 +
        // 0.025 + 0.03 + 0.035 + 0.04 = 0.175 units left per frame.
        if (Time.time - timer > 1)
        {
            transform.Translate(Vector2.right * -0.01f);
        }


        if (Time.time - timer > 1.25f)
        {
            transform.Translate(Vector2.right * -0.015f);
        }

        if (Time.time - timer > 1.5f)
        {
            transform.Translate(Vector2.right * -0.02f);
        }
        if (Time.time - timer > 1.75f)
        {
            transform.Translate(Vector2.right * -0.025f);
        }

        if (Time.time - timer > 2f)
        {
            transform.Translate(Vector2.right * -0.03f);
        }

        if (Time.time - timer > 2.25f)
        {
            transform.Translate(Vector2.right * -0.035f);
        }

        if (Time.time - timer > 2.5f)
        {
            transform.Translate(Vector2.right * -0.04f);
        }


        if (Time.time - timer > 5)
        {
            Destroy(this.gameObject);
        }
    }
}
