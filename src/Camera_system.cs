/*
 * Makes the camera follow the player, clamping x and y to the configured box and keeping its own
 * depth; LateUpdate runs after the player's Update has moved it this frame.
 */
using UnityEngine;

public class Camera_system : MonoBehaviour
{
    GameObject player;

    public float xMin;
    public float yMin;
    public float xMax;
    public float yMax;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void LateUpdate()
    {
        float x = Mathf.Clamp(player.transform.position.x, xMin, xMax);
        float y = Mathf.Clamp(player.transform.position.y, yMin, yMax);

        gameObject.transform.position = new Vector3(x, y, gameObject.transform.position.z);
    }
}
