using UnityEngine;

/*
 * If a car hits the end point initiate "StopCar()" again
 */ 
public class CarTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // The name must match exactly "EndingPoint".
        if (other.name == "EndingPoint")
        {
            //Original script that called it
            GetComponentInParent<CarMovement>().StopCar();
        }
    }
}
