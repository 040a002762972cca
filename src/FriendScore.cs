/*
 * Fills one row of a friend score list: SetFriendInfo hands the friend to the FriendButton and
 * then calls its ManualStart, SetScore and SetPlace write the label texts, and SetMe tints the
 * score label for the local player's row. SetPlace also shows a medal for ranks 1 to 3.
 */
using UnityEngine;

public class FriendScore : MonoBehaviour
{
    public FriendButton friendbutton;
    public UILabel score;
    public UISprite cup;
    public UIDragScrollView dragScroll;
    public UILabel Place;

    /// <summary>
    /// Tint that SetMe applies to the score label; at its default white the label turns white.
    /// </summary>
    public Color myColor = Color.white;

    internal void SetMe()
    {
        score.color = myColor;
    }

    internal void SetFriendInfo(FriendInfo friendInfo)
    {
        friendbutton.SetFriendInfo(friendInfo, MonsterKind.None,100,100);
        friendbutton.ManualStart();
    }

    internal void SetScore(int playerScore)
    {
        score.text = playerScore.ToString();
    }

    internal void SetPlace(int place)
    {
        Debug.Log("Set place:" + place);

        if (Place != null)
        {
             Place.text = place.ToString();
        }
        // Place and cup may be left unassigned, so rows without them still get their text and
        // score.
        if (cup != null)
        {
            switch (place)
            {
                case 1:
                NGUITools.SetActiveSelf(cup.gameObject,true);
                cup.spriteName="MedalGold";
                break;
                case 2:
                NGUITools.SetActiveSelf(cup.gameObject,true);
                cup.spriteName="MedalSilver";
                break;
                case 3:
                NGUITools.SetActiveSelf(cup.gameObject,true);
                cup.spriteName="MedalBronze";
                break;

                // Any other rank, such as 4 or 0, hides the medal.
                default:
                NGUITools.SetActiveSelf(cup.gameObject,false);
                break;
            }
        }
    }
}
