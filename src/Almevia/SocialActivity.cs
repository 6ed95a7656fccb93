/*
 * Two enums: three social activity kinds numbered 0 to 2 and ten social media targets numbered 0
 * to 9.
 */
namespace Almevia
{
/// <summary>
/// Social activities.
/// </summary>
    public enum SocialActivities
    {
        eSendGifts,
        eShares,
        eInvites
    }

    /// <summary>
    /// Social medias.
    /// </summary>
    public enum SocialMedias
    {
        eFacebook = 0,
        eWatsapp,
        eLine,
        eWeChat,
        eKalkaoTalk,
        eSnapChat,
        eTwitter,
        eQQ,
        eWeibo,
        eSkype
    }
}
