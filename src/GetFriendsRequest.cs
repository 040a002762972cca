/*
 * Request for the integration/getFriends endpoint; its body is always an empty JSON object.
 */
using System.Xml.Serialization;

public class GetFriendsRequest : AbstractRequest
{

    public GetFriendsRequest() { }
    public override string url { get { return "integration/getFriends"; } }

    public override string Serialize()
    {
        return "{}";
    }
}
