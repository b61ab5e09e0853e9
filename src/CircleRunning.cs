using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Creates an animation showing the user is running around a circle
 */ 
public class CircleRunning : MonoBehaviour
{
    /// <summary>
    /// At 3 rad/s, one lap takes about 2.1 s (2π / 3).
    /// </summary>
    readonly float RotateSpeed = 3f;
    readonly float Radius = 1.2f;
    Vector3 _centre;
    float _angle;
    public bool wait;
    public bool needsDirection;
    
    void Start()
    {
        // The object circles the point where it started, at radius 1.2.
        _centre = transform.position;
    }

    void Update()
    {
        if (!wait)
        {
            //Rotates around a radius
            _angle += RotateSpeed * Time.deltaTime;
            Vector3 offset = new Vector3(Mathf.Sin(_angle), 0, Mathf.Cos(_angle)) * Radius;
            transform.position = _centre + offset;

            if (needsDirection)
            {
                //Look at direction you are running toward
                // The offset turned a quarter: the circle's tangent as the angle grows, flat so the
                // rotation stays yaw only.
                Vector3 direction = new Vector3(offset.z, 0, -offset.x);
                this.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * RotateSpeed);
            }
        }
        else
        {
            //waiting is delaying animation from playing immediately
            StartCoroutine("WaitForTime");
        }
    }

    /// <summary>
    /// A new coroutine starts on every frame that wait is true. After 0.3 s each of them clears
    /// wait.
    /// </summary>
    IEnumerator WaitForTime()
    {
        yield return new WaitForSeconds(0.3f);
        wait = false;
    }
}
