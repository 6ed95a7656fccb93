/*
 * Runs the game's first scene. On start it resets some saved preferences and prepares the intro
 * cutscene. It then either launches loading straight away or shows a privacy panel whose confirm
 * button launches it. Launching starts ten asset bundle loaders, each of which sets its own flag
 * once its bundle is loaded from the cache, and shows a rotating loading tip. CutSceneOrLoadGame
 * then either plays the intro cutscene, which sets m_shouldLoadGame when it ends or is skipped, or
 * sets that flag directly. Update waits until that flag and every bundle flag are true, then loads
 * RYGameScene1 asynchronously and fills loading blocks to match its progress.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RYFirstSceneManager : MonoBehaviour
{
	/// <summary>
	/// Progress blocks switched on in steps; the code indexes up to 9, so the array needs at least
	/// ten entries.
	/// </summary>
	[SerializeField]
	private GameObject[] m_LoadingBlocks;

	[SerializeField]
	private Image mSplashScreen;

	[SerializeField]
	private TextMeshProUGUI m_LoadingText;

	[SerializeField]
	private TextMeshProUGUI m_tapToPlayText;

	[SerializeField]
	private RYBobCutSceneSpineAnimation m_BobCutScene;

	[SerializeField]
	private AudioSource m_BobCutSceneAudioSource;

	[SerializeField]
	private TextMeshProUGUI mCutSceneTextFx;

	[SerializeField]
	private Image ZaldaLiaBrandImage;

	[SerializeField]
	private RectTransform m_bobCutScenePanel;

	[SerializeField]
	private GameObject mSkipButtonTextObject;

	[SerializeField]
	private GameObject mCutsceneTextObject;

	[SerializeField]
	private GameObject mUtilityManager;

	[SerializeField]
	private Transform mPrivacyPolicy;

	[SerializeField]
	private Button mPrivacyPolicyConfirmBtn;

	/// <summary>
	/// Counts the frames on which Update's load gate has been open; the scene load starts only when
	/// it equals 1, so it starts once.
	/// </summary>
	private int i;

	/// <summary>
	/// Scene load handle; it stays null until Update starts the load, and its progress drives the
	/// block fill.
	/// </summary>
	private AsyncOperation async;

	/// <summary>
	/// Set once the intro cutscene has finished or been skipped, or when no cutscene is due; it is
	/// the first condition of Update's load gate.
	/// </summary>
	private bool m_shouldLoadGame;

	public bool m_isSfxEnabled = true;

	/// <summary>
	/// Zero until the first tap or Escape press; after that, the next one skips the cutscene.
	/// </summary>
	private int m_tapCount;

	/// <summary>
	/// One flag per asset bundle. Each callback sets its flag to its load result once the cached
	/// bundle has been read, and Update loads the scene only when all ten are true.
	/// </summary>
	private bool mJournalBundleDownloaded;

	private bool mAchievementBundleDownload;

	private bool mChefsAssetDownload;

	private bool mChefsTextureDownload;

	private bool mContextSpinesDownload;

	private bool mAudioAssetDownload;

	private bool mSpecialEventDownload;

	private bool mHalloweenEventDownload;

	private bool mPreviewAssetBundleDownload;

	private bool mKitchensetprefabAssetBundleDownload;

	private List<string> loadTextStrings = new List<string>();

	/// <summary>
	/// First block index the progress fill turns on; it is 4 on the privacy path, where blocks 0 to
	/// 3 are lit by the dummy steps.
	/// </summary>
	private int mStartIndex;

	private bool forcePush;

	private void Start()
	{
		// These steps must run before the launch branch below: stale keys are removed,
		// version-based cleanup and preference setup happen, and cutscene assets are preloaded.
		Debug.Log("kiro--RYFirstSceneManager--Start设置同意隐私权限");
		PlayerPrefs.DeleteKey("ntwrk_status");
		PlayerPrefs.DeleteKey("inter_trn");
		PlayerPrefs.DeleteKey("indi_trn");
		ForcePerformActionForNewVersionUpdate();
		RYUtilities.SetUpPreferenceFromFile();
		RYUtilities.GetAndroidSDKLevel();
		PreLoadAssetsForCutScene();
		RYWebViewManager.SharedInstance();
		PlayerPrefs.SetInt("gdpr_accepted", 1);
		mPrivacyPolicyConfirmBtn.onClick.AddListener(OnTermsOfServiceAccepted);
		// With the flag at 1, loading starts at once; otherwise the privacy panel is shown, and
		// its confirm button starts loading later.
		if (PlayerPrefs.GetInt("gdpr_accepted", 0) == 1)
		{
			StartCoroutine(LaunchGamePlayer());
		}
		else
		{
			mStartIndex = 4;
			StartCoroutine(EnableDummyLoading());
		}
		// Runs independently of both branches and sets forcePush ten seconds after Start.
		StartCoroutine(ForceLoad());
	}

	private void ForcePerformActionForNewVersionUpdate()
	{
		// The cache clear is guarded by a saved flag, so it happens once per install.
		if (PlayerPrefs.GetInt("has_cleared_cache_2017", 0) != 1)
		{
			Caching.ClearCache();
			PlayerPrefs.SetInt("has_cleared_cache_2017", 1);
		}
		// A missing or different stored build string clears the two saved items and stores the
		// current one. For example, a stored "210" deletes both and saves "211", while a stored
		// "211" leaves them alone.
		string @string = PlayerPrefs.GetString("build_number", string.Empty);
		if (!string.IsNullOrEmpty(@string))
		{
			if (!string.Equals(@string, "211"))
			{
				RYUtilities.Delete("recipe_asset_info");
				RYUtilities.Delete("game_settings");
				PlayerPrefs.SetString("build_number", "211");
			}
		}
		else
		{
			RYUtilities.Delete("recipe_asset_info");
			RYUtilities.Delete("game_settings");
			PlayerPrefs.SetString("build_number", "211");
		}
	}

	private IEnumerator ForceLoad()
	{
		yield return new WaitForSeconds(10f);
		forcePush = true;
	}

	private void PreLoadAssetsForCutScene()
	{
		// The cutscene skeleton and audio are loaded from Resources only while the saved launch
		// counter is 0, that is, before any value has been stored.
		PlayerPrefs.GetInt("Analytics_FirstLaunch");
		if (PlayerPrefs.GetInt("Analytics_FirstLaunch", 0) == 0)
		{
			SkeletonDataAsset skeletonDataAsset = Resources.Load("Initial_CutScene/bob_cut_scene_SkeletonData") as SkeletonDataAsset;
			AudioClip clip = Resources.Load("Initial_CutScene/IntroAudio") as AudioClip;
			m_BobCutSceneAudioSource.clip = clip;
			m_BobCutSceneAudioSource.volume = 1f;
			m_BobCutScene.AssignSpine(skeletonDataAsset);
			m_BobCutScene.AssignSpineProperties();
		}
	}

	/// <summary>
	/// shouldWait adds a 0.2 second pause, which is used after the privacy panel closes.
	/// </summary>
	private IEnumerator LaunchGamePlayer(bool shouldWait = false)
	{
		RYUtilities.SetGraphicSettings();
		if (shouldWait)
		{
			yield return new WaitForSeconds(0.2f);
		}
		RYUtilityManagerController controller = RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>();
		LoadJournalAssetBundle();
		LoadAchievementsAssetBundle();
		LoadChefsAssetBundle();
		LoadChefsTextureBundle();
		LoadPreviewBoosterAssetBundle();
		LoadKitchenSetPrefabsAssetBundle();
		LoadAudioAssetBundle();
		LoadSpecialEventAssetBundle();
		LoadHalloweenEventAssetBundle();
		// On low-end devices the context spines bundle is never requested, and its flag is set
		// directly so it does not block Update's gate.
		if (!RYUtilities.IS_LOW_END)
		{
			LoadContextSpinesBundle();
		}
		else
		{
			mContextSpinesDownload = true;
		}
		ZaldaLiaBrandImage.gameObject.SetActive(false);
		// Layout for tall screens: the cutscene panel's top edge moves down and the skip and
		// caption objects get fixed heights. If both checks match, the Android offset of -250 wins
		// because it is set second.
		if (RYUtilities.IsDeviceIPhoneX())
		{
			m_bobCutScenePanel.offsetMax = new Vector2(0f, -350f);
			Vector3 localPosition = mSkipButtonTextObject.transform.localPosition;
			Vector3 localPosition2 = mCutsceneTextObject.transform.localPosition;
			mSkipButtonTextObject.transform.localPosition = new Vector3(localPosition.x, -750f, localPosition.z);
			mCutsceneTextObject.transform.localPosition = new Vector3(localPosition2.x, -470f, localPosition2.z);
		}
		if (RYUtilities.IsHighDisplayAndroidDevice())
		{
			m_bobCutScenePanel.offsetMax = new Vector2(0f, -250f);
		}
		PlayerPrefs.SetInt("SetValue", 0);
		loadTextStrings = RYConfigManager.SharedInstance().GetLoadTexts();
		_ = loadTextStrings.Count;
		// LoadFirst holds the index of the tip to show next, so each launch shows a different tip.
		// With three tips, launches show index 0, 1, 2, then 0 again, and the stored value becomes
		// 1, 2, 3, 1.
		int num = PlayerPrefs.GetInt("LoadFirst");
		Debug.Log("kiro--RYFirstScenManager--InitializeTexts是否第一次登陆：" + num);
		if (loadTextStrings != null && loadTextStrings.Count > 0)
		{
			if (num == 0)
			{
				m_LoadingText.text = RYLocalizationManager.SharedInstance().getLocalizedString(loadTextStrings[num]);
				num++;
				PlayerPrefs.SetInt("LoadFirst", num);
				Debug.Log("kiro--RYFirstScenManager--InitializeTexts是否第一次登陆2：" + num);
			}
			else if (num < loadTextStrings.Count)
			{
				// The loop stops at j equal to num, so it shows loadTextStrings[num] and stores
				// num + 1.
				for (int j = 0; j < loadTextStrings.Count; j++)
				{
					if (j == num)
					{
						m_LoadingText.text = RYLocalizationManager.SharedInstance().getLocalizedString(loadTextStrings[j]);
						num++;
						PlayerPrefs.SetInt("LoadFirst", num);
						Debug.Log("kiro--RYFirstScenManager--InitializeTexts是否第一次登陆3：" + num);
						break;
					}
				}
			}
			else
			{
				num = 0;
				m_LoadingText.text = RYLocalizationManager.SharedInstance().getLocalizedString(loadTextStrings[num]);
				num++;
				PlayerPrefs.SetInt("LoadFirst", num);
				Debug.Log("kiro--RYFirstScenManager--InitializeTexts是否第一次登陆4：" + num);
			}
		}
		else
		{
			m_LoadingText.text = string.Empty;
		}
		RYAnalyticsEventManager.SharedInstance().SplashLoadingOnce(false);
		m_tapToPlayText.text = string.Empty;
		// Sound effects stay enabled unless the saved setting is exactly 0.
		m_isSfxEnabled = PlayerPrefs.GetInt("sound_enabled", 1) != 0;
		CutSceneOrLoadGame();
	}

	private void LoadJournalAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eJournalAssetBundle);
		// Each loader follows the same pattern. If the bundle is not yet available, it downloads
		// it and passes the result to the callback; otherwise it calls the callback with true
		// directly.
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eJournalAssetBundle, 25, pathForAssetBundle, null, CompletionHandler, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			CompletionHandler(true);
		}
	}

	/// <summary>
	/// The flag is set only inside the stream-load delegate, so it turns true after the bundle is
	/// read, not when the download ends. A false result leaves the flag false, which keeps Update's
	/// gate closed.
	/// </summary>
	private void CompletionHandler(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eJournalAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eJournalAssetBundle, delegate
		{
			mJournalBundleDownloaded = val;
		}, null);
	}

	private void LoadAchievementsAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eAchievementsAssetBundle);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eAchievementsAssetBundle, 25, pathForAssetBundle, null, AchievementLoadSuccess, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			AchievementLoadSuccess(true);
		}
	}

	private void AchievementLoadSuccess(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eAchievementsAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eAchievementsAssetBundle, delegate
		{
			mAchievementBundleDownload = val;
		}, null);
	}

	private void LoadChefsAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eChefSkeletonDataAssetBundle);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eChefSkeletonDataAssetBundle, 25, pathForAssetBundle, null, ChefsLoadSuccess, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			ChefsLoadSuccess(true);
		}
	}

	private void ChefsLoadSuccess(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eChefSkeletonDataAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eChefSkeletonDataAssetBundle, delegate
		{
			mChefsAssetDownload = val;
		}, null);
	}

	private void LoadChefsTextureBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eChefTextureAssetBundle);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eChefTextureAssetBundle, 25, pathForAssetBundle, null, ChefTextureLoadSuccess, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			ChefTextureLoadSuccess(true);
		}
	}

	private void ChefTextureLoadSuccess(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eChefTextureAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eChefTextureAssetBundle, delegate
		{
			mChefsTextureDownload = val;
		}, null);
	}

	private void LoadPreviewBoosterAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.epreviewbooster);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.epreviewbooster, 25, pathForAssetBundle, null, previewBoosterAssetBundleLoaded, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			previewBoosterAssetBundleLoaded(true);
		}
	}

	private void LoadKitchenSetPrefabsAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.ekitchensetprefabs);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.ekitchensetprefabs, 25, pathForAssetBundle, null, kitchensetPrefabsBundleLoaded, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			kitchensetPrefabsBundleLoaded(true);
		}
	}

	private void LoadSpecialEventAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eSpecialEventAssetBundle);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eSpecialEventAssetBundle, 25, pathForAssetBundle, null, SpecialEventLoadSuccess, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			SpecialEventLoadSuccess(true);
		}
	}

	private void LoadHalloweenEventAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eHalloweenEventAssetBundle);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eHalloweenEventAssetBundle, 25, pathForAssetBundle, null, HalloweenEventLoadSuccess, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			HalloweenEventLoadSuccess(true);
		}
	}

	private void previewBoosterAssetBundleLoaded(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.epreviewbooster);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.epreviewbooster, delegate
		{
			mPreviewAssetBundleDownload = val;
		}, null);
	}

	private void kitchensetPrefabsBundleLoaded(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.ekitchensetprefabs);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.ekitchensetprefabs, delegate
		{
			mKitchensetprefabAssetBundleDownload = val;
		}, null);
	}

	private void LoadAudioAssetBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eAudioAssetBundle);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eAudioAssetBundle, 25, pathForAssetBundle, null, AudioLoadSuccess, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			AudioLoadSuccess(true);
		}
	}

	private void AudioLoadSuccess(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eAudioAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eAudioAssetBundle, delegate
		{
			mAudioAssetDownload = val;
		}, null);
	}

	private void SpecialEventLoadSuccess(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eSpecialEventAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eSpecialEventAssetBundle, delegate
		{
			mSpecialEventDownload = val;
		}, null);
	}

	private void HalloweenEventLoadSuccess(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eHalloweenEventAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eHalloweenEventAssetBundle, delegate
		{
			mHalloweenEventDownload = val;
		}, null);
	}

	private void LoadContextSpinesBundle()
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eContextSpinesAssetBundle);
		if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(pathForAssetBundle, 25))
		{
			RYAssetBundleManager.SharedInstance().downloadAssetBundles(RemyAssetBundleType.eContextSpinesAssetBundle, 25, pathForAssetBundle, null, ContextSpinesLoadSuccess, true, false, RemyAssetBundle.eNone);
		}
		else
		{
			ContextSpinesLoadSuccess(true);
		}
	}

	private void ContextSpinesLoadSuccess(bool val)
	{
		string pathForAssetBundle = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType.eContextSpinesAssetBundle);
		RYAssetBundleManager.SharedInstance().loadCachedAssetBundleFromStream(pathForAssetBundle, RemyAssetBundleType.eContextSpinesAssetBundle, delegate
		{
			mContextSpinesDownload = val;
		}, null);
	}

	/// <summary>
	/// Shows the brand image for three seconds, playing the brand sound only if sound effects are
	/// enabled, then continues into the cutscene-or-load decision.
	/// </summary>
	private IEnumerator PlayBrandSound()
	{
		ZaldaLiaBrandImage.gameObject.SetActive(value: true);
		if (m_isSfxEnabled)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_nn_brandSound, false, 0f, 1f, 1f);
		}
		yield return new WaitForSeconds(3f);
		ZaldaLiaBrandImage.gameObject.SetActive(value: false);
		CutSceneOrLoadGame();
	}

	private void CutSceneOrLoadGame()
	{
		// A saved launch value of 2 plays the intro cutscene, which enables loading when it ends.
		// Any other value refreshes the config and enables loading at once.
		if (PlayerPrefs.GetInt("Analytics_FirstLaunch", 0) == 2)
		{
			m_shouldLoadGame = false;
			StartCoroutine(ShowBobInitialAnimation());
		}
		else
		{
			RYConfigUpdateManager.SharedInstance().UpdateGameConfigIfRequired();
			m_shouldLoadGame = true;
		}
	}

	private IEnumerator EnableDummyLoading()
	{
		// The first two blocks appear 0.5 seconds apart before the panel pops in. The panel grows
		// from zero scale, and the OutBack ease briefly overshoots full size.
		m_LoadingBlocks[0].SetActive(value: true);
		yield return new WaitForSeconds(0.5f);
		m_LoadingBlocks[1].SetActive(value: true);
		mPrivacyPolicy.gameObject.SetActive(value: true);
		mPrivacyPolicy.DOKill();
		mPrivacyPolicy.localScale = Vector3.zero;
		mPrivacyPolicy.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
	}

	private void OnTermsOfServiceAccepted()
	{
		PlayerPrefs.SetInt("gdpr_accepted", 1);
		// Killing running tweens and resetting the scale to one makes the 0.2 second shrink start
		// from full size, even if the pop-in is still playing.
		mPrivacyPolicy.DOKill();
		mPrivacyPolicy.localScale = Vector3.one;
		RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().Initialise();
		mPrivacyPolicy.DOScale(Vector3.zero, 0.2f).OnComplete(delegate
		{
			// After the shrink, blocks 2 and 3 are lit and launching starts with its short wait.
			// Together with mStartIndex 4, this keeps the block sequence continuous.
			StartCoroutine(SimulateDummyProgressAfterPrivacy());
			mPrivacyPolicy.gameObject.SetActive(value: false);
			StartCoroutine(LaunchGamePlayer(shouldWait: true));
		});
	}

	private IEnumerator SimulateDummyProgressAfterPrivacy()
	{
		m_LoadingBlocks[2].SetActive(value: true);
		yield return new WaitForSeconds(0.4f);
		m_LoadingBlocks[3].SetActive(value: true);
	}

	private void Update()
	{
		if (m_shouldLoadGame && mJournalBundleDownloaded && mAchievementBundleDownload && mChefsAssetDownload && mChefsTextureDownload && mContextSpinesDownload && mAudioAssetDownload && mSpecialEventDownload && mHalloweenEventDownload && mPreviewAssetBundleDownload && mKitchensetprefabAssetBundleDownload)
		{
			if (i == 1)
			{
				// The clan system is initialised at the same moment the scene load starts, and
				// only once, because i is 1 on a single frame.
				async = SceneManager.LoadSceneAsync("RYGameScene1");
				ZaldaLia.ClanSystem.ClanManager.Instance.Initialize(new RYChefCrewDataHandler(), RYServerInterface.SharedInstance().GetCommonData(), "https://game-backend.example/clans/api/common.php");
			}
			i++;
			if (async != null)
			{
				// AsyncOperation progress stops at 0.9 until the scene activates, so dividing by
				// 0.9 maps it to 0–100 and then to block index 0–6. For example, progress 0.45
				// gives num 50 and a 3, which lights blocks mStartIndex through 3.
				float num = async.progress * 100f / 0.9f;
				int a = (int)(6f * num / 100f);
				for (int j = mStartIndex; j < a + 1; j++)
				{
					m_LoadingBlocks[j].SetActive(value: true);
				}
			}
		}
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Debug.Log("kiro--RYFirstSceneManager--Escape");
			// While the privacy panel is up, Escape quits the app unless a web view is showing.
			// Otherwise Escape acts as a screen tap.
			if (mPrivacyPolicy.gameObject.activeInHierarchy)
			{
				if (!RYWebViewManager.SharedInstance().IS_WEBVIEW_IN_VIEW)
				{
					Application.Quit();
				}
			}
			else
			{
				OnClickFirstTapOnScreen();
			}
		}
	}

	private IEnumerator CutSceneTextDisplay()
	{
		// Each caption fades from fully transparent to the text's original colour over num
		// seconds. Captions start at about 1, 4.5, 7.5, 16.5, 19.5 and 22.5 seconds. The text is
		// hidden from 12.5 to 16.5 seconds, and the last caption stays visible.
		int num = 2;
		Color c = mCutSceneTextFx.color;
		Color a = c;
		a.a = 0f;
		mCutSceneTextFx.text = string.Empty;
		mCutSceneTextFx.color = a;
		mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene1");
		yield return new WaitForSeconds(1f);
		mCutSceneTextFx.DOColor(c, num);
		yield return new WaitForSeconds(3.5f);
		mCutSceneTextFx.color = a;
		mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene2");
		mCutSceneTextFx.DOColor(c, num);
		yield return new WaitForSeconds(3f);
		mCutSceneTextFx.color = a;
		mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene3");
		mCutSceneTextFx.DOColor(c, num);
		yield return new WaitForSeconds(5f);
		mCutSceneTextFx.color = a;
		yield return new WaitForSeconds(4f);
		mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene4");
		mCutSceneTextFx.DOColor(c, num);
		yield return new WaitForSeconds(3f);
		mCutSceneTextFx.color = a;
		mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene5");
		mCutSceneTextFx.DOColor(c, num);
		yield return new WaitForSeconds(3f);
		mCutSceneTextFx.color = a;
		mCutSceneTextFx.text = RYLocalizationManager.SharedInstance().getLocalizedString("intro_cutscene6");
		mCutSceneTextFx.DOColor(c, num);
	}

	private IEnumerator ShowBobInitialAnimation()
	{
		m_BobCutScene.gameObject.SetActive(value: false);
		// This loop's i is a local that hides the field of the same name, so the cutscene's block
		// steps do not touch Update's frame counter. Ten blocks appear with random gaps of 0.2 to
		// 0.5 seconds before the cutscene starts.
		for (int i = 0; i < 10; i++)
		{
			m_LoadingBlocks[i].SetActive(value: true);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.5f));
		}
		PlayCutSceneFromResource();
	}

	private void PlayCutSceneFromResource()
	{
		// Cycling the active state makes Unity run the disable and enable handlers of the cutscene
		// object's components before the audio and captions start.
		m_BobCutScene.gameObject.SetActive(value: true);
		m_BobCutScene.gameObject.SetActive(value: false);
		m_BobCutScene.gameObject.SetActive(value: true);
		m_BobCutSceneAudioSource.Play();
		StartCoroutine(CutSceneTextDisplay());
		m_BobCutScene.PlayBobCutSceneAnimation(delegate(bool val)
		{
			// Only a true result ends the cutscene and logs status 2. A false result leaves the
			// cutscene state unchanged.
			if (val)
			{
				RYAnalyticsEventManager.SharedInstance().InitialCutSceneVideoStatus(2);
				BobSpinCallback();
			}
		});
	}

	private void BobSpinCallback()
	{
		m_BobCutScene.gameObject.SetActive(value: false);
		mSplashScreen.gameObject.SetActive(value: true);
		// Blocks 7 to 9, lit during the cutscene's block steps, are hidden again. The progress
		// fill reaches index 6 at most, so it never relights them.
		m_LoadingBlocks[7].SetActive(value: false);
		m_LoadingBlocks[8].SetActive(value: false);
		m_LoadingBlocks[9].SetActive(value: false);
		// Both the natural end and a skip come through here. They differ only in the status logged
		// beforehand, 2 or 3.
		m_shouldLoadGame = true;
		PlayerPrefs.SetInt("launch_story_seen", 1);
		RYConfigUpdateManager.SharedInstance().UpdateGameConfigIfRequired();
	}

	public void OnClickFirstTapOnScreen()
	{
		// The first tap only shows the localised skip prompt. The second and every later tap logs
		// status 3 and ends the cutscene.
		if (m_tapCount == 0)
		{
			m_tapCount = 1;
			m_tapToPlayText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_skip");
		}
		else
		{
			RYAnalyticsEventManager.SharedInstance().InitialCutSceneVideoStatus(3);
			BobSpinCallback();
		}
	}
}
