using UnityEngine;

public class SunController : MonoBehaviour
{

    bool sunDown;
    Light sun;

    float speed;
    // Start is called before the first frame update
    void Start()
    {
        sunDown = false;
        sun = GetComponent<Light>();
        speed = 0.2f;        
    }

    // Update is called once per frame
    void Update()
    {
        if(sunDown)
        {
            if(sun.intensity > 0)
            {
                float step = speed * Time.deltaTime;
                // Lerping by a fixed fraction makes the light dim quickly at first and then more
                // slowly, getting very close to zero without an exact end.
                sun.intensity = Mathf.Lerp(sun.intensity, 0, step);
            }
        }
    }

    public void SetSunDown(bool setSun)
    {
        sunDown = setSun;
    }
}
