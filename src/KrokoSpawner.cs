/*
 * Spawns crocodiles on a repeating random timer at a random height. Each appears at the horizontal
 * offset from the player that the spawner had at Start, so the offset holds as the player moves.
 */
using UnityEngine;

public class KrokoSpawner : MonoBehaviour
{
    public Object crocodile;
    public GameObject player;
    public float spawnTimerMax = 3f;
    public float spawnTimerMin = 1f;

    float spawnDistance;

    // Use this for initialization
    void Start()
    {
        spawnDistance = player.GetComponent<Rigidbody2D>().position.x - transform.position.x;
        Invoke("Spawn", Random.Range(spawnTimerMin, spawnTimerMax));
    }

    void Spawn()
    {
        float playerX = player.GetComponent<Rigidbody2D>().position.x;
        Vector3 spawnPos = new Vector3(playerX - spawnDistance, Random.Range(4.1f, -3.7f), transform.position.z);

        Instantiate(crocodile, spawnPos, transform.rotation);

        Invoke("Spawn", Random.Range(spawnTimerMin, spawnTimerMax));
    }

}
