using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Manages most player movement; animations and lerping to specific rotations
 */ 
public class PlayerMovement : MonoBehaviour
{
    private Animator myAnimator;
    public GameObject textBox;

    //Credits on top of game manager
    public GameObject gameManager;

    public Light sun;

    private bool tookSoul;

    //Physics
    private Rigidbody rb;
    private float speed;
    private float targetRotY;

    // Start is called before the first frame update
    void Start()
    {
        //Set the animator
        myAnimator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();

        //Controls
        speed = 200f;

        //Set initial facing direction
        targetRotY = 90f;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        ///Do not move while there is dialogue, or is engaged in something.
        if (!textBox.activeSelf)
        {
            //Begin taking soul
            if (GetComponent<PlayerLookAt>().target != null && !GetComponent<PlayerLookAt>().target.GetComponent<MannequinInteract>().ps.isStopped && !tookSoul)
            {
                //BeginTakingSoul
                StartCoroutine("WaitForSoul");
            }
            else if(!myAnimator.GetBool("isTakingSoul"))
            {
                if (Input.GetAxis("Horizontal") > 0f)
                {
                    // Moving right again clears tookSoul, so the next mannequin can start a soul
                    // take.
                    if (tookSoul)
                    {
                        tookSoul = false;
                    }

                    //Start running, set the player's trueY
                    rb.AddRelativeForce(Vector3.forward * speed * Time.fixedDeltaTime, ForceMode.Impulse);
                    // The impulse is 200 × 0.02 = 4 per step forward. Yaw is snapped to
                    // targetRotY, so only right input moves the player.
                    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, targetRotY, transform.localEulerAngles.z);
                    myAnimator.SetBool("isWalking", true);
                }
                else
                {
                    myAnimator.SetBool("isWalking", false);
                }
            }
        }
        else
        {
            // Dialogue stops the walk animation and new force; any existing velocity is left to
            // the rigidbody.
            myAnimator.SetBool("isWalking", false);
        }
    }

    /// <summary>
    /// tookSoul is set first so FixedUpdate starts this once per target. isTakingSoul blocks
    /// movement for 4 s.
    /// </summary>
    IEnumerator WaitForSoul()
    {
        tookSoul = true;
        myAnimator.SetBool("isTakingSoul", true);

        yield return new WaitForSeconds(4f);
        myAnimator.SetBool("isTakingSoul", false);
    }

    void ChangeRotY(float newY)
    {
        // This takes effect the next time the player moves.
        targetRotY = newY;        
    }

    //Freezes the X, Y or Z position (Holding down when turning)
    void FreezePositions(bool fX, bool fY, bool fZ)
    {
        // Each flag replaces the constraints instead of combining them, so when several are true
        // only the last of X, Y, Z applies.
        rb.constraints = RigidbodyConstraints.None;

        if (fX)
        {
            rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        }

        if (fY)
        {
            rb.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        }

        if (fZ)
        {
            rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        }
    }

    //Turning points
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TurnPlayerUp"))
        {
            //On interact, begin purgatory
            ChangeRotY(0f);
            // After turning to 0 yaw, X is frozen so the player advances only along the new
            // heading.
            FreezePositions(true, false, false);
            sun.GetComponent<SunController>().SetSunDown(true);

            //Purgatory Music
            gameManager.GetComponent<SoundManager>().ChangeMusic();

            //Base spirit look forward
            SpiritController.CornerTurn();
        }
    }
}
