/*
 * Drives the individual crew tournament screen: on entry it waits for the tournament manager to
 * finish pending work, fetches fresh details, then shows an intro panel (no score yet), a running
 * leaderboard, or a finished leaderboard with claim or continue buttons. The Initialize coroutine
 * fills mCurrentTournament and the rank fields. OnClickPlayerLeaderboard must run before
 * SetUpDescriptionAndClaimButtons, because the second reads mCurrentClanHasReward, which the first
 * sets. A timer coroutine counts down and restarts Initialize when time runs out. Claiming credits
 * each configured reward to the player, then plays a reward screen whose tap step flies gold bars
 * and counts the gold total up.
 */
using System.Collections;
using System.Collections.Generic;
using Almevia;
using UnityEngine;
using DG.Tweening;
using System.Linq;
using TMPro;
using ZaldaLia.ClanSystem;
using Almevia.UserInterface;
using System;
using UnityEngine.UI;


public class RYIndividualCrewTournamentUI : RYUserInterface {

    

    [Header("Localization")]

    [SerializeField]
    private TextMeshProUGUI mHeaderText;

	[SerializeField]
	private TextMeshProUGUI mHeaderTextShadow;

    [SerializeField]
    private TextMeshProUGUI mDescriptionText;
	
	[SerializeField]
	private TextMeshProUGUI mIntroDescTopPanel;
	
	[SerializeField]
	private TextMeshProUGUI mTournamentDescTopPanel;

	[SerializeField]
	private TextMeshProUGUI mIntroPanelTimerText;

	[SerializeField]
	private TextMeshProUGUI mTournamentPanelTimerText;

	[SerializeField]
	private TextMeshProUGUI mCrewRankTopPanel;
	
	[SerializeField]
	private TextMeshProUGUI mYourRewardTopPanel;

	[SerializeField]
	private TextMeshProUGUI m_Tap_To_Skip_Text;

	[SerializeField]
	private TextMeshProUGUI m_Congrats_Text;


	[SerializeField]
	private TextMeshProUGUI m_gold_count_text;


	[SerializeField]
	private TextMeshProUGUI mClaimText;
	
	[SerializeField]
	private TextMeshProUGUI mContinueText;
	
	[SerializeField]
	private TextMeshProUGUI mNoNetworkText;


	[Header("---------")]

	[SerializeField]
	private GameObject m_GoldBarObj;

	[SerializeField]
	private GameObject mIntroPanel;

	[SerializeField]
	private GameObject mTournamentPanel;
	
	[SerializeField]
	private GameObject mNoNetworkPanel;

	[SerializeField]
	private GameObject mLoadingObj;
	
	[SerializeField]
	private GameObject mFinishedClaimButton;
	
	[SerializeField]
	private GameObject mFinishedContinueButton;
	
	[SerializeField]
	private RYUIScreenTournamentPlayerPreafb mLeaderboardItem;
	
	[SerializeField]
	private Transform mPlayerLeaderboardParent;
	
	[SerializeField]
	private Transform mCrewLeaderboardParent;
	
	[SerializeField]
	private GameObject mCrewsLeaderboard;
	
	[SerializeField]
	private GameObject mPlayerLeaderboard;
	
	[SerializeField]
	private TextMeshProUGUI mRewardCountTopPanel;
	
	[SerializeField]
	private Image mRewardImageTop;
	
	[SerializeField]
	private GameObject mNonParticipantItem;
	
	[SerializeField]
	private GameObject mTopBG;
	
	[SerializeField]
	private Mask mTopPanelMask;

	[SerializeField]
	private List<Image> mRayObjects;

	[SerializeField]
	private RYSpineParticleSystem mStartEffectLeft;

	[SerializeField]
	private RYSpineParticleSystem mStartEffectRight;

	[SerializeField]
	private Material mGreyMaterial;
	
	[SerializeField]
    private GameObject mRewardCountBG;

    /// <summary>
    /// Row rank badges: indexes 0 to 2 are used for the first three rows, and the last entry is
    /// reused for every row from the fourth on.
    /// </summary>
    [SerializeField]
    private List<Sprite> mRankSprites = new List<Sprite>();

//Reward animation

	[Header("Reward animation")]


    [SerializeField]
    private TextMeshProUGUI m_goldBarCount;

    [SerializeField]
    private TextMeshProUGUI m_GoldRewardCount;

    [SerializeField]
    private Image m_RewardImage;

	[SerializeField]
	private GameObject m_RewardImagePos;

    [SerializeField]
    private GameObject m_RewardScreen;

	[SerializeField]
    private Button m_TapToSkip;

    [SerializeField]
    private List<GameObject> m_GoldBar;

	[SerializeField]
	private List<GameObject> m_GoldBarPos;

	[SerializeField]
    private GameObject m_GoldBarPosition;

    [SerializeField]
    private GameObject m_currencyIcon;

    [SerializeField]
    private ParticleSystem m_purchaseEffect;
    
    [SerializeField]
    private ParticleSystem confitti;

	/// <summary>
	/// Indexed by GetRewardSpriteForType, so it must hold at least eight sprites, in the order that
	/// switch assigns.
	/// </summary>
	[SerializeField]
	private Sprite[] m_rewardSprites;

    [SerializeField]
    private Sprite m_no_rewardSprites;

    [SerializeField]
    private RYSpineLevelMapGiftBoxUI m_goldSpine;

    [SerializeField]
	private GameObject m_GiftItemPosition_1;

	[SerializeField]
	private RYSpineLevelMapGiftBoxUI m_IndividualTournamentSpine;


