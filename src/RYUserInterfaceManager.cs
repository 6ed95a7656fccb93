using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZaldaLia.ClanSystem;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RYUserInterfaceManager : MonoBehaviour {
	[SerializeField] private GameObject mEventBlocker = null;
	[SerializeField] private Image mEventBlockerImage = null;
	[SerializeField] private GameObject mPopUpBackground = null;
	[SerializeField] private RYUserInterface[] mUserIntefaceObjects = null;
	[SerializeField] private RYUserInterface[] mPreLoadedUIs = null;
	[SerializeField] private EventSystem mEventSystem = null;
	[SerializeField] private GameObject mCommonSplashScreen = null;
	[SerializeField] private RYAchievementPanel ryAchievementPanel = null;
	[SerializeField] private RectTransform mSplashScreenLoadingText = null;

	private List<AchievedPanelDataStruct> achievementPanelDataList = new List<AchievedPanelDataStruct>();
	private List<RYUserInterface> mUserInterfaceStacks = null;
	private List<RYUserInterface> mPooledUIObjects     = null;
	private static RYUserInterfaceManager mGlobalRef   = null;
	private bool mAnimationStatus                      = false;
	private bool mExitAnimationStatus                  = false;

	public RYTutorialInterface mTutorials;
	public RYSimpleDialogue mSimpleDialogue;
	public RYProgressUI mProgressEditUI;

	#region PROPERTIES
	public RYUserInterface CURRENT_UI {
		get {
			return mUserInterfaceStacks.Count > 0 ? mUserInterfaceStacks[mUserInterfaceStacks.Count - 1] : null;
		}
	}

	public EventSystem EVENT_SYSTEM {
		get { return mEventSystem; }
	}

	public Image EVENT_BLOCKER_IMAGE {
		get { return mEventBlockerImage; }
	}

	public bool UI_ANIMATION_STATUS {
		get { return mAnimationStatus; } set { mAnimationStatus = value; }
	}

	public bool UI_EXIT_ANIMATION_STATUS {
		get { return mExitAnimationStatus; } set { mExitAnimationStatus = value; }
	}
	#endregion

	#region PUBLIC METHODS
	private void Awake () {
		mGlobalRef             = this;
		mUserInterfaceStacks   = new List<RYUserInterface> ();
		mPooledUIObjects       = new List<RYUserInterface> ();

		OnLaunch ();
	}

	private void OnLaunch () {
		if (RYUtilities.IsDeviceIPhoneX()) {
			mSplashScreenLoadingText.offsetMax = new Vector2(0,145);
			mSplashScreenLoadingText.offsetMin = new Vector2(0,145);
		}

		RYUtilities.PAUSED_FROM_OS = false;

		PreLoadUIs ();
		DisplayUserInterface (UserInterfaceStates.SplashScreen);
		CheckForUtilityFeatures ();
		PlayerPrefs.SetInt ("enable_gc_login", 1);
	}

	private void CheckForUtilityFeatures()
    {
		RYAnalyticsEventManager.SharedInstance().TriggerSessionstartEvent();
		bool isFeatureEnabled = RYUtilityManagerController.ShouldEnableReferFriend();
		if (isFeatureEnabled)
		{ 
			RYReferralLinkManager.SharedInstance().InitializeReferralLink();
		}
    }
    private void PreLoadUIs () {
		for (int i = 0; i < mPreLoadedUIs.Length; i++) {
			mPooledUIObjects.Add (mPreLoadedUIs[i]);
		}
	}

	public static RYUserInterfaceManager SharedInstance () {
		return mGlobalRef;
	}

	public void DisplayUserInterface (UserInterfaceStates inUserInterfaceToShow, object inData = null) {
		if (mAnimationStatus == false) {
			mAnimationStatus = true;
		} else {
			return;
		}

		mEventSystem.enabled = false;
		RYUserInterface nextUserInterface = GetPooledUserInterface (inUserInterfaceToShow);
		nextUserInterface.transform.localScale = Vector3.one;

		RYUserInterface currentUI = null;
		if (nextUserInterface != null) {
			mPopUpBackground.SetActive (false);
			currentUI = nextUserInterface;
			currentUI.UI_UPDATE_DATA = inData;
		}

		if (currentUI != null && currentUI.UI_TYPE == UserInterfaceType.CompleteUI) {
			ResetPreviousScreens ();
			CallDispaly (currentUI);
		} else {
			mPopUpBackground.SetActive (true);
			CallDispaly (currentUI);
		}
	}

	private void CallDispaly (RYUserInterface currentUI) {
		if (currentUI != null) {
			UpdatePopUpBgAlpha ((float)150 / 255);
			currentUI.transform.localScale = Vector3.one;
			currentUI.ShowDialogue ();
			mUserInterfaceStacks.Add (currentUI);
			if (!currentUI.SHOULD_DESTROY && !mPooledUIObjects.Contains (currentUI)) {
				mPooledUIObjects.Add (currentUI);
			}

			mEventBlocker.transform.SetAsLastSibling ();
			mEventBlocker.SetActive (true);
			currentUI.transform.SetAsLastSibling ();

				if (currentUI.CANVAS_ELEMENT != null) {
					currentUI.CANVAS_ELEMENT.alpha = 1;
				}
		}
	}

	public IEnumerator ClosePreviousUI (RYUserInterface currentUI) {
		if (mUserInterfaceStacks != null && mUserInterfaceStacks.Count > 1) {
			while (mUserInterfaceStacks.Count > 1) {
				RYUserInterface previousUI = mUserInterfaceStacks[mUserInterfaceStacks.Count - 2];
				if (previousUI != null) {
					if (previousUI.CANVAS_ELEMENT != null) {
						previousUI.CANVAS_ELEMENT.alpha = 0;
					}
					previousUI.OnCloseButtonClick ();
					previousUI.transform.localScale = Vector3.zero;
					int pos = mUserInterfaceStacks.Count - 2;
					if (mUserInterfaceStacks.Count > pos) {
						try {
							mUserInterfaceStacks.RemoveAt (pos);
						} catch {}
					}
					
					if (previousUI != null && currentUI != null && currentUI != previousUI) {
						yield return new WaitUntil (()=> {
							return mExitAnimationStatus == false;
						});

						if (previousUI.SHOULD_DESTROY) {
							previousUI.gameObject.SetActive (false);
							Destroy (previousUI.gameObject);
						} else {
							previousUI.gameObject.SetActive (false);
							previousUI.transform.localScale = Vector3.one;
						}
					} else if (previousUI != null && currentUI != null && currentUI == previousUI) {
						currentUI.transform.localScale = Vector3.one;
						pos = mUserInterfaceStacks.Count - 1;
						RYUserInterface secondPreviousUI = null;
						if (mUserInterfaceStacks.Count > pos) {
							try {
								secondPreviousUI = mUserInterfaceStacks[pos];
							} catch {}
						}

						if (secondPreviousUI != null) {
							if (secondPreviousUI.CANVAS_ELEMENT != null) {
								secondPreviousUI.CANVAS_ELEMENT.alpha = 0;
							}
							secondPreviousUI.OnCloseButtonClick ();
							secondPreviousUI.transform.localScale = Vector3.zero;
							pos = mUserInterfaceStacks.Count - 1;
							if (mUserInterfaceStacks.Count > pos) {
								try {
									mUserInterfaceStacks.RemoveAt (pos);

								} catch {}
							}

							yield return new WaitUntil (()=> {
								return mExitAnimationStatus == false;
							});

							if (secondPreviousUI != null) {
								if (secondPreviousUI.SHOULD_DESTROY) {
									secondPreviousUI.gameObject.SetActive (false);
									Destroy (secondPreviousUI.gameObject);
								} else {
									secondPreviousUI.gameObject.SetActive (false);
									secondPreviousUI.transform.localScale = Vector3.one;
								}
							}
						}
					}
				}
			}
		} else if (mUserInterfaceStacks != null && mUserInterfaceStacks.Count == 1) {
			RYUserInterface previousUI = mUserInterfaceStacks[mUserInterfaceStacks.Count - 1];
			if (previousUI != null) {
				if (previousUI.CANVAS_ELEMENT != null) {
					previousUI.CANVAS_ELEMENT.alpha = 0;
				}
				previousUI.OnCloseButtonClick ();
				if (previousUI.SHOULD_DESTROY) {
					previousUI.gameObject.SetActive (false);
				}

				int pos = mUserInterfaceStacks.Count - 1;
				if (mUserInterfaceStacks.Count > pos) {
					try {
						mUserInterfaceStacks.RemoveAt (pos);
					} catch {}
				}

				if (previousUI != null && currentUI != null && currentUI != previousUI) {
					previousUI.transform.localScale = Vector3.zero;
					yield return new WaitUntil (()=> {
						return mExitAnimationStatus == false;
					});

					if (previousUI.SHOULD_DESTROY) {
						previousUI.gameObject.SetActive (false);
						Destroy (previousUI.gameObject);
					} else {
						previousUI.gameObject.SetActive (false);
						previousUI.transform.localScale = Vector3.one;
					}
				}
			}
		}

		if (RYUtilities.IS_LOW_END && PlayerPrefs.GetInt ("IsFirstLaunch", 1) != 1) {
			Resources.UnloadUnusedAssets ();
		}
	}

	public IEnumerator ClosingTopMostUI () {
		mEventSystem.enabled = false;
		RYUserInterface currentUI = null;
		if (mUserInterfaceStacks.Count > 1) {
			RYUserInterface closingUI = mUserInterfaceStacks[mUserInterfaceStacks.Count - 1];
			if (closingUI != null) {
				if (closingUI.CANVAS_ELEMENT != null) {
					closingUI.CANVAS_ELEMENT.alpha = 0;
				}

				mUserInterfaceStacks.RemoveAt (mUserInterfaceStacks.Count - 1);

				if (mUserInterfaceStacks.Count > 0) {
					currentUI = mUserInterfaceStacks[mUserInterfaceStacks.Count - 1];
				}

				if (currentUI != null) {
					mEventBlocker.transform.SetAsLastSibling ();
					currentUI.transform.SetAsLastSibling ();

					if (currentUI.UI_TYPE == UserInterfaceType.CompleteUI) {
						mPopUpBackground.SetActive (false);
					}
				}

				if (closingUI.SHOULD_DESTROY) {
					Destroy (closingUI.gameObject);
				} else {
					closingUI.gameObject.SetActive (false);
					closingUI.transform.localScale = Vector3.one;
				}
			}
		}

		StartCoroutine (RemovedUI ());
		yield return null;
	}

	private IEnumerator RemovedUI () {
		if (RYUtilities.IS_LOW_END && PlayerPrefs.GetInt ("IsFirstLaunch", 1) != 1) {
			Resources.UnloadUnusedAssets ();
		}

		yield return new WaitForSeconds (0.3f);
		mExitAnimationStatus = false;
		mEventSystem.enabled = true;
	}

	private void ResetPreviousScreens () {
		if (mUserInterfaceStacks != null) {
			for (int i = 0; i < mUserInterfaceStacks.Count; i++) {
				if (mUserInterfaceStacks[i] != null) {
					mUserInterfaceStacks[i].CANVAS_ELEMENT.alpha = 0;
				}
			}
		}
	}

	public void OnPopUpClosed (RYUserInterface.UserInterfaceCommunicationData inData) {
		if (mUserInterfaceStacks.Count > 1) {
			RYUserInterface currentUI = mUserInterfaceStacks[mUserInterfaceStacks.Count - 2];
			currentUI.OnPopUpClosed(inData);
		}
	}

	private RYUserInterface GetPooledUserInterface (UserInterfaceStates inUserInterfaceToShow) {
		bool isFetched = false;
		RYUserInterface result = null;
		foreach (RYUserInterface eachUI in mPooledUIObjects) {
			if (eachUI.UI_STATE == inUserInterfaceToShow) {
				isFetched = true;
				result = eachUI;
				break;
			}
		}

		RYUserInterface mReturnedUserInterface = null;
		if (!isFetched && result == null) {
			//load & return right away
			RYUserInterface loadedUserInterface        = null;
			GameObject loadedGameObject                = Resources.Load ("UserInterfaces/" + inUserInterfaceToShow.ToString (), typeof (GameObject)) as GameObject;
			if (loadedGameObject != null) {
				loadedUserInterface                    = loadedGameObject.GetComponent<RYUserInterface> ();
			}
			if (loadedUserInterface.UI_STATE          == inUserInterfaceToShow) {
				mReturnedUserInterface                 = loadedUserInterface;
				mReturnedUserInterface                 = Instantiate (loadedUserInterface.gameObject).GetComponent<RYUserInterface> ();
				mReturnedUserInterface.transform.SetParent (this.transform.GetChild (0), false);								//parenting
			}
		} else if (result != null) {
			mReturnedUserInterface = result;
		} else {
			//load & return right away
			RYUserInterface loadedUserInterface        = null;
			GameObject loadedGameObject                = Resources.Load ("UserInterfaces/" + inUserInterfaceToShow.ToString (), typeof (GameObject)) as GameObject;
			if (loadedGameObject != null) {
				loadedUserInterface                    = loadedGameObject.GetComponent<RYUserInterface> ();
			}
			if (loadedUserInterface.UI_STATE          == inUserInterfaceToShow) {
				mReturnedUserInterface                 = loadedUserInterface;
				mReturnedUserInterface                 = Instantiate (loadedUserInterface.gameObject).GetComponent<RYUserInterface> ();
				mReturnedUserInterface.transform.SetParent (this.transform.GetChild (0), false);								//parenting
			}
		}

		return mReturnedUserInterface;
	}

	public void CloseAnyUI (UserInterfaceStates inState) {
		foreach (RYUserInterface eachUI in mUserInterfaceStacks) {
			if (eachUI.UI_STATE == inState) {
				if (mUserInterfaceStacks.Count > 0) {
					eachUI.OnBackButtonClick ();
					mUserInterfaceStacks.Remove (eachUI);
				}
				break;
			}
		}
	}

	public void RemoveFromStack (RYUserInterface inUserInterface) {
		mUserInterfaceStacks.Remove (inUserInterface);
	}

	public RYUserInterface GetAnyUSerInterfaceInHierarchy (UserInterfaceStates inState) {
		RYUserInterface inUserInterface = null;
		foreach (RYUserInterface eachUI in mUserInterfaceStacks) {
			if (eachUI.UI_STATE == inState) {
				if (mUserInterfaceStacks.Count > 0) {
					inUserInterface = eachUI;
				}
				break;
			}
		}

		return inUserInterface;
	}

	public void DelayedSafeDisplayUI (UserInterfaceStates inState) {
		StartCoroutine (DisplaySafeUI (inState));
	}

	private IEnumerator DisplaySafeUI (UserInterfaceStates inState) {
		yield return new WaitForSeconds (0.5f);
		RYUserInterfaceManager.SharedInstance ().DisplayUserInterface (inState);
	}

	public GameObject PlayParticle (ParticleSystem inParticle, Transform inParent, Vector3 offset, float time = 1f) {
		ParticleSystem particle = Instantiate (inParticle.gameObject, inParent.transform).GetComponent<ParticleSystem> ();
		particle.transform.localPosition = Vector3.zero + offset;
		particle.transform.localScale = Vector3.one;
		particle.transform.localRotation = Quaternion.identity;
		particle.Play ();
		Destroy (particle.gameObject, time);
		return particle.gameObject;
	}

	public void SetCommonSplashActive (bool isActive) {
		mCommonSplashScreen.transform.SetAsLastSibling ();
		mCommonSplashScreen.SetActive (isActive);
	}

    public void UpdatePopUpBgAlpha(float inAlpha = (float)150 / 255) {
        mEventBlockerImage.color = new Color(0, 0, 0, inAlpha);
    }

    private bool CanAllowBackButtonOnLeoTut() {
        bool result = false;
        return result;
    }

    private bool CanAllowBackButtonOnBobTut() {
        bool result = false;
        return result;
    }

	public void CallAchievementPanel(AchievedPanelDataStruct achievementData) {
        achievementPanelDataList.Add(achievementData);
        if (achievementPanelDataList.Count == 1)
        {
            CreatePanel(achievementData);
        }
    }

    public void RemovedAchievementPanel()
    {
        achievementPanelDataList.RemoveAt(0);
        if (achievementPanelDataList.Count > 0)
        {
            CreatePanel(achievementPanelDataList[0]);
        }
    }

    void CreatePanel(AchievedPanelDataStruct achievementData)
    {
      var  achievementPanel = Instantiate<RYAchievementPanel> (ryAchievementPanel);
			achievementPanel.transform.SetParent (this.transform);
			achievementPanel.transform.SetAsLastSibling ();
			achievementPanel.transform.localScale = Vector3.one;

        achievementPanel.InitPanel(achievementData);
    }

    public void displayApplicationQuitDialogue()
    {
        Dictionary<string, System.Object> dict = new Dictionary<string, System.Object>();
        dict["alert_type"] = SimpleAlertTypes.eAndroidQuit;
        dict["title"] = "game_quit";
        dict["desc"] = "quit_desc";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01);
    }

	private IEnumerator PoolMessages (List<MessageInfo> inMessages) {
		RYCrewHelpMessagePooling.Instance.StopProcessing ();
		RYCrewHelpMessagePooling.Instance.PoolAllCrewClaimMessages (inMessages);

		while (RYCrewHelpMessagePooling.Instance.IsProcessingMessage) {
			yield return RYConstants.kPointTwoSeconds;
		}

		var cachedMessages = RYUserConfigManager.SharedInstance ().GetCachedCrewMessages ();
		int newCrewMessagesCount = cachedMessages == null || cachedMessages.mCachedRequests == null ? 0 : cachedMessages.mCachedRequests.Count;
		newCrewMessagesCount += RYUserConfigManager.SharedInstance ().GetTotalInboxItemCount (NewInboxItemType.eHearts);
		PlayerPrefs.SetInt ("temp_msg_count", newCrewMessagesCount);
	}

	public void GetClaimMessgesForCrew () {
		if (ClanManager.Instance.IsMemberOfClan && !RYCrewHelpMessagePooling.Instance.IsProcessingMessage) {
			ClanManager.Instance.GetMessages ((status, response) => {
				if (status == RequestStatus.eSuccess && response.Status == ServerStatusCode.eOk) {
					if (response.Messages != null) {
						StartCoroutine (PoolMessages (response.Messages != null ? response.Messages.ToList () : null));
					} else {
						StartCoroutine (PoolMessages (null));
					}
				} else {
					StartCoroutine (PoolMessages (null));
				}
			}, 1000, 1, ChatMessageType.eCreditedResource);
		} else {
			StartCoroutine (PoolMessages (null));
		}
	}

    #endregion

    private void Update () {
		if (Input.GetKeyUp (KeyCode.Space)) {
			Debug.Log("devlog--RYUserInterfaceManager--Space");
            RYConfigManager.SharedInstance().GetChefsForFriendBeaten();
        }

        if ( Input.GetKeyUp (KeyCode.Escape)) {
			Debug.Log("devlog--RYUserInterfaceManager--Escape");       
            if (CanAllowBackButtonOnLeoTut()) {
                return;
            }
            if (CanAllowBackButtonOnBobTut()) {
                return;
            }

            if (CURRENT_UI != null && !mSimpleDialogue.gameObject.activeSelf && !mAnimationStatus) {
                    Debug.Log("devlog--RYUserInterfaceManager--Escape1");       
#if UNITY_ANDROID
                    new AndroidJavaClass("org.roid.sharp.ILBridge").CallStatic("exit",new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
#endif
                    return;
            }
            if (mSimpleDialogue.gameObject.activeSelf && !mSimpleDialogue.CLOSE_ANIM_STATUS) {
                Debug.Log("devlog--RYUserInterfaceManager--Escape2");       
                mSimpleDialogue.OnCloseButtonClick (true);
            }
        }
    }
}
