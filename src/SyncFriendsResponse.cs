
/// <summary>
/// Holds uid, name and photo fields, which stay null until assigned.
/// </summary>
public class SyncFriendsResponse
{

    public string uid;
    public string name;
    public string photo;

    public SyncFriendsResponse()
    {

    }
}