	/// <summary>
	/// Rewards granted by the last successful claim; TestMethod and OnClickTapToSkip read element 0
	/// to pick the gold or non-gold animation.
	/// </summary>
	private TournamentReward[] mMyRewards;

    /// <summary>
    /// Gold balance read just before a claim credits rewards, so the counter tween can run from
    /// this value up to the new balance.
    /// </summary>
    private long mOldGoldBalance;

	private long mCurrentPlayerScore;
	
	private long mCurrentCrewScore;
	
	private bool mCurrentClanHasReward = false;

    /// <summary>
    /// Stays -1 unless Initialize finds a crew leaderboard; then it becomes the player's list
    /// position plus one, which is 0 when the player is absent (FindIndex gives -1).
    /// </summary>
    private int mCurrentCrewRank = -1;

	/// <summary>
	/// Shown in the rank text; -1 makes the rank text show "-" instead of a number.
	/// </summary>
	private int mCurrentCrewRankToDisplay = -1;

	private TimeSpan mRemainingTime;

	private ZaldaLia.ClanSystem.ServerResponseTournamentDetails mCurrentTournament;

    private bool m_shouldCallLevelMapPrePointer = false;

    private bool mRewardClaimed;

	/// <summary>
	/// Starts true and is cleared on the first tap-to-skip. Nothing in this class sets it back, so
	/// later taps return at once.
	/// </summary>
	private bool TapToClaimTapped = true;

	/// <summary>
	/// Remembered panel that EnableLoading restores when loading ends.
	/// </summary>
	private ActivePanel mActivePanel = ActivePanel.eIntro;
	
	private enum ActivePanel
	{
		eNone,
		eIntro,
		eTournament
	}
	
    public override void OnDialogueEntryAnimationStarted() {
		// Started by name so that StopCoroutine("Initialize") elsewhere can stop and restart it.
		StartCoroutine ("Initialize");

		m_IndividualTournamentSpine.AssignGiftLevelMapProperties ();
		m_IndividualTournamentSpine.PlaySpineAnimation ("Idle1",true,null);


		mIntroDescTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("desc_sub_indivi_intro");
		m_Congrats_Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("generic_congrats");
		m_Tap_To_Skip_Text.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_claim_reward");
		
		mClaimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_indivi_claim");
		mContinueText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tour_indivi_continue");
		mNoNetworkText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
        
        // Confetti and the reward screen start hidden; TestMethod turns them on after a successful
        // claim.
        confitti.gameObject.SetActive(false);
		confitti.Stop ();

		m_RewardScreen.SetActive (false);

		// Kept non-interactable until the reward fly-in animation completes in TestMethod.
		m_TapToSkip.interactable = false;
        

	}
	
	public override void UpdateDetails(object dataPassed)
	{

		if (dataPassed != null)
		{
			UserInterfaceCommunicationData userInterfaceDataPassed = dataPassed as UserInterfaceCommunicationData;
			if (userInterfaceDataPassed != null)
			{
                // Only a return from the crew name entry screen is handled; every other source
                // state is ignored.
                switch (userInterfaceDataPassed.mSourceState)
                {
                    case UserInterfaceStates.UICrewEnterNameIndividual:

                    if (userInterfaceDataPassed.mOtherData != null)
						{
							// mOtherData holds a value convertible to bool; true means the level
							// map should run its pre-pointer checks and this screen should close
							// without an exit animation.
							m_shouldCallLevelMapPrePointer = Convert.ToBoolean(userInterfaceDataPassed.mOtherData);

                            if (m_shouldCallLevelMapPrePointer)
							{
								
								ChangeUIExitAnimation(UserInterfaceExitAnimation.NoAnimation);

                                RYLevelMapScreen levelMap = null;
                                // Any exception along the lookup chain, such as no level map in
                                // the hierarchy, leaves levelMap null, and the checks are then
                                // skipped.
                                try{
									levelMap = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
                                }
                                catch{	levelMap = null;	}

                                if (levelMap != null)
								{
                                    levelMap.PrePointerChecks();
								}

                                base.OnBackButtonClick ();
                                
							}
						}

                        break;

				default:

                    break;
				}

			}
		}
	}

