/*
 * Places this marker at the player's position shifted 150 units down every physics step, so a
 * player at (10, 4) puts it at (10, -146).
 */
using UnityEngine;

public class PlayerInMiniMapScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Rigidbody2D rb2D;
    public float speed = 3;
    public BoxCollider2D colaider;
    public Transform player;
    public Vector2 miniMapPos;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
       transform.position = new Vector2(player.position.x,player.position.y-150);
    }
}
