/*
 * Moves a body up and down between bottomY and topY with MovePosition steps in FixedUpdate,
 * reversing once it is past either bound; the player touching it loads End_scene. Start overwrites
 * the public fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VaimoController : MonoBehaviour
{
    Rigidbody2D rb2d;

    public float vaimoSpeed;
    public float topY;
    public float bottomY;

    public bool movingDown;

    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        vaimoSpeed = 0.03f;
        topY = 2;
        bottomY = -1.75f;
        movingDown = true;
    }

    // FixedUpdate is called once per physics step, where MovePosition belongs
    void FixedUpdate()
    {
        Move();
    }

    void Move()
    {
        if (movingDown)
        {
            // Moves 0.03 units per physics step along local up.
            rb2d.MovePosition(transform.position - (transform.up * vaimoSpeed));
        }
        else
        {
            rb2d.MovePosition(transform.position + (transform.up * vaimoSpeed));
        }

        // Bounds are checked after the step, so the body may pass a bound by up to one step before
        // it turns; the 3.75 units between bounds take about 125 steps.
        if (rb2d.position.y > topY)
        {
            movingDown = true;
        }
        if(rb2d.position.y < bottomY)
        {
            movingDown = false;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            SceneManager.LoadScene("End_scene");
        }
    }
}
