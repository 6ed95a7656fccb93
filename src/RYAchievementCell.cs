using System;
using System.Collections.Generic;
using Almevia;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement in the achievements list: its badge, title, the description of the stage being
/// worked on and the progress toward it. A cell is ready for claim while a reached stage is still
/// unclaimed.
/// </summary>
public class RYAchievementCell : MonoBehaviour
{
	[SerializeField] private Image m_badgeImage;
	[SerializeField] private TextMeshProUGUI m_titleText;
	[SerializeField] private TextMeshProUGUI m_descText;
	[SerializeField] private TextMeshProUGUI m_progressText;
	[SerializeField] private Slider m_progressBar;
	[SerializeField] private GameObject m_claimButton;

	private AchievementId mAchievementId;

	public AchievementId ACHIEVEMENT_ID
	{
		get { return mAchievementId; }
	}

	public void InitializeCell(AchievementId inAchievementId)
	{
		mAchievementId = inAchievementId;
		RYAchievementDetailManager details = RYAchievementDetailManager.SharedInstance();
		RYLocalizationManager localization = RYLocalizationManager.SharedInstance();
		int id = (int)inAchievementId;

		m_badgeImage.sprite = RYAchievementManager.SharedInstance().GetAchievementGoalSprite(inAchievementId);
		m_titleText.text = localization.getLocalizedString(Convert.ToString(details.GetServerData(id, AchivementParam.eAchivementMainTitle)));

		// The stage shown is the one a claim pays (the first not claimed yet), or the last one once all are claimed.
		int target = 0;
		List<object> stages = details.GetServerData(id, AchivementParam.eAchivementTotalStages) as List<object>;
		if (stages != null && stages.Count > 0)
		{
			int claimed = RYAchievementManager.SharedInstance().GetAchievedAndClaimedCount(inAchievementId).ClaimedCountPerAchievement;
			Dictionary<string, object> stage = stages[Mathf.Min(claimed, stages.Count - 1)] as Dictionary<string, object>;
			target = Convert.ToInt32(details.GetServerStageData(stage, AchivementStageParam.eAchivementTargetCount));
		}
		m_descText.text = string.Format(localization.getLocalizedString(Convert.ToString(details.GetServerData(id, AchivementParam.eAchivementMainDesc))), target);

		int progress = Mathf.Min(RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(inAchievementId), target);
		m_progressText.text = progress + "/" + target;
		m_progressBar.value = target > 0 ? (float)progress / target : 1f;
		m_claimButton.SetActive(IsReadyForClaim());
	}

	public bool IsReadyForClaim()
	{
		AchievedAndClaimedStruct counts = RYAchievementManager.SharedInstance().GetAchievedAndClaimedCount(mAchievementId);
		return counts.AchievedCountPerAchievement > counts.ClaimedCountPerAchievement;
	}

	/// <summary>
	/// The claim button: the first reached stage not yet claimed gives its reward_count in gold bars,
	/// is marked claimed and saved; the screen hears of it and the cell shows the next stage.
	/// </summary>
	public void OnClickClaim()
	{
		if (!IsReadyForClaim())
		{
			return;
		}
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		int stageIndex = RYAchievementManager.SharedInstance().GetAchievedAndClaimedCount(mAchievementId).ClaimedCountPerAchievement;
		List<object> stages = RYAchievementDetailManager.SharedInstance().GetServerData((int)mAchievementId, AchivementParam.eAchivementTotalStages) as List<object>;
		int reward = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(stages[stageIndex] as Dictionary<string, object>, AchivementStageParam.eAchivementRewardCount));
		RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + reward);
		RYAchievementManager.SharedInstance().SetClaimStatus(mAchievementId, stageIndex, true);
		RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
		GameEventManager.Instance.onEventAchievementClaimed((int)mAchievementId);
		InitializeCell(mAchievementId);
	}
}
