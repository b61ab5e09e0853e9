/*
 * Builds a per-run pool of spoken lines for the purgatory scene. Start fills fixed good and bad
 * line lists, and it creates one slot for each object tagged "Target" that carries a
 * MannequinInteract. SetMannequinState copies each mannequin's interaction and ending flags into
 * those slots. If at least one mannequin was interacted with, it draws two distinct lines per
 * mannequin into finalComments. GiveMeComment then hands those lines out in random order, each at
 * most once, and returns an empty non-good comment once they run out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PurgatoryManager : MonoBehaviour
{

    /// <summary>
    /// Lines are removed from these pools as they are drawn, so no line is given out twice in a
    /// run.
    /// </summary>
    List<string> goodComments, badComments;
    List<MannequinInteract> mannequins;
    /// <summary>
    /// These two lists run parallel to mannequins, so index i describes the same mannequin in all
    /// three.
    /// </summary>
    List<bool> isInteractedWith;
    List<bool> endings;
    /// <summary>
    /// This list is never cleared, so each call of FillFinalList appends more lines to what is
    /// already here.
    /// </summary>
    List<CommentType> finalComments;

    // Start is called before the first frame update
    void Start()
    {

        goodComments = new List<string>();
        badComments = new List<string>();

        FillLists();
        finalComments = new List<CommentType>();
        mannequins = new List<MannequinInteract>();
        isInteractedWith = new List<bool>();
        endings = new List<bool>();

        // Each tagged object adds one mannequin and two false flags, which keeps the three lists
        // the same length.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Target").Length; i++)
        {
            mannequins.Add(GameObject.FindGameObjectsWithTag("Target")[i].GetComponent<MannequinInteract>());
            isInteractedWith.Add(false);
            endings.Add(false);
        }
    }

    public void SetMannequinState()
    {
        for (int i = 0; i < mannequins.Count; i++)
        {
            // The flags are copied fresh on each call, so they reflect the mannequins at the
            // moment this is called.
            isInteractedWith[i] = mannequins[i].wasInteractedWith;
            endings[i] = mannequins[i].wasGoodEnding;
        }

        // If no mannequin was touched, finalComments stays empty and every GiveMeComment call
        // returns an empty string.
        bool anyInteracted = false;

        foreach(var item in isInteractedWith)
        {
            if (item)
                anyInteracted = true;
        }

        if(anyInteracted)
            FillFinalList();
    }

    private void FillLists()
    {
        // Only the good lines carry rich-text italic tags; the bad lines are plain.
        goodComments.Add("<i>I hope Sean is well.</i>");
        goodComments.Add("<i>Do you think she can hear me?</i>");
        goodComments.Add("<i>Things are okay, now.</i>");
        goodComments.Add("<i>One day, you’ll be in my arms again.</i>");
        goodComments.Add("<i>Next time I see them, they’ll be taller than me!</i>");
        goodComments.Add("<i>Sometimes, I hear him talking to me.</i>");
        goodComments.Add("<i>I’m alright.</i>");
        goodComments.Add("<i>This feels alright.</i>");
        goodComments.Add("<i>I like this place.</i>");
        goodComments.Add("<i>Hey, this is kinda cool.</i>");
        goodComments.Add("<i>Paradise.</i>");
        goodComments.Add("<i>This is beautiful.</i>");
        goodComments.Add("<i>This is better. This is so much better.</i>");
        goodComments.Add("<i>He’s back again.</i>");
        goodComments.Add("<i>Who has he brought?</i>");
        goodComments.Add("<i>I hope they are at peace.</i>");
        goodComments.Add("<i>What a shame.</i>");
        goodComments.Add("<i>Another round. Poor souls.</i>");

        badComments.Add("Help me!");
        badComments.Add("Where is she?");
        badComments.Add("Someone, help!");
        badComments.Add("Where am I?");
        badComments.Add("I can’t find home. I can’t find home!");
        badComments.Add("Iris! Iris, love, where are you?");
        badComments.Add("Please, I need help!");
        badComments.Add("What’s happening?");
        badComments.Add("It’s not real. It’s not real. It can’t be real.");
        badComments.Add("I’m going crazy.");
        badComments.Add("It’s not over. It was never over.");
        badComments.Add("Where am I? Hello? Can anyone hear me?");
        badComments.Add("I will find a way back! I will wake up! You can’t stop me!");
        badComments.Add("What is this place? Is anyone there?");
        badComments.Add("Where the fuck am I? Hello? HELLO?!");
        badComments.Add("I don’t think I like this place.");
        badComments.Add("Please, I can’t do this anymore. I can’t take it. Please….");
        badComments.Add("All you bring is suffering.");
        badComments.Add("Stay away!");
        badComments.Add("Please, take me out of this hell!");
        badComments.Add("Demon. Demon!");
        badComments.Add("Why are you doing this?");
        badComments.Add("I’ll do anything. Please, just get me out of here!");
    }

    private void FillFinalList()
    {
        for (int i = 0; i < isInteractedWith.Count; i++)
        {
            // A mannequin goes to the bad pool when it was never interacted with or when it ended
            // badly. For example, with three mannequins where one is good, this adds two good
            // lines and four bad ones.
            if (isInteractedWith[i] && endings[i])
            {
                // Two lines are drawn per mannequin, so at least two must be left. The 18 good
                // lines cover nine good mannequins. The 23 bad lines cover eleven mannequins. Past
                // those counts, a mannequin adds nothing.
                if (goodComments.Count > 1)
                {
                    // Random.Range with int arguments excludes the upper bound, so the index is
                    // always valid. It is drawn again after RemoveAt because the list has shrunk
                    // by one.
                    int random = Random.Range(0, goodComments.Count);
                    finalComments.Add(new CommentType(true, goodComments[random]));
                    goodComments.RemoveAt(random);
                    random = Random.Range(0, goodComments.Count);
                    finalComments.Add(new CommentType(true, goodComments[random]));
                    goodComments.RemoveAt(random);
                }
            }
            else
            {
                if (badComments.Count > 1)
                {
                    int random = Random.Range(0, badComments.Count);
                    finalComments.Add(new CommentType(false, badComments[random]));
                    badComments.RemoveAt(random);
                    random = Random.Range(0, badComments.Count);
                    finalComments.Add(new CommentType(false, badComments[random]));
                    badComments.RemoveAt(random);
                }
            }
        }
    }

    public CommentType GiveMeComment()
    {
        if (finalComments.Count > 0)
        {
            // A random pick removes the line from the list, so repeated calls empty finalComments
            // without repeats.
            int random = Random.Range(0, finalComments.Count);
            CommentType comment = finalComments[random];
            finalComments.RemoveAt(random);
            return comment;
        }

        // The fallback has an empty text and isGood false.
        return new CommentType(false, "");
    }
}
