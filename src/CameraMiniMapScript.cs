using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMiniMapScript : MonoBehaviour
{
    public Transform follow;
    [SerializeField] private Camera cam;
    public Vector2 minCamPos, maxCamPos;
    public float smoothTime;
    public GameObject miniMap;
    private Vector2 velocity;
    public static float ReadMap;
    public float ReadMapfloat;
    public AudioSource audioSource;
    public AudioClip soundOpen;
    public AudioClip soundClose;

    // Start is called before the first frame update
    void Start()
    {
        miniMap.SetActive(false);
        ReadMap = 0; 
    }

    // Update is called once per frame
    void Update()
    {
        // The minimap camera leads the target by 6 units on X and sits 1 unit below it on Y,
        // clamped to its own bounds.
        float posX = Mathf.SmoothDamp(transform.position.x, follow.transform.position.x + 6f, ref velocity.x, smoothTime);
        float posY = follow.transform.position.y -1;

        transform.position = new Vector3(Mathf.Clamp(posX, minCamPos.x, maxCamPos.x),Mathf.Clamp(posY, minCamPos.y, maxCamPos.y), transform.position.z);

        ReadMapfloat = ReadMap;
        
        // ReadMap is static and acts as the open flag: 0 means closed, 1 open and 2 closing.
        // Holding m only opens the map once.
        if(Input.GetKey("m") && ReadMap == 0)
        {
            miniMap.SetActive(true);
            audioSource.clip = soundOpen;
            audioSource.Play();
            ReadMap = 1;
        }
        if(Input.GetKey("v") && ReadMap == 1)
        {
            // ReadMap 2 keeps a held v from starting another close until this one resets ReadMap
            // after 0.2 s.
            StartCoroutine(MapReaded());
            ReadMap = 2;
        }

    }

    void LateUpdate()
    {
        // LateUpdate runs after Update and overrides the clamped position, placing the camera on
        // the target and 10 units back on Z.
        Vector2 followPos = follow.position;
        transform.position = followPos;
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-10);
    }

    private void MapCooldown()
    {
        ReadMap = 1;
    }

    IEnumerator MapReaded()
    {
        yield return new WaitForSeconds(0.2f);
        miniMap.SetActive(false);
        audioSource.clip = soundClose;
        audioSource.Play();
        ReadMap = 0;
    }
}
