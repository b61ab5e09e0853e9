/*
 * Runs a spirit's dialogue. When the object named "Player" first enters the trigger, it picks a
 * ManName key. For most spirits the key comes from the linked mannequin's type and outcome; for
 * Ten it comes from counting all mannequins. Update passes the key's name to TextTyping, prints
 * the first line at once and advances a line on each E, left-click, Space or joystick button 0
 * press. When TextTyping reports the end of the dialogue, the object deactivates. Ten also writes
 * the ending text and rewrites elevenAllPosTrigger's key, and the collider disables itself after
 * the first entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpiritInteract : MonoBehaviour
{
    
    public GameObject textBox;
    TextTyping textTyper;

    /// <summary>
    /// Dialogue lines are requested from TextTyping only once per spirit.
    /// </summary>
    bool gotLines;
    bool canTalk;
    /// <summary>
    /// This flag makes the first line print without waiting for a key press.
    /// </summary>
    bool firstLine;

    public MannequinInteract mannequin;
    //Controllo finale 10
    List<MannequinInteract> mannequins;
    /// <summary>
    /// These counters are used only by Ten, whose mannequin list is filled in Start.
    /// </summary>
    int goodCount;
    int interactCount;

    //use only if Ten
    public SpiritInteract elevenAllPosTrigger;

    public Text endingText;

    public ManName manNames;
    string manName;

    // Use this for initialization
    void Start()
    {
        textTyper = textBox.GetComponent<TextTyping>();
        gotLines = false;
        firstLine = true;

        mannequins = new List<MannequinInteract>();
        goodCount = 0;
        interactCount = 0;

        // Only Ten collects all the mannequins, because only it judges the overall ending.
        if (manNames == SpiritInteract.ManName.Ten)
        {
            foreach (var item in GameObject.FindGameObjectsWithTag("Target"))
            {
                mannequins.Add(item.GetComponent<MannequinInteract>());
            }
           
        }
    }

    void Update()
    {
        if (canTalk)
        {
            if (firstLine)
            {
                if (!textBox.activeSelf)
                    textBox.SetActive(true);

                if (!gotLines)
                {
                    textTyper.GetDialogueLines(manName);
                    gotLines = true;
                }

                // This prints the first line on the first talking frame.
                textTyper.HandlePrintNextClicked();
                firstLine = false;

            }
            if (Input.GetKeyDown(KeyCode.E)
                || Input.GetKeyDown(KeyCode.Mouse0)
                || Input.GetKeyDown(KeyCode.Space)
                || Input.GetKeyDown(KeyCode.JoystickButton0))
            {
                if (!textBox.activeSelf)
                    textBox.SetActive(true);

                if (!gotLines)
                {
                    textTyper.GetDialogueLines(manName);
                    gotLines = true;
                }

                textTyper.HandlePrintNextClicked();

            }

            // Deactivating the object stops Update, so the dialogue cannot restart.
            if (textTyper.GetEndOfDialogue())
            {
                canTalk = false;
                this.gameObject.SetActive(false);
            }
        }
    }

    //Colleziono i trigger dei fantasmi con i trigger dei mannequin.
    //Fantasmi Pos, Neg, Pass
    //Cerco il mannequin attuale, se è stato interagito.
    private void OnTriggerEnter(Collider other)
    {
        // The player is matched by object name, not by tag.
        if (other.name == "Player")
        {

            // Spirits with fixed keys skip the lookup. All others replace their key from their
            // mannequin.
            if (manNames != SpiritInteract.ManName.One 
                && manNames != SpiritInteract.ManName.Ten 
                && manNames != SpiritInteract.ManName.ElevenPos 
                && manNames != SpiritInteract.ManName.ElevenNeg 
                && manNames != SpiritInteract.ManName.ElevenPass 
                && manNames != SpiritInteract.ManName.ElevenAllPos)
            {
                GetMannequinState();
            }

            if (manNames == SpiritInteract.ManName.Ten)
            {

                foreach (var item in mannequins)
                {
                    if(item.wasGoodEnding)
                    {
                        goodCount++;
                    }
                    if(item.wasInteractedWith)
                    {
                        interactCount++;
                    }
                }
                // wasGoodEnding is counted whether or not the mannequin was interacted with. For
                // example, 6 good endings give TenPos and ElevenPos with "The Average Joe". 9 give
                // ElevenAllPos and "The Friend". Fewer than 5 with no interaction give the Pass
                // route. Fewer than 5 otherwise give the Neg route.
                if (goodCount >= 5)
                {
                    manNames = SpiritInteract.ManName.TenPos;
                    elevenAllPosTrigger.manNames = SpiritInteract.ManName.ElevenPos;

                    endingText.text = "Ending: \n" + "The Average Joe";

                    if (goodCount == 9)
                    {

                        elevenAllPosTrigger.manNames = SpiritInteract.ManName.ElevenAllPos;

                        endingText.text = "Ending: \n" + "The Friend";
                    }
                }
                else if (goodCount < 5)
                {
                    if (interactCount == 0)
                    {
                        manNames = SpiritInteract.ManName.TenPass;
                        // Setting the later trigger to Empty makes it skip dialogue when the
                        // player reaches it.
                        elevenAllPosTrigger.manNames = SpiritInteract.ManName.Empty;

                        endingText.text = "Ending: \n" + "The Speed...Demon?";
                    }
                    else
                    {
                        manNames = SpiritInteract.ManName.TenNeg;
                        elevenAllPosTrigger.manNames = SpiritInteract.ManName.Empty;
                        endingText.text = "Ending: \n" + "The Businessman";
                    }
                }
               
            }
            //poi gli assegno la variabile Nome (Ten) in modo che vada a leggere la variabile bonus
            if (manNames != SpiritInteract.ManName.Empty)
            {
                // ToString yields the member name, for example "TwoPos", which becomes the
                // dialogue key passed to TextTyping.
                manName = manNames.ToString();
                canTalk = true;
            }

            GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// An untouched mannequin always gets the Pass key, whatever its ending flag says.
    /// </summary>
    private void CheckMannequin(ManName newPos, ManName newNeg, ManName newPass)
    {
        if (mannequin.wasInteractedWith)
        {
            if (mannequin.wasGoodEnding)
            {
                manNames = newPos;
            }
            else
            {
                manNames = newNeg;
            }
        }
        else
        {
            manNames = newPass;
        }
    }

    private void GetMannequinState()
    {
        // With no linked mannequin, manNames keeps the value set in the inspector.
        if (mannequin != null)
        {

            switch (mannequin.manNames)
            {
                case MannequinInteract.ManName.TruckAccident:
                    CheckMannequin(ManName.TwoPos, ManName.TwoNeg, ManName.TwoPass);
                    break;
                case MannequinInteract.ManName.LittleGirl:
                    CheckMannequin(ManName.ThreePos, ManName.ThreeNeg, ManName.ThreePass);
                    break;
                case MannequinInteract.ManName.TeenageBoy:
                    CheckMannequin(ManName.FourPos, ManName.FourNeg, ManName.FourPass);
                    break;
                case MannequinInteract.ManName.Elder:
                    CheckMannequin(ManName.FivePos, ManName.FiveNeg, ManName.FivePass);
                    break;
                case MannequinInteract.ManName.Criminal:
                    CheckMannequin(ManName.SixPos, ManName.SixNeg, ManName.SixPass);
                    break;
                case MannequinInteract.ManName.Homeless:
                    //manca 7 e 8 pass
                    CheckMannequin(ManName.SevenPos, ManName.SevenNeg, ManName.Empty);
                    break;
                case MannequinInteract.ManName.Mother:
                    CheckMannequin(ManName.EightPos, ManName.EightNeg, ManName.Empty);
                    break;
                case MannequinInteract.ManName.Sickness:
                    CheckMannequin(ManName.NinePos, ManName.NineNeg, ManName.NinePass);
                    break;
                // Unlisted mannequin types leave the key unchanged.
                default:
                    break;
            }
        }
    }


    /// <summary>
    /// The member names double as dialogue keys through ToString. Seven and Eight have no Pass
    /// member.
    /// </summary>
    public enum ManName
    {
        Empty, One,
        TwoPos, TwoNeg, TwoPass,
        ThreePos, ThreeNeg, ThreePass,
        FourPos, FourNeg, FourPass,
        FivePos, FiveNeg, FivePass,
        SixPos, SixNeg, SixPass,
        SevenPos, SevenNeg,
        EightPos, EightNeg,
        NinePos, NineNeg, NinePass,
        Ten,
        TenPos, TenNeg, TenPass,
        ElevenPos, ElevenNeg, ElevenPass,ElevenAllPos
    }
}
