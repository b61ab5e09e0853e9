/*
 * Fades a black Image out at 0.5 alpha per second, or about two seconds from fully opaque.
 * camera2's CameraMove stays disabled until the alpha reaches zero; then the camera is enabled and
 * the panel hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPanelFade : MonoBehaviour
{
    public CameraMove camera2;

    // Start is called before the first frame update
    void Start()
    {
        camera2.enabled = false;
    }

    void FixedUpdate()
    {
        // The colour is forced to black each step, so only the alpha carries over.
        GetComponent<Image>().color = new Color(Color.black.r, Color.black.g, Color.black.b, GetComponent<Image>().color.a - Time.fixedDeltaTime * 0.5f);
        if(GetComponent<Image>().color.a <= 0)
        {
            camera2.enabled = true;
            this.gameObject.SetActive(false);
        }
    }
}
