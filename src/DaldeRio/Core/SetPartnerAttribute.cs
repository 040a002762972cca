namespace DaldeRio.Core
{
    using System;

    /// <summary>
    /// Marks a PartnerKind with what that partner shares with the game server.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SetPartnerAttribute : Attribute
    {
        public SocialNetKind socialNetKind;

        public SetPartnerAttribute(SocialNetKind socialNetKind)
        {
            this.socialNetKind = socialNetKind;
        }
    }
}
