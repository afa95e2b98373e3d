using UnityEngine;

public class DestroyImpactParticles : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes the effect after 0.5 s so each hit does not leave objects behind.
        Destroy(gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
