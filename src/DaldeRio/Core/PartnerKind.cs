/*
 * Lists partner platforms with implicit values, so each number is the member's position counting
 * from None at 0; Facebook is 4, and an entry inserted mid-list would shift every later number.
 */
namespace DaldeRio.Core
{
    using UnityEngine;

    /// <summary>
    /// DO NOT CHANGE ORDER
    /// </summary>
    public enum PartnerKind
    {
        None,
        // For stand alone
        Cheats,
        // Native (kakao)
        Dalderio,
        Inbox,
        // Facebook based
        Facebook,
        Soomla,
        // Odnoklassniki
        Ok,
        // Vk
        Vk,
        // Kongregate
        Kongregate,
        Moimir,
        Samsung,
        Nopay,
        Fog,
        NotDoppler,
        DalderioStandalone,
        SoditaMobile,
        WildTangent,
        OkAndroid,
        /// <summary>
        /// Unknown is 18, not zero, so a default PartnerKind is None rather than Unknown.
        /// </summary>
        Unknown,
        UC,
        NetDragon,
        WeChat,
        PlaystoreAndroid,
        Amazon,
        Draugiem,
        AppStoreiOS,
        MiniJ,
        ToomkyGames,
        GooglePlus,
        WindowsPhone,
        Xiaomi,
        Kakao,
        KakaoUnauthorized,
        UnityBilling,
        Cafebazaar,
        PlaystoreAndroidNew,
        /// <summary>
        /// SetPartner attaches SocialNetKind.SyncWealth to both SyncWealth members as metadata
        /// without changing their values, 36 and 37.
        /// </summary>
        [SetPartner(SocialNetKind.SyncWealth)]
        PlaystoreAndoridSyncWealth,
        [SetPartner(SocialNetKind.SyncWealth)]
        AppStoreiOSSyncWealth,
        Esvoe,
    }
}
