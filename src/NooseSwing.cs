using UnityEngine;

public class NooseSwing : MonoBehaviour
{
    private float speed;
    private bool swingRight;

    // Start is called before the first frame update
    void Start()
    {
        speed = 5f;
        swingRight = true;
    }

    // Update is called once per frame
    void Update()
    {
        //Don't over rotate
        if(transform.localEulerAngles.y <= 98f && !swingRight)
        {
            // The direction flips at 98 and 102. The lerp aims at 97.5 and 102.5, past each flip
            // point, so every swing reaches it.
            swingRight = true;
        }else if (transform.localEulerAngles.y >= 102f && swingRight)
        {
            swingRight = false;
        }
    }

    //Lerp noose back into neutral
    private void FixedUpdate()
    {
        // lerp = 5 × 0.02 = 0.1, and SmoothStep(0, 1, 0.1) ≈ 0.028, so each step closes about 2.8%
        // of the gap.
        float lerp = speed * Time.fixedDeltaTime;

        Vector3 rot = transform.localEulerAngles;
        if (swingRight)
        {
            rot.y = Mathf.Lerp(transform.localEulerAngles.y, 102.5f, Mathf.SmoothStep(0, 1, lerp));
        }
        else
        {
            rot.y = Mathf.Lerp(transform.localEulerAngles.y, 97.5f, Mathf.SmoothStep(0, 1, lerp));
        }
        transform.localEulerAngles = rot;
    }
}
