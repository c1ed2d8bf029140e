/*
 * Loads Map_4_scene when an object tagged Player collides with this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndBoulderController : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            SceneManager.LoadScene("Map_4_scene");
        }
    }
}
