using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*
 * Used on a GameObject with all the desired need ed buttons only!
 * (Main Menu / Pause Menu)
 */ 
public class ButtonNavigation : MonoBehaviour, IPointerEnterHandler
{
    /// <summary>
    /// The list order is the navigation order. It must not be empty, because selection always
    /// starts at index 0.
    /// </summary>
    public List<Button> buttons;
    private int selectedButton;
    private bool isSelected;
    private bool hasClicked;
    /// <summary>
    /// The first E release after each enable is ignored; only the releases after it click.
    /// </summary>
    private bool firstUp;

    // Start is called before the first frame update
    void Start()
    {
        selectedButton = 0;
        isSelected = false;
        firstUp = true;
        SelectButton();
    }

    /// <summary>
    /// This runs each time the menu is shown, so navigation restarts on the first button.
    /// </summary>
    private void OnEnable()
    {
        selectedButton = 0;
        isSelected = false;
        firstUp = true;
        SelectButton();
    }

    // Update is called once per frame
    // Input Handling
    void Update()
    {
        //Horizontal Axes for Controller
        //Right
        if (Input.GetAxis("Horizontal") > 0 && !isSelected)
        {
            // A held stick moves one step only, and the axis must read exactly 0 before it can
            // step again.
            isSelected = true;
            NextButton();
        }
        //Left
        else if (Input.GetAxis("Horizontal") < 0 && !isSelected)
        {
            isSelected = true;
            PreviousButton();
        }

        //Reset for either direction
        if (Input.GetAxis("Horizontal") == 0 && isSelected)
        {
            isSelected = false;
        }

        //Interact Key
        if (Input.GetKeyUp(KeyCode.E) && !hasClicked)
        {
            if (firstUp)
            {
                firstUp = false;
            }
            else
            {
                hasClicked = true;
                ClickButton();
            }
        }
    }

    //Move to next button
    private void NextButton()
    {
        // Keyboard and stick moves are ignored while the pointer is over UI, so mouse hover keeps
        // the selection.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            selectedButton += 1;

            // This wraps around. With 3 buttons, index 2 goes to 0, and PreviousButton takes 0 to
            // 2.
            if (selectedButton > buttons.Count - 1)
            {
                selectedButton = 0;
            }

            SelectButton();
        }
    }
    //Move to previous button
    private void PreviousButton()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            selectedButton -= 1;

            if (selectedButton < 0)
            {
                selectedButton = buttons.Count - 1;
            }

            SelectButton();
        }
    }
    //Click the button
    private void ClickButton()
    {
        hasClicked = false;
        buttons[selectedButton].onClick.Invoke();
    }

    private void SelectButton()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            // Select is deferred to the end of the frame by coroutine name; renaming WaitForFrame
            // silently stops selection.
            StartCoroutine("WaitForFrame");
        }
    }

    //Coroutine for button navigation (If not it loses its "Highlighted" state
    private IEnumerator WaitForFrame()
    {
        //Wait until end of frame
        yield return new WaitForEndOfFrame();

        //Select a new button
        buttons[selectedButton].Select();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        //Check through all buttons
        foreach(Button button in buttons)
        {
            // This only matches when the object the pointer entered carries the Button itself, not
            // a child of it.
            if(button == eventData.pointerEnter.GetComponent<Button>())
            {
                //Select this button and set index to it
                button.Select();
                selectedButton = buttons.IndexOf(button);
            }
        }
    }
}
