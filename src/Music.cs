/*
 * Keeps one music object alive across scene loads; a second object tagged Music destroys itself in
 * Awake.
 */
using UnityEngine;

public class Music : MonoBehaviour
{

    void Awake()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Music");
        if (objects.Length > 1)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }
}
