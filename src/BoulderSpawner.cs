/*
 * Spawns the boulder prefab at this object's pose, then reschedules itself with a fresh random
 * delay between the min and max times.
 */
using UnityEngine;

public class BoulderSpawner : MonoBehaviour
{

    public Object boulder;
    public float spawnTimerMax = 5f;
    public float spawnTimerMin = 1f;

    // Use this for initialization
    void Start()
    {
        Invoke("Spawn", Random.Range(spawnTimerMin, spawnTimerMax));
    }

    void Spawn()
    {
        Instantiate(boulder, transform.position, transform.rotation);
        Invoke("Spawn", Random.Range(spawnTimerMin, spawnTimerMax));
    }
}
