using UnityEngine;

public class DestroyOrbe : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip soundOrbe;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Collected()
    {
        audioSource.clip = soundOrbe;
        audioSource.Play();
    }
    private void OnTriggerEnter2D(Collider2D OrbeCol)
    {   
        if(OrbeCol.CompareTag("Player"))
        {
            Collected();
            // The 0.1 s delay lets the pickup sound start before the object carrying the
            // AudioSource is destroyed.
            Destroy(gameObject,0.1f);
        }
    }
}
