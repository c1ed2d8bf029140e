/*
 * Spawns bubbles on a repeating random timer, each a random distance to the left of the player's
 * current x, at the spawner's own height and depth.
 */
using UnityEngine;

public class BubbleSpawner : MonoBehaviour
{
    public Object bubble;
    public GameObject player;
    public float spawnTimerMax = 3f;
    public float spawnTimerMin = 1f;

    public float minSpawnDistance;
    public float maxSpawnDistance;

    // Use this for initialization
    void Start()
    {
        Invoke("Spawn", Random.Range(spawnTimerMin, spawnTimerMax));
    }

    void Spawn()
    {
        float playerX = player.GetComponent<Rigidbody2D>().position.x;
        // A player at x 20 with distances 2 to 6 spawns a bubble at x 14 to 18.
        Vector3 spawnPos = new Vector3(playerX - Random.Range(
            minSpawnDistance, maxSpawnDistance), transform.position.y, transform.position.z);

        Instantiate(bubble, spawnPos, transform.rotation);

        Invoke("Spawn", Random.Range(spawnTimerMin, spawnTimerMax));
    }
}
