using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Interacting Interface
 */ 
public class MannequinInteract : MonoBehaviour
{
    /// <summary>
    /// ToString of the chosen member is the dialogue key, so renaming a member changes which lines
    /// load.
    /// </summary>
    public enum ManName
    {
        TruckAccident,
        LittleGirl,
        TeenageBoy,
        Elder,
        Criminal,
        Homeless,
        Mother,
        Sickness,
        Suicide
    }
    public GameObject interactSign;
    public GameObject head;
    public GameObject textBox;
    private TextTyping textTyper;

    public ParticleSystem ps;
    public List<Renderer> modelParts;
    public List<Material> materials;

    //Targets
    public Transform target;
    public Transform blankTarget;

    //bools
    private bool gotLines;
    private bool hasTalked;
    /// <summary>
    /// This is set on the first interact press while the player is in range, and is never cleared.
    /// </summary>
    public bool wasInteractedWith;

    //Check if good ending
    public bool wasGoodEnding;

    //Name
    public ManName manNames;
    private string manName;

    // Start is called before the first frame update
    void Start()
    {
        textTyper = textBox.GetComponent<TextTyping>();
        gotLines = false;
        hasTalked = false;
        wasInteractedWith = false;
        wasGoodEnding = false;

        //Names for dialogue
        manName = manNames.ToString();
    }

    private void Update()
    {
        // target is non-null only while the player is inside this trigger.
        if (target != null)
        {
            //If you press a designated interact button
            //E = 101
            //Left Mouse Button = 323
            //Space = 32
            //Joystick Button 0 = 330
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0))
            {
                //For the sake of correctional sabotage of certain characters, wasInteractedWith will firgure out good ending
                if (!wasInteractedWith)
                {
                    wasInteractedWith = true;
                }

                // The first press hides the sign through alpha 0 and marks hasTalked; later
                // presses skip this.
                if (interactSign.GetComponent<SpriteRenderer>().color.a != 0)
                {
                    interactSign.GetComponent<SpriteRenderer>().color = new Color(interactSign.GetComponent<SpriteRenderer>().color.r, interactSign.GetComponent<SpriteRenderer>().color.g, interactSign.GetComponent<SpriteRenderer>().color.b, 0f);

                    //A target has talked
                    hasTalked = true;
                }

                if (!textBox.activeSelf)
                {
                    //Correct variation
                    textBox.SetActive(true);
                }

                //When specfic mannequin is talking, Load corresponding lines
                if (!gotLines)
                {
                    // Lines load once per mannequin; later presses only advance the text.
                    textTyper.GetDialogueLines(manName);
                    gotLines = true;
                }

                //Pass control over to next character
                textTyper.HandlePrintNextClicked();

                //Check endings
                if (textTyper.GetDialogueCount() == 0 && (textTyper.GetNameString() == "TA-Yes01" || textTyper.GetNameString() == "LG-Yes01" || textTyper.GetNameString() == "TB-Yes01" || textTyper.GetNameString() == "E-Yes01" || textTyper.GetNameString() == "C-Yes01" || textTyper.GetNameString() == "H-Yes01" || textTyper.GetNameString() == "M-Yes01" || textTyper.GetNameString() == "S-Yes01" || textTyper.GetNameString() == "Su-Yes01")) //Last comment Good
                {
                    // The result changes only when no lines are left and the current name is one
                    // of these keys; any other line keeps the previous value.
                    wasGoodEnding = true;
                }
                else if (textTyper.GetDialogueCount() == 0 && (textTyper.GetNameString() == "TA-No01" || textTyper.GetNameString() == "LG-No01" || textTyper.GetNameString() == "TB-No01" || textTyper.GetNameString() == "E-No01" || textTyper.GetNameString() == "C-No01" || textTyper.GetNameString() == "H-No01" || textTyper.GetNameString() == "M-No01" || textTyper.GetNameString() == "S-No01" || textTyper.GetNameString() == "Su-No01")) //Last comment bad
                {
                    wasGoodEnding = false;
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if(target != null)
        {
            //Lerp The looking
            if (head != null && manName != "Sickness")
            {
                //Target
                Vector3 direction = target.position - head.transform.position;
                // Zeroing y keeps the head level.
                direction.y = 0f;
                head.transform.rotation = Quaternion.Lerp(head.transform.rotation, Quaternion.LookRotation(direction), Time.fixedDeltaTime);
            }

            //When a specific mannequin has no no more lines and has interacted and is done talking, begin dissolving
            if (textTyper.GetDialogueCount() == 0 && hasTalked && textTyper.GetEndOfDialogue())
            {
                //Dissolve
                //Particles
                //Each material to Dissolving
                foreach (Renderer part in modelParts)
                {
                    // The dissolve material is index 2, so materials needs at least three entries.
                    part.material = materials[2];
                }

                // At +0.004 per physics step, 0 to 0.7 takes 175 steps, about 3.5 s at 50 steps
                // per second. It passes 0.5 after 125 steps.
                if (materials[2].GetFloat("_DissolveAmount") < 0.7)
                {
                    materials[2].SetFloat("_DissolveAmount", materials[2].GetFloat("_DissolveAmount") + 0.004f);
                    ps.gameObject.SetActive(true);
                }

                if (materials[2].GetFloat("_DissolveAmount") > 0.5)
                {
                    // Once past 0.5, a new WaitForParticles starts every physics step until the
                    // object hides.
                    StartCoroutine("WaitForParticles");
                }
            }
        }
        else if(head != null && blankTarget != null)
        {
            //Lerp the head back into an idle state
            Vector3 direction = blankTarget.position - head.transform.position;

            // LookRotation of a zero vector is skipped, so a head already at blankTarget keeps its
            // rotation.
            if(direction != Vector3.zero)
            {
                head.transform.rotation = Quaternion.Lerp(head.transform.rotation, Quaternion.LookRotation(direction), Time.fixedDeltaTime);
            }
        }
    }

    //Dialogue Interactions
    //Sign appears
    private void OnTriggerEnter(Collider other)
    {
        // This matches the object name, not a tag. The object must carry PlayerLookAt.
        if (other.name == "Player")
        {
            interactSign.SetActive(true);
            target = other.GetComponent<PlayerLookAt>().head.transform;
        }
    }

    //Sign disappears
    private void OnTriggerExit(Collider other)
    {
        if (other.name == "Player")
        {
            interactSign.SetActive(false);
            // Leaving range clears target, so the head turns back toward blankTarget.
            target = null;
        }
    }

    private IEnumerator WaitForParticles()
    {
        // PlayerMovement treats a target whose particles have stopped as no longer needing a soul
        // take.
        ps.Stop();

        yield return new WaitForSeconds(1f);

        // Reset to 0 before hiding, so materials[2] starts undissolved the next time it is used.
        materials[2].SetFloat("_DissolveAmount", 0f);
        // PlayerLookAt drops an inactive target, which releases the player.
        gameObject.SetActive(false);
    }
}
