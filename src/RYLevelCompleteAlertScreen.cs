/*
 * Drives the level-complete banner and the kitchen cutscenes that play around it, working on the
 * serialized chef, yemmy and bunny animation objects. initializeAlertPanel hides or zero-scales
 * every piece and records the starting positions; the Reset methods later use those positions to
 * put the pieces back. StartCutSceneAnimation moves the chosen actors under the current kitchen
 * set and starts the PlayCutScene coroutine, which raises the cutscene-complete event when its
 * timing ends unless StopPlayCutScene has set isStopCalled first. startTextAnimation runs the
 * banner tweens and starts the grid manager's reward coroutine. Skipping is allowed only above a
 * level number read from config.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TextFx;
using UnityEngine;
using UnityEngine.UI;

public class RYLevelCompleteAlertScreen : MonoBehaviour
{
	[SerializeField]
	private TMPro.TextMeshProUGUI m_levelCompletedText;

	[SerializeField]
	private RYHintBobController m_ryChefAnimationHint;

	[SerializeField]
	private RYHintBobController m_GingiManAnimation;

	[SerializeField]
	private RYHintBobController m_HumpyAnimation;

	[SerializeField]
	private RYHintBobController m_GummyBearAnimation;

	[SerializeField]
	private RYHintBobController m_BunnyAnimation;

	[SerializeField]
	public Spine.Unity.SkeletonGraphic mLevelCompleteFantasticChef;

	[SerializeField]
	public SpriteRenderer mWhiteBg;

	[SerializeField]
	public SpriteRenderer mPurpleBg;

	[SerializeField]
	public ParticleSystem mRayParticleEffect;

	[SerializeField]
	private TextFxTextMeshProUGUI mFantasticText;

	[SerializeField]
	private GameObject m_blackPanel;

	private RectTransform teamRect;

	private float rectWidth;

	private Vector3 bobPos;

	private Vector3 GingiInitialPos;

	private Vector3 HumpyInitialPos;

	private Vector3 GummyInitialPos;

	private Vector3 BunnyInitialPos;

	private bool isStopCalled;

	[SerializeField]
	private Button m_SkipButton;

	[SerializeField]
	private TMPro.TextMeshProUGUI m_skipText;

	[SerializeField]
	private int m_skipTextAllowedLevel;

	/// <summary>
	/// Local position the skip text is moved back to when a skip is taken, after its tweens are
	/// killed.
	/// </summary>
	private Vector3 m_SkipTextPos = new Vector3(-58f, -1010f, 0f);

	/// <summary>
	/// Set true by initializeAlertPanel and cleared by the first skip, so each initialization
	/// allows one skip at most.
	/// </summary>
	private bool m_isSkipButtonTapTaken;

	/// <summary>
	/// Must run before ResetBob, ResetGingiMan or StartCutSceneAnimation, because it records the
	/// world positions they restore. Each yemmy is left active but at scale zero, so it stays
	/// invisible until PlayCutScene scales it up.
	/// </summary>
	public void initializeAlertPanel()
	{
		this.mRayParticleEffect.gameObject.SetActive(false);
		this.m_SkipButton.gameObject.SetActive(false);
		// Alpha starts at 0 so startTextAnimation can fade the backgrounds in from fully
		// transparent.
		this.mPurpleBg.color = new Color(0.411764711f, 0.20784314f, 0.5647059f, 0f);
		this.mWhiteBg.color = new Color(1f, 1f, 1f, 0f);
		this.mLevelCompleteFantasticChef.gameObject.SetActive(false);
		this.m_isSkipButtonTapTaken = true;
		this.m_ryChefAnimationHint.gameObject.SetActive(false);
		this.bobPos = this.m_ryChefAnimationHint.transform.position;
		this.m_GingiManAnimation.gameObject.SetActive(true);
		this.m_GingiManAnimation.transform.localScale = Vector3.zero;
		this.GingiInitialPos = this.m_GingiManAnimation.transform.position;
		this.m_HumpyAnimation.gameObject.SetActive(true);
		this.m_HumpyAnimation.transform.localScale = Vector3.zero;
		this.HumpyInitialPos = this.m_HumpyAnimation.transform.position;
		this.m_GummyBearAnimation.gameObject.SetActive(true);
		this.m_GummyBearAnimation.transform.localScale = Vector3.zero;
		this.GummyInitialPos = this.m_GummyBearAnimation.transform.position;
		// The bunny reference is optional; every bunny step in this class checks it for null.
		if (this.m_BunnyAnimation != null)
		{
			this.m_BunnyAnimation.gameObject.SetActive(true);
			this.m_BunnyAnimation.transform.localScale = Vector3.zero;
			this.BunnyInitialPos = this.m_BunnyAnimation.transform.position;
		}
		this.m_skipText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_skip");
		this.m_skipText.transform.localScale = Vector3.zero;
		this.m_blackPanel.SetActive(false);
		// Replaces the serialized value with the config value, so the inspector setting only holds
		// until the first initialization.
		this.m_skipTextAllowedLevel = RYConfigManager.SharedInstance().GetTapToSkipLevelNumber();
	}

	public void ShowLevelCompleteAlert()
	{
		RYGameSceneManager.SharedInstance().mGridManager.hideBonusStar();
		slideInAlertPanel();
	}

	private void slideInAlertPanel()
	{
	}

	private void slideInAnimationComplete()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_welldone_panel_01);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_nomovesdrop_01);
		StartCoroutine(slideOutGoalPanel());
	}

	/// <summary>
	/// Calls AnimateBob, waits 1.5 s, plays the rotating burst 60 units below this transform, then
	/// plays the sliding sound one second later, 2.5 s after the start.
	/// </summary>
	private IEnumerator slideOutGoalPanel()
	{
		AnimateBob();
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(1f);
		RYUserInterfaceManager.SharedInstance().PlayParticle(RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eRotatingBurst), base.transform, new Vector3(0f, -60f, 0f), 5f);
		yield return new WaitForSeconds(1f);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_goal_panel_sliding_in_01);
	}

	private void slideOutAnimationComplete()
	{
		StartCoroutine(RYGameSceneManager.SharedInstance().mGridManager.levelCompleteRewards());
	}

	private void AnimateBob()
	{
	}

	/// <summary>
	/// Undoes StartCutSceneAnimation: the chef is hidden and moved back under this transform at the
	/// position saved by initializeAlertPanel, and the yemmies and bunny are reset as well.
	/// </summary>
	public void ResetBob()
	{
        this.m_ryChefAnimationHint.gameObject.SetActive(false);
		this.m_ryChefAnimationHint.transform.position = this.bobPos;
		this.m_ryChefAnimationHint.transform.SetParent(base.transform);
		ResetGingiMan();
		ResetBunny();
	}

	public void ResetGingiMan()
	{
		this.m_GingiManAnimation.transform.position = this.GingiInitialPos;
		this.m_GingiManAnimation.transform.SetParent(base.transform);
		this.m_HumpyAnimation.transform.position = this.HumpyInitialPos;
		this.m_HumpyAnimation.transform.SetParent(base.transform);
		this.m_GummyBearAnimation.transform.position = this.GummyInitialPos;
		this.m_GummyBearAnimation.transform.SetParent(base.transform);
	}

	/// <summary>
	/// Re-enables the recipe and clears the appliance flag that StartCutSceneAnimation set for the
	/// bunny scene, so the two calls should stay paired.
	/// </summary>
	public void ResetBunny()
	{
		if (this.m_BunnyAnimation != null)
		{
			this.m_BunnyAnimation.gameObject.SetActive(false);
			RYGameSceneManager.SharedInstance().EnableRecipeAfterCutScenePlay();
			RYGameSceneManager.SharedInstance().mEnvtSystem.resetApplFalseForCutscenePlay();
			this.m_BunnyAnimation.transform.SetParent(base.transform);
		}
	}

	/// <summary>
	/// Reparents the chef, and for some scene types other actors too, under the current kitchen
	/// set, so their positions follow the kitchen until ResetBob reparents them. The chef's first
	/// animation plays at speed 0, which seems to hold it on its opening pose until PlayCutScene
	/// plays it again at speed 1.
	/// </summary>
	public void StartCutSceneAnimation(Almevia.CutSceneType sceneType)
	{
		string cutSceneBobAnimationName = GetCutSceneBobAnimationName(sceneType);
		this.m_ryChefAnimationHint.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
		this.m_ryChefAnimationHint.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eBob);
		this.m_ryChefAnimationHint.gameObject.SetActive(value: true);
		this.m_ryChefAnimationHint.PlayCutSceneItemAnimation(cutSceneBobAnimationName, loop: false, 0f, null);
		// In the GingiMan scene the chef starts at scale zero and PlayCutScene tweens it up to
		// 0.38 after one second.
		if (sceneType == Almevia.CutSceneType.eCutScene_GingiMan)
		{
			this.m_ryChefAnimationHint.transform.localScale = Vector3.zero;
			this.m_GingiManAnimation.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
			this.m_GingiManAnimation.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eGingiMan);
			this.m_HumpyAnimation.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
			this.m_HumpyAnimation.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eHumpy);
			this.m_GummyBearAnimation.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
			this.m_GummyBearAnimation.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eGummyBear);
		}
		else if (sceneType == Almevia.CutSceneType.eCutsceneBunny)
		{
			// The bunny scene hides the chef completely, and it changes the recipe and appliance
			// state only when a bunny object exists.
			if (this.m_BunnyAnimation != null)
			{
				this.m_ryChefAnimationHint.transform.localScale = Vector3.zero;
				this.m_ryChefAnimationHint.gameObject.SetActive(false);
				this.m_BunnyAnimation.transform.SetParent(RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform);
				RYGameSceneManager.SharedInstance().mEnvtSystem.setApplFalseForCutscenePlay();
				RYGameSceneManager.SharedInstance().DisableRecipeForCutSceneType();
				this.m_BunnyAnimation.AssignCutSceneItemProperties(RYHintBobController.ItemAnimType.eBunny);
			}
		}
		else
		{
			// Other scene types show the chef right away at its normal 0.38 scale.
			this.m_ryChefAnimationHint.transform.localScale = new Vector3(0.38f, 0.38f, 0.38f);
		}
		StartCoroutine(PlayCutScene(cutSceneBobAnimationName, sceneType));
	}

	/// <summary>
	/// Places the actors relative to the kitchen position and then times sounds and effects with
	/// waits. Without the GingiMan and bunny branches, every other path waits 8 s in total: each
	/// timed step subtracts its delay from waitTime before the final wait. For example, Lvl_2 waits
	/// 0.76 + 1 + 0.4 = 2.16 s, leaving 5.84 s.
	/// </summary>
	private IEnumerator PlayCutScene(string animName, Almevia.CutSceneType sceneType)
	{
		// Cleared at the start so only a StopPlayCutScene call made during this run can block the
		// completion event at the end.
		this.isStopCalled = false;
		Vector3 kitchenPos = RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet().transform.position;
		int orderingLayer = RYGameSceneManager.SharedInstance().mEnvtSystem.GetApplinceOrderLayer();
		// The chef is drawn two orders below the value from GetApplinceOrderLayer, and the yemmies
		// and bunny are drawn above it (+2, +3, +5).
		this.m_ryChefAnimationHint.ChangeSortingOrder(orderingLayer - 2);
		this.m_ryChefAnimationHint.transform.position = new Vector3(kitchenPos.x - 1.28f, kitchenPos.y - 1.1f, kitchenPos.z);
		if (sceneType == Almevia.CutSceneType.eCutScene_GingiMan)
		{
			this.m_ryChefAnimationHint.transform.position = new Vector3(kitchenPos.x - 1.28f, kitchenPos.y - 1.4f, kitchenPos.z);
			this.m_GingiManAnimation.ChangeSortingOrder(orderingLayer + 2);
			this.m_GingiManAnimation.transform.position = new Vector3(kitchenPos.x + 0.5f, kitchenPos.y - 0.12f, kitchenPos.z);
			this.m_GingiManAnimation.transform.localScale = new Vector3(0f, 0f, 0f);
			this.m_GingiManAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGingiMan), loop: false, 0f, null);
			this.m_HumpyAnimation.ChangeSortingOrder(orderingLayer + 2);
			this.m_HumpyAnimation.transform.position = new Vector3(kitchenPos.x - 1.8f, kitchenPos.y - 0.15f, kitchenPos.z);
			this.m_HumpyAnimation.transform.localScale = new Vector3(0f, 0f, 0f);
			this.m_HumpyAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eHumpy), loop: false, 0f, null);
			this.m_GummyBearAnimation.ChangeSortingOrder(orderingLayer + 3);
			this.m_GummyBearAnimation.transform.position = new Vector3(kitchenPos.x + 1f, kitchenPos.y - 0.38f, kitchenPos.z);
			this.m_GummyBearAnimation.transform.localScale = new Vector3(0f, 0f, 0f);
			this.m_GummyBearAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGummyBear), loop: false, 0f, null);
		}
		else if (sceneType == Almevia.CutSceneType.eCutsceneBunny && this.m_BunnyAnimation != null)
		{
			this.m_GingiManAnimation.gameObject.SetActive(false);
			this.m_HumpyAnimation.gameObject.SetActive(false);
			this.m_GummyBearAnimation.gameObject.SetActive(false);
			this.m_ryChefAnimationHint.gameObject.SetActive(false);
			this.m_BunnyAnimation.ChangeSortingOrder(orderingLayer + 5);
			// On devices matching IsDeviceIPhoneX, the kitchen's world coordinates, shifted 0.4 to
			// the left, are written into localPosition rather than position.
			if (RYUtilities.IsDeviceIPhoneX())
			{
				this.m_BunnyAnimation.transform.localPosition = new Vector3(kitchenPos.x - 0.4f, kitchenPos.y, kitchenPos.z);
			}
			else
			{
				this.m_BunnyAnimation.transform.position = new Vector3(kitchenPos.x, kitchenPos.y, kitchenPos.z);
			}
			this.m_BunnyAnimation.transform.localScale = new Vector3(0.22f, 0.22f, 0.22f);
			this.m_BunnyAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eBunny), loop: false, 0f, null);
		}
		float waitTime = 8f;
		// GingiMan trace: 1 s, then the chef scales to 0.38 over 0.4 s, then the yemmies appear
		// and waitTime is reset to 6.5. If the chef is active, 3.4 s of voice cues follow and 3.1
		// s remain, for 7.9 s in total.
		if (sceneType == Almevia.CutSceneType.eCutScene_GingiMan)
		{
			yield return new WaitForSeconds(1f);
			this.m_ryChefAnimationHint.transform.DOScale(new Vector3(0.38f, 0.38f, 0.38f), 0.4f);
			this.m_ryChefAnimationHint.PlayCutSceneItemAnimation(animName, loop: false, 1f, null);
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene4_humming);
			yield return new WaitForSeconds(0.4f);
			this.m_HumpyAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			this.m_GummyBearAnimation.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			this.m_GingiManAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			this.m_GingiManAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGingiMan), loop: false, 1f, null);
			this.m_HumpyAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eHumpy), loop: false, 1f, null);
			this.m_GummyBearAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eGummyBear), loop: false, 1f, null);
			waitTime = 6.5f;
			// Each voice cue below checks the chef again after its delay, so hiding the chef
			// during the scene silences the remaining cues.
			if (this.m_ryChefAnimationHint.gameObject.activeSelf)
			{
				waitTime -= 3.4f;
				yield return new WaitForSeconds(2.8f);
				if (this.m_ryChefAnimationHint.gameObject.activeSelf)
				{
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene4_curiousity);
				}
				yield return new WaitForSeconds(0.6f);
				if (this.m_ryChefAnimationHint.gameObject.activeSelf)
				{
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cutscene4_chasing);
				}
			}
		}
		else if (sceneType == Almevia.CutSceneType.eCutsceneBunny)
		{
			// The bunny path waits 6.5 s here, and because it never subtracts from waitTime, the
			// final wait adds the full 8 s, for 14.5 s in total.
			if (this.m_BunnyAnimation != null)
			{
				this.m_BunnyAnimation.PlayCutSceneItemAnimation(GetItemAnimName(RYHintBobController.ItemAnimType.eBunny), loop: false, 1f, null);
				yield return new WaitForSeconds(6.5f);
			}
		}
		else
		{
			// Level cutscenes only rescale the yemmies here without playing their animations; the
			// chef's animation now plays at speed 1.
			this.m_HumpyAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			this.m_GummyBearAnimation.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			this.m_GingiManAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			this.m_ryChefAnimationHint.PlayCutSceneItemAnimation(animName, loop: false, 1f, null);
		}
		if (sceneType == Almevia.CutSceneType.eCutSceneLvl_2)
		{
			yield return new WaitForSeconds(0.76f);
			waitTime -= 0.76f;
			// The smoke value goes to 255 and then back to 100 one second later, around the
			// vegetable-drop sound.
			GameEventManager.Instance.onEventSmokeChange(255f);
			yield return new WaitForSeconds(1f);
			waitTime -= 1f;
			GameEventManager.Instance.onEventSmokeChange(100f);
			yield return new WaitForSeconds(0.4f);
			waitTime -= 0.4f;
			if (this.m_ryChefAnimationHint.gameObject.activeSelf)
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dropping_vegetables);
			}
		}
		if (sceneType != Almevia.CutSceneType.eCutSceneLvl_1)
		{
			// This test passes only for Lvl_3: its single 2.8 s cue is taken out of waitTime, so
			// the total stays 8 s.
			if (sceneType != Almevia.CutSceneType.eCutSceneLvl_2 && sceneType == Almevia.CutSceneType.eCutSceneLvl_3)
			{
				waitTime -= 2.8f;
				yield return new WaitForSeconds(2.8f);
				if (this.m_ryChefAnimationHint.gameObject.activeSelf)
				{
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene3_praising);
				}
			}
		}
		else if (this.m_ryChefAnimationHint.gameObject.activeSelf)
		{
			waitTime -= 3.4f;
			yield return new WaitForSeconds(0.6f);
			if (this.m_ryChefAnimationHint.gameObject.activeSelf)
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene1_smelling);
			}
			yield return new WaitForSeconds(2.8f);
			if (this.m_ryChefAnimationHint.gameObject.activeSelf)
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_vo_cutscene1_smiling);
			}
		}
		yield return new WaitForSeconds(waitTime);
		// The three yemmies are hidden whatever the scene type; the bunny and chef are left for
		// ResetBob.
		this.m_GummyBearAnimation.gameObject.SetActive(false);
		this.m_HumpyAnimation.gameObject.SetActive(false);
		this.m_GingiManAnimation.gameObject.SetActive(false);
		// A skipped scene reports completion elsewhere, so the normal completion event, with
		// isSkipPressed false, is raised only when no stop was requested.
		if (!this.isStopCalled)
		{
			GameEventManager.Instance.onEventCutSceneCompleate(isSkipPressed: false);
		}
		yield return null;
	}

	/// <summary>
	/// Sets isStopCalled so any PlayCutScene still running will not raise the completion event,
	/// then hides the yemmies after a short delay.
	/// </summary>
	public void StopPlayCutScene()
	{
		this.isStopCalled = true;
		StopCoroutine(PlayCutScene(string.Empty, Almevia.CutSceneType.eCutSceneLvl_1));
		StartCoroutine(ActiveYemmies());
	}

	/// <summary>
	/// Hides the three yemmies 0.7 s after a stop, matching what the end of PlayCutScene does.
	/// </summary>
	private IEnumerator ActiveYemmies()
	{
		yield return new WaitForSeconds(0.7f);
		this.m_GummyBearAnimation.gameObject.SetActive(false);
		this.m_HumpyAnimation.gameObject.SetActive(false);
		this.m_GingiManAnimation.gameObject.SetActive(false);
	}

	/// <summary>
	/// Maps a scene type to the chef animation name; a type not listed here yields an empty string.
	/// </summary>
	public string GetCutSceneBobAnimationName(Almevia.CutSceneType type)
	{
		string result = string.Empty;
		switch (type)
		{
		case Almevia.CutSceneType.eCutSceneLvl_1:
			result = "cut_lvl_1";
			break;
		case Almevia.CutSceneType.eCutSceneLvl_2:
			result = "cut_lvl_2";
			break;
		case Almevia.CutSceneType.eCutSceneLvl_3:
			result = "cut_lvl_3";
			break;
		case Almevia.CutSceneType.eCutScene_GingiMan:
			result = "cut_lvl_4_droid";
			break;
		case Almevia.CutSceneType.eCutsceneBunny:
			result = "bunny4";
			break;
		}
		return result;
	}

	/// <summary>
	/// Maps a scene type to its cutscene string key; unknown types yield an empty string.
	/// </summary>
	public string GetCutSceneStringKey(Almevia.CutSceneType type)
	{
		string result = string.Empty;
		switch (type)
		{
		case Almevia.CutSceneType.eCutSceneLvl_1:
			result = "CutScene_1";
			break;
		case Almevia.CutSceneType.eCutSceneLvl_2:
			result = "CutScene_2";
			break;
		case Almevia.CutSceneType.eCutSceneLvl_3:
			result = "CutScene_3";
			break;
		case Almevia.CutSceneType.eCutScene_GingiMan:
			result = "CutScene_AndroidMan";
			break;
		case Almevia.CutSceneType.eCutsceneBunny:
			result = "bunny_cutscene";
			break;
		}
		return result;
	}

	/// <summary>
	/// The three yemmies share one animation name, and the bunny uses the same name as its cutscene
	/// chef entry; other item types yield an empty string.
	/// </summary>
	public string GetItemAnimName(RYHintBobController.ItemAnimType itemType)
	{
		string result = string.Empty;
		switch (itemType)
		{
		case RYHintBobController.ItemAnimType.eGingiMan:
			result = "cut_sc_4";
			break;
		case RYHintBobController.ItemAnimType.eHumpy:
			result = "cut_sc_4";
			break;
		case RYHintBobController.ItemAnimType.eGummyBear:
			result = "cut_sc_4";
			break;
		case RYHintBobController.ItemAnimType.eBunny:
			result = "bunny4";
			break;
		}
		return result;
	}

	/// <summary>
	/// Starts the banner effects, shows or hides the skip prompt depending on the level, and starts
	/// the reward sequence straight away through the parameterless OnTextAnimComplete.
	/// </summary>
	public void startTextAnimation()
	{
		// SetRelative with a -360 rotation spins the ray effect one full turn every 2 s, and the
		// -1 loop count repeats it with no end.
		mRayParticleEffect.transform.DORotate(new Vector3(0, 0, -360f), 2f, RotateMode.Fast).SetRelative().SetLoops(-1);
		mPurpleBg.DOFade(205.0f / 255.0f, 0.3f);
		// The ray effect is only switched on once the white background has finished fading in over
		// 0.3 s.
		mWhiteBg.DOFade(222.0f / 255.0f, 0.3f).OnComplete(() =>
		   {
			   mRayParticleEffect.gameObject.SetActive(true);
			   mRayParticleEffect.Play();
		   });
		// Moving to the current z changes nothing, so this tween works as a 2-second timer whose
		// completion fades both backgrounds out and turns the rays off after the white fade.
		this.transform.DOMoveZ(this.transform.position.z, 2).OnComplete(() =>
		{
			mPurpleBg.DOFade(0f, 0.3f);
			mWhiteBg.DOFade(0f, 0.1f).OnComplete(() =>
			{
				mRayParticleEffect.gameObject.SetActive(false);
			});
		});
		RYGameSceneManager.SharedInstance().mGridManager.stopBlackOverlay();
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_logo_animation);
		// Example: with an allowed level of 10, level 11 shows the skip prompt and level 10 hides
		// it.
		if (RYGamePlayer.SharedInstance().CURRENT_LEVEL > m_skipTextAllowedLevel)
        {
            m_blackPanel.SetActive(true);
            m_SkipButton.gameObject.SetActive(true);
            m_skipText.gameObject.SetActive(true);
            this.m_skipText.transform.localScale = Vector3.one;
            // From() slides the text up from y = -2000 to its current local y in 0.3 s, then a
            // looping yoyo pulses its scale to 1.1; TapToSkipAnimation kills both tweens.
            this.m_skipText.transform.DOLocalMoveY(-2000, 0.3f).SetEase(Ease.Linear).From().OnComplete(() => {
                this.m_skipText.transform.DOScale(new Vector3(1.1f, 1.1f, 0), 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            });
        }
        else
        {
            DisableSkipText();
        }

        this.mLevelCompleteFantasticChef.gameObject.SetActive(false);
        OnTextAnimComplete();
		mLevelCompleteFantasticChef.AnimationState.SetAnimation(0, "animation", false);
    }

    /// <summary>
    /// Handler shaped for Spine's Complete event: it starts the rewards, detaches itself so a later
    /// completion cannot start them again, and hides the chef skeleton.
    /// </summary>
    private void OnTextAnimComplete(Spine.TrackEntry inEntry) {
        StartCoroutine(RYGameSceneManager.SharedInstance().mGridManager.levelCompleteRewards());
        mLevelCompleteFantasticChef.AnimationState.Complete -= OnTextAnimComplete;
		this.mLevelCompleteFantasticChef.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits 4.4 s, then starts the same reward coroutine as OnTextAnimComplete.
    /// </summary>
    IEnumerator TextAnimationCompleate() {
        yield return new WaitForSeconds(4.4f);
        StartCoroutine(RYGameSceneManager.SharedInstance().mGridManager.levelCompleteRewards());
    }

	/// <summary>
	/// At or below the allowed level the skip flag is cleared first, so the tap does nothing; above
	/// it, the first tap after initialization performs the skip and clears the flag, which makes
	/// later taps no-ops.
	/// </summary>
	public void TapToSkipAnimation()
	{
		if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= m_skipTextAllowedLevel)
		{
			m_isSkipButtonTapTaken = false;
		}
		if (m_isSkipButtonTapTaken)
		{
			// Flags the new-recipe effect as running and its skip as pressed before raising the
			// completed-action event.
			RYGameSceneManager.SharedInstance().IS_NEW_RECIEPE_EFFECT_RUNNING = true;
			RYGameSceneManager.SharedInstance().mNewRecipeEffect.IS_SKIP_BUTTON_PRESSED = true;
			GameEventManager.Instance.OnGameEventCompletedAction();
			m_isSkipButtonTapTaken = false;
			mLevelCompleteFantasticChef.AnimationState.Complete -= OnTextAnimComplete;
			this.mLevelCompleteFantasticChef.gameObject.SetActive(false);
			// Kills the slide and pulse tweens before moving the text back to m_SkipTextPos, so a
			// running tween cannot move it again.
			this.m_skipText.gameObject.transform.DOKill();
			this.m_skipText.transform.localPosition = m_SkipTextPos;
			RYGridManager gameScene = RYGameSceneManager.SharedInstance().mGridManager;
			if (gameScene != null)
			{
				gameScene.StopCoroutineForBlastBooster();
			}

		}
	}
	/// <summary>
	/// Hides the skip prompt and its black panel together; the button is left as it is.
	/// </summary>
	public void DisableSkipText()
    {
		m_skipText.gameObject.SetActive(false);
		m_blackPanel.SetActive(false);
    }

	/// <summary>
	/// Called directly from startTextAnimation, so the reward coroutine starts at the same moment
	/// as the banner effects; it also hides the chef skeleton and removes the Complete handler.
	/// </summary>
	private void OnTextAnimComplete()
    {
        StartCoroutine(RYGameSceneManager.SharedInstance().mGridManager.levelCompleteRewards());
        mLevelCompleteFantasticChef.AnimationState.Complete -= OnTextAnimComplete;
        this.mLevelCompleteFantasticChef.gameObject.SetActive(false);
    }
}
