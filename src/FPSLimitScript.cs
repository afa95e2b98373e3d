using UnityEngine;

public class FPSLimitScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This is set every frame, so any other script that changes the target frame rate is
        // overridden on the next frame.
        Application.targetFrameRate = 60;
    }
}