	private IEnumerator Initialize()
    {	
    	// Stops the countdown so only one timer runs while details reload; UpdateTimer is started
    	// again below once data is ready.
    	StopCoroutine("UpdateTimer");

		// Enabling loading hides both panels until the data arrives.
		EnableLoading(true);

		yield return RYConstants.kPointFourSeconds;

		// Waits for any in-progress manager request before asking for fresh details, then polls
		// every tick until the manager reports Ready.
		while (RYIndividualTournamentManager.Instance.Processing)
		{
			yield return RYConstants.kPointOneSeconds;
		}
		
		RYIndividualTournamentManager.Instance.FetchUpdatedTournamentDetails();

		while(!RYIndividualTournamentManager.Instance.Ready)
		{
			yield return RYConstants.kPointOneSeconds;
		}

		EnableLoading(false);
			
		mCurrentTournament = RYIndividualTournamentManager.Instance.CurrentIndividualCrewTournament;

		if(mCurrentTournament == null || mCurrentTournament.TournamentDetail == null)
		{
			// No tournament, or no detail on it, closes this screen.
			DisplayNoTournamentDialog();
		}else{

			StartCoroutine("UpdateTimer");
			
			List<GeneralLeaderboard> crewLeaderBoard = RYIndividualTournamentManager.Instance.GetCurrentCrewLeaderBoard(mCurrentTournament.TournamentDetail.TournamentID);
		
		    if(crewLeaderBoard != null)
			{
				// FindIndex returns -1 when the player's UID is missing, so crewRank becomes 0
				// there; for a player at index 2, crewRank is 3.
				int crewRank = crewLeaderBoard.FindIndex(lb => lb.ID == RYIndividualTournamentManager.Instance.GetUID()) + 1;

				mCurrentCrewRank = crewRank;
				
				mCurrentCrewRankToDisplay = mCurrentCrewRank;
				
				RYGamePlayer.SharedInstance().individualLeaderboardPrevRank = mCurrentCrewRank;
			}

		
			// Header and description come from the config entry whose template ID matches the
			// server tournament; without a match they keep their current text.
			RYTournament toUpdate = System.Array.Find(RYConfigManager.SharedInstance().TournamentsConfig.Tournaments, x => x.TemplateId == mCurrentTournament.TournamentDetail.TournamentTemplateID);
			
			if(toUpdate != null)
			{
				mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString(toUpdate.Title);
				mHeaderTextShadow.text = RYLocalizationManager.SharedInstance().getLocalizedString(toUpdate.Title);
				mDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(toUpdate.Description);
			}

			
			// A live tournament may still show the intro if the player has no score; an expired
			// one always goes straight to the leaderboard with the claim or continue setup.
			if(!mCurrentTournament.TournamentDetail.Expired)
			{
				DisplayTournamentDetails();
			}
			else
			{
				DisplayTournamentLeaderboardDialog1();
			}
		}
    }
	
	private IEnumerator UpdateTimer()
	{
		yield return RYConstants.kPointOneSeconds;
		
		// Polls every tick while the manager is Ready. It writes the formatted time only into
		// panels that are currently active.
		while(RYIndividualTournamentManager.Instance.Ready)
		{
			mRemainingTime = RYIndividualTournamentManager.Instance.GetRemainingTime(mCurrentTournament.TournamentDetail.TournamentTemplateID);
			if(mCurrentTournament.TournamentDetail != null)
			{
				mRemainingTime = RYIndividualTournamentManager.Instance.GetRemainingTime(mCurrentTournament.TournamentDetail.TournamentTemplateID);
				// At zero or less, Initialize is restarted, so the screen reloads and, with the
				// tournament now expired, shows the finished leaderboard.
				if(mRemainingTime.TotalSeconds <= 0 )
				{
					StopCoroutine("Initialize");
					StartCoroutine("Initialize");
					mIntroPanelTimerText.text	=	RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
					mTournamentPanelTimerText.text	=	RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
					break;	
				}else{
					if (mIntroPanel.activeSelf)
					{
						mIntroPanelTimerText.text = RYUtilities.timeDisplayWithDHMS (mRemainingTime, true);
					}
					
					if (mTournamentPanel.activeSelf)
					{
						mTournamentPanelTimerText.text = RYUtilities.timeDisplayWithDHMS (mRemainingTime, true);
					}	
				}
			}

			// Leaves the loop once time has run out; both timers then show the finished text.
			if(mRemainingTime.TotalSeconds > 0)
			{
				yield return RYConstants.kPointOneSeconds;
			}
			else
			{
				break;
			}
		}
		mIntroPanelTimerText.text			=	RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
		mTournamentPanelTimerText.text	=	RYLocalizationManager.SharedInstance().getLocalizedString("tour_finished");
	}
	
	private void DisplayTournamentDetails()
	{
		GeneralLeaderboard player = RYIndividualTournamentManager.Instance.CurrentPlayerEntryInLeaderboard(mCurrentTournament.TournamentDetail.TournamentID);
		
		long playerScore = RYIndividualTournamentManager.Instance.GetTournamentScore(mCurrentTournament.TournamentDetail.TournamentID);

		// A score of 0 or less shows the intro panel with tinted rays; any positive score shows
		// the leaderboard without the claim or continue setup.
		if (playerScore <= 0) // Display the intro screen.
		{	
			SetRaysColor(new Color(224f/255f, 146f/255f, 227f/255f, 255f/255f));
			mIntroDescTopPanel.text		=  RYLocalizationManager.SharedInstance().getLocalizedString("crew_indivi_desc_intro");
			SetActivePanel(ActivePanel.eIntro);
		} else {    // Display the tournament detail screen.
			DisplayTournamentLeaderboardDialog1 ();
		}
	}
	
    /// <summary>
    /// The top mask graphic and background are shown only when inColor is exactly white. With
    /// showRays false, images whose name contains "Ray" are deactivated; nothing here turns them
    /// back on.
    /// </summary>
    private void SetRaysColor(Color inColor, bool showRays = true)
    {
    	bool hasColor = inColor == Color.white;
    	mTopPanelMask.showMaskGraphic = hasColor;
    	mTopBG.SetActive(hasColor);
    	
        for(int i =0;i<mRayObjects.Count;i++)
        {
            mRayObjects[i].color = inColor;
            if(mRayObjects[i].name.Contains("Ray") && !showRays) {
				mRayObjects[i].gameObject.SetActive(false);
			}
        }	
    }
    
    /// <summary>
    /// Same as DisplayTournamentLeaderboardDialog1 but leaves the description and claim or continue
    /// buttons untouched.
    /// </summary>
    private void DisplayTournamentLeaderboardDialog() {
        ShowStarEffect();
        SetRaysColor(Color.white);
		SetActivePanel(ActivePanel.eTournament);
		OnClickPlayerLeaderboard();
    }

