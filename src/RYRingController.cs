/*
 * Drives one chef ring cell on a chef selection screen. SetRingData or SetCommingSoonData fills
 * the cell from user and chef data, and a coroutine then polls the parent RYChefDescriptionScreen
 * until the chef's spine is ready before finishing setup. A tap grows the ring through a
 * DOTween-driven rect offset, moves and scales the chef spine, and hands control to that screen,
 * while ResetRingController undoes the transition. The flags isChefLoaded, isChefUnlock and
 * isAnimating gate taps, and OnEnable must run first because it caches the chef UI, the screen and
 * the shine object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYRingController : MonoBehaviour
{
	/// <summary>
	/// Passed to SelectChefButton so the screen knows which ring was tapped.
	/// </summary>
	[SerializeField] int m_Index;
	[SerializeField] Image m_RingImg;
	[SerializeField] GameObject m_MaskObject;
	[SerializeField] Image m_BaseBg;
	[SerializeField] GameObject m_ChefSpineObj;
	[SerializeField] GameObject m_CommingSoonObj;

	[SerializeField] Image m_InnerShadowImg;
	[SerializeField] GameObject m_NameBar;
	[SerializeField] TextMeshProUGUI m_ChefNameText;
	[SerializeField] Image m_PowerUpImg;
	[SerializeField] TextMeshProUGUI m_LevelNo;

	[SerializeField] GameObject m_LockObj;
	[SerializeField] TextMeshProUGUI m_PlusThreeMoves;
	[SerializeField] GameObject m_SpecialTagObj;
	[SerializeField] TextMeshProUGUI m_SpecialTagText;

	[SerializeField] GameObject m_NewChefBadge;
	[SerializeField] TextMeshProUGUI m_NewChefBadgeText;
	[SerializeField] GameObject m_LoadingObj;

	/// <summary>
	/// Anchor whose world position is the chef spine's home; setChefPossition and
	/// ResetRingController both snap the spine back to it.
	/// </summary>
	[SerializeField] Transform ChefSpineLocalPos;
	/// <summary>
	/// Shown only when the player has passed the level that unlocks the chef's next upgrade and its
	/// evolve level is still below 5; hidden on any tap.
	/// </summary>
	[SerializeField] Image m_ChefAvailableForEvolveIndicator;
	/// <summary>
	/// Grandchild of the special tag, found in OnEnable and slid across the tag again and again by
	/// startShineMoving.
	/// </summary>
	private GameObject
		m_ShineObjRect;

	/// <summary>
	/// Start point of the shine; each pass moves it 380 units right, so with the value set in
	/// OnEnable it travels from x -190 to x 190.
	/// </summary>
	private Vector3 prevShinePos;

	private	RYChefUI	m_ChefUI;
	bool isChefUnlock;
	int currentEvolveLevel;
	int currentUpgradeLevel;
	int m_ChefId;
	/// <summary>
	/// m_IsPurchesed is true only for a special chef that IsCharacterUnlocked reports as unlocked;
	/// a special chef that is not purchased takes the bypass path on tap.
	/// </summary>
	bool m_IsSpecialChef, m_IsPurchesed;
	RYChefDescriptionScreen ryChefDescriptionScreen;
	/// <summary>
	/// Set when a tap starts the transition and cleared by SetRingData and ResetRingController, so
	/// repeated taps are ignored in between.
	/// </summary>
	bool isAnimating;
	/// <summary>
	/// Becomes true only after an unlocked chef finishes loading; locked rings never set it, so
	/// they never pass the tap check.
	/// </summary>
	bool isChefLoaded;
	IngredientsType mIngredient;

	/// <summary>
	/// Runs again whenever the ring is reactivated, including from ResetRingController; it depends
	/// on the hierarchy: the screen component sits three parents up and the shine is child 0 of
	/// child 0 of the special tag.
	/// </summary>
	void OnEnable()
	{
		m_ChefUI = m_ChefSpineObj.GetComponent<RYChefUI>();
		ryChefDescriptionScreen = transform.parent.parent.parent.GetComponent<RYChefDescriptionScreen>() as RYChefDescriptionScreen;
		m_ShineObjRect = m_SpecialTagObj.transform.GetChild(0).transform.GetChild(0).gameObject;
		prevShinePos = new Vector3(-190f, 0.3f, 0);
	}

	/// <summary>
	/// Gives the ring and its chef spine the same scale, either tweened over inTime seconds or set
	/// at once.
	/// </summary>
	public void ScaleRing(Vector3 scaleTo, float inTime, bool isTween)
	{
		if (isTween) {
			transform.DOScale(scaleTo, inTime);
			m_ChefSpineObj.transform.DOScale(scaleTo, inTime);
		} else {
			transform.localScale = scaleTo;
			m_ChefSpineObj.transform.localScale = scaleTo;
		}
	}

	public GameObject GetSpineObj()
	{
		return m_ChefSpineObj;
	}

	/// <summary>
	/// The evolve indicator is hidden even when the tap is then rejected; the tap proceeds only if
	/// the upgrade UI is idle, the chef is loaded and unlocked, no transition is running, and the
	/// screen allows ring clicks and has not finished moving.
	/// </summary>
	public void OnClickedChefSelectButton()
	{
		m_ChefAvailableForEvolveIndicator.gameObject.SetActive (false);
		if (ryChefDescriptionScreen.mChefUpgradeUI.IsAnimationRunning ()) {
			return;
		}
		if (isChefLoaded && isChefUnlock && !isAnimating && !ryChefDescriptionScreen.isScreenMoveFinish () && ryChefDescriptionScreen.CAN_ALLOW_RING_CLICK) {
			isAnimating = true;
			m_NameBar.SetActive (false);
			m_SpecialTagObj.SetActive (false);
			m_NewChefBadge.SetActive (false);

			ryChefDescriptionScreen.mChefUpgradeUI.mInitialScreenEntryAnimation = true;

			// Feeds values from 0 to 2000 into ScaleRingInUpdate over 0.6 s, so the ring and base
			// background swell outward until they cover the screen; the "ringTween" id lets
			// ResetRingController kill it. On completion the screen's dot pattern takes over in
			// the ring's base colour, this ring hides, and the pattern fades to the ingredient
			// colour.
			DOTween.To (ScaleRingInUpdate, 0, 2000, 0.6f).SetEase (Ease.InExpo).SetId ("ringTween").OnComplete (() => { 
				Image dotPatternImg = ryChefDescriptionScreen.getSubUpgradeBaseImg();
				dotPatternImg.color = m_BaseBg.color;
				dotPatternImg.gameObject.SetActive(true);

				gameObject.SetActive (false);
				ryChefDescriptionScreen.ScaleAnim ();

				dotPatternImg.DOColor(RYColorDataManager.SharedInstance ().GetChefScreenDotPatternColor (mIngredient), 0.6f).SetId("colorTween");
			});

			// Bypass applies only to a special chef that is not purchased.
			bool isBypass = false;
			if (m_IsSpecialChef && !m_IsPurchesed) {
				isBypass = true;
			}
			ryChefDescriptionScreen.SelectChefButton (m_Index, m_ChefId, m_ChefSpineObj, m_IsSpecialChef, m_IsPurchesed, isBypass);
			Vector3 movePossition = ryChefDescriptionScreen.GetChefPossition (isBypass, m_ChefId);
			float value = ryChefDescriptionScreen.GetAdjustScaleValue (0.7f, m_ChefId);
			// Final spine scale: 0.8 with bypass, else 0.85 at evolve level 5 or more, else 0.75;
			// for example, a regular chef at evolve level 5 ends at 0.85.
			bool isChefEvloved = false;
			if (currentEvolveLevel >= 5) {
				isChefEvloved = true;
			}
			if (isBypass) {
				value = 0.8f;
			} else if (isChefEvloved) {
				value = 0.85f;
			} else {
				value = 0.75f;
			}

			// Scale and move run in parallel for 0.7 s, slightly longer than the 0.6 s ring tween,
			// and the screen's FinishChefMove is called when the move ends.
			m_ChefSpineObj.transform.DOScale (new Vector3 (value, value, value), 0.7f).SetEase (Ease.InExpo).SetDelay (0f);
			m_ChefSpineObj.transform.DOMove (movePossition, 0.7f).SetEase (Ease.InExpo).SetDelay (0f).OnComplete (() => {
				FinishChefMove (isBypass);

			});
			// The cooking animation plays once; its callback tells the screen the chef animation
			// is over and hides the chef UI.
			m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eCookingAnim, false, 1f, (resp) => {
				ryChefDescriptionScreen.FinishIdleAnimationChef (isBypass);
				m_ChefUI.gameObject.SetActive (false);
			});
		}
	}

	/// <summary>
	/// Any running shine tween is killed and the shine goes back to its start; after a random 4–6 s
	/// wait it slides 380 units right in 1 s, and ShineReached starts the next pass, so the loop
	/// runs until the tween is killed.
	/// </summary>
	private void startShineMoving()
	{
		m_ShineObjRect.transform.DOKill ();
		m_ShineObjRect.transform.localPosition = prevShinePos;
		float waitTime = UnityEngine.Random.Range (4f, 6f);
		m_ShineObjRect.transform.DOLocalMove (prevShinePos + new Vector3 (380f, 0, 0), 1f).SetEase (Ease.Linear).OnComplete (ShineReached).SetDelay (waitTime);
	}

	private void ShineReached()
	{
		m_ShineObjRect.transform.localPosition = prevShinePos;
		startShineMoving ();
	}

	/// <summary>
	/// Restores the ring after a tap transition: tweens are killed by id, the dot pattern is
	/// hidden, the spine returns to scale 0.4 at its anchor, and both rect offsets return to zero,
	/// undoing ScaleRingInUpdate.
	/// </summary>
	public void ResetRingController()
	{
		DOTween.Kill ("ringTween");
		DOTween.Kill ("shineTween");
		DOTween.Kill ("colorTween");
		gameObject.SetActive (true);
		ryChefDescriptionScreen.getSubUpgradeBaseImg().gameObject.SetActive(false);
		m_ChefSpineObj.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
		m_ChefSpineObj.SetActive (true);
		m_ChefSpineObj.transform.DOKill ();
		m_ChefSpineObj.transform.position = ChefSpineLocalPos.position;
		RectTransform rTranform = m_RingImg.rectTransform;
		rTranform.offsetMin = new Vector2 (0, 0);
		rTranform.offsetMax = new Vector2 (0, 0);
		rTranform = m_BaseBg.GetComponent<RectTransform> ();
		rTranform.offsetMin = new Vector2 (0, 0);
		rTranform.offsetMax = new Vector2 (0, 0);
		isAnimating = false;
		if (isChefUnlock) {
			m_NameBar.SetActive (true);
		}
		// The special tag comes back with the shine parked at its start position; the new-chef
		// badge stays hidden after a reset.
		if (m_IsSpecialChef) {
			m_ShineObjRect.transform.DOKill ();
			m_ShineObjRect.transform.localPosition = prevShinePos;
			m_SpecialTagObj.SetActive (true);
			m_SpecialTagText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("special");
			m_SpecialTagText.gameObject.GetComponent<RYTMPCurvedText> ().WarpText ();
		}
		m_NewChefBadge.SetActive (false);
	}

	/// <summary>
	/// Shows a locked placeholder with default colours and no chef spine; no loading coroutine
	/// starts, and isChefUnlock false keeps the ring from accepting taps.
	/// </summary>
	public void SetCommingSoonData(Sprite ringSprite)
	{
		m_LoadingObj.SetActive (false);
		isChefUnlock = false;
		m_RingImg.sprite = ringSprite;
		m_BaseBg.color = RYColorDataManager.SharedInstance ().GetDefalultColor();
		m_InnerShadowImg.GetComponent<Image> ().color = RYColorDataManager.SharedInstance ().GetDefalultColor();
		m_NameBar.SetActive (false);
		m_LockObj.SetActive (true);
		m_CommingSoonObj.SetActive (true);
		m_ChefSpineObj.SetActive (false);
		m_PlusThreeMoves.transform.gameObject.SetActive (false);
		m_SpecialTagObj.SetActive (false);
		m_NewChefBadge.SetActive (false);
	}

	/// <summary>
	/// Snaps the spine to the anchor, then adds a horizontal local offset for some chefs: Capsicum
	/// +30, MR -10 when unlocked or -15 when locked, and Jhonny +30; for example, with the anchor
	/// at local x 0, a locked MR ends at x -15.
	/// </summary>
	void setChefPossition(int chefId, bool isUnlock)
	{
		m_ChefSpineObj.transform.position = ChefSpineLocalPos.transform.position;
		Vector3 prevPsition = m_ChefSpineObj.transform.localPosition;
		switch (chefId) {
		case (int)ChefType.ChefCapsicum:
			m_ChefSpineObj.transform.localPosition = new Vector3 (prevPsition.x + 30f, prevPsition.y, prevPsition.z);
			break;

		case (int)ChefType.ChefMR:
			if (isUnlock) {
				m_ChefSpineObj.transform.localPosition = new Vector3 (prevPsition.x - 10f, prevPsition.y, prevPsition.z);
			} else {
				m_ChefSpineObj.transform.localPosition = new Vector3 (prevPsition.x - 15f, prevPsition.y, prevPsition.z);
			}
			break;

		case (int)ChefType.ChefJhonny:
			if (isUnlock) {
				m_ChefSpineObj.transform.localPosition = new Vector3 (prevPsition.x + 30f, prevPsition.y, prevPsition.z);
			} else {
				m_ChefSpineObj.transform.localPosition = new Vector3 (prevPsition.x + 30f, prevPsition.y, prevPsition.z);
			}
			break;

		default:
			m_ChefSpineObj.transform.localPosition = prevPsition;
			break;

		}
	}

	/// <summary>
	/// Fills the ring for one chef. isChefUpgrade stays true unless the chef is locked and
	/// seasonal, which shows "coming soon" instead; when true, a spinner starts and tryToLoadChef
	/// waits for the spine.
	/// </summary>
	public void SetRingData(Sprite ringSprite, bool isUnlock, int chefId, bool isSpecial, IngredientsType currentIngredientsType, Material	m_spineDefaultMat, Material	m_grayScaleMat)
	{
		bool isChefUpgrade = true;
		mIngredient = currentIngredientsType;
		isChefLoaded = false;
		m_LoadingObj.SetActive (true);
		setChefPossition (chefId, isUnlock);
		isAnimating = false;
		m_CommingSoonObj.SetActive (false);
		m_RingImg.sprite = ringSprite;
		m_ChefAvailableForEvolveIndicator.gameObject.SetActive (false);
		m_ChefSpineObj.SetActive (false);
		m_IsSpecialChef = isSpecial;
		m_SpecialTagObj.SetActive (isSpecial);

		// On iPhone X the special tag is lifted to local y 160.
		if (RYUtilities.IsDeviceIPhoneX ()) {
			m_SpecialTagObj.gameObject.transform.localPosition = new Vector3 (m_SpecialTagObj.gameObject.transform.localPosition.x, 160f, m_SpecialTagObj.gameObject.transform.localPosition.z);
		}

		if (isSpecial) {
			m_SpecialTagText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("special");
			m_SpecialTagText.gameObject.GetComponent<RYTMPCurvedText> ().WarpText ();
			startShineMoving ();
		}
		m_NewChefBadge.SetActive (false);

		if (isUnlock) {
			m_BaseBg.color = RYColorDataManager.SharedInstance ().GetChefUpgradePatternBgColor (currentIngredientsType);
			m_InnerShadowImg.GetComponent<Image> ().color = RYColorDataManager.SharedInstance ().GetInnerRingShadowColor (currentIngredientsType);
			m_NameBar.SetActive (true);
			m_NameBar.GetComponent<Image> ().color = RYColorDataManager.SharedInstance ().GetChefScreenBadgeInfoColor (currentIngredientsType);
			m_LockObj.SetActive (false);
			m_ChefSpineObj.GetComponent<SkeletonGraphic> ().material = m_spineDefaultMat;
			m_PowerUpImg.sprite = GetPowerUpSprite (chefId, currentIngredientsType);
			string chefName = RYChefDetailManager.SharedInstance ().GetChefDataFromParam (chefId, ChefParam.eChefName).ToString ();
			m_ChefNameText.text = RYLocalizationManager.SharedInstance ().getLocalizedString (chefName);
			// These cached levels later pick the spine scale on tap and the booster value shown
			// after loading.
			currentEvolveLevel = RYUserConfigManager.SharedInstance ().GetChefEvolveLevel ((ChefType)chefId);
			currentUpgradeLevel = RYUserConfigManager.SharedInstance ().GetChefUpgradeLevel ((ChefType)chefId);
			m_LevelNo.text = currentEvolveLevel.ToString ();
			// The level badge is hidden only for a special chef that is not purchased.
			if (isSpecial) {
				if (RYChefDetailManager.SharedInstance ().IsCharacterUnlocked (chefId)) {
					m_IsPurchesed = true;
					m_LevelNo.transform.parent.gameObject.SetActive (true);
				} else {
					m_IsPurchesed = false;
					m_LevelNo.transform.parent.gameObject.SetActive (false);
				}
			} else {
				m_IsPurchesed = false;
				m_LevelNo.transform.parent.gameObject.SetActive (true);
			}
			// The "new" badge appears while the chef has not yet been marked as displayed once.
			if (!RYUserConfigManager.SharedInstance ().GetChefDisplayForOneTime (chefId)) {
				m_NewChefBadge.SetActive (true);
				m_NewChefBadgeText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("new");
			}
			isChefUnlock = true;

			// The list from GetChefNextUpgradeLevel must hold at least two entries: index 0 is the
			// sub level and index 1 the next upgrade level.
			List<int> chefUpgradeLvlList = new List<int>();
			chefUpgradeLvlList = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)chefId);
			int nextUpgradeLevel = chefUpgradeLvlList[1];
			int upgradeAvailableSubLevel = chefUpgradeLvlList[0];
			// Progress count plus one is the level the player is on; for example, with 12 entries
			// the player is on 13, so if the upgrade opens at level 10 and the evolve level is 3,
			// the indicator shows.
			int currentLevelProgress = RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1;
			int upgradeAvailableLevel = RYChefDetailManager.SharedInstance().GetChefUpgradeAvailableLevel(chefId, nextUpgradeLevel, upgradeAvailableSubLevel);
			int evolvelevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
			if ((currentLevelProgress > upgradeAvailableLevel) && (evolvelevel < 5)) { 
				m_ChefAvailableForEvolveIndicator.gameObject.SetActive (true);
			} else {
				m_ChefAvailableForEvolveIndicator.gameObject.SetActive (false);
			}	
		} else {
			isChefUnlock = false;
			m_BaseBg.color = RYColorDataManager.SharedInstance ().GetDefalultColor();
			m_InnerShadowImg.GetComponent<Image> ().color = RYColorDataManager.SharedInstance ().GetDefalultColor();
			m_NameBar.SetActive (false);
			m_LockObj.SetActive (true);
			m_ChefSpineObj.GetComponent<SkeletonGraphic> ().material = m_grayScaleMat;
			m_PlusThreeMoves.transform.gameObject.SetActive (false);
			m_ChefAvailableForEvolveIndicator.gameObject.SetActive (false);
			if (RYChefDetailManager.SharedInstance ().IsSeasonalChef ((ChefType)chefId)) {
				m_CommingSoonObj.SetActive (true);
				isChefUpgrade = false;
				m_SpecialTagObj.SetActive (false);
			}

		}
		m_ChefId = chefId;
		if (isChefUpgrade) {
			// The spinner turns -360° relative every 0.5 s and loops without end (-1 loops).
			m_LoadingObj.transform.DORotate (new Vector3 (0f, 0f, -360), 0.5f, RotateMode.Fast).SetRelative (true).SetLoops (-1);
			StartCoroutine (tryToLoadChef ());
		} else {
			m_LoadingObj.SetActive (false);
		}
	}

	/// <summary>
	/// Checks once per frame whether the screen has loaded this chef's spine, then assigns its
	/// properties and finishes setup; as a Unity coroutine it stops if the object is deactivated
	/// first.
	/// </summary>
	IEnumerator tryToLoadChef()
	{
		while (true) {
			if (ryChefDescriptionScreen.IsChefLoaded (m_ChefId)) {
				m_ChefUI.AssignChefProperties (m_ChefId);
				EventAssignChefPropertiesCompleate (m_ChefId);
				yield return null;
				break;
			}
			yield return null;
		}
		yield break;
	}

	void EventAssignChefPropertiesCompleate(int chefId)
	{
		if (m_ChefId == chefId) {
			m_LockObj.transform.DOKill ();
			m_LoadingObj.SetActive (false);
			m_ChefSpineObj.SetActive (false);
			// Turning the spine object off and on again reruns its OnDisable and OnEnable after
			// the new properties are assigned.
			m_ChefSpineObj.SetActive (true);
			if (isChefUnlock) {
				m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eIdleAnim, true, 1f, null);
				// The booster value comes from the chef's upgrade data at its current upgrade and
				// evolve levels; it is shown as "+N", for example "+3", only for the multiple
				// converter, 3-moves and extra-match boosters.
				int boosterValue = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, currentUpgradeLevel, currentEvolveLevel));

				if (m_ChefUI.CHEF_BOOSTER == IngredientBoosters.eMultipleIngredientConverter || m_ChefUI.CHEF_BOOSTER == IngredientBoosters.e3MovesBooster || m_ChefUI.CHEF_BOOSTER == IngredientBoosters.eExtraMatchBooster) {
					m_PlusThreeMoves.transform.gameObject.SetActive (true);
					m_PlusThreeMoves.text = "+" + boosterValue.ToString ();
				} else {
					m_PlusThreeMoves.transform.gameObject.SetActive (false);
				}
				isChefLoaded = true;
			} else {
				// Locked chefs play a one-shot preview animation chosen per chef; other locked
				// chefs stay still.
				switch (chefId) {
				case (int)ChefType.ChefReina:
				case (int)ChefType.ChefMR:
				case (int)ChefType.ChefSandy:
					m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eCookingAnim, false);
					break;
				case (int)ChefType.ChefJhonny:
				case (int)ChefType.ChefElvira:
					m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eDanceAnim, false);
					break;
				case (int)ChefType.ChefKane:
					m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eBoosterAnim, false);
					break;

				default:
					break;
				}

			}
		}
	}

	/// <summary>
	/// Setting offsetMin to -value and offsetMax to value widens each rect by value on every side;
	/// at value 2000 each rect is 4000 units wider and taller than its anchored area.
	/// </summary>
	void ScaleRingInUpdate(float value){
		RectTransform rTranform = m_RingImg.rectTransform;
		rTranform.offsetMin = new Vector2 (-value, -value);
		rTranform.offsetMax = new Vector2 (value, value);
		rTranform = m_BaseBg.GetComponent<RectTransform> ();
		rTranform.offsetMin = new Vector2 (-value, -value);
		rTranform.offsetMax = new Vector2 (value, value);
	}

	void FinishChefMove(bool isBypass)
	{
		ryChefDescriptionScreen.FinishChefMove (isBypass);
	}

	/// <summary>
	/// Maps the chef's numeric booster code to the enum; code 8 is PestBuster and 9 is ExtraMatch,
	/// and unknown codes fall back to eNone. The sprite is always looked up in the vegetable
	/// ingredient set.
	/// </summary>
	Sprite GetPowerUpSprite(int chefId, IngredientsType currentIngredientsType)
	{
		int boosterType = Convert.ToInt32 (RYChefDetailManager.SharedInstance ().GetChefDataFromParam (chefId, ChefParam.eBoosterType));
		IngredientBoosters boosters;
		switch (boosterType) {
		case 0:
			boosters = IngredientBoosters.eNone;
			break;
		case 1:
			boosters = IngredientBoosters.eHorizontalBooster;
			break;
		case 2:
			boosters = IngredientBoosters.eVerticalBooster;
			break;
		case 3:
			boosters = IngredientBoosters.eConverterBooster;
			break;
		case 4:
			boosters = IngredientBoosters.e3MovesBooster;
			break;
		case 5:
			boosters = IngredientBoosters.eBomberBooster;
			break;
		case 6:
			boosters = IngredientBoosters.eCrossBlaster;
			break;
		case 7:
			boosters = IngredientBoosters.eMultipleIngredientConverter;
			break;
		case 9:
			boosters = IngredientBoosters.eExtraMatchBooster;
			break;
		case 10:
			boosters = IngredientBoosters.eIngredientRotator;
			break;
		case 8:
			boosters = IngredientBoosters.ePestBuster;
			break;
		case 11:
			boosters = IngredientBoosters.eDiagonalBooster;
			break;
		case 12:
			boosters = IngredientBoosters.eMagicalHatBooster;
			break;
		case 13:
			boosters = IngredientBoosters.eElfBooster;
			break;
		default:
			boosters = IngredientBoosters.eNone;
			break;
		}

		Sprite boosterSprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(boosters, currentIngredientsType, IngredientSet.eVegetable);
		return boosterSprite;
	}

	/// <summary>
	/// Reapplies the localized chef name, "new" badge and special tag after a language change,
	/// following the same conditions SetRingData uses.
	/// </summary>
	public void UpdateStringsOnLocalization()
	{
		if (isChefUnlock) {
			string chefname = RYChefDetailManager.SharedInstance ().GetChefDataFromParam (m_ChefId, ChefParam.eChefName).ToString ();
			m_ChefNameText.text = RYLocalizationManager.SharedInstance ().getLocalizedString (chefname);

			if (!RYUserConfigManager.SharedInstance ().GetChefDisplayForOneTime (m_ChefId)) {
				m_NewChefBadgeText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("new");
			}
		}
		if (m_IsSpecialChef) {
			m_SpecialTagText.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("special");
		}
	}
}
