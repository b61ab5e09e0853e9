using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A world-space text that fades its comment in while the player is inside the trigger and fades it
/// out after the player leaves.
/// </summary>
public class PurgatoryText : MonoBehaviour
{
    public PurgatoryManager boss;
    Text text;

    CommentType thisComment;

    /// <summary>
    /// Fade-out duration in seconds.
    /// </summary>
    float fadeTime = 6;

    Color badColor;
    Color currentColor;

    bool enteredOnce = false;
    bool exitOnce = false;

    float time = 0.01f;


    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        badColor = new Color(148f / 255f, 0, 0, 255f / 255f);
        text.color = Color.clear;
    }

    void FixedUpdate()
    {
        if (enteredOnce && !exitOnce)
        {
            // The alpha rises by 0.5 per second, so the text is fully visible after about 2
            // seconds; it stops at 1, so the fade-out starts from full however long the player
            // stays.
            float alpha = Mathf.Min(1, text.color.a + Time.fixedDeltaTime * 0.5f);
            if (thisComment.isGood)
            {
                text.color = new Color(Color.white.r, Color.white.g, Color.white.b, alpha);
            }
            else
            {
                text.color = new Color(badColor.r, badColor.g, badColor.b, alpha);
            }

        }

        if(exitOnce)
        {
            // Lerps from the colour held at exit, so a text still fading in fades out from
            // wherever it had reached.
            text.color = Color.Lerp(currentColor, Color.clear, Mathf.Min(1, (time += Time.fixedDeltaTime) / fadeTime));

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The comment is taken only on the first entry, so each text uses up at most one comment.
        if(!enteredOnce)
        {
            thisComment = boss.GiveMeComment();
            text.text = thisComment.comment;
            enteredOnce = true;
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if(!exitOnce)
        {
            exitOnce = true;
            currentColor = text.color;
            time = 0.01f;
        }
    }
}
