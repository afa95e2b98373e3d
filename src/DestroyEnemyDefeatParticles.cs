using UnityEngine;

public class DestroyEnemyDefeatParticles : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes the effect after 0.5 s so each defeat does not leave objects behind.
        Destroy(gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
