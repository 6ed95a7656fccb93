/*
 * Shows a rotating loading tip, then runs startup work in a coroutine that lights loading blocks 7
 * to 9 and waits one frame between steps so each block is drawn. Chef skeleton data is loaded for
 * unlocked chefs and for one locked chef per ingredient type. A second coroutine loads every chef,
 * one per frame. The screen then switches the interface to the level map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.SpineController;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYSplashScreen : RYUserInterface {

	/// <summary>
	/// displayLevelMap uses indices 7, 8 and 9, so this array needs at least ten entries.
	/// </summary>
	[SerializeField] private GameObject[] m_LoadingBlocks;
	[SerializeField] private TextMeshProUGUI m_loadingText;

	private List<string> loadTextStrings = new List<string>();

	/// <summary>
	/// Tip selection and loading start only after the entry animation, so the screen is visible
	/// first.
	/// </summary>
	public override void OnDialogueEntryAnimationCompleted () {
		
		base.OnDialogueEntryAnimationCompleted ();
		InitializeTexts ();
		StartCoroutine (displayLevelMap ());
	}

	private void InitializeTexts () {
		
		loadTextStrings = RYConfigManager.SharedInstance ().GetLoadTexts ();
		// This is the 1-based index of the tip to show; it is 0 when the key is unset.
		int number = PlayerPrefs.GetInt ("LoadFirst");
		int loadTextNumber = 0;
		Debug.Log ("haha--RYSplashScreen--InitializeTexts是否第一次登陆：" + number);
		if (loadTextStrings != null && loadTextStrings.Count > 0) {
			if (number == 1) {
				//第一次进入游戏
				m_loadingText.text = RYLocalizationManager.SharedInstance ().getLocalizedString (loadTextStrings [number - 1]);
				loadTextNumber = number - 1;
				PlayerPrefs.SetInt ("LoadSecond", number);
				number++;
			} else if (number < loadTextStrings.Count + 1){
				for (int i = 1; i < loadTextStrings.Count + 1; ++i) {
					if (i == number) {
						m_loadingText.text = RYLocalizationManager.SharedInstance ().getLocalizedString (loadTextStrings [i - 1]);
						loadTextNumber = i - 1;
						PlayerPrefs.SetInt ("LoadSecond", number);
						number++;
						break;
					} else {
						m_loadingText.text = string.Empty;
					}
				}
			} else {
				// A value past the end wraps to the first tip. Example: with Count 3 and LoadFirst
				// 5, entry 0 is shown and LoadSecond becomes 1.
				number = 0;
				m_loadingText.text = RYLocalizationManager.SharedInstance ().getLocalizedString (loadTextStrings [number]);
				loadTextNumber = number;
				number++;
				PlayerPrefs.SetInt ("LoadSecond", number);
			}
		} else {
			if (m_loadingText != null) {
				m_loadingText.text = string.Empty;
			}
		}
		// This stores the 0-based index of the tip that was shown.
		PlayerPrefs.SetInt ("loaded_tip", loadTextNumber);
	}
	private IEnumerator displayLevelMap () {
				RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_signaturetune_01, false);
				m_LoadingBlocks [7].SetActive (true);
				// Waiting one frame lets the block just activated render before the next blocking
				// step.
				yield return null;
				RYChefDetailManager.SharedInstance ().GenerateUpgradeCurrencyRequirement ();
				RYUtilityManagerController.ChefTutorialCheck ();
				m_LoadingBlocks [8].SetActive (true);
				yield return null;
				loadChefs ();
				// This runs as a separate coroutine, so it keeps loading one chef per frame while
				// this method moves on.
				StartCoroutine (preloadChefSpines ());
				m_LoadingBlocks [9].SetActive (true);
				yield return null;
				//连接网络 检测登陆情况
				if (RYConfigManager.SharedInstance ().checkForOnlineSupport ()) {
						RYServerInterface.SharedInstance ().CheckRepetiveNetwork ();
				}
				// The notification permission is stored as 1 or 0.
				if (RYPushNotificationManager.isNotificationsEnabled ()) {
						PlayerPrefs.SetInt ("push_enabled", 1);
				} else {
						PlayerPrefs.SetInt ("push_enabled", 0);
				}
				//弹出加载界面后 进入关卡地图界面 
				RYAnalyticsEventManager.SharedInstance ().SplashLoadingOnce (true);
				RYUserInterfaceManager.SharedInstance ().DisplayUserInterface (UserInterfaceStates.LevelMap);
	}

	IEnumerator preloadChefSpines () {
		List<int> chefids = RYChefDetailManager.SharedInstance ().GetAllChefIds ();
		foreach (var item in chefids) {
			// Loading one chef per frame spreads the cost across frames.
			RYSpineAnimationController.SharedInstance ().GetChefSpineAnimationAsset ((ChefType)item).GetSkeletonData (false);
			yield return null;
		}
		yield return null;
	}

	/// <summary>
	/// Skeleton data loads synchronously here, within a single frame.
	/// </summary>
	void loadChefs () {
		// 加载已解锁厨师
		List<int> allChefIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
		List<int> unlockedChefIds = new List<int>();
		List<int> lockedChefIds = new List<int>();
		List<int> firstLockedIDs = new List<int>();
		if (allChefIds != null)
		{
			for (int i = 0; i < allChefIds.Count; i++)
			{
				if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(allChefIds[i]))
				{
					unlockedChefIds.Add(allChefIds[i]);
				}
			}
		}

		for (int i = 0; i < unlockedChefIds.Count; i++)
		{
			RYSpineAnimationController.SharedInstance()
				.GetChefSpineAnimationAsset((ChefType) unlockedChefIds[i]).GetSkeletonData(false);
		}

		// 加载未解锁厨师
		if (allChefIds != null)
		{
			for (int i = 0; i < allChefIds.Count; i++)
			{
				if (!RYChefDetailManager.SharedInstance().IsCharacterUnlocked(allChefIds[i]))
				{
					lockedChefIds.Add(allChefIds[i]);
				}
			}
		}
		//找出每个种类最低等级的一个厨师ID，加载spine数据（每种类型的厨师只需要加载一个）
		IngredientsType[] ingredientsOrders = new IngredientsType[] {
			IngredientsType.eMeat,
			IngredientsType.eFruits,
			IngredientsType.eVeggies,
			IngredientsType.eMilkProducts,
			IngredientsType.eSpices
		};
		for (int i = 0; i < ingredientsOrders.Length; i++)
		{
			List<int> idList = new List<int>();
			for (int j = 0; j < lockedChefIds.Count; j++)
			{
				// The ingredient type is compared as a number against the enum's integer value.
				if (Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(lockedChefIds[j],ChefParam.eIngredientType)) == (int) ingredientsOrders[i])
				{
					idList.Add(lockedChefIds[j]);
				}
			}

			if (idList.Count>0)
			{
				// The scan starts from the last entry. All entries share one ingredient type, so
				// the type test below always holds and only unlock levels decide. Example: levels
				// [2, 4] keep entry 0, and levels [4, 2] keep entry 1.
				int chefId = idList[idList.Count - 1];
				for (int j = idList.Count - 1; j >= 0; j--)
				{
					IngredientsType ingredientsType1 = (IngredientsType) Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(idList[j],ChefParam.eIngredientType));
					int unlockLevel1 =
						Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(idList[j],ChefParam.eChefUnlockLevel));
					
					// Each match overwrites chefId, so the last earlier entry found in scan order
					// with a lower level than entry j wins.
					for (int k = j - 1; k >= 0; k--)
					{
						IngredientsType ingredientsType2 = (IngredientsType) Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(idList[k],ChefParam.eIngredientType));
						int unlockLevel2 =
							Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(idList[k],ChefParam.eChefUnlockLevel));
						if (ingredientsType1 == ingredientsType2 && unlockLevel2 < unlockLevel1)
						{
							chefId = idList[k];
						}
					}
				}
				// A type with no locked chefs adds nothing.
				firstLockedIDs.Add(chefId);
			}
		}

		for (int i = 0; i < firstLockedIDs.Count; i++)
		{
			RYSpineAnimationController.SharedInstance()
				.GetChefSpineAnimationAsset((ChefType) firstLockedIDs[i]).GetSkeletonData(false);
		}
	}
}
