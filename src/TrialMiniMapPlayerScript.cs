using UnityEngine;

/// <summary>
/// A minimap marker that copies the player's position every physics tick.
/// </summary>
public class TrialMiniMapPlayerScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Rigidbody2D rb2D;
    public BoxCollider2D colaider;
    public float speed = 3f;

    public Transform player;
    public Vector2 miniMapPos;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The marker sits 95 units below the player, so it stays out of the main view and lines up
        // with the minimap area.
        transform.position = new Vector2(player.position.x, player.position.y - 95);
    }
}
