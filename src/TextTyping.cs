using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * Dialogue box: holds every line of the game and types them letter by letter
 * A mannequin's lines end with a question and its two answers (Yes comforts, No doesn't)
 */
public class TextTyping : MonoBehaviour
{
    //Panel with the Yes and No buttons, shown at a question
    public GameObject answerPanel;

    private Text text;
    private readonly Queue<string[]> lines = new Queue<string[]>();
    private string nameString = "";
    private string line = "";
    private int typed;
    private bool endOfDialogue;

    //Each key holds its lines in order, as pairs of name and text
    private static readonly Dictionary<string, string[]> dialogue = new Dictionary<string, string[]>
    {
        { "TruckAccident", new[] {
            "TA01", "One second I was crossing the road. Then the horn, and the lights.",
            "TA02", "I didn't even finish my coffee.",
            "TA03", "Will my wife be all right without me?",
            "TA-Yes01", "Yes. She will grieve, and then she will live.",
            "TA-No01", "No. You left her alone with the bills." } },
        { "LittleGirl", new[] {
            "LG01", "Mister, I can't find my mom.",
            "LG02", "She told me to hold her hand. I let go for just a second.",
            "LG03", "Is she going to come and get me?",
            "LG-Yes01", "Yes. One day, a long time from now, she will find you.",
            "LG-No01", "No. You should have held on tighter." } },
        { "TeenageBoy", new[] {
            "TB01", "This is stupid. I had a test tomorrow.",
            "TB02", "I didn't even get my licence yet.",
            "TB03", "Will anyone at school remember me?",
            "TB-Yes01", "Yes. Your friends will tell your stories for years.",
            "TB-No01", "No. They will forget your name by summer." } },
        { "Elder", new[] {
            "E01", "Eighty-seven years. I thought I would feel more ready.",
            "E02", "My garden will go to weeds now.",
            "E03", "Did I do enough with all that time?",
            "E-Yes01", "Yes. Your grandchildren have your laugh.",
            "E-No01", "No. Most of it went to waiting." } },
        { "Criminal", new[] {
            "C01", "Don't look at me like that. I know what I did.",
            "C02", "I stole, I lied, I hurt people who trusted me.",
            "C03", "Is there any forgiveness for someone like me?",
            "C-Yes01", "Yes. You are more than the worst thing you did.",
            "C-No01", "No. Some debts are never paid." } },
        { "Homeless", new[] {
            "H01", "Funny. Nobody saw me on this street for years.",
            "H02", "The cold got me in the end. It always wins.",
            "H03", "Did my life matter to anyone?",
            "H-Yes01", "Yes. The baker left you bread every morning for a reason.",
            "H-No01", "No. People stepped around you like a puddle." } },
        { "Mother", new[] {
            "M01", "My baby is still at home. Who is going to feed him?",
            "M02", "I was only going to the pharmacy.",
            "M03", "Will my son grow up happy?",
            "M-Yes01", "Yes. His aunt will raise him with your photos on the wall.",
            "M-No01", "No. He will grow up asking why you left." } },
        { "Sickness", new[] {
            "S01", "Three years of hospitals. At least it doesn't hurt anymore.",
            "S02", "I fought so hard. I really thought I could win.",
            "S03", "Was it worth it, all that fighting?",
            "S-Yes01", "Yes. Every extra day was a gift to the people who loved you.",
            "S-No01", "No. It only stretched out the pain." } },
        { "Suicide", new[] {
            "Su01", "I wanted it to stop. I just wanted it all to stop.",
            "Su02", "Now I'm here, and it's so quiet.",
            "Su03", "Can I still find some peace?",
            "Su-Yes01", "Yes. The weight is gone. You can set it down.",
            "Su-No01", "No. You carried it here with you." } },
        { "One", new[] { "One01", "You walk among the dead tonight, collector.", "One02", "Listen to them. Choose your words with care." } },
        { "TwoPos", new[] { "TwoPos01", "The driver's wife sleeps soundly now. He is at peace." } },
        { "TwoNeg", new[] { "TwoNeg01", "The driver wanders the roads, still hearing the horn." } },
        { "TwoPass", new[] { "TwoPass01", "You passed the driver by. He waits by the road still." } },
        { "ThreePos", new[] { "ThreePos01", "The little girl is playing. She knows her mother will come." } },
        { "ThreeNeg", new[] { "ThreeNeg01", "The little girl cries for her mother in the dark." } },
        { "ThreePass", new[] { "ThreePass01", "A little girl called after you. You did not turn." } },
        { "FourPos", new[] { "FourPos01", "The boy laughs with the others now." } },
        { "FourNeg", new[] { "FourNeg01", "The boy sits alone, certain he is forgotten." } },
        { "FourPass", new[] { "FourPass01", "The boy wanted someone to talk to. No one came." } },
        { "FivePos", new[] { "FivePos01", "The old one tends a garden here. It never wilts." } },
        { "FiveNeg", new[] { "FiveNeg01", "The old one counts the wasted years, over and over." } },
        { "FivePass", new[] { "FivePass01", "The old one waited for you. Patience runs out, even here." } },
        { "SixPos", new[] { "SixPos01", "The thief kneels, lighter than he has been in years." } },
        { "SixNeg", new[] { "SixNeg01", "The thief curses every name he ever knew." } },
        { "SixPass", new[] { "SixPass01", "The thief slipped away, as thieves do." } },
        { "SevenPos", new[] { "SevenPos01", "The man from the street has a warm place at last." } },
        { "SevenNeg", new[] { "SevenNeg01", "The man from the street goes unseen here too." } },
        { "EightPos", new[] { "EightPos01", "The mother watches her son from afar, smiling." } },
        { "EightNeg", new[] { "EightNeg01", "The mother searches every door for her child." } },
        { "NinePos", new[] { "NinePos01", "The sick one breathes easily. No more needles." } },
        { "NineNeg", new[] { "NineNeg01", "The sick one still feels every day of the fight." } },
        { "NinePass", new[] { "NinePass01", "The sick one never heard a kind word at the end." } },
        { "TenPos", new[] { "TenPos01", "You brought comfort to most of them.", "TenPos02", "Go on. The door is open." } },
        { "TenNeg", new[] { "TenNeg01", "You brought them here, and little else.", "TenNeg02", "The door is waiting all the same." } },
        { "TenPass", new[] { "TenPass01", "You ran past every one of them. Was it that urgent?" } },
        { "ElevenPos", new[] { "ElevenPos01", "Not every soul, but enough. Rest a while." } },
        { "ElevenAllPos", new[] { "ElevenAllPos01", "Every soul you met found peace. Few of us can say that." } }
    };

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    // One more letter each frame until the line is whole
    private void Update()
    {
        if (typed < line.Length)
        {
            typed++;
            text.text = line.Substring(0, typed);
        }
    }

