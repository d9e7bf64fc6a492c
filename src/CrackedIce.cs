using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ice that plays its crack animation on any trigger contact and then disappears.
/// </summary>
public class CrackedIce : MonoBehaviour
{
    public Animator iceAnim;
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
        iceAnim.SetBool("Touched", true);
        StartCoroutine(BreakDelay());

    }
    IEnumerator BreakDelay()
    {
        // 0.7 s lets the crack animation play before the object is removed.
        yield return new WaitForSeconds(0.7f);
        Destroy(gameObject);
    }
}
