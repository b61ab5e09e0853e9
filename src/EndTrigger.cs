using UnityEngine;

/*
 * End of game, enter @purgatory and have player despawn
 */ 
public class EndTrigger : MonoBehaviour
{
    //When you enter the end point, camera begins to lift upwards
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Deactivating the player stops all of its components, including movement and its
            // trigger callbacks.
            other.gameObject.SetActive(false);
            //UI will appear after, player is gone
        }
    }
}
