/*
 * Runs a Unity inbox screen that lists social gifts and life requests from Facebook friends as
 * selectable cells, optionally inserting native ad rows between them and, once per install, a
 * built-in one-life gift whose friend id is "bob". When the entry animation starts, configured ad
 * positions are loaded and InitializeScreen checks the network, the login state and the gift
 * count. It then opens either the connect prompt or the message list, which fetches gifts and
 * builds cells through CreateMessageCell. Select-all, per-cell ticks and the accept button share
 * m_isSelectAll, m_removedTickCount and m_friendsDetailCellList. Accepting sends the selected
 * object ids to the server, credits lives and removes the cells. The PlayerPrefs keys
 * "first_heart_by_bob" and "has_displayed_already" carry the built-in gift's state between
 * sessions.
 */
namespace Almevia
{
	using Almevia;
	using System.Collections.Generic;
	using Almevia.UserInterface;
	using DG.Tweening;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Builds on RYUserInterface for the entry, exit, back-button and popup-closed hooks that drive
	/// the screen's lifecycle.
	/// </summary>
	public class RYUIScreenFBInBox : RYUserInterface
	{

		/////////////Variables////////////
		//serializefield
		[SerializeField] private Texture2D mTextureForBob;
		/// <summary>
		/// Prefab instantiated for each native ad row inserted between friend cells.
		/// </summary>
		[SerializeField] private RYFacebookNativeAdScript AdsPrefab;
		[SerializeField] private RYUIScreenInBoxFriendsDetailCell m_friendsDetailCellPrefab = null;
		[SerializeField] private RectTransform m_friendCellParentPanel = null;
		[SerializeField] private Texture2D profilePicTexture;
		/// <summary>
		/// The parent of this tick is shown and hidden as the whole select-all control, and the
		/// tick itself shows the select-all state.
		/// </summary>
		[SerializeField] private GameObject m_selectAllTick = null;
		[SerializeField] private ScrollRect m_scrollRect = null;
		[SerializeField] private GameObject m_loadingObj = null;
		[SerializeField] private GameObject m_mainLoadingObj = null;
		[SerializeField] private TextMeshProUGUI m_errorDescText = null;
		[SerializeField] private Image m_acceptButtonImage = null;
		[SerializeField] private Button m_acceptButton = null;
		/// <summary>
		/// Applied to the accept button image while the button is disabled; assigning null restores
		/// the image's default material.
		/// </summary>
		[SerializeField] private Material m_grayScaleMaterial = null;
		[SerializeField] private Button m_FbConnectButton = null;
		[SerializeField] private RYSpineUISocialGift m_spineUISocialGift = null;

		[Header("Localization_Text")]
		[SerializeField] private TextMeshProUGUI m_titleText = null;
		[SerializeField] private TextMeshProUGUI m_titleText1 = null;
		[SerializeField] private TextMeshProUGUI m_selectAll = null;
		[SerializeField] private TextMeshProUGUI m_accept = null;
		[SerializeField] private TextMeshProUGUI m_connect = null;

		//privates
		private bool m_isSelectAll;
		/// <summary>
		/// Number of cells currently unticked; RemoveSelectAllTick, CheckSelectedCells and
		/// OnClickSelectAll keep it in step, and it disables accept once it reaches the cell count.
		/// </summary>
		private int m_removedTickCount;
		/// <summary>
		/// True while an accept request is running; back, select-all, accept and Facebook login all
		/// do nothing while it is set.
		/// </summary>
		private bool m_isLoadingEnabled;
		/// <summary>
		/// Mirrors the main spinner through EnableMainLoading and keeps InitializeFbMsgScreen from
		/// starting a second fetch.
		/// </summary>
		private bool m_isServerRequestOnProgrss;
		/// <summary>
		/// Kept between ad positions: when the level-range loop does not run, the previous value is
		/// used.
		/// </summary>
		private bool islevelSet;
		/// <summary>
		/// Zero-based cell positions before which an ad row may go; it is added to on every entry,
		/// and duplicates do no harm because only Contains reads it.
		/// </summary>
		private List<int> AdsDisplayIndex = new List<int>();
		/// <summary>
		/// Set when the built-in gift should be shown; it also switches OnClickAccept to a local
		/// credit with no server call.
		/// </summary>
		private bool mShouldBobGift;
		/// <summary>
		/// Holds the DateTime.ToBinary value read back in CheckForTimeGapBetweenAds.
		/// </summary>
		private long lastAdOpendDate;
		private RYNativeAdsLoadandCache m_nativeAdsLoadandCache;

