using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

/*
 * Manages Settings
 * Pauses and Unpauses game
 */ 
public class OptionsManager : MonoBehaviour
{
    //Instance
    static OptionsManager _manager;

    //Property
    public static OptionsManager Manager
    {
        get
        {
            // This stays null until an instance's Awake runs.
            return _manager;
        }
    }

    public GameObject optionsPanel;
    public GameObject creditsPanel;
    public GameObject startPanel;

    //Sliders
    public GameObject masterSlider;
    public GameObject musicSlider;
    public GameObject sfxSlider;

    //Panel for quit
    public GameObject finalPanel;

    //Audio
    public AudioMixer masterMixer;
    private float soundValue;

    //Volume cache
    public static float savedVolume;

    public PlayerMovement playerMove;

    private bool quitting;

    // Start is called before the first frame update
    void Start()
    {
        quitting = false;

        //Quit panel
        finalPanel.SetActive(false);

        //Set Sliders to Begin
        masterMixer.GetFloat("Master", out soundValue);
        // Sliders start from the mixer's current dB values, so their range must match the mixer's
        // range.
        masterSlider.GetComponent<Slider>().value = soundValue;
        masterMixer.GetFloat("Music", out soundValue);
        musicSlider.GetComponent<Slider>().value = soundValue;
        masterMixer.GetFloat("SFX", out soundValue);
        sfxSlider.GetComponent<Slider>().value = soundValue;
    }

    // Update is called once per frame
    void Update()
    {
        //Pause and Unpause
        if (Input.GetKeyDown(KeyCode.Escape) && !creditsPanel.activeSelf && !startPanel.activeSelf && !quitting)
        {
            // Escape is ignored while credits or the start panel show, or while quitting.
            optionsPanel.SetActive(!optionsPanel.activeSelf);
        }

        if(optionsPanel.activeSelf)
        {
            // timeScale follows the panel every frame, so whatever opens the panel pauses physics
            // and FixedUpdate.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

        if (quitting)
        {
            //End of game, transition back to menu
            finalPanel.GetComponent<Image>().color = new Color(Color.black.r, Color.black.g, Color.black.b, finalPanel.GetComponent<Image>().color.a + Time.deltaTime * 0.5f);

            // QuitGame closes the options panel first, so timeScale returns to 1 and this fade
            // advances. At 0.5 per second it takes 2 s.
            if(finalPanel.GetComponent<Image>().color.a >= 1f)
            {
                Application.Quit();
            }
        }
    }

    private void Awake()
    {
        // A second live instance destroys its whole GameObject. A destroyed old instance compares
        // equal to null, so after a reload the new one takes over.
        if (_manager != null && _manager != this)
        {
            Destroy(gameObject);
            return;
        }

        _manager = this;
        // This applies the static savedVolume, which Restart caches before the scene reloads.
        masterMixer.SetFloat("Master", savedVolume);
    }

    public void SetMasterVolume()
    {
        //Used for restarting game
        masterMixer.SetFloat("Master", savedVolume);
    }


    //Adjust volume when there is a slider change
    public void MasterVolumeAdjust()
    {
        masterMixer.SetFloat("Master", masterSlider.GetComponent<Slider>().value);
    }

    public void MusicVolumeAdjust()
    {
        masterMixer.SetFloat("Music", musicSlider.GetComponent<Slider>().value);
    }

    public void SFXVolumeAdjust()
    {
        masterMixer.SetFloat("SFX", sfxSlider.GetComponent<Slider>().value);
    }

    public void ContinueGame()
    {
        // This toggles, so calling it while the panel is closed opens it.
        optionsPanel.SetActive(!optionsPanel.activeSelf);
    }

    //Quit out of the game immediately but precede with black panel
    public void QuitGame()
    {
        optionsPanel.SetActive(false);
        finalPanel.SetActive(true);

        quitting = true;
    }
}
