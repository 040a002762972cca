namespace DaldeRio.Core
{
    /// <summary>
    /// What a partner shares with the game server (SetPartner on PartnerKind).
    /// </summary>
    public enum SocialNetKind
    {
        None,
        SyncWealth,
    }
}
