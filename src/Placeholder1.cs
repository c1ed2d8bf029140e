using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty behaviour. Attaching it has no effect.
/// </summary>
public class Placeholder1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
