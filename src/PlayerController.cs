/*
 * Controls the player in both the platform levels and the swimming level, which Start chooses by
 * scene name. Platform levels read horizontal input, jumping, crouching and vine swinging. The
 * swimming level drifts left, drains oxygen below the surface and lets bubbles carry the player
 * up. Lives and scores are static so they survive scene reloads. Enemies call EnemyBypassed to add
 * to the level score, and finishing a level moves it into the total. A death reloads the scene, or
 * on the last life goes to the fail scene and records a high score through an added HighScores
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    Rigidbody2D rb2d;

    bool jumped = false;
    bool crouched = false;

    bool swimming = false;
    bool being_dragged = false;
    bool on_surface = false;

    /// <summary>
    /// Static, so the count survives the scene reload after a death. It returns to maximum_lives
    /// only on game over.
    /// </summary>
    static int current_lives = maximum_lives;
    public const float player_jump_power = 300f;
    public const int maximum_lives = 5;
    public const int slope_friction = -1;

    public float player_speed = 5f;
    public float min_swim_speed = 3f;

    public float oxygen_consume_rate = 0.001f;
    float current_oxygen = 1f;

    public static int total_points = 0;
    public static int current_score = 0;
    public Text livesText;
    public Text oxygenText;
    public Text totalScore;
    public Text currentScore;

    bool facing_right;
    bool on_ground;
    float moveX;
    float moveY;

    float gravity_scale;
    float drag_speed;

    bool grabbed;
    GameObject vine;
    /// <summary>
    /// Distance from the vine's pivot to where the player hangs, kept between 0.2 and the vine
    /// length.
    /// </summary>
    float grabDistance;

    Animator anim;
    Animator anim2;

    HighScores high_scores; 
    string player_name;

    void Start()
    {
        anim2 = GetComponent<Animator>();
        // Fail_scene shows the final total that Kill saved to PlayerPrefs before it zeroed the
        // static total.
        if (SceneManager.GetActiveScene().name == "Fail_scene")
        {
            total_points = PlayerPrefs.GetInt("PlayerPoints");
        }

        // Only Map_2_scene is a swimming level; every other scene uses platform movement.
        if (SceneManager.GetActiveScene().name == "Map_2_scene")
        {
            swimming = true;
            oxygenText.text = "Oxygen level: " + Mathf.Round(current_oxygen * 100).ToString() + " %";
            anim2.SetBool("is_stage2", true);
        }
        else
        {
            swimming = false;
            anim2.SetBool("is_stage2", false);
        }

        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        gravity_scale = rb2d.gravityScale;
        facing_right = true;
        on_ground = false;

        currentScore.text = "Current score: " + current_score;
        totalScore.text = "Total score: " + total_points;
        livesText.text = "Player lives: " + current_lives;

        player_name = PlayerPrefs.GetString("PlayerName");
        // The added HighScores has no text fields set, so its own Start only logs and returns;
        // here it is used only for NewScore.
        high_scores = gameObject.AddComponent<HighScores>();
    }

    void Update()
    {
        if (swimming)
        {
            // Oxygen drops by a fixed amount per frame, not per second: at 0.001 a full tank lasts
            // 1000 frames, about 17 s at 60 fps. Touching the surface refills it at once.
            if (on_surface)
            {
                current_oxygen = 1f;
            }
            else if (current_oxygen <= 0f)
            {
                Kill();
            }
            else
            {
                current_oxygen -= oxygen_consume_rate;
            }
            oxygenText.text = "Oxygen level: " + Mathf.Round(current_oxygen * 100).ToString() + " %";

            if (being_dragged)
            {
                transform.Translate(0, drag_speed * Time.deltaTime, 0, Space.World);
            }
            else
            {
                PlayerSwim();
            }
        }
        else
        {
            PlayerMove();
        }
    }

    void PlayerMove()
    {
        anim.SetFloat("speed", Mathf.Abs(Input.GetAxis("Horizontal")));

        moveX = Input.GetAxis("Horizontal");
        if (Input.GetButtonDown("Jump"))
        {
            // Letting go of a vine launches the player along the vine's right axis, which runs
            // across the vine, scaled by how fast the vine swings at the grab point.
            if (grabbed)
            {
                Vector2 dirVec = vine.GetComponent<VineController>().dirVector(0);
                Vector2 vec = dirVec * vine.GetComponent<VineController>().swingSpeed(grabDistance) * 110;
                rb2d.AddForce(vec);

                vine = null;
                grabbed = false;
                anim.SetTrigger("Jump");
            }
            else if (on_ground && !crouched)
            {
                Jump();
            }
        }

        // Up input shortens the distance, moving toward the pivot, by up to 0.05 per frame; the
        // clamp keeps the hold point on the vine.
        if (grabbed)
        {
            moveY = Input.GetAxis("Vertical");
            grabDistance -= moveY * 0.05f;
            if(grabDistance > vine.GetComponent<VineController>().vineLength())
            {
                grabDistance = vine.GetComponent<VineController>().vineLength();
            }
            if(grabDistance < 0.2f)
            {
                grabDistance = 0.2f;
            }
            Debug.Log(grabDistance);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            anim.SetTrigger("go_crouch");
            crouched = true;
            // Crouching slows the player to 2.5 only if the crouch starts on the ground; standing
            // up always sets 5, whatever player_speed was before.
            if (on_ground)
            {
                player_speed = 2.5f;
            }
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            anim.SetTrigger("go_stand");
            crouched = false;
            player_speed = 5f;
        }

        // Starting with facing_right true, the first rightward input flips the sprite and clears
        // the flag; a later leftward input flips it back.
        if (moveX < 0 && !facing_right)
        {
            FlipPlayer();
        }
        else if (moveX > 0 && facing_right)
        {
            FlipPlayer();
        }

        // While hanging, velocity is zeroed and the body is placed each frame 0.5 below the grab
        // point, so the vine's swing carries the player.
        if (!grabbed)
        {
            rb2d.velocity = new Vector2(moveX * player_speed, rb2d.velocity.y);
        }
        else if (vine)
        {
            rb2d.velocity = new Vector2(0.0f, 0.0f);
            Vector2 vecPos = vine.GetComponent<VineController>().positionFromOrigin(grabDistance);
            vecPos.y -= 0.5f;
            rb2d.position = vecPos;
        }
    }

    void Jump()
    {
        rb2d.AddForce(Vector2.up * player_jump_power);
        on_ground = false;
        anim.SetTrigger("Jump");
        jumped = true;
    }

    void FlipPlayer()
    {
        facing_right = !facing_right;
        Vector2 localScale = gameObject.transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    void PlayerSwim()
    {
        moveX = Input.GetAxis("Horizontal");
        moveY = Input.GetAxis("Vertical");

        // Swimming always moves left: moveX from -1 to 1 maps to -5 to -3 with the defaults. No
        // input gives (0-1)/2*(5-3)-3 = -4.
        float per_move_right = (moveX - 1.0f) / 2;
        float per_min_speed = (per_move_right * (player_speed - min_swim_speed));
        float velocity_x = per_min_speed - min_swim_speed;

        if (on_surface && moveY > 0)
        {
            rb2d.velocity = new Vector2(velocity_x, 0);
        }
        else
        {
            rb2d.velocity = new Vector2(velocity_x, moveY * player_speed);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Collider2D collider = collision.collider;
        if (collision.gameObject.tag == "Tile")
        {
            on_ground = true;
            if (jumped)
            {
                anim.SetTrigger("Land");
                jumped = false;
            }
        }
        else if (collision.gameObject.tag == "Enemy")
        {
            Kill();
        }
        else if (collider.name == "Pata")
        {
            // Pata kills only when the first contact normal points straight up within float
            // tolerance; contacts at any other angle are harmless.
            Vector3 normal = collision.contacts[0].normal;
            float angle = Vector3.Angle(normal, Vector3.up);

            if (Mathf.Approximately(angle, 0))
            {
                Kill();
            }
        }
        else if (collider.gameObject.tag == "Vine" && vine == null)
        {
            anim.SetTrigger("go_grab");
            grabbed = true;
            vine = collider.gameObject;
            // ignore collisions between the player and the vine
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), collider);
            // calculate distance to grab point on vine
            Vector2 grabPoint = collision.contacts[0].point;
            grabDistance = vine.GetComponent<VineController>().distanceFromOrigin(grabPoint);
        }
        // Old water level exit
        else if (collider.gameObject.tag == "LevelEnd")
        {
            WinLevel(0);
        }
        // New level ending
        else if (collider.gameObject.tag == "Finish")
        {
            // Three lives left at the finish add 30 bonus points on top of the level score.
            int extra_points = current_lives * 10;
            WinLevel(extra_points, true);
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        // Walking off a tile leaves the ground, so there is no jump until the next landing.
        if (collision.gameObject.tag == "Tile")
        {
            on_ground = false;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // stop dragging when leaving bubble
        if (collider.tag == "Bubble")
        {
            // Leaving a bubble at the surface sets gravity to 20 to pull the player back under;
            // anywhere else the saved gravity returns.
            if (on_surface)
            {
                // give some gravity so the player won't be at the surface
                rb2d.gravityScale = 20;
            }
            else
            {
                rb2d.gravityScale = gravity_scale;
            }
            being_dragged = false;
        }

        // For when you leave the surface in the water level
        if (collider.name == "Surface")
        {
            on_surface = false;
            rb2d.gravityScale = gravity_scale;
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // for when you reach the surface in the water level
        if (collider.name == "Surface")
        {
            on_surface = true;
            rb2d.gravityScale = 0;
        }
    }

    // Called from the bubble when it reaches the player
    public void DragToSurface(float speed)
    {
        rb2d.gravityScale = 0;
        being_dragged = true;
        drag_speed = speed;
    }

    void Kill()
    {
        // LoadScene takes effect only after this frame, so the lines after it still run, and the
        // static lives count carries into the reloaded scene.
        if (current_lives > 1)
        {
            // Restart same map
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            current_lives--;
        }
        else
        {
            // Loses game
            SceneManager.LoadScene("Fail_scene");
            // On game over the lives refill, and the total goes both into the high scores and into
            // PlayerPrefs for Fail_scene; then the static total resets.
            current_lives = maximum_lives;
            high_scores.NewScore(player_name, total_points);
            PlayerPrefs.SetInt("PlayerPoints", total_points);
            total_points = 0;
        }

        // Reset current score regardeless of reloaded scene
        current_score = 0;
        currentScore.text = "Current score: " + current_score;
        livesText.text = "Player lives: " + current_lives;
    }

    void PlayAudio(AudioClip clip)
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.clip = clip;
        audio.Play();
    }

    public void WinLevel(int extra, bool lastLevel = false)
    {
        // The bonus and the level score both move into the total; only the last level records a
        // high score.
        total_points += extra;
        total_points += current_score;
        totalScore.text = "Total score: " + total_points;

        if (lastLevel)
        {
            high_scores.NewScore(player_name, total_points);
        }

        current_score = 0;
        currentScore.text = "Current score: " + current_score;
    }

    public void EnemyBypassed()
    {
        current_score += 2;
        currentScore.text = "Current score: " + current_score;
    }
}
