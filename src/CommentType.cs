using UnityEngine;

/*
 * Manages whether a mannequin manifest is saying good or bad
 * as well as what they are saying
 */ 
public class CommentType
{
    public bool isGood;
    public string comment;

    /// <summary>
    /// This pairs a line of text with whether it counts as a good comment.
    /// </summary>
    public CommentType(bool isGood, string comment)
    {
        this.isGood = isGood;
        this.comment = comment;
    }
}
