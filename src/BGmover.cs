using UnityEngine;

/// <summary>
/// Scrolls a background piece left each frame and wraps it back to the right once it passes x =
/// -25.
/// </summary>
public class BGmover : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * -0.01f);
        if (transform.position.x < -25)
        {
            // Jumps 66 units right, so a piece at -25.01 reappears near 41; piece spacing in the
            // scene must match this span.
            transform.Translate(Vector2.right * 66f);
        }
    }

    
}
