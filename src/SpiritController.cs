/*
 * Drives a spirit's turn animation and its movement. While turning, "SpiritAnim" plays forward and
 * holds on its last frame. When the spirit is neither turning nor done turning, the clip plays
 * backward to its start, and the spirit is then marked doneTurn. A doneTurn spirit either bobs in
 * place or follows the player, staying socialDistancingDistance away on the x side before
 * CornerTurn is called and on the z side after it. cornerTurned is static, so one CornerTurn call
 * switches every spirit, and each spirit's Start resets it to false.
 */
using UnityEngine;


public class SpiritController : MonoBehaviour
{
    private Animator animator;
    public bool following;
    public bool turning;
    public bool doneTurn;
    public float socialDistancingDistance;
    float bobSpeed;
    float bobDirection;
    float moveSpeed;
    float yCenter;
    float bobMax;
    float bobMin;
    float yPosition;

    /// <summary>
    /// This flag is shared by every instance.
    /// </summary>
    private static bool cornerTurned = false;
    private bool rotatedCorner;
    GameObject player;

    ParticleSystem ps;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        animator = GetComponentInChildren<Animator>();
        ps = GetComponentInChildren<ParticleSystem>();


        socialDistancingDistance = 1;
        yCenter = transform.position.y;
        // The spirit bobs within 0.15 units above and below its starting height.
        bobMin = yCenter - 0.15f;
        bobMax = yCenter + 0.15f;
        following = false;
        cornerTurned = false;
        turning = false;
        doneTurn = false;
        rotatedCorner = false;

        bobSpeed = 0.25f;
        // This is the height used while following. It stays 2 unless the spirit's y drifts more
        // than 0.1 from yCenter.
        yPosition = 2;

        moveSpeed = 3f;
        bobDirection = 1f;
    }

    void FixedUpdate()
    {
        if (turning)
        {
            // Clearing doneTurn means the backward playback runs again once turning is switched
            // off.
            if (doneTurn)
                doneTurn = false;

            animator.Play("SpiritAnim");

            animator.SetFloat("Speed", 1);

            // A normalizedTime of 1 means one full pass; setting speed to 0 freezes the clip on
            // its last frame.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                animator.SetFloat("Speed", 0);

        }
        else if (doneTurn)
        {
            if (!following)
            {
                // At 0.25 units per second, going from the centre to the top of the bob range
                // takes 0.6 seconds.
                transform.Translate(new Vector3(0, bobDirection * bobSpeed * Time.fixedDeltaTime, 0));
                if (transform.position.y > bobMax)
                {
                    bobDirection = -1;
                }
                if (transform.position.y < bobMin)
                {
                    bobDirection = 1;
                }
            }
            else
            {
                if (transform.position.y > yCenter + 0.1f || transform.position.y < yCenter - 0.1f)
                {
                    // Each step closes the fraction fixedDeltaTime * 0.25 of the gap; at a 0.02 s
                    // step that is 0.5 percent.
                    yPosition = Mathf.Lerp(transform.position.y, yCenter, Time.fixedDeltaTime * bobSpeed);
                }
            }


            if (following)
            {
                if (transform.position.y > yCenter + 0.1f || transform.position.y < yCenter - 0.1f)
                {
                    yPosition = Mathf.Lerp(transform.position.y, yCenter, Time.fixedDeltaTime * bobSpeed);
                }

                if (!cornerTurned)
                {

                    // The lerp closes 6 percent of the distance each 0.02 s step, so the spirit
                    // eases in behind the player instead of snapping there.
                    transform.position = Vector3.Lerp(transform.position, new Vector3
                    (player.transform.position.x - socialDistancingDistance,
                    player.transform.position.y,
                    player.transform.position.z), Time.fixedDeltaTime * moveSpeed);
                    // The lerped y is discarded and replaced with yPosition, so the player's
                    // height never moves the spirit vertically.
                    transform.position = new Vector3(transform.position.x, yPosition, transform.position.z);
                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position,
                        new Vector3(player.transform.position.x,
                        player.transform.position.y,
                        player.transform.position.z - socialDistancingDistance), Time.fixedDeltaTime * moveSpeed);
                    transform.position = new Vector3(transform.position.x, yPosition, transform.position.z);

                    // Facing 270 degrees is applied only once after the corner, which leaves later
                    // rotation alone.
                    if (!rotatedCorner)
                    {
                        //Non potendo fare il ritorno segreto e dinamico alla location se il fantasma è già in procinto
                        //di ritornare alla stanza di partenza, compensiamo con un trigger che irrobustisce il fantasma e
                        //gli fa ribaltare la posizione.
                        RotateSpirit();
                        rotatedCorner = true;
                    }


                }

            }



        }
        else
        {
            // A negative speed plays the clip backward toward time 0.
            animator.SetFloat("Speed", -1);
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0)
            {
                // Returning to the default state stops the clip before the doneTurn modes take
                // over.
                animator.Play("Empty (Default)");
                doneTurn = true;
            }

        }
    }


    //Usato per testare lo spirito
    public void SetFollow(bool followPlayer)
    {
        following = followPlayer;
    }

    /// <summary>
    /// This is static and sets the shared flag, so it redirects all spirits at once.
    /// </summary>
    public static void CornerTurn()
    {
        cornerTurned = true;
    }

    private void RotateSpirit()
    {
        if (transform.localEulerAngles.y != 270)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 270, transform.localEulerAngles.z);
        }
    }

    public void SetTurn(bool turningSpirit)
    {
        turning = turningSpirit;
    }

    public void SetParticles(bool set)
    {
        if (set)
            ps.Play();
        else
            ps.Stop();
    }
}
