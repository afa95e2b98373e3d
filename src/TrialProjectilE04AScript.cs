using UnityEngine;

public class TrialProjectilE04AScript : MonoBehaviour
{
    
    void Start()
    {
        // Lives only half a second; nothing else in this script removes it.
        Destroy(gameObject,0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
