/*
 * Rolls a boulder rightward at boulderSpeed while physics keeps its vertical motion. Each contact
 * with anything not tagged Boulder_destroyer plays its sound and kicks it upward, so it hops along
 * the ground; a Boulder_destroyer contact removes it.
 */
using UnityEngine;

public class BoulderIsoController : MonoBehaviour
{
    Rigidbody2D rb2d;

    public float boulderSpeed = 3f;
    public float jumpPower = 100;

    AudioSource audioSource;

    GameObject player;
    bool hasPassedPlayer = false;


    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>(); // Fetches the rigidbody that is attached to this specific gameobject
        audioSource = GetComponent<AudioSource>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        Move();
        // The flag makes the bypass score count once; a boulder that is already right of the
        // player scores on its first frame.
        if (transform.position.x > player.transform.position.x && !hasPassedPlayer)
        {
            player.GetComponent<PlayerController>().EnemyBypassed();
            hasPassedPlayer = true;
        }
    }

    void Move()
    {
        rb2d.velocity = new Vector2(boulderSpeed, rb2d.velocity.y);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Boulder_destroyer")
        {
            Destroy(gameObject);
        }
        else
        {
            audioSource.Play();
            Jump();
        }
    }

    void Jump()
    {
        rb2d.AddForce(Vector2.up * jumpPower);
    }
}