    //Queue the lines of a mannequin or spirit
    public void GetDialogueLines(string key)
    {
        lines.Clear();
        string[] all = dialogue[key];
        for (int i = 0; i < all.Length; i += 2)
        {
            lines.Enqueue(new[] { all[i], all[i + 1] });
        }
        endOfDialogue = false;
    }

    public void HandlePrintNextClicked()
    {
        if (typed < line.Length)
        {
            //Show the line whole
            typed = line.Length;
            text.text = line;
        }
        else if (answerPanel.activeSelf)
        {
            //Wait for Yes or No
        }
        else if (lines.Count == 0)
        {
            //End of dialogue, the player walks again
            endOfDialogue = true;
            line = "";
            typed = 0;
            text.text = "";
            gameObject.SetActive(false);
        }
        else
        {
            TypeLine(lines.Dequeue());

            //The question is the line before its two answers
            if (lines.Count > 0 && lines.Peek()[0].EndsWith("-Yes01"))
            {
                answerPanel.SetActive(true);
            }
        }
    }

    //Yes and No buttons: drop the other answer and type the chosen one
    public void Answer(bool yes)
    {
        string[] yesLine = lines.Dequeue();
        string[] noLine = lines.Dequeue();
        answerPanel.SetActive(false);
        TypeLine(yes ? yesLine : noLine);
    }

    private void TypeLine(string[] next)
    {
        nameString = next[0];
        line = next[1];
        typed = 0;
        text.text = "";
    }

    public int GetDialogueCount()
    {
        return lines.Count;
    }

    public string GetNameString()
    {
        return nameString;
    }

    public bool GetEndOfDialogue()
    {
        return endOfDialogue;
    }
}
