using UnityEngine;
using UnityEngine.UI;

/*
 * Lerps the camera's position and rotation
 */ 
public class CameraMove : MonoBehaviour
{
    public GameObject target;
    public Text frameObject;
    public float m_refreshTime = 0.5f;
    private float speed;
    private int m_frameCounter;
    private float m_timeCounter;
    private float m_lastFramerate;
    // Start is called before the first frame update
    void Start()
    {
        QualitySettings.vSyncCount = 1;
        // The label refreshes every 1 s, while m_lastFramerate is recomputed every m_refreshTime
        // (0.5 s).
        InvokeRepeating("FramerateCount", 0f, 1f);
        speed = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (frameObject.gameObject.activeSelf)
        {
            if (m_timeCounter < m_refreshTime)
            {
                m_timeCounter += Time.deltaTime;
                m_frameCounter++;
            }
            else
            {
                // Worked example: 30 frames counted over 0.5 s gives 60 fps. The frame that
                // computes the value is not counted.
                m_lastFramerate = m_frameCounter / m_timeCounter;
                m_frameCounter = 0;
                m_timeCounter = 0.0f;
            }
        }
    }

    private void FixedUpdate()
    {
        // At a 0.02 s step the factor is 0.02, which closes 2% of the remaining gap per step. The
        // camera eases in and never lands exactly.
        float lerp = speed * Time.fixedDeltaTime;

        //Position of camera
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Lerp(transform.localPosition.x, target.transform.position.x, lerp);
        pos.y = Mathf.Lerp(transform.localPosition.y, target.transform.position.y, lerp);
        pos.z = Mathf.Lerp(transform.localPosition.z, target.transform.position.z, lerp);
        transform.localPosition = pos;

        //Rotation of Camera (Quaternion.Lerp takes the shorter way and normalises)
        transform.localRotation = Quaternion.Lerp(transform.localRotation, target.transform.rotation, lerp);

        //Sets number to a higher value if camera is lifting off
        if (transform.localPosition.y > 6f)
        {
            // The speed doubles to 2 once the camera rises above 6 and is never set back.
            speed = 2f;
        }
    }

    void FramerateCount()
    {
        frameObject.text = Mathf.RoundToInt(m_lastFramerate).ToString();
    }
}