		/// <summary>
		/// Cells owned by this screen; they are destroyed in ClearAllFriendsCell and in
		/// OnClickAccept as gifts are accepted.
		/// </summary>
		private List<RYUIScreenInBoxFriendsDetailCell> m_friendsDetailCellList = new List<RYUIScreenInBoxFriendsDetailCell>();
		private List<RYFacebookNativeAdScript> m_nativeAdList = new List<RYFacebookNativeAdScript>();

		/////////////ScreenLogic////////////
		private void InitializeScreen()
		{
			// Turned back on because CreateMessageCell locks vertical scrolling while the built-in
			// gift is the only row.
			m_scrollRect.vertical = true;
			m_errorDescText.gameObject.SetActive(false);
			mShouldBobGift = false;

			//		Localized_text
			RYLocalizationManager.SharedInstance().SetTextMat( m_titleText, Almevia.FontMatType.eTitleMat );
			m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("inbox");
			m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("inbox");
			m_selectAll.text = RYLocalizationManager.SharedInstance().getLocalizedString("select_all");
			m_accept.text = RYLocalizationManager.SharedInstance().getLocalizedString("accept");
			m_connect.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");


			// Hides every mode-specific control; the branch taken below turns back on only the
			// ones its mode needs.
			m_spineUISocialGift.gameObject.SetActive(false);
			m_FbConnectButton.gameObject.SetActive(false);
			m_acceptButton.gameObject.SetActive(false);
			EnableLoading(false);

			//Fb Connectivity
			StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool isNetworkAvailable) =>
			{
				// Also sets m_isServerRequestOnProgrss to true until the count callback clears it.
				EnableMainLoading(true);
				if (isNetworkAvailable)
				{
					if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
					{
						RYSocialItemManager.SharedInstance().GetSocialGiftsCount((bool response, int itemCount) =>
						{
							EnableMainLoading(false);
							if (response)
							{
								if (itemCount > 0)
								{
									// A value of 1 means the built-in gift was offered earlier but
									// not accepted, so it keeps priority. Otherwise real gifts
									// exist and the built-in gift is marked as used, so
									// CreateMessageCell never adds it.
									bool hasDisplayedAlready = (PlayerPrefs.GetInt("has_displayed_already", 0) == 1) ? true : false;
									if (hasDisplayedAlready)
									{
										mShouldBobGift = true;
									}
									else
									{
										PlayerPrefs.SetInt("first_heart_by_bob", 1);
										PlayerPrefs.SetInt("has_displayed_already", 0);
									}
									InitializeFbMsgScreen();
								}
								else
								{
									// An empty inbox and a failed count both fall back to the
									// built-in gift check.
									SetFirstBobGift();
								}
							}
							else
							{
								SetFirstBobGift();
							}
						});
					}

					else
					{
						EnableMainLoading(false);
						InitializeFbConnectScreen(false);
					}
				}
				else
				{
					EnableMainLoading(false);
					m_errorDescText.gameObject.SetActive(true);
					m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
				}
			}));
		}

		private void SetFirstBobGift()
		{
			// If the built-in gift was never accepted, it is offered now and
			// "has_displayed_already" is set so the login hint shows next to it.
			if (PlayerPrefs.GetInt("first_heart_by_bob", 0) != 1)
			{
				PlayerPrefs.SetInt("has_displayed_already", 1);
				mShouldBobGift = true;
				InitializeFbMsgScreen();
			}
			else
			{
				// The built-in gift is used up, so an empty inbox is shown with the no-messages
				// text.
				InitializeFbConnectScreen(true);
			}
		}
		/// <summary>
		/// True means logged in with nothing to show; false means not logged in, which shows the
		/// connect button and the animated gift prompt.
		/// </summary>
		private void InitializeFbConnectScreen(bool isFbLogin)
		{
			m_errorDescText.gameObject.SetActive(true);



			if (isFbLogin)
			{
				m_acceptButton.gameObject.SetActive(true);
				m_selectAllTick.transform.parent.gameObject.SetActive(true);
				m_selectAll.gameObject.SetActive(true);
				m_selectAllTick.SetActive(true);
				EnableAcceptButton(true);
				// With no cells, m_removedTickCount becomes at least 1, which is at least 0 cells,
				// so accept ends disabled despite the previous line.
				RemoveSelectAllTick();
				m_errorDescText.gameObject.SetActive(true);
				m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("nonew_messages");
			}
			else
			{
				m_selectAll.gameObject.SetActive(false);
				m_selectAllTick.transform.parent.gameObject.SetActive(false);
				m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("fb_login_desc");
				m_FbConnectButton.gameObject.SetActive(true);
				m_spineUISocialGift.gameObject.SetActive(true);
				m_spineUISocialGift.AssignSocialGiftUIProperties();
				m_spineUISocialGift.PlayJumpAnimation(null);
			}
		}

		/// <summary>
		/// Defaults to everything selected before any cell exists; CreateMessageCell fills the list
		/// afterwards.
		/// </summary>
		private void InitializeFbMsgScreen()
		{
			m_selectAllTick.transform.parent.gameObject.SetActive(true);
			m_selectAllTick.SetActive(true);
			m_selectAll.gameObject.SetActive(true);
			m_acceptButton.gameObject.SetActive(true);
			m_isSelectAll = true;
			m_removedTickCount = 0;
			m_errorDescText.gameObject.SetActive(false);
			EnableAcceptButton(true);

			// The count callback cleared this flag just before calling here, so the fetch is
			// skipped only if another request is still running.
			if (m_isServerRequestOnProgrss == false)
			{
				EnableMainLoading(true);

				StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool isNetworkAvailable) =>
				{
					if (isNetworkAvailable)
					{
						FetchFriendsMessages(((bool response, List<RYGiftInfo> friendsDetail) =>
						{
							EnableMainLoading(false);
							if (response)
							{
								CreateMessageCell(friendsDetail);
								bool hasDisplayedAlready = (PlayerPrefs.GetInt("has_displayed_already", 0) == 1) ? true : false;
								// The flag is only set while the built-in gift is pending, so the
								// login hint is shown next to that cell.
								if (hasDisplayedAlready)
								{
									m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("fb_login_desc");
									m_errorDescText.gameObject.SetActive(true);
								}
								else
								{
									m_errorDescText.gameObject.SetActive(false);
								}
							}
							else if (mShouldBobGift == false)
							{
								m_errorDescText.gameObject.SetActive(true);
								m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("fb_error_message");
							}

							else
							{
								m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("fb_login_desc");
								m_errorDescText.gameObject.SetActive(true);
								CreateMessageCell(friendsDetail);
							}
						}));
					}

					else
					{
						m_errorDescText.gameObject.SetActive(true);
						m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_network_desc");
					}
				}));
			}
		}

		/// <summary>
		/// Hands the server's list to the callback only on success; on failure the callback gets
		/// false and null.
		/// </summary>
		private void FetchFriendsMessages(System.Action<bool, List<RYGiftInfo>> completionHandler)
		{
			List<RYGiftInfo> friendsMessages = null;
			RYSocialItemManager.SharedInstance().GetSocialGifts((bool status, System.Collections.Generic.List<RYGiftInfo> resp) =>
			{
				if (status)
				{
					friendsMessages = resp;
				}

				completionHandler(status, friendsMessages);
			});
		}

		private void EnableMainLoading(bool enable)
		{
			// A bare catch swallows any exception here and logs one fixed message.
			try
			{
				if (m_mainLoadingObj != null)
				{
					m_isServerRequestOnProgrss = enable;
					m_mainLoadingObj.SetActive(enable);
					// Stops any earlier rotation tween first so looping tweens do not pile up on
					// the same transform.
					m_mainLoadingObj.transform.DOKill();
					if (enable == true)
					{
						// Relative rotation of one full turn per second; SetLoops(-1) repeats it
						// until the next DOKill.
						m_mainLoadingObj.transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), 1.0f, RotateMode.Fast).SetRelative().SetLoops(-1);
					}
				}
			}
			catch
			{
				RYUtilities.LogText("Almevia : Unity Reporting : RYUIScreenInbox : EnableMainLoading : NullReferenceException");
			}
		}

		private void EnableAcceptButton(bool enable)
		{
			// Toggles the Button component only, so the object stays visible while the image swaps
			// to grayscale.
			m_acceptButton.enabled = enable;

			m_acceptButtonImage.material = (enable == false) ? m_grayScaleMaterial : null;
		}

		public override void OnDialogueEntryAnimationStarted()
		{
			// Config values are boxed numbers, so Convert.ToInt32 accepts any numeric type; a
			// missing or non-list value leaves the ad positions unchanged.
			List<object> adsDisplayLevelIndex = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eCellNoTOdisplayNativeAdsInMsgInboxScreen) as List<object>;
			if (adsDisplayLevelIndex != null)
			{
				for (int index = 0; index < adsDisplayLevelIndex.Count; index++)
				{
					AdsDisplayIndex.Add(System.Convert.ToInt32(adsDisplayLevelIndex[index]));
				}
			}
			RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
			InitializeScreen();

			// The screen is set up before the base entry handling runs.
			base.OnDialogueEntryAnimationStarted();
		}

		public override void OnDialogueExitAnimationCompleted()
		{
			// Cells and ads are destroyed only after the exit animation has finished.
			base.OnDialogueExitAnimationCompleted();

			ClearAllFriendsCell();
		}
		#region Release->ok

		public override void OnBackButtonClick()
		{
			if (m_isLoadingEnabled == false) { base.OnBackButtonClick(); }
		}
		#endregion

		/////////////Serialized Functions////////////
		#region Release->ok

		private bool CheckForTimeGapBetweenAds(int timeDurationBetweenAds)
		{
			bool hasTimeElapsed = false;
			if (PlayerPrefs.HasKey("Ads_LastShownTimeFor_FBInboxScreen") == false)
			{
				hasTimeElapsed = true;
			}
			else
			{
				lastAdOpendDate = System.Convert.ToInt64(PlayerPrefs.GetString("Ads_LastShownTimeFor_FBInboxScreen"));

				System.DateTime lastOpenedTime = System.DateTime.FromBinary(lastAdOpendDate);
				if ((System.DateTime.Now.Subtract(lastOpenedTime)).TotalMinutes > timeDurationBetweenAds)
				{
					hasTimeElapsed = true;
				}
			}
			return hasTimeElapsed;
		}

		/// <summary>
		/// Builds a local approved gift of one life with object id "first_heart_by_bob" and friend
		/// id "bob"; the display name is localized from chef data.
		/// </summary>
		private RYGiftInfo GetGiftFromBob()
		{


			//				Localized_text
			int chefId = 202;
			string fName = RYLocalizationManager.SharedInstance().getLocalizedString(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName).ToString());

			RYGiftInfo l_friendgiftDetail = new RYGiftInfo("first_heart_by_bob", "bob", fName, SocialItem.eLifes, SocialItemStatus.eApproved, 1, FbGenderType.eMale);
			return l_friendgiftDetail;
		}

		private void CreateMessageCell(List<RYGiftInfo> friendListDetail)
		{
			// Rebuilds from scratch, so repeated calls never duplicate rows.
			ClearAllFriendsCell();
			#region bobFirstGift
			// While the built-in gift is pending, whatever list was passed in is dropped, and only
			// the single built-in row is shown, with scrolling locked.
			if (mShouldBobGift && PlayerPrefs.GetInt("first_heart_by_bob", 0) != 1)
			{
				m_scrollRect.vertical = false;
				friendListDetail = new List<RYGiftInfo>();

				if (friendListDetail != null)
				{
					friendListDetail.Add(GetGiftFromBob());
				}
			}
			#endregion

			if (friendListDetail != null && friendListDetail.Count > 0)
			{
				// Removing before adding keeps exactly one subscription however many times the
				// list is rebuilt.
				RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= AssignProfilePics;
				RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += AssignProfilePics;

				// Scrolling is off while rows are added and is turned back on after the loop.
				m_scrollRect.enabled = false;

				for (int i = 0; i < friendListDetail.Count; i++)
				{
					//Native Ad 
					if (AdsDisplayIndex.Contains(i))
					{
						int levelIndex = 0;
						bool isNativeAdsEnabled = false;
						// The config dictionary's keys are level numbers as strings; each
						// consecutive pair of keys forms a range, and the lower key's boolean
						// switches ads on for that range.
						object OnOffNativeAds = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForNativeAdsInMsgInboxScreen);

						Dictionary<string, object> levelRangeForNativeAds = new Dictionary<string, object>();
						List<string> keys = new List<string>();
						if (OnOffNativeAds != null)
						{
							levelRangeForNativeAds = OnOffNativeAds as Dictionary<string, object>;
							if (levelRangeForNativeAds != null)
							{
								keys = new List<string>(levelRangeForNativeAds.Keys);
							}
						}

						// Example: keys "1","20","50" with "1" true. A player with 5 completed
						// levels is on level 6, which lies in 1..20, so islevelSet becomes true.
						// The key order is the dictionary's enumeration order.
						for (int j = 0; j < (keys.Count - 1); j++)
						{
							int firstLevel = System.Convert.ToInt32(keys[j]);
							int secondLevel = System.Convert.ToInt32(keys[j + 1]);

							if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= firstLevel && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= secondLevel && System.Convert.ToBoolean(levelRangeForNativeAds[keys[j]]))
							{
								islevelSet = true;
								break;
							}
							else
							{
								islevelSet = false;
							}
						}

						object isFirstGiftFromBobActive = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eNativeAdsRequiredInMsgInboxScreen);

						// Ads additionally need the config flag to be on and the built-in gift to
						// be already accepted.
						bool isBobGiftEnabled = (isFirstGiftFromBobActive != null) && (System.Convert.ToBoolean(isFirstGiftFromBobActive) && PlayerPrefs.GetInt("first_heart_by_bob", 0) == 1);
						if (RYNativeAdsManager.SharedInstance().isNativeAdsAvailable(Almevia.AdsDisplayArea.eFBMessageInBox))
						{
							if (isBobGiftEnabled == true && islevelSet == true)
							{

								// The cached ad details are fetched by the index the manager gives
								// for this display area.
								int nativeAdsIndex = RYNativeAdsManager.SharedInstance().GetNativeAdsIndex(Almevia.AdsDisplayArea.eFBMessageInBox);
								RYNativeAdsLoadandCache cachedNativeAds = RYNativeAdsManager.SharedInstance().GetNativeAdsDetails(nativeAdsIndex, Almevia.AdsDisplayArea.eFBMessageInBox);
								RYFacebookNativeAdScript ad = UnityEngine.Object.Instantiate(AdsPrefab) as RYFacebookNativeAdScript;
								m_nativeAdList.Add(ad);
								ad.InitilizeCell(cachedNativeAds);
								//set as child of bg
								ad.transform.SetParent(m_friendCellParentPanel);
								ad.transform.localScale = Vector3.one;
							}
						}
					}
					RYUIScreenInBoxFriendsDetailCell newInboxItem = UnityEngine.Object.Instantiate(m_friendsDetailCellPrefab) as RYUIScreenInBoxFriendsDetailCell;
					// Placed at the panel's position before parenting, then scale is reset to undo
					// any scale change from parenting.
					newInboxItem.transform.position = m_friendCellParentPanel.position;
					newInboxItem.transform.SetParent(m_friendCellParentPanel);
					newInboxItem.transform.localScale = Vector3.one;
					m_friendsDetailCellList.Add(newInboxItem);

					// Each cell gets a reference to this screen along with its gift data.
					newInboxItem.InitializeCell(this, friendListDetail[i]);
				}
				m_scrollRect.enabled = true;
			}

			if (mShouldBobGift)
			{
				// Setting false first makes OnClickSelectAll flip to true, ticking every cell.
				// That call does nothing when there are no cells.
				m_isSelectAll = false;
				OnClickSelectAll();
				AssignProfilePics("bob", mTextureForBob);
			}
		}

		/// <summary>
		/// Matches by FB_ID. The manager delegate calls it as pictures download, and
		/// CreateMessageCell calls it directly for the built-in cell.
		/// </summary>
		private void AssignProfilePics(string _inFbId, Texture2D _inPic)
		{
			if (m_friendsDetailCellList != null && m_friendsDetailCellList.Count > 0)
			{
				for (int i = 0; i < m_friendsDetailCellList.Count; i++)
				{
					RYUIScreenInBoxFriendsDetailCell friendCell = m_friendsDetailCellList[i];
					if (friendCell != null && _inFbId != null && _inFbId.Equals(friendCell.FB_ID))
					{
						friendCell.OnProfilePictureArrived(_inPic);
					}
				}
			}
		}

		private void ClearAllFriendsCell()
		{
			// Scrolling stays off until CreateMessageCell rebuilds rows and re-enables it.
			m_scrollRect.enabled = false;
			if (m_friendsDetailCellList != null)
			{
				for (int i = 0; i < m_friendsDetailCellList.Count; i++)
				{
					GameObject.Destroy(m_friendsDetailCellList[i].gameObject);
				}
				m_friendsDetailCellList.Clear();
			}
			for (int i = 0; i < m_nativeAdList.Count; i++)
			{
				// Skips ads whose objects were already destroyed elsewhere.
				if (m_nativeAdList[i] != null)
				{
					GameObject.Destroy(m_nativeAdList[i].gameObject);
				}
			}
			m_nativeAdList.Clear();
		}

		//This function will check the cells to select the select all button
		public void CheckSelectedCells()
		{
			m_removedTickCount--;
			if (m_removedTickCount <= 0)
			{
				m_removedTickCount = 0;
				m_selectAllTick.SetActive(true);
				m_isSelectAll = true;
			}
			EnableAcceptButton(true);
		}

		private void EnableLoading(bool enable)
		{
			m_isLoadingEnabled = enable;
			// The accept label is hidden while the spinner shows in its place.
			m_accept.gameObject.gameObject.SetActive(!enable);
			m_loadingObj.SetActive(enable);
			m_loadingObj.transform.DOKill();
			if (enable == true)
			{
				m_loadingObj.transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), 1.0f, RotateMode.Fast).SetRelative().SetLoops(-1);
			}
		}

		/// <summary>
		/// Called when a cell is unticked. Example: with 3 cells, the third untick makes the count
		/// 3, which is at least 3, so accept is disabled.
		/// </summary>
		public void RemoveSelectAllTick()
		{
			m_selectAllTick.SetActive(false);
			m_isSelectAll = false;
			m_removedTickCount++;
			if (m_removedTickCount >= m_friendsDetailCellList.Count)
			{
				EnableAcceptButton(false);
			}
			else
			{
				EnableAcceptButton(true);
			}
		}
		#endregion
		/////////////Button Clicks////////////
		#region Release->ok

		public void OnClickSelectAll()
		{
			if (m_isLoadingEnabled == false && m_friendsDetailCellList != null && m_friendsDetailCellList.Count > 0)
			{
				m_isSelectAll = !m_isSelectAll;
				m_selectAllTick.SetActive(m_isSelectAll);
				// The untick count is reset to 0 or to the full count so later single ticks and
				// unticks stay consistent.
				m_removedTickCount = (m_isSelectAll == true) ? 0 : m_friendsDetailCellList.Count;

				for (int i = 0; i < m_friendsDetailCellList.Count; i++)
				{
					m_friendsDetailCellList[i].SelectCell(m_isSelectAll);
				}
				EnableAcceptButton(m_isSelectAll);
			}
		}

		public void OnClickAccept()
		{
			Debug.Log("dev-RYUIScreenFBInBox-OnClickAccept");

			List<int> mListIndex = new List<int>();
			List<string> mFbObjectID = new List<string>();
			List<string> mFbObjectIDForHeartSent = new List<string>();
			int heartToCredit = 0;

			if (m_isLoadingEnabled == false)
			{
				// Selected indices are collected in ascending order; the success path relies on
				// this when removing cells from the back.
				for (int i = 0; i < m_friendsDetailCellList.Count; i++)
				{
					if (m_friendsDetailCellList[i].IS_SELECTED == true)
					{
						mListIndex.Add(i);
						mFbObjectID.Add(m_friendsDetailCellList[i].FB_OBJECT_ID);
					}
				}

				if (mListIndex.Count > 0)
				{
					// The loading state blocks repeat taps and back navigation until the request
					// settles.
					EnableLoading(true);
					StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool networkAvailable) =>
					{
						if (networkAvailable)
						{
							//bob first gift
							if (mShouldBobGift)
							{
								EnableLoading(false);
								EnableAcceptButton(false);
								RYEnergyController.SharedInstance().CreditEnergy(1, NewInboxItemSourceEnum.eFacebookFriendGift);
								RYUIScreenInBoxFriendsDetailCell cell = m_friendsDetailCellList[mListIndex[0]];
								m_friendsDetailCellList.RemoveAt(mListIndex[0]);
								GameObject.Destroy(cell.gameObject);
								RemoveSelectAllTick();
								m_errorDescText.gameObject.SetActive(true);
								m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("nonew_messages");
								PlayerPrefs.SetInt("first_heart_by_bob", 1);
								PlayerPrefs.SetInt("has_displayed_already", 0);
								return;
							}

							else
							{

								// Cells are removed only after the server accepts the update; on
								// failure they stay, but accept is left disabled.
								RYSocialItemManager.SharedInstance().UpdateSocialItems(mFbObjectID, ((bool response) =>
								{
									EnableLoading(false);
									EnableAcceptButton(false);
									if (response)
									{
										//Remove Social items items 

										for (int i = mListIndex.Count - 1; i >= 0; i--)
										{
											RYUIScreenInBoxFriendsDetailCell cell = m_friendsDetailCellList[mListIndex[i]];
											//Update Energy
											if (cell.ITEM_GIFT_INFO.GetItemStatus == SocialItemStatus.eApproved)
											{
												if (cell.ITEM_GIFT_INFO.GetItemType == SocialItem.eLifes)
												{
													heartToCredit += cell.ITEM_GIFT_INFO.GetItemCount;
												}
											}
											else if (cell.ITEM_GIFT_INFO.GetItemStatus == SocialItemStatus.eRequested)
											{
												if (cell.ITEM_GIFT_INFO.GetItemType == SocialItem.eLifes)
												{
													mFbObjectIDForHeartSent.Add(cell.ITEM_GIFT_INFO.GetFriendId);
												}
											}



											m_friendsDetailCellList.RemoveAt(mListIndex[i]);
											GameObject.Destroy(cell.gameObject);
										}

										// With no cells left, RemoveSelectAllTick disables accept,
										// because 1 is at least 0.
										if (m_friendsDetailCellList.Count == 0)
										{
											RemoveSelectAllTick();
											m_errorDescText.gameObject.SetActive(true);
											m_errorDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("nonew_messages");
										}

										//Update Hearts

										if (heartToCredit > 0)
										{
											RYEnergyController.SharedInstance().CreditEnergy(heartToCredit, NewInboxItemSourceEnum.eFacebookFriendGift);
										}

										//Daily_challenge
										if (mFbObjectIDForHeartSent.Count > 0)
										{
											// The achievement receives the running total: the
											// current progress plus the hearts sent now.
											int count = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eSendHearts);
											count += mFbObjectIDForHeartSent.Count;
											RYAchievementManager.SharedInstance().AchievementCheckForSendingHeartsToFriends(count);
										}

										if (mFbObjectIDForHeartSent.Count > 0)
										{
											//send push notification to friends -  They got the message that you sent  "a life".
											RYServerInterface.SharedInstance().SendPushNotificationMessage(Almevia.MessageID.eFriendSendLifeToPlayer, mFbObjectIDForHeartSent, null, null, (RYServerResponse resp) =>
											{
												if (resp.m_status == eResponseStatus.Success)
												{
													Debug.Log("Ptint success");
													RYUtilities.LogText("RYSocialItemManager: Special event LeaderBoard Sent");


												}

												else
												{
													Debug.Log("Ptint fail");
													RYUtilities.LogText("RYSocialItemManager: Special event Set LeaderBoard failed");
												}
											});

											RYUserConfigManager.SharedInstance().SetSocialActivitiesCount(SocialActivities.eSendGifts, mFbObjectIDForHeartSent.Count);
										}
									}
								}));
							}
						}

						else
						{
							// The loading state is cleared after the no-network dialogue so the
							// user can retry.
							DisplayNoNetworkDialogue();
							EnableLoading(false);
						}
					}));
				}
			}
			// Runs immediately rather than after the request, turning scrolling back on after the
			// built-in gift locked it.
			m_scrollRect.vertical = true;
		}

		private void DisplayNoNetworkDialogue()
		{
			// Passes the alert type and two string keys to the shared simple dialogue.
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict["alert_type"] = Almevia.SimpleAlertTypes.eNoNetwork;
			dict["title"] = "no_network_title";
			dict["desc"] = "no_network_desc";
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
		}
		#endregion

		public void OnClickFacebookLogin()
		{
			if (m_isLoadingEnabled == false)
			{
				// Opens the Facebook login interface; when it closes, it reports back through
				// OnPopUpClosed.
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.FBLoginLevelMap, 1);
			}
		}

		public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
		{
			base.OnPopUpClosed(inData);

			if (inData != null)
			{
				if (inData.mOtherData != null)
				{
					Dictionary<string, object> otherData = inData.mOtherData as Dictionary<string, object>;
					if (otherData.ContainsKey("fbLoginClose"))
					{
						// A value of 1 marks a successful login, so the whole screen is set up
						// again from the network check onward.
						int fbLoginClose = System.Convert.ToInt32(otherData["fbLoginClose"]);
						if (fbLoginClose == 1)
						{
							//FB login success refresh the list
							InitializeScreen();
						}
					}
				}
			}
		}
	}
}
