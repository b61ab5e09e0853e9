using UnityEngine;

/*
 * Manages player head looking towards target
 */ 
public class PlayerLookAt : MonoBehaviour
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
        //Follows target if in range
        if (target != null)
        {
            Vector3 direction = target.position - head.transform.position;
            // Zeroing y keeps the head upright.
            direction.y = 0;
            head.transform.rotation = Quaternion.Lerp(head.transform.rotation, Quaternion.LookRotation(direction), Time.fixedDeltaTime * speed);
        }
        else //Back to idle, looking at the original position even if off screen
        {
            Vector3 direction = blankTarget.position - head.transform.position;
            head.transform.rotation = Quaternion.Lerp(head.transform.rotation, Quaternion.LookRotation(direction), Time.fixedDeltaTime * speed);
        }

        // A target that deactivates, like a dissolved mannequin, is dropped so the head returns to
        // blankTarget.
        if(target != null && !target.gameObject.activeSelf)
        {
            target = null;
        }
    }

    //Interaction
    private void OnTriggerEnter(Collider other)
    {
        //Lerp toward head
        if (other.CompareTag("Target"))
        {
            // PlayerMovement reads MannequinInteract from this object, so Target-tagged objects
            // need one.
            target = other.transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Target"))
        {
            target = null;
        }
    }
}
