/*
 * Crossfades to nightMusic once ChangeMusic is called. While fading, each frame lowers the
 * AudioSource volume by 0.005 until it reaches zero. The clip is then swapped and played, and the
 * volume rises by 0.005 per frame until it reaches 0.5.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip nightMusic;
    AudioSource source;
    bool startFade;
    bool fadeOut;
    // Start is called before the first frame update
    void Start()
    {

        

        source = GetComponent<AudioSource>();

        startFade = false;
        fadeOut = true;
        
    }

    void Update()
    {
        if(startFade)
        {            
            if(fadeOut && source.volume > 0)
            {
            
                // The step is per frame rather than per second, so the fade length depends on
                // frame rate. Starting from volume 1, it takes 200 frames.
                source.volume -= 0.005f;
                if (source.volume <= 0)
                {
                    fadeOut = false;
                    source.clip = nightMusic;
                    source.Play();
                    
                    // The fade-in starts from silence.
                    source.volume = 0;
                        
                }
                
            }
            else if( !fadeOut && source.volume < 0.5)
            {
                source.volume += 0.005f;
                if(source.volume >= 0.5f)
                {
                    // Once the volume reaches 0.5 the fade stops. fadeOut stays false, so a second
                    // ChangeMusic call only fades in.
                    startFade = false;
                }
            }

            
            
        }
    }


    public void ChangeMusic()
    {
        startFade = true;
    }
}
