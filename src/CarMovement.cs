using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/*
 * Moves traffic car
 * Spawns a random car shade
 * Cares about crash triggers (Start once and then reset)
 */ 
public class CarMovement : MonoBehaviour
{
    private float speed;
    private float randomSpawnTime;
    public Transform start;
    private bool move;
    /// <summary>
    /// This must be non-empty. The int Random.Range excludes its max, so every entry can be picked.
    /// </summary>
    public List<GameObject> vehicles;
    private GameObject vehicle;
    public AudioClip clip;
    private AudioSource source;
    public AudioMixerGroup mixer;

    // Start is called before the first frame update
    void Start()
    {
        CreateCar();
        speed = 20f;
        move = true;
    }

    private void FixedUpdate()
    {
        //Straight line movement
        if (move)
        {
            // Translate defaults to the vehicle's own space, so the spawner's forward vector is
            // applied relative to the car's -90° yaw.
            vehicle.transform.Translate(transform.forward * Time.fixedDeltaTime * speed);
        }
    }

    //Resets car (Object Pool)
    void SendIt()
    {
        vehicle.transform.position = start.position;
    }

    public void StopCar()
    {
        //Got to end, wait for next car
        StartCoroutine("WaitForRandom");
    }

    //Randomly spawns a car after a few seconds
    IEnumerator WaitForRandom()
    {
        //Randomize speed and wait time
        speed = Random.Range(10, 25);
        // Both ranges are ints with an exclusive max: speed is 10–24 and the wait is 5–24 seconds.
        randomSpawnTime = Random.Range(5, 25);

        //Destroy old vehicle and obtain a random one, face toward end
        Destroy(vehicle);
        // The new car appears at start right away and stays still, with its looping sound playing,
        // until the wait ends.
        CreateCar();
        move = false;

        //Wait and then reset and allow the lerp to start
        yield return new WaitForSeconds(randomSpawnTime);
        SendIt();
        move = true;
    }

    // Creates an instance of a car shade in the path
    void CreateCar()
    {
        // It is parented to this object so CarTrigger's GetComponentInParent finds this
        // CarMovement.
        vehicle = Instantiate(vehicles[Random.Range(0, vehicles.Count)], start.position, Quaternion.Euler(0,-90,0), this.transform);

        //Add an audiosource
        vehicle.AddComponent<AudioSource>();
        // Each car gets its own source, which is destroyed together with the car.
        source = vehicle.GetComponent<AudioSource>();

        //Assign mixer group
        source.clip = clip;
        source.outputAudioMixerGroup = mixer;

        //Set parameters of audio source
        source.spatialBlend = 1.0f;
        // This is a fully 3D sound, at full level within 1 unit and fading out toward 10.
        source.minDistance = 1.0f;
        source.maxDistance = 10.0f;
        source.loop = true;

        //Play clip
        source.Play();
    }

}
