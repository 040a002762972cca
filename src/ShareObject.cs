// What the player did, to be published on the partner's feed (UnibillPurchaseService.CallStreamPublish).
public class ShareObject
{
	public ShareActionTypes type;
}
