using UnityEngine;

/// <summary>
/// Door that rises 0.1 per frame once a Key sets isMoving; it keeps rising without a limit.
/// </summary>
public class Door : MonoBehaviour
{
    public bool isMoving;
    // Start is called before the first frame update
    void Start()
    {
        isMoving = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMoving == true)
        {
            transform.Translate(Vector2.up * 0.1f);
        }
    }
}
