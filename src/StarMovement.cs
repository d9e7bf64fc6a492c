using UnityEngine;

public class StarMovement : MonoBehaviour
{
    public bool IsEnding;
    // Start is called before the first frame update
    void Start()
    {
        upMovement = true;
    }
    public bool upMovement = true;
    public int upCounter;
    // Update is called once per frame
    void Update()
    {
        // While IsEnding is set, rises 0.03 units per frame for 31 frames, about 0.93 units, then
        // stops.
        if(IsEnding && upMovement){
            transform.Translate(Vector2.up * .03f);
            upCounter++;
            if(upCounter > 30){
                upMovement = false;
            }
        }
    }
}
