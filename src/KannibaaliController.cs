/*
 * Walks an enemy to and fro around its start x, turning once it is past a randomly rolled walk
 * distance or maxDistance on either side, and awards one bypass score. Start overwrites the public
 * fields, so inspector values have no effect.
 */
using UnityEngine;

public class KannibaaliController : MonoBehaviour
{
    Rigidbody2D rb2d;
    GameObject player;
    bool hasPassedPlayer = false;

    public float kannibaaliSpeed;
    public bool facingRight;
    public float moveX;
    public float startX;
    public float maxDistance;
    public float walkDistance;

    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        kannibaaliSpeed = 2;
        facingRight = false;
        moveX = -1;
        startX = rb2d.position.x;
        maxDistance = 1.45f;
        walkDistance = CalculateWalkDistance();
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
        DecideDirection();
        // Starting with moveX -1 and facingRight false, the first frame flips the sprite and sets
        // facingRight; after that the flag is true while walking left.
        if (moveX < 0 && !facingRight)
        {
            Flip();
        }
        else if (moveX > 0 && facingRight)
        {
            Flip();
        }
        rb2d.velocity = new Vector2(moveX * kannibaaliSpeed, rb2d.velocity.y);
    }

    void DecideDirection()
    {
        float distance = rb2d.position.x - startX;
        // The tighter of walkDistance and maxDistance wins. Each turn rolls a new walk distance,
        // which then applies to the other side.
        if (distance < -maxDistance || distance < -walkDistance)
        {
            moveX = 1;
            walkDistance = CalculateWalkDistance();
        }
        else if (distance > maxDistance || distance > walkDistance)
        {
            moveX = -1;
            walkDistance = CalculateWalkDistance();
        }
    }

    float CalculateWalkDistance()
    {
        // Random.Range(0,2) returns 0 or 1, so half the turns walk the full 1.45 and half walk a
        // random shorter stretch.
        if(Random.Range(0,2) == 0)
        {
            return Random.Range(0, maxDistance);
        }
        else
        {
            return maxDistance;
        }
    }

    void Flip()
    {
        facingRight = !facingRight;
        Vector2 localScale = gameObject.transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }
}
