/*
 * Pairs a friend's uid with a long score and prints both on one line.
 */
using UnityEngine;

public class FriendScores
{

    public string uid;
    public long scores;

    public FriendScores(string uid, long scores)
    {
        this.uid = uid;
        this.scores = scores;
    }

    public override string ToString()
    {
        return " UID: " + uid + " SCORE: " + scores;
    }
}
