/*
 * Moves a bubble straight up in world space each frame. Touching the object named Player tells it
 * to ride upward at the bubble's speed, and touching BubbleBurster removes the bubble.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour
{
    public float speed = 3f;

    // Update is called once per frame
    void Update()
    {
        MoveBubble();
    }

    void MoveBubble()
    {
        // Rises speed units a second.
        transform.Translate(0, speed * Time.deltaTime, 0, Space.World);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "BubbleBurster")
        {
            Destroy(gameObject);
        }
        if (collider.name == "Player")
        {
            collider.SendMessage("DragToSurface", speed);
        }
    }
}
