/*
 * Gives a crocodile a constant rightward velocity once in Start and leaves it to physics
 * afterwards; the first time it passes the player's x, it awards one bypass score.
 */
using UnityEngine;

public class KrokoController : MonoBehaviour
{
    Rigidbody2D rb2d;

    public float krokoSpeed = 1;

    GameObject player;
    bool hasPassedPlayer = false;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = new Vector2(krokoSpeed, 0);

        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if (transform.position.x > player.transform.position.x && !hasPassedPlayer)
        {
            player.GetComponent<PlayerController>().EnemyBypassed();
            hasPassedPlayer = true;
        }
    }
}
