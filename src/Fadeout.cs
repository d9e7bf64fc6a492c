using UnityEngine;

/// <summary>
/// Full-screen black fade; others start it by setting the static IsFading.
/// </summary>
public class Fadeout : MonoBehaviour
{
    public static bool IsFading;
    public int fadecounter;
    public float fadepercent;
    public GameObject fade;
    public SpriteRenderer fadeRenderer;

    // Start is called before the first frame update
    void Start()
    {
        fadeRenderer = fade.GetComponent<SpriteRenderer>();
        fadeRenderer.color = new Color(0, 0, 0, 0);
        // Cleared on Start so a fade left on in a previous scene does not carry over.
        IsFading = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsFading)
        {
            // 0.025 per frame reaches full opacity after 40 frames, about 0.67 s at 60 fps.
            fadepercent += 0.025f;
            fadeRenderer.color = new Color(0, 0, 0, fadepercent);
            if (fadepercent >= 1)
            {
                IsFading = false;
            }
        }
    }
}
