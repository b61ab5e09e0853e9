/*
 * Turns this object each physics step to face its parent object, which Start stores as player.
 */
using UnityEngine;

public class TargetLookAtPlayer : MonoBehaviour
{

    GameObject player;

    // Use this for initialization
    void Start()
    {
        player = this.transform.parent.gameObject;
    }

    void FixedUpdate()
    {
        transform.LookAt(player.transform);

    }
}
