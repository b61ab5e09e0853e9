using UnityEngine;

/*
 * Makes the mannequins Lerp and look at the target's head
 */ 
public class MannequinLookAt : MonoBehaviour
{
    //Target player's looking component
    public Transform target;
    public Transform blankTarget;
    public GameObject head;
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        speed = 2f;
    }

    private void FixedUpdate()
    {
        //Follows player if in range
        if (target != null)
        {
            // The target is the player's head, set on trigger entry.
            Vector3 direction = target.position - head.transform.position;

            //Stops them from falling over!
            direction.y = 0;
            // At a 0.02 s step, t = 0.04, which closes 4% of the remaining angle per step.
            head.transform.rotation = Quaternion.Lerp(head.transform.rotation, Quaternion.LookRotation(direction), Time.fixedDeltaTime * speed);
        }
        else //Back to idle, looking at the original position even if off screen
        {
            // y is not flattened here, so the head may tilt toward blankTarget's height.
            // blankTarget must be assigned.
            Vector3 direction = blankTarget.position - head.transform.position;
            head.transform.rotation = Quaternion.Lerp(head.transform.rotation, Quaternion.LookRotation(direction), Time.fixedDeltaTime * speed);
        }
    }

    //Interaction
    private void OnTriggerEnter(Collider other)
    {
        //Lerp towards target
        if (other.name == "Player")
        {
            // The object named Player must carry PlayerLookAt.
            target = other.GetComponent<PlayerLookAt>().head.transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "Player")
        {
            target = null;
        }
    }
}
