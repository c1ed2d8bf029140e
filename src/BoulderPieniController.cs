/*
 * Uses the same rolling motion and one-time bypass score as the bouncing boulder, but is faster by
 * default and has no bounce or sound: only a Boulder_destroyer contact does anything, and it
 * removes the boulder.
 */
using UnityEngine;

public class BoulderPieniController : MonoBehaviour
{
    Rigidbody2D rb2d;

    public float boulderSpeed = 5f;

    GameObject player;
    bool hasPassedPlayer = false;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>(); // Fetches the rigidbody that is attached to this specific gameobject
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        Move();
        if (transform.position.x > player.transform.position.x && !hasPassedPlayer)
        {
            player.GetComponent<PlayerController>().EnemyBypassed();
            hasPassedPlayer = true;
        }
    }

    void Move()
    {
        // Velocity is rewritten every frame, so collisions can change only the vertical part.
        rb2d.velocity = new Vector2(boulderSpeed, rb2d.velocity.y);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Boulder_destroyer")
        {
            Destroy(gameObject);
        }

    }
}
