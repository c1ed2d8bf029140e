/*
 * Swings a vine about its pivot with a sine motion and gives the player its length, the swing
 * speed at a grab distance, axis directions and points along it from the pivot.
 */
using UnityEngine;

public class VineController : MonoBehaviour
{
    float speed;
    float length;

    double playedTime;

    void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        length = GetComponent<SpriteRenderer>().bounds.size.y;
        
        transform.eulerAngles = new Vector3(0, 0, -60);

        playedTime = 0;
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        playedTime += Time.deltaTime;

        double timeStep = Time.deltaTime / 0.016666666666666666;

        float maxPower = 0.0f;
        if(name.StartsWith("Long Vine"))
        {
            maxPower = 1.5f;
        }
        else if(name.StartsWith("Short Vine"))
        {
            maxPower = 2.5f;
        }
        else
        {
            maxPower = 2.0f;
        }

        // Each frame rotates by sin(t·p)·p degrees, scaled so a 30 fps frame turns twice as far as
        // a 60 fps one. The name prefix sets p to 1.5 for long vines and 2.5 for short ones.
        speed = Mathf.Sin((float)playedTime * maxPower)
            * maxPower * (float)timeStep;

        transform.Rotate(Vector3.forward * speed);
    }

    public float vineLength()
    {
        return length;
    }

    public float swingSpeed(float grabDistance)
    {
        return ((grabDistance / length) * length) * speed;
    }

    public Vector2 dirVector(int angleOffset)
    {
        float angle = transform.eulerAngles.z + angleOffset;
        return new Vector2(Mathf.Cos(Mathf.Deg2Rad * angle), Mathf.Sin(Mathf.Deg2Rad * angle));
    }

    public float distanceFromOrigin(Vector2 point)
    {
        return Vector2.Distance(transform.position, point);
    }

    public Vector2 positionFromOrigin(float distance)
    {
        // The -90 offset turns the right axis into the vine's local down, so distances run from
        // the pivot down the vine.
        Vector2 dir = dirVector(-90);
        return new Vector2(transform.position.x, transform.position.y) + (dir * distance);
    }
}
