/// <summary>
/// Holds a login token and adds it as a loginToken header to requests.
/// </summary>
public class AuthData
{
    internal string loginToken;

    public AuthData(string loginToken)
    {
        this.loginToken = loginToken;
    }

    internal void WrapRequest(AbstractRequest request)
    {
        request.AddHeader("loginToken", this.loginToken);
    }
}
