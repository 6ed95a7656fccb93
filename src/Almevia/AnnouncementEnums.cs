/*
 * Enums describing announcements: which platform sees one, its layout type and its topic category,
 * where eAll and eNone are the zero defaults.
 */
using UnityEngine;

namespace Almevia
{
    public enum AnnouncementPlatform
    {
        eAll,
        eIOS,
        eAndroid,
        eFacebookGameRoom,
        eMacOSX
    }

    public enum AnnouncementType
    {
        eNone,
        eTextOnly,
        eNormalImageBased,
        eMainPost
    }

    public enum AnnouncementSubType
    {
        eNewGameUpdate,
        eNewFeatureAdditions,
        eGameEvents,
        eGameplayTips,
        eSocialMediaActivities,
        eChefRelated,
        eVideoRelatedContent,
        eWebBlogRelatedContent
    }
}
