using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

/*
 * Door that grants access to end menu and final stats
 */
public class GameEndDoor : MonoBehaviour
{
    public GameObject creditsPanel;
    public GameObject quitButton;
    public GameObject restartButton;
    public GameObject finalPanel;
    public RectTransform creditScroller;

    private float time;
    private float fadeTime;
    private bool ended;
    private bool scrolling;
    private bool doneEverything;
    private bool endFading;
    private bool restarting; //Use bool to check if clicking restart or quit

    public List<Image> buttonImage;
    public List<Text> buttonText;

    private float scrollSpeed;

    //Cache music to restart game again
    private float currentVolume;
    private float originalVolume;

    private void Start()
    {
        //Volume recursion bug when you restart the game
        SceneManager.sceneLoaded += OnSceneLoaded;

        // The fade gives alpha = min(1, time / 4). At 2 s the alpha is 0.5, and it reaches full at
        // 4 s.
        time = 0.01f;
        fadeTime = 4f; //4 Seconds

        //Ended is when the player has entered the final door
        //Once it is true, credits will appear
        ended = false;

        //Ending panel
        //Setting the credits panel image or alpha to 0 then setting inactive will mean that once it returns, it will be saved
        //Starting it up with a coloration of 0 (alpha will be used)
        creditsPanel.GetComponent<Image>().color = Color.clear;
        // The colour is cleared before deactivating so the panel comes back transparent when
        // EndGame shows it.
        creditsPanel.SetActive(false);
        quitButton.SetActive(false);
        restartButton.SetActive(false);

        scrollSpeed = 3f;

        foreach (Image button in buttonImage)
        {
            button.color = Color.clear;
        }

        foreach (Text text in buttonText)
        {
            text.color = Color.clear;
        }

        endFading = false;
        restarting = false;
    }

    private void FixedUpdate()
    {
        //Handles Credits
        if (ended)
        {
            //Set alpha of panel over 4 secs (Background Panel)
            creditsPanel.GetComponent<Image>().color = Color.Lerp(Color.clear, Color.white, Mathf.Min(1, (time += Time.fixedDeltaTime) / fadeTime));

            // WaitThenScroll clears ended on its first step, so it is started only once.
            if (creditsPanel.GetComponent<Image>().color.a >= 1f)
            {
                //CALL Coroutine for late credits, like 2 sec late
                StartCoroutine(WaitThenScroll());
            }
        }

        //Handles Scrolling By Lerping
        if (scrolling && creditScroller.localPosition.y < 0f)
        {
            // The scroller moves 3 units per physics step. At 50 steps per second that is 150
            // units/s, so from y = -1500 it takes 10 s.
            creditScroller.localPosition = new Vector3(creditScroller.localPosition.x, creditScroller.localPosition.y + scrollSpeed, creditScroller.localPosition.z);
        }
        else if (scrolling && creditScroller.localPosition.y >= 0f)
        {
            //Done scrolling (a scroll that lands exactly on 0 ends too)
            creditScroller.localPosition = Vector3.zero;
            scrolling = false;
            doneEverything = true;
        }

        if (doneEverything)
        {
            // Resetting time means a later credits fade starts near 0 again.
            time = 0.01f;
            //Final buttons + Text for Quit and Restart
            quitButton.SetActive(true);
            restartButton.SetActive(true);

            foreach (Image button in buttonImage)
            {
                // Alpha rises by about 1 per second of physics time, keeping white; the text uses
                // the same rate in black.
                button.color = new Color(Color.white.r, Color.white.g, Color.white.b, button.color.a + Time.fixedDeltaTime);
            }

            foreach (Text text in buttonText)
            {
                text.color = new Color(Color.black.r, Color.black.g, Color.black.b, text.color.a + Time.fixedDeltaTime);
            }
        }

        if(endFading)
        {
            //End of game, transition back to menu
            finalPanel.GetComponent<Image>().color = new Color(Color.black.r, Color.black.g, Color.black.b, finalPanel.GetComponent<Image>().color.a + Time.fixedDeltaTime * 0.5f);

            //Background sounds fade away
            OptionsManager.Manager.masterMixer.GetFloat("Master", out currentVolume);
            // Master drops 1 dB per physics step while the panel gains 0.5 alpha per second. That
            // is about 2 s, or roughly -100 dB at 50 steps per second.
            OptionsManager.Manager.masterMixer.SetFloat("Master", currentVolume - 1f);

            if (finalPanel.GetComponent<Image>().color.a >= 1f)
            {
                if (restarting)
                {
                    // Build index 0 is loaded.
                    SceneManager.LoadScene(0);
                }
                else
                {
                    Application.Quit();
                }
            }
        }
    }

    //EndGame
    private void EndGame()
    {
        //Show the panel (Still transparent)
        creditsPanel.SetActive(true);
        //Allow lerping to begin
        ended = true;
    }

    //Wait for the 'go go go' and then start the credits
    IEnumerator WaitThenScroll()
    {
        ended = false;
        yield return new WaitForSeconds(2f);
        scrolling = true;
    }

    //Restart Button
    public void Restart()
    {
        //Final panel
        finalPanel.SetActive(true);
        // This is read before the fade lowers Master. The static savedVolume outlives the reload,
        // and OnSceneLoaded puts it back.
        OptionsManager.Manager.masterMixer.GetFloat("Master", out originalVolume);

        //Save the volume for the scene about to change
        OptionsManager.savedVolume = originalVolume;

        restarting = true;
        endFading = true;
    }

    //Quit Button
    public void Quit()
    {
        //Final panel
        finalPanel.SetActive(true);

        //End Fading bool, which contains both restart & quit
        endFading = true;        
    }

    /// <summary>
    /// Any collider ends the game. The BoxCollider is disabled so EndGame runs once, and the object
    /// must have a BoxCollider.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        EndGame();

        //Extra insurance as the collider keeps getting triggered
        GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// sceneLoaded fires after the new scene's Awake calls, so Manager is the newly loaded
    /// OptionsManager.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        //Fixes recursion bug issue
        OptionsManager.Manager.SetMasterVolume();
        // Runs once, on the load after this door's Start: a destroyed door's handler must not pile up.
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
