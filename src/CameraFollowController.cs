/*
 * Moves this object each physics step to follow the follow object: x eases toward 3 units right of
 * the target with SmoothDamp, y snaps to 1 unit below it without easing, and both are clamped to
 * the min and max bounds while z is kept.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class CameraFollowController : MonoBehaviour
{
    public GameObject follow;
    private GameObject camFollow;
    public Vector2 minCamPos, maxCamPos;
    [SerializeField] private Camera cam;
    public float smoothTime;
    private Vector2 velocity;

    void Awake()
    {
        
    }
    void Star()
    {
        
    }

     void FixedUpdate()
    {
        camFollow = follow;
        float posX = Mathf.SmoothDamp(transform.position.x, camFollow.transform.position.x + 3f, ref velocity.x, smoothTime);
        float posY = camFollow.transform.position.y -1;

        transform.position = new Vector3(Mathf.Clamp(posX, minCamPos.x, maxCamPos.x),Mathf.Clamp(posY, minCamPos.y, maxCamPos.y), transform.position.z);
        
    }
}
