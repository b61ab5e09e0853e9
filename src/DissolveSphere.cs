using UnityEngine;

/*
 * Vfx dissolve at idle
 */ 
public class DissolveSphere : MonoBehaviour
{
    private Material mat;
    // Start is called before the first frame update
    void Start()
    {
        // Renderer.material gives this renderer its own material instance, so only this sphere
        // dissolves.
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        //Will always alternate between effect v. no effect
        mat.SetFloat("_DissolveAmount", (Mathf.Sin(Time.time) / 2) + 0.5f);
    }
}
