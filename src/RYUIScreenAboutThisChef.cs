/*
 * Shows the details of one crew and lets the player join it. UpdateDetails stores the crew id and
 * icon sprites passed in from the crew screen. When the entry animation starts, the screen shows a
 * spinner and asks ClanManager for the crew's details; on reply it rebuilds the member list and
 * fills the labels through InitializeAboutthisCrew. OnClickJoinCrew then reuses the stored id, the
 * member count and capacity cached there, and the required level read back from its label to send
 * a join request. Short messages go through AnimateFlyerText, whose m_tweenPlaying flag also
 * blocks joining while a message is on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevia.UserInterface;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ClanSystem = ZaldaLia.ClanSystem;

public class RYUIScreenAboutThisChef : RYUserInterface
    {
        [SerializeField] private TextMeshProUGUI m_titleText = null;
        [SerializeField] private TextMeshProUGUI m_titleText1 = null;
        [SerializeField] private TextMeshProUGUI m_CrewName = null;
        [SerializeField] private TextMeshProUGUI m_CrewDesc1 = null;
        [SerializeField] private TextMeshProUGUI m_playersText = null;
        [SerializeField] private TextMeshProUGUI m_playersCountText = null;
        [SerializeField] private TextMeshProUGUI m_crewIDText = null;
        [SerializeField] private TextMeshProUGUI m_crewIDValueText = null;
        [SerializeField] private TextMeshProUGUI m_crewScoreText = null;
        [SerializeField] private TextMeshProUGUI m_crewScoreValueText = null;
        [SerializeField] private TextMeshProUGUI m_weeklyHelpsText = null;
        [SerializeField] private TextMeshProUGUI m_weeklyHelpsValueText = null;
        [SerializeField] private TextMeshProUGUI m_crewTypeText = null;
        [SerializeField] private TextMeshProUGUI m_crewTypeValueText = null;
        [SerializeField] private TextMeshProUGUI m_tournamentWonText = null;
        [SerializeField] private TextMeshProUGUI m_tournamentWonValueText = null;
        [SerializeField] private TextMeshProUGUI m_requiredLevelText = null;
        [SerializeField] private TextMeshProUGUI m_requiredLevelValueText = null;
        /// <summary>
        /// Badges by rank: indices 0 to 2 go to the top three members and the last entry to every
        /// lower rank, so the list must hold at least as many sprites as the smaller of the member
        /// count and three.
        /// </summary>
        [SerializeField] private List<Sprite> m_badgeSprites = new List<Sprite>();
        [SerializeField] private RYCPlayerPrefabCell m_playerPrefab = null;
        [SerializeField] private Transform m_prefabParent = null;
        [SerializeField] private Image m_iconImageBase = null;
        [SerializeField] private Image m_iconImageInner = null;
        [SerializeField] private TextMeshProUGUI m_flyerText = null;
        /// <summary>
        /// Holds the crew details; it is hidden while the spinner runs or an error message is
        /// shown.
        /// </summary>
        [SerializeField] private GameObject mSubParentPanel = null;
        [SerializeField] private GameObject m_loadingObj = null;
        [SerializeField] public GameObject m_networkErrorOkButton = null;
        [SerializeField] private TextMeshProUGUI m_networkErrorDescText = null;
        [SerializeField] private TextMeshProUGUI m_networkErrorButtonText = null;
        /// <summary>
        /// Crew id set by UpdateDetails and sent with both the details request and the join
        /// request, so it must be set before the entry animation starts.
        /// </summary>
        string mClanID;
        /// <summary>
        /// Set when a flyer message starts and cleared only when its fade completes; while set, new
        /// flyer messages are dropped and join taps do nothing.
        /// </summary>
        private bool m_tweenPlaying = false;

        /// <summary>
        /// Member count and capacity from the last successful details reply; the join check treats
        /// the crew as full when the count reaches the capacity.
        /// </summary>
        private int mPlayerCount;
        private int mMaxCap;

        /// <summary>
        /// Only data coming from the crew screen with a non-null payload changes state here; any
        /// other source only reaches the base call.
        /// </summary>
        public override void UpdateDetails(System.Object data)
        {
            if (data != null)
            {
                RYUserInterface.UserInterfaceCommunicationData _uiData = data as RYUserInterface.UserInterfaceCommunicationData;
                switch (_uiData.mSourceState)
                {
                    case UserInterfaceStates.UIChefCrewScreen:
                        {
                            if (_uiData.mOtherData != null)
                            {
                                // The payload must be a dictionary holding "clan_id",
                                // "outer_sprite" and "inner_sprite"; a missing key throws, and the
                                // sprite casts throw if the values are not sprites.
                                Dictionary<string, object> _data = _uiData.mOtherData as Dictionary<string, object>;
                                mClanID = _data["clan_id"].ToString();
                                m_iconImageBase.sprite = (Sprite)_data["outer_sprite"];
                                m_iconImageInner.sprite = (Sprite)_data["inner_sprite"];
                            }
                            break;
                        }
                }
            }
            base.UpdateDetails(data);
        }

        public override void OnDialogueEntryAnimationStarted()
         {
            // Clears any earlier error before showing the spinner, so a reopened screen does not
            // keep an old message.
            ShowNetworkErrorMsg(false);
            EnableLoading(true);
            // The callback runs when the server replies. It hides the spinner, then either fills
            // the screen or shows a localized error keyed by the failure kind.
            ClanSystem.ClanManager.Instance.GetClanDetails(delegate (ClanSystem.RequestStatus status, ClanSystem.ServerResponseClanDetails response)
            {
                EnableLoading(false);
                if (status == ClanSystem.RequestStatus.eSuccess)
                {
                    if (response.Status == ClanSystem.ServerStatusCode.eOk)
                    {
                        if (response.ClanInfo != null)
                        {
                            ZaldaLia.ClanSystem.ClanInfoAdvanced _clanInfo = response.ClanInfo;
                            int _onlineUserCount = 0;
                            int _count = 0;
                            if (_clanInfo != null)
                            {
                                if (_clanInfo.MemberList != null)
                                {
                                    // Old member cells are removed before new ones are added.
                                    // Destroy takes effect at the end of the frame, so the new
                                    // cells sit beside the old ones until then.
                                    for (int _i = m_prefabParent.childCount - 1; _i >= 0; _i--)
                                    {
                                        Destroy(m_prefabParent.GetChild(_i).gameObject);
                                    }
                                    // The template is shown so its clones start active, and it is
                                    // hidden again after the loop.
                                    m_playerPrefab.gameObject.SetActive(true);

                                    // Members are ranked by score, highest first. For scores 900,
                                    // 1200 and 500, the member with 1200 gets rank 1, 900 gets
                                    // rank 2 and 500 gets rank 3.
                                    List<ClanSystem.MemberInfo> _list = _clanInfo.MemberList.OrderByDescending(o => o.Score).ToList();

                                    int _memberCount = _list.Count;
                                    for (_count = 0; _count < _memberCount; ++_count)
                                    {
                                        ClanSystem.MemberInfo _member = _list[_count];
                                        RYCPlayerPrefabCell _newPrefab = Instantiate(m_playerPrefab, m_prefabParent);
                                        _newPrefab.name = string.Format("Member{0}", _count);
                                        Sprite _badgeSpite = null;
                                        // With four sprites, ranks 1 to 3 use indices 0 to 2, and
                                        // rank 5 uses index 3, the last one.
                                        if (_count < 3)
                                        {
                                            _badgeSpite = m_badgeSprites[_count];
                                        }
                                        else
                                        {
                                            _badgeSpite = m_badgeSprites[m_badgeSprites.Count - 1];
                                        }
                                        // Rank is the sorted position plus one, and the raw role
                                        // value is cast to the Role enum.
                                        _newPrefab.InitializeMember(_member.ID, _member.Name, (ClanSystem.Role)_member.Role, _count + 1, _member.Score, _member.HelpsGiven, null, _badgeSpite);
                                        if (_clanInfo.MemberList[_count].IsOnline)
                                            _onlineUserCount += 1;
                                    }
                                    m_playerPrefab.gameObject.SetActive(false);
                                }
                                // The labels are filled even when the member list is null, in
                                // which case the old cells stay in place.
                                InitializeAboutthisCrew(_clanInfo.Name, _clanInfo.Description, _clanInfo.CurrentStrength, _clanInfo.Id, _clanInfo.Score, _clanInfo.HelpsGiven, _clanInfo.Type, _clanInfo.IconId, _clanInfo.RequiredLevel, _clanInfo.MaxCapacity);
                            }
                        }                        
                    }
                    else if(response.Status == ClanSystem.ServerStatusCode.eInvalidClan)
                    {
                        //invalid_crew
                        ShowNetworkErrorMsg(true, "invalid_crew");
                    }
                    else
                    {
                        //crew_network_error
                        ShowNetworkErrorMsg(true, "crew_network_error");
                    }
                }
                else
                {
                   ShowNetworkErrorMsg(true, "crew_network_error");
                }
            }, mClanID);
            base.OnDialogueEntryAnimationCompleted();
        }

        /// <summary>
        /// Toggles between the spinner and the detail panel. DOKill stops any running rotation
        /// first, so repeated calls do not stack loops.
        /// </summary>
        private void EnableLoading(bool enable)
        {
            mSubParentPanel.SetActive(!enable);
            m_loadingObj.SetActive(enable);
            m_loadingObj.transform.DOKill();
            if (enable)
            {
                // Turns the spinner one full turn per second relative to its current angle,
                // looping with no end until killed.
                m_loadingObj.transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), 1.0f).SetRelative(true).SetLoops(-1);
            }
        }

        /// <summary>
        /// Texts are only rewritten when showing an error. Hiding it leaves the old text in place
        /// and shows the detail panel again.
        /// </summary>
        private void ShowNetworkErrorMsg(bool val, string key = null)
        {
            if (val)
            {
                m_networkErrorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString(key);
                m_networkErrorButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("ok");
            }

            m_networkErrorOkButton.SetActive(val);
            m_networkErrorDescText.gameObject.SetActive(val);
            mSubParentPanel.SetActive(!val);
        }

        /// <summary>
        /// Writes the details reply into the labels and caches the count and capacity used by the
        /// join check.
        /// </summary>
        private void InitializeAboutthisCrew(string inCrewName, string inDesc, int inMemberCount, string inCrewID, long inScore,
                                             int inHelpsGiven, ClanSystem.ClanType inType, int inIconID, int inRequiredLevel, int inMaxCap)
        {
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_about_this_crew");
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_about_this_crew");
            // Shows the fill level, for example 12 members of 30 as "12/30".
            m_playersCountText.text = string.Format("{0}/{1}", inMemberCount, inMaxCap);
            mMaxCap = inMaxCap;
            mPlayerCount = inMemberCount;

            m_CrewName.text = inCrewName;
            m_CrewDesc1.text = inDesc;

            m_crewIDText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_id");
            // The "#" prefix is part of the label text, so the clipboard copy includes it too.
            m_crewIDValueText.text = "#" + inCrewID;

            m_crewScoreText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_score");
            m_crewScoreValueText.text = inScore.ToString();

            m_weeklyHelpsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_weekly_helps");
            m_weeklyHelpsValueText.text = inHelpsGiven.ToString();

            Debug.Log("---Crew type" + inType);
            m_crewTypeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_type");
            // Trim strips 'e' characters from both ends of the enum name, so a value named "eOpen"
            // would show as "Open".
            m_crewTypeValueText.text = inType.ToString().Trim('e');

            m_tournamentWonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_tournament_won");
            // The tournament count is written as a fixed "0".
            m_tournamentWonValueText.text = "0";

            m_requiredLevelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_req_level");
            m_requiredLevelValueText.text = inRequiredLevel.ToString();
        }

        /// <summary>
        /// Copies the crew id label, then confirms with a flyer message.
        /// </summary>
        public void OnClickClipboard()
        {
            RYUtilities.CopyToClipboard(m_crewIDValueText.text);
            AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("copied_to_clipboard"));
        }

        /// <summary>
        /// The checks run in order: already in a crew, then level, then whether a message is
        /// playing, then capacity. The level check takes LevelProgress.Count plus one as the
        /// player's level and parses the required level from its label, so it relies on the details
        /// having loaded. A special event screen skips the level check.
        /// </summary>
        public void OnClickJoinCrew()
        {
            if(ClanSystem.ClanManager.Instance.IsMemberOfClan)
            {
                AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("leave_to_join"));
            }
            else if(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1  >= Convert.ToInt32(m_requiredLevelValueText.text) || RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                if (!m_tweenPlaying)
                {
                    // For example, a crew cached at 30 of 30 is refused here without any request.
                    if(mPlayerCount >= mMaxCap)
                    {
                        AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("crew_full"));
                    }
                    else
                    {
                        EnableLoading(true);
                        // The join request carries the player's crew username, the stored crew id
                        // and the same derived level used in the check.
                        ClanSystem.ClanManager.Instance.JoinClan(delegate (ClanSystem.RequestStatus status, ClanSystem.ServerResponseClanDetails response)
                         {
                             EnableLoading(false);
                             if (status == ClanSystem.RequestStatus.eSuccess)
                             {
                                 if (response.Status == ClanSystem.ServerStatusCode.eOk)
                                 {
                                     // An empty RequestID sends close data with 1, and a non-empty
                                     // one sends 2. This lets the screen receiving the close data
                                     // tell a direct join from a pending request.
                                     if (string.IsNullOrEmpty(response.RequestID))
                                     {
                                         try
                                         {
                                             RYUserInterface.UserInterfaceCommunicationData _data = new RYUserInterface.UserInterfaceCommunicationData(this.UI_STATE,AlertStatus.eNuetral, 1);
                                             SetPopUpCloseCallbackData(_data);
                                             OnBackButtonClick();//Go to main menu
                                             // Any exception from closing the screen or logging
                                             // the join is swallowed by the empty catch.
                                             RYAnalyticsEventManager.SharedInstance().JoinCrew(mPlayerCount);
                                         }
                                         catch { }
                                     }
                                     else
                                     {
                                         RYUserInterface.UserInterfaceCommunicationData _data = new RYUserInterface.UserInterfaceCommunicationData(this.UI_STATE, AlertStatus.eNuetral, 2);
                                         SetPopUpCloseCallbackData(_data);
                                         OnBackButtonClick();//Go to main menu
                                     }
                                     // Progress is posted after either kind of successful join.
                                     RYGameSyncManager.SharedInstance().PostUserProgressToServer();
                                 }
                                 else if (response.Status == ClanSystem.ServerStatusCode.eClanFullCantJoin)
                                 {
                                     AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("crew_full"));
                                 }
                                 else if (response.Status == ClanSystem.ServerStatusCode.eInvalidClan)
                                 {
                                     AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("invalid_crew"));
                                 }
                                 else
                                 {
                                     // Any other server status, beyond full and invalid, shows the
                                     // already-sent message.
                                     AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("join_already_sent"));
                                 }
                             }
                             else
                             {
                                 AnimateFlyerText(RYLocalizationManager.SharedInstance().getLocalizedString("crew_network_error"));
                             }
                         }, RYUserConfigManager.SharedInstance().GetUsernameInCrew(), mClanID, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
                    }
                }
            }
            else
            {
                // The localized text is a format string whose first placeholder takes the required
                // level from its label.
                AnimateFlyerText(string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("join_req_lvl_higher_than_player"), m_requiredLevelValueText.text));
            }
        }

        /// <summary>
        /// Drops the message if one is already playing. Otherwise it resets the text to full
        /// opacity, then fades it out.
        /// </summary>
        public void AnimateFlyerText(string textValue)
        {
            if (!m_tweenPlaying)
            {
                m_flyerText.text = textValue;
                m_tweenPlaying = true;
                // The text starts at y -750 and rises to -550 over two seconds. The fade lasts
                // three seconds with an exponential ease-in, so the text stays mostly visible
                // until near the end.
                m_flyerText.transform.localPosition = new Vector3(0.0f, -750.0f, 0.0f);
                ColorTweenUpdate(1.0f);
                m_flyerText.transform.DOLocalMoveY(-550.0f, 2.0f);
                m_flyerText.DOFade(0.0f, 3.0f).SetEase(Ease.InExpo).OnComplete(ColorTweenComplete);
            }
        }

        /// <summary>
        /// Sets the text to white with the given alpha.
        /// </summary>
        private void ColorTweenUpdate(float val)
        {
            m_flyerText.color = new Color(1.0f, 1.0f, 1.0f, val);
        }

        /// <summary>
        /// Runs when the fade ends, which allows the next message and re-enables join taps.
        /// </summary>
        private void ColorTweenComplete()
        {
            m_tweenPlaying = false;
        }
    }
