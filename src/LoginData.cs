/*
 * Copies the bonus list from a login token. bonuses is never null after construction: a null
 * token, or a token without bonuses, leaves an empty list.
 */
using System.Collections.Generic;

public class LoginData
{
    public List<BonusResponse> bonuses;
    public LoginToken loginToken;

    public LoginData(LoginToken aLoginToken)
    {
        if (aLoginToken != null)
        {
            UnityEngine.Debug.Log("New login token:" + aLoginToken.ToString());
            // This assigns the token's own list, not a copy.
            bonuses = aLoginToken.bonuses;
            loginToken = aLoginToken;
        }
        else
        {
            UnityEngine.Debug.Log("New login token is NULL");
        }

        if (bonuses == null)
        {
            bonuses = new List<BonusResponse>();
        }
    }
}
