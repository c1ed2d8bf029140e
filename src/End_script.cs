/*
 * Loads Map_2_scene when an object tagged Player collides with this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class End_script : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            SceneManager.LoadScene("Map_2_scene");
        }
    }
}
