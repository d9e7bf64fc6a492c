using UnityEngine;

/// <summary>
/// Drifts the boss camera left until the boss is defeated.
/// </summary>
public class BossCam : MonoBehaviour
{
    public GameObject Camera;
    public GameObject bosshouse;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameManager.bossDefeated)
        {
            // 0.02 per frame is slower than the boss's 0.015 plus its 0.225 hops, so the two
            // scroll at related rates.
            Camera.transform.Translate(Vector2.right * -0.02f);
        }
        
    }
}