	private void DisplayTournamentLeaderboardDialog1() {
        ShowStarEffect();
        SetRaysColor(Color.white);
		SetActivePanel(ActivePanel.eTournament);
		OnClickPlayerLeaderboard();
		// Must come after OnClickPlayerLeaderboard, which sets mCurrentClanHasReward for this
		// method to read.
		SetUpDescriptionAndClaimButtons();
    }

	private void ClearChildren(Transform parent)
	{
		// Iterates backwards so indexes stay valid while children are destroyed.
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			Destroy(parent.GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	/// Rebuilds the player rows from the manager's leaderboard in its given order, skipping entries
	/// with a score of 0 or less. Rewards use the tie-aware rank from GetRankById, while each row's
	/// displayed position is its list index plus one. For the player's own row it also fills the
	/// top panel's reward image, count and rank text.
	/// </summary>
	public void OnClickPlayerLeaderboard()
    {
		
    	List<GeneralLeaderboard> leaderboard = RYIndividualTournamentManager.Instance.GetCurrentCrewLeaderBoard(mCurrentTournament.TournamentDetail.TournamentID);

		if(leaderboard != null)
		{
			
			ClearChildren(mPlayerLeaderboardParent);
		
			GameObject temp = null;

			Sprite rewardSprite = null;

            Sprite playerRewardSPrite = null;
		
			for (int i = 0; i < leaderboard.Count; i ++ ){

				if(leaderboard[i].Score > 0)
				{
					int rewardCount = 0;

					TournamentReward[] tournamentRewards = null;

					int playerScoreRank = GetRankById(leaderboard[i].ID,leaderboard);

					// Rewards are looked up by the tie-aware rank; only the first reward's count
					// and sprite are shown in a row.
					tournamentRewards = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentReward(playerScoreRank, mCurrentTournament.TournamentDetail.TournamentTemplateID, true);

					if(tournamentRewards != null)
					{
						rewardCount = tournamentRewards[0].Count;

                        rewardSprite = GetRewardSpriteForType(tournamentRewards[0].RewardType);
                        playerRewardSPrite = rewardSprite;
					}

					// The local player's row drives the top panel: a reward sprite plays "idle4",
					// no reward shows the no-reward sprite and plays "idle3".
					if (leaderboard[i].ID.Equals(RYIndividualTournamentManager.Instance.GetUID()))
                    {
                        if(playerRewardSPrite != null && tournamentRewards != null){
                            mRewardImageTop.sprite = playerRewardSPrite;
							m_IndividualTournamentSpine.PlaySpineAnimation ("idle4",true, null);
                        }else{
                            mRewardImageTop.sprite = m_no_rewardSprites;
							m_IndividualTournamentSpine.PlaySpineAnimation ("idle3",true, null);
                        }

						if(tournamentRewards != null)
						{
							mRewardCountTopPanel.gameObject.SetActive(true);
							mRewardCountTopPanel.text 	= 	"x "+tournamentRewards[0].Count;	
						}else{
							mRewardCountTopPanel.gameObject.SetActive(false);
						}

						string rankDisplayText = mCurrentCrewRankToDisplay != -1 ? mCurrentCrewRankToDisplay.ToString() : "-";
	
						mCrewRankTopPanel.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("indivi_player_rank"), rankDisplayText);
	
						// With no known rank, the text holds "-" and any '#' in the localized
						// pattern is removed.
						if (mCurrentCrewRankToDisplay == -1) mCrewRankTopPanel.text = mCrewRankTopPanel.text.Replace("#", string.Empty);
					}
				
					temp = Instantiate(mLeaderboardItem).gameObject;
				
					temp.gameObject.SetActive(true);
				
					// Rows 0 to 2 get their own badge sprite; every later row uses the last sprite
					// in mRankSprites.
					temp.GetComponent<RYUIScreenTournamentPlayerPreafb>().InitializIndiviCell(leaderboard[i].ID, leaderboard[i].Name, null, leaderboard[i].Score,i+1,i >= 3 ? mRankSprites[mRankSprites.Count-1] : mRankSprites[i],rewardCount,rewardSprite);
				
					temp.transform.SetParent(mPlayerLeaderboardParent,false);


					if (leaderboard[i].ID.Equals(RYIndividualTournamentManager.Instance.GetUID()))
                    {
                        playerScoreRank = GetRankById(leaderboard[i].ID,leaderboard);

                        // Reward eligibility is decided only from the player's own row; if the
                        // player has no row with a positive score, the flag keeps its previous
                        // value.
                        mCurrentClanHasReward = RYConfigManager.SharedInstance().TournamentsConfig.HasReward(playerScoreRank, mCurrentTournament.TournamentDetail.TournamentTemplateID);
                    }
				}
			}
		}

    }

	

	private List<GeneralLeaderboard> GetIntraCrewLeaderboard()
    {

    	// Copies the entries into a new list so sorting does not reorder the list held by the
    	// manager.
    	List<GeneralLeaderboard> leaderboard 	= RYIndividualTournamentManager.Instance.GetCurrentCrewLeaderBoard(mCurrentTournament.TournamentDetail.TournamentID);
		
		List<GeneralLeaderboard> clanLeaderboard = new List<GeneralLeaderboard>();
		
		if(leaderboard != null)
		{
			for (int i = 0; i < leaderboard.Count; i++) {
				clanLeaderboard.Add(leaderboard[i]);	
			}
		}
		
		clanLeaderboard.Sort(new GeneralLeaderboardSorter());
		
		return clanLeaderboard;
    }
	
	private class GeneralLeaderboardSorter : IComparer<GeneralLeaderboard>
    {
        /// <summary>
        /// Orders by score descending, then by level descending on equal scores; two entries with
        /// score 50 and levels 12 and 9 put level 12 first. Equal score and level return 0.
        /// </summary>
        public int Compare(GeneralLeaderboard g1, GeneralLeaderboard g2)
        {
            // For Descending order
            if (g1.Score < g2.Score)
                return 1;
            if (g1.Score > g2.Score)
                return -1;
			if(g1.Level < g2.Level)
				return 1;
			if(g1.Level > g2.Level)
				return -1;
            return 0;
        }
    }
	/// <summary>
	/// Returns a dense rank where tied scores share a rank and the next different score gets the
	/// next number. Scores 100, 80, 80, 50: the second and third entries get 2, and the last gets
	/// 3. An ID not in the list returns the number of distinct scores, here 3. The list is assumed
	/// to be in score order already.
	/// </summary>
	public int GetRankById(string inId,List<GeneralLeaderboard> leaderboard)
	{
		int rank = 0;
		for(int counter = 0; counter< leaderboard.Count; counter++)
		{
			GeneralLeaderboard aPlayerEntry = leaderboard[counter];
			GeneralLeaderboard nextPlayerEntry = null;
			// Compares with the previous entry: rank rises only when the score changes from the
			// one before. The first entry adds nothing, so the final increment makes it rank 1.
			if((counter-1) >= 0)
				nextPlayerEntry = leaderboard[counter - 1];

			if(nextPlayerEntry!= null && nextPlayerEntry.Score == aPlayerEntry.Score )
			{
				//do nothing increment rank remains same
			}
			else if(nextPlayerEntry!=null)
			{
				rank++;
			}
			if (leaderboard[counter].ID == inId)
			{
				break;
			}
		}
		rank++;
		return rank;
	}

	
	/// <summary>
	/// Sets the top panel in two stages: first by whether the player earned a reward, then it
	/// overrides the buttons for a running tournament or by claim status once expired.
	/// </summary>
	private void SetUpDescriptionAndClaimButtons()
    {
    	// If the player is in a reward position.
		if (mCurrentClanHasReward)
		{
			// Looks up rewards by mCurrentCrewRank, the list position from Initialize, while
			// eligibility above came from the tie-aware rank.
			TournamentReward[] rewards = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentReward(mCurrentCrewRank, mCurrentTournament.TournamentDetail.TournamentTemplateID, true);
			
			if (rewards != null)
			{
				// Clears the grey material so the reward image shows in full color; the no-reward
				// branch applies mGreyMaterial instead.
				mRewardImageTop.material = null;

				mYourRewardTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("indivi_your_reward");
				
				mRewardCountBG.SetActive(true);

				mTournamentDescTopPanel.text	= string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_indivi_reward_scored"),mCurrentCrewRankToDisplay);

				mFinishedClaimButton.SetActive(true);
				mFinishedContinueButton.SetActive(false);

				mRewardClaimed = true;
			}
		}
		else // No reward for this competitor.
		{	
			SetRaysColor(new Color(224f/255f, 146f/255f, 227f/255f, 255f/255f));

			mRewardImageTop.material = mGreyMaterial;
			mYourRewardTopPanel.text = RYLocalizationManager.SharedInstance().getLocalizedString("indivi_no_reward");

			mRewardCountBG.SetActive(false);
			mTournamentDescTopPanel.text	= RYLocalizationManager.SharedInstance().getLocalizedString("crew_indivi_no_reward");
				
			mFinishedClaimButton.SetActive(false);
			mFinishedContinueButton.SetActive(true);	
		}

		// While the tournament runs, the player can only continue, whatever the reward state.
		if (!mCurrentTournament.TournamentDetail.Expired)
		{
			// Running summary description state - override the above condition. 
			mTournamentDescTopPanel.text	= RYLocalizationManager.SharedInstance().getLocalizedString("crew_indivi_desc_running");
			mFinishedClaimButton.SetActive(false);
			mFinishedContinueButton.SetActive(true);
		}
		else if (mCurrentClanHasReward)
		{
			// Check if the crew rank reward has been claimed by the player.
			bool rewardClaimed = RYIndividualTournamentManager.Instance.IsRewardClaimed(mCurrentTournament.TournamentDetail.TournamentTemplateID);
			
			// If the reward hasn't been claimed, allow the player to claim it.
			mFinishedClaimButton.SetActive(!rewardClaimed);
			// Claim and continue buttons are exclusive: claim shows only while the reward is
			// unclaimed.
			mFinishedContinueButton.SetActive(rewardClaimed);

			if(rewardClaimed)
			{
				mTournamentDescTopPanel.text	= string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_indivi_reward_claimed"),mCurrentCrewRankToDisplay); 
			}
		} 
		else // Competitor has no reward.
		{
			// Finished with no reward: rays are tinted and hidden, and the star effects are
			// switched off.
			SetRaysColor(new Color(224f/255f, 146f/255f, 227f/255f, 255f/255f),false);
            ShowStarEffect(false);
			mFinishedClaimButton.SetActive(false);
			mFinishedContinueButton.SetActive(true);
		}
    }

	private void ShowStarEffect(bool isShow = true)
	{
		if (isShow)
		{
			// Deactivating before activating makes each call start the effect objects from an
			// inactive state, even if they were already showing.
			mStartEffectLeft.gameObject.SetActive (false);

			mStartEffectLeft.gameObject.SetActive (true);

            mStartEffectLeft.AssignParticleSystemProperties ();

			mStartEffectLeft.PlaySpineAnimation	("star_02",true,null);

			mStartEffectRight.gameObject.SetActive (false);

			mStartEffectRight.gameObject.SetActive (true);

			mStartEffectRight.AssignParticleSystemProperties ();
			
			mStartEffectRight.PlaySpineAnimation	("star_02",true,null);
		}
		else
		{
			mStartEffectLeft.gameObject.SetActive (false);

			mStartEffectRight.gameObject.SetActive (false);
		}
	}
	
	private void DisplayNoTournamentDialog() {
		OnBackButtonClick();
    }
	
    /// <summary>
    /// Records the panel and shows at most one of the two; eNone hides both.
    /// </summary>
    private void SetActivePanel(ActivePanel inPanel)
    {
    	mActivePanel = inPanel;
    	
    	mTournamentPanel.SetActive(	  inPanel == ActivePanel.eTournament);
    	mIntroPanel.SetActive(		  inPanel == ActivePanel.eIntro);
    }
    
    /// <summary>
    /// Because SetActivePanel records its argument, enabling stores eNone, so disabling afterwards
    /// leaves both panels hidden until a Display method picks one.
    /// </summary>
    private void EnableLoading(bool enable) {
		// Enables or disables the loading spinner.
        if (enable) {
			SetActivePanel(ActivePanel.eNone);
		} else {
			SetActivePanel(mActivePanel);
		}

        mLoadingObj.SetActive (enable);
        // Kills earlier spin tweens so repeated calls do not stack rotations.
        mLoadingObj.transform.DOKill();

        if(enable) {
            // Spins the spinner -360 degrees relative per second, looping forever (-1) until the
            // next call kills it.
            mLoadingObj.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }
	
	public void OnClickCloseButton() {
		base.OnBackButtonClick();
	}
	
	public void OnClickContinueButton() {
		base.OnBackButtonClick();
	}
	
	public void OnClickFinishedClaim()
    {
		// The callback takes one of three paths. A success with a missing or non-OK response
		// reloads the screen through Initialize. A success with an OK response credits the rewards
		// and plays the reward screen. A failure shows the no-network panel. Any other status
		// changes nothing.
		RYIndividualTournamentManager.Instance.ClaimReward((RequestStatus status, ServerBasicData response) => {
			
			if (status == RequestStatus.eSuccess) {
				if (response == null || response.Status != ServerStatusCode.eOk) {
					StopCoroutine("Initialize");
					StartCoroutine("Initialize");
					return;
				}
			}

			if (status == RequestStatus.eSuccess && response.Status == ServerStatusCode.eOk) {

                // Taken before any reward is credited, so the tap-to-skip counter can start from
                // the pre-claim gold total.
                mOldGoldBalance = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

				List<GeneralLeaderboard> crewLeaderBoard = RYIndividualTournamentManager.Instance.GetCurrentCrewLeaderBoard(mCurrentTournament.TournamentDetail.TournamentID);

				if(crewLeaderBoard != null)
				{
					for(int i=0;i<crewLeaderBoard.Count;i++)
					{
						if (crewLeaderBoard[i].ID.Equals(RYIndividualTournamentManager.Instance.GetUID()))
						{
							// Rewards for the claim use the tie-aware rank of the player's row,
							// the same rank the leaderboard rows use.
							int crewScoreRank = GetRankById(crewLeaderBoard[i].ID,crewLeaderBoard);

							mMyRewards = RYConfigManager.SharedInstance().TournamentsConfig.GetTournamentReward(crewScoreRank, mCurrentTournament.TournamentDetail.TournamentTemplateID, true);
					
							if(mMyRewards != null)
							{
								for(int j=0;j < mMyRewards.Length;j++)
								{
									// Every reward in the array is credited by adding its count to
									// the current balance or booster count, and each one is
									// reported to analytics.
									int bonusCount = mMyRewards[j].Count;

									RYAnalyticsEventManager.SharedInstance().IndividualTournamentForClaimReward(mMyRewards[j].RewardType, bonusCount, mCurrentCrewRankToDisplay,RYIndividualTournamentManager.Instance.GetUID());

									switch(mMyRewards[j].RewardType)
									{									 
										case AppleWatchRewardType.eGold :
		                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, bonusCount + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
                                        	RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(bonusCount, "tournament_reward");
										break;

										case AppleWatchRewardType.eStars :
		                                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, bonusCount + RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars));

											// Level name is one past the number of completed
											// levels, zero-padded to three digits; 41 entries
											// gives "Level_042".
											String levelName = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
                                        	RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(bonusCount, "tournament_reward", levelName);
										break;

										case AppleWatchRewardType.ePicker :

										int pickerCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher);
										RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, pickerCount + bonusCount);
										RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eSmasher, bonusCount } });

										break;
										
										case AppleWatchRewardType.eColorBomb :

										int colorBombCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
										RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, colorBombCount + bonusCount);
										RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eColorBomb, bonusCount } });

										break;
										case AppleWatchRewardType.eSwaper :

										int swapperCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper);
										RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, swapperCount + bonusCount);
										RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eSwapper, bonusCount } });

										break;
											
										case AppleWatchRewardType.eHeart :
											
		                                    RYEnergyController.SharedInstance().CreditEnergy(bonusCount, NewInboxItemSourceEnum.eTournamentReward);
		                                    RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(bonusCount, "tournament_reward");
		                              	
		                              	break;

		                                case AppleWatchRewardType.eUnlimitedHeart :

		                                    RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(bonusCount);
		                                    
		                                    break;
		
		                                case AppleWatchRewardType.eMagicWand :

		                                    int magicWandCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
		                                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, magicWandCount + bonusCount);
		                                    RYAnalyticsEventManager.SharedInstance().BoosterSources("tournament_reward", new Dictionary<VirtualPurchaseItems, int> { { VirtualPurchaseItems.eMagicWand, bonusCount } });

		                                    break;
	
									}
								}
							}

						}
					}
				}
				
				// The reward screen plays only when the player's row was found and a reward array
				// was returned.
				if(mMyRewards != null)
                	TestMethod ();

			} else if (status == RequestStatus.eFailed) {   // No network. Try again later.
				mNoNetworkPanel.SetActive(true);
			}
		}, mCurrentTournament.TournamentDetail.TournamentID);

	}

	/// <summary>
	/// Opens the reward screen for the first claimed reward. A gold reward flies the gold spine in;
	/// any other type flies the reward image in. Both paths end with confetti, a sound, the
	/// tap-to-skip button made interactable and continue shown.
	/// </summary>
	public void TestMethod()
    {

		if(mMyRewards[0] != null)
		{
			if(mMyRewards[0].RewardType != AppleWatchRewardType.eGold)
			{
				m_GoldBarObj.SetActive(false);
			}else
			{
				m_GoldBarObj.SetActive(true);
			}
		}
        m_goldBarCount.text     =  mOldGoldBalance.ToString();

		int i;

        // All gold bars start hidden; OnClickTapToSkip shows and animates them for gold rewards.
        for(i = 0; i < m_GoldBar.Count; i++){
            m_GoldBar[i].SetActive(false);
        }
		
		long rewardCount = mMyRewards != null ? mMyRewards[0].Count : 5;

		// Gold counts go to the gold-bar label and other types to the reward label, matching which
		// object is shown below.
		if(mMyRewards[0].RewardType != AppleWatchRewardType.eGold)
		{
			m_GoldRewardCount.text = rewardCount.ToString();
		}else{
			m_gold_count_text.text = rewardCount.ToString();
		}

		m_RewardScreen.SetActive (true);

		// Fades the screen's background image to full opacity over one second.
		m_RewardScreen.GetComponent<Image>().DOFade(1f,1f);

        m_RewardImage.sprite = GetRewardSpriteForType(mMyRewards != null ? mMyRewards[0].RewardType : AppleWatchRewardType.eGold);
        

		if(mMyRewards[0].RewardType != AppleWatchRewardType.eGold)
		{
			m_goldSpine.gameObject.SetActive (false);
			m_RewardImage.gameObject.SetActive (true);
			// Moves the reward image to its target over one second, scaling it to 1.5. On arrival
			// it bobs 40 units down and back forever.
			m_RewardImage.gameObject.transform.DOMove(m_RewardImagePos.transform.position,1f).OnStart (delegate{				


				mFinishedClaimButton.SetActive(false);
				
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01, false, 0);
				m_RewardImage.gameObject.transform.DOScale(new Vector3(1.5f,1.5f,1.5f),1f).SetEase(Ease.OutExpo);
			}).OnComplete (delegate{	




				confitti.gameObject.SetActive(true);
				confitti.Play ();
				m_RewardImage.gameObject.transform.DOLocalMoveY(m_RewardImage.transform.localPosition.y - 40f,1f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);

				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing, false, 0);


				m_TapToSkip.interactable = true;

				mFinishedContinueButton.SetActive(true);

			});
		}
		else
		{
			m_RewardImage.gameObject.SetActive (false);
			m_goldSpine.gameObject.SetActive (true);

			// The gold path moves the gold spine instead, with no bobbing on arrival.
			m_goldSpine.gameObject.transform.DOMove(m_GiftItemPosition_1.transform.position,1f).OnStart (delegate{				
				

				mFinishedClaimButton.SetActive(false);
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01, false, 0);
				m_RewardImage.gameObject.transform.DOScale(new Vector3(1.5f,1.5f,1.5f),1f).SetEase(Ease.OutExpo);
			}).OnComplete (delegate{


				confitti.gameObject.SetActive(true);
				confitti.Play ();
				
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing, false, 0);

				m_TapToSkip.interactable = true;

				mFinishedContinueButton.SetActive(true);

			});
		}
        
    }

	/// <summary>
	/// Plays the closing animation once. Non-gold rewards shrink to zero in 0.5 seconds, then the
	/// screen hides. Gold flies ten bars and counts the gold text up. Both m_GoldBar and
	/// m_GoldBarPos need at least ten entries.
	/// </summary>
	public void OnClickTapToSkip()
    {
		if (!TapToClaimTapped)
		{
			return;
		}

		TapToClaimTapped = false;

		if(mMyRewards[0].RewardType != AppleWatchRewardType.eGold)
		{
			m_goldSpine.gameObject.SetActive (false);
			m_RewardImage.gameObject.SetActive (true);
			m_RewardImage.gameObject.transform.DOScale(Vector3.zero,0.5f).SetEase(Ease.OutExpo).OnComplete(delegate{
				m_RewardScreen.SetActive (false);
			});
		}else{

			m_goldSpine.gameObject.SetActive (true);
			m_RewardImage.gameObject.SetActive (false);
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0);
			// A zero duration hides the gold spine at once by scaling it to zero.
			m_goldSpine.gameObject.transform.DOScale(Vector3.zero,0f).SetEase(Ease.OutExpo);

			for (int i = 0; i < m_GoldBar.Count; i++) {
				m_GoldBar[i].SetActive (true);
			}

			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01, false, 0);
			// Bars 1 to 8 spread to their own positions, bar 0 is hidden, and the sequence
			// continues only when bar 9 reaches its position.
			m_GoldBar[1].transform.DOMove (m_GoldBarPos[1].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[2].transform.DOMove (m_GoldBarPos[2].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[3].transform.DOMove (m_GoldBarPos[3].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[4].transform.DOMove (m_GoldBarPos[4].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[5].transform.DOMove (m_GoldBarPos[5].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[6].transform.DOMove (m_GoldBarPos[6].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[7].transform.DOMove (m_GoldBarPos[7].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[8].transform.DOMove (m_GoldBarPos[8].transform.position,1f).SetEase(Ease.OutExpo);
			m_GoldBar[0].SetActive (false);

			m_GoldBar[9].transform.DOMove(m_GoldBarPos[9].transform.position, 1F).SetEase(Ease.OutExpo).OnComplete(delegate
			{
				if(m_currencyIcon != null)
				{
					m_currencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1.0f);
				}
				
				// Pairs of bars then fly to the counter at staggered delays: 4 and 5 at 0.2 and
				// 0.23 seconds, 3 and 6 at 0.3 and 0.33, 7 and 2 at 0.4 and 0.43, and 8 and 1 at
				// 0.5 and 0.53.
				m_GoldBar[4].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.2F).SetEase(Ease.OutExpo).OnStart (delegate {
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
				} );

                m_GoldBar[5].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.23F).SetEase(Ease.OutExpo).OnStart (delegate {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
                } );

				m_GoldBar[4].transform.DOScale(
                    Vector3.one,
				    1f
				);

				m_GoldBar[5].transform.DOScale(
                    Vector3.one,
				    1f
				);

				m_GoldBar[3].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.3F).SetEase(Ease.OutExpo).OnStart (delegate {
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
				} );

                m_GoldBar[6].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.33F).SetEase(Ease.OutExpo).OnStart (delegate {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
                } );

				m_GoldBar[3].transform.DOScale(
                    Vector3.one,
				    1f
				);

				m_GoldBar[6].transform.DOScale(
                    Vector3.one,
				    1f
				);

				m_GoldBar[7].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.4F).SetEase(Ease.OutExpo).OnStart (delegate {
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
				} );

                m_GoldBar[2].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.43F).SetEase(Ease.OutExpo).OnStart (delegate {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
                } );

				m_GoldBar[7].transform.DOScale(
                    Vector3.one,
				    1f
				);

				m_GoldBar[2].transform.DOScale(
                    Vector3.one,
				    1f
				);

				m_GoldBar[8].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.5F).SetEase(Ease.OutExpo).OnStart (delegate {
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
				} );

                m_GoldBar[1].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.53F).SetEase(Ease.OutExpo).OnStart (delegate {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);
                } );

				m_GoldBar[8].transform.DOScale(
                    Vector3.one,
				    1f
				);

				m_GoldBar[1].transform.DOScale(
                    Vector3.one,
				    1f
				);

                // Bar 9 goes last at 0.6 seconds. Its start plays the purchase effect and counts
                // the gold text from mOldGoldBalance to the current balance over one second. Its
                // arrival hides the reward screen.
                m_GoldBar[9].transform.DOMove(m_GoldBarPosition.transform.position, 1F).SetDelay(0.6F).SetEase(Ease.OutExpo).OnStart (delegate 
                {
    				m_GoldBar[9].transform.DOScale(
                        Vector3.one,
    				    1f
    				);

    				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0);

    				if(m_purchaseEffect != null)
    				{
    					m_purchaseEffect.Play();
    				}

                    DOVirtual.Float(mOldGoldBalance, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars), 1, TweenGoldText).OnComplete(UpdateGoldCurrency);
                }).OnComplete( delegate 
                {
					m_RewardScreen.SetActive(false);
                });
			});
		}
    }

    /// <summary>
    /// Writes the exact balance after the float tween, so the final text is the real value and not
    /// a truncated float.
    /// </summary>
    private void UpdateGoldCurrency()
    {
        m_goldBarCount.text = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars).ToString();
    }
    

    /// <summary>
    /// Truncates the tweened value; 1234.7 shows as "1234".
    /// </summary>
    private void TweenGoldText(float val)
    {
        m_goldBarCount.text = ((int)val).ToString();
    }

    /// <summary>
    /// Maps each reward type to an index in m_rewardSprites. Any type not listed, like ePickerLast,
    /// uses index 0.
    /// </summary>
    private Sprite GetRewardSpriteForType(AppleWatchRewardType rewardType)
    {
        int spriteId = 0;

        switch(rewardType)
        {
				case AppleWatchRewardType.ePicker: spriteId = 0; break;
				
				case AppleWatchRewardType.eColorBomb: spriteId = 1; break;
				
				case AppleWatchRewardType.eSwaper: spriteId = 2; break;
				
				case AppleWatchRewardType.eHeart: spriteId = 3; break;

                case AppleWatchRewardType.eUnlimitedHeart: spriteId = 4; break;
				
				case AppleWatchRewardType.eGold: spriteId = 5; break;

                case AppleWatchRewardType.eStars: spriteId = 6; break;

                case AppleWatchRewardType.eMagicWand: spriteId = 7; break;

                case AppleWatchRewardType.ePickerLast: spriteId = 0; break;
        }

        return m_rewardSprites[spriteId];
    }

}
