using UnityEngine;

/*
 * Hides the city as it is no longer needed after entering purgatory
 */ 
public class CityDespawn : MonoBehaviour
{
    public GameObject city;
    public GameObject commentCanvas;
    private bool doOnce;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            //Call once when the city is despawned
            if (!doOnce)
            {
                commentCanvas.GetComponent<PurgatoryManager>().SetMannequinState();
                doOnce = true;
            }

            //HIDE
            city.SetActive(false);
        }
    }
}
