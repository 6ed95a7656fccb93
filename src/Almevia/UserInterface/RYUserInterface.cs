using DG.Tweening;
using UnityEngine;

namespace Almevia.UserInterface
{
	/// <summary>
	/// Base of every screen that RYUserInterfaceManager shows. The manager sets UI_UPDATE_DATA and calls
	/// ShowDialogue; the screen is made active, handed its data (UpdateDetails), and its element plays the
	/// entry animation between OnDialogueEntryAnimationStarted and OnDialogueEntryAnimationCompleted. A
	/// back or close plays the exit animation between OnDialogueExitAnimationStarted and
	/// OnDialogueExitAnimationCompleted; after a back the screen below hears of it through OnPopUpClosed
	/// and the manager takes the screen off its stack.
	/// </summary>
	public class RYUserInterface : MonoBehaviour, IUserInterface
	{
		/// <summary>
		/// What a closing screen hands to the screen below it (OnPopUpClosed), or what one screen hands
		/// to the next it opens (UI_UPDATE_DATA).
		/// </summary>
		public class UserInterfaceCommunicationData
		{
			public UserInterfaceStates mSourceState;
			public AlertStatus mAlertStatus;
			public object mOtherData;

			public UserInterfaceCommunicationData(UserInterfaceStates inSourceState, AlertStatus inAlertStatus, object inOtherData = null)
			{
				mSourceState = inSourceState;
				mAlertStatus = inAlertStatus;
				mOtherData = inOtherData;
			}
		}

		// Scale-from-zero and scale-to-zero times and eases, as the game's simple dialogue pops.
		private const float kEntryScaleTime = 0.5f;
		private const float kExitScaleTime = 0.2f;
		private const float kSlideTime = 0.4f;

		[SerializeField] private UserInterfaceStates mUserInterfaceState = UserInterfaceStates.NoState;
		[SerializeField] private UserInterfaceType mUserInterfaceType = UserInterfaceType.PopUpUI;
		[SerializeField] private bool mShouldDestroy = false;
		[SerializeField] private CanvasGroup mCanvasGroup = null;
		// The part of the screen that the entry and exit animations move; the screen itself when unset.
		[SerializeField] private Transform mDialogueElement = null;
		[SerializeField] private UserInterfaceEntryAnimation mEntryAnimation = UserInterfaceEntryAnimation.DialogueScalefromZero;
		[SerializeField] private UserInterfaceExitAnimation mExitAnimation = UserInterfaceExitAnimation.DialogueScaletoZero;

		private object mUpdateData;
		private UserInterfaceCommunicationData mPopUpCloseData;
		private UserInterfaceExitAnimation mCurrentExitAnimation;
		private bool mIsShown;
		private bool mIsClosing;
		private bool mHandBackOnExit;
		private bool mRestPositionTaken;
		private Vector3 mRestPosition;

		#region PROPERTIES
		public UserInterfaceStates UI_STATE {
			get { return mUserInterfaceState; }
		}

		public UserInterfaceType UI_TYPE {
			get { return mUserInterfaceType; }
		}

		public bool SHOULD_DESTROY {
			get { return mShouldDestroy; }
		}

		public CanvasGroup CANVAS_ELEMENT {
			get { return mCanvasGroup; }
		}

		public object UI_UPDATE_DATA {
			get { return mUpdateData; } set { mUpdateData = value; }
		}

		private Transform ELEMENT {
			get { return mDialogueElement != null ? mDialogueElement : transform; }
		}
		#endregion

		#region ENTRY
		/// <summary>
		/// Called by RYUserInterfaceManager just before it puts the screen on its stack. A complete screen
		/// has the manager close the screens under it now (ClosePreviousUI counts on this one not being on
		/// the stack yet). The entry animation ends on a later frame, when the screen is on the stack.
		/// </summary>
		public void ShowDialogue()
		{
			RYUserInterfaceManager manager = RYUserInterfaceManager.SharedInstance();
			Transform element = ELEMENT;
			element.DOKill();
			if (mIsClosing && manager != null) {
				// An exit cut short by this showing no longer holds up the manager.
				manager.UI_EXIT_ANIMATION_STATUS = false;
			}
			mIsShown = false;
			mIsClosing = false;
			mHandBackOnExit = false;
			if (UI_TYPE == UserInterfaceType.CompleteUI && manager != null) {
				manager.StartCoroutine(manager.ClosePreviousUI(this));
			}

			gameObject.SetActive(true);
			mIsShown = true;
			mPopUpCloseData = null;
			mCurrentExitAnimation = mExitAnimation;
			if (!mRestPositionTaken) {
				mRestPosition = element.localPosition;
				mRestPositionTaken = true;
			}
			element.localPosition = mRestPosition;
			element.localScale = Vector3.one;

			UpdateDetails(mUpdateData);
			OnDialogueEntryAnimationStarted();

			Tweener entry;
			switch (mEntryAnimation) {
			case UserInterfaceEntryAnimation.DialogueScalefromZero:
				element.localScale = Vector3.zero;
				entry = element.DOScale(Vector3.one, kEntryScaleTime).SetEase(Ease.OutBack);
				break;
			case UserInterfaceEntryAnimation.DialogueSlidefromLeft:
				element.localPosition = mRestPosition - new Vector3(ElementWidth(element), 0f, 0f);
				entry = element.DOLocalMoveX(mRestPosition.x, kSlideTime).SetEase(Ease.OutExpo);
				break;
			default:
				entry = element.DOScale(Vector3.one, 0f);
				break;
			}
			entry.OnComplete(OnDialogueEntryAnimationCompleted);
		}

		public virtual void UpdateDetails(object data)
		{
		}

		public virtual void OnDialogueEntryAnimationStarted()
		{
		}

		/// <summary>
		/// Lets the manager show the next screen and take input again.
		/// </summary>
		public virtual void OnDialogueEntryAnimationCompleted()
		{
			RYUserInterfaceManager manager = RYUserInterfaceManager.SharedInstance();
			if (manager == null) {
				return;
			}
			manager.UI_ANIMATION_STATUS = false;
			manager.EVENT_SYSTEM.enabled = true;
		}
		#endregion

		#region EXIT
		/// <summary>
		/// The data that the screen below receives in OnPopUpClosed when this one is closed by a back.
		/// </summary>
		public void SetPopUpCloseCallbackData(UserInterfaceCommunicationData inData)
		{
			mPopUpCloseData = inData;
		}

		/// <summary>
		/// The exit animation of the next close (ShowDialogue restores the screen's own).
		/// </summary>
		public void ChangeUIExitAnimation(UserInterfaceExitAnimation inAnimation)
		{
			mCurrentExitAnimation = inAnimation;
		}

		/// <summary>
		/// Closes the screen: plays its exit and hands it back to the manager, which tells the screen
		/// below (OnPopUpClosed) and takes this one off its stack.
		/// </summary>
		public virtual void OnBackButtonClick()
		{
			PlayExit(true);
		}

		/// <summary>
		/// Plays the screen's exit without touching the manager's stack: the manager calls it on the
		/// screens that a complete screen replaces, and waits for UI_EXIT_ANIMATION_STATUS to clear.
		/// </summary>
		public void OnCloseButtonClick()
		{
			PlayExit(false);
		}

		/// <summary>
		/// Leaves this screen for inNextState, which the caller opens next: the screen closes at once,
		/// without its exit animation, so the next one opens without overlap; the screen below receives
		/// inData.
		/// </summary>
		public void OnExitButtonClick(UserInterfaceStates inNextState, UserInterfaceCommunicationData inData)
		{
			mPopUpCloseData = inData;
			mCurrentExitAnimation = UserInterfaceExitAnimation.NoAnimation;
			PlayExit(true);
		}

		public virtual void OnDialogueExitAnimationStarted()
		{
		}

		/// <summary>
		/// After a back, hands the screen back to the manager: the screen below gets the close data and
		/// the manager takes this one off its stack.
		/// </summary>
		public virtual void OnDialogueExitAnimationCompleted()
		{
			RYUserInterfaceManager manager = RYUserInterfaceManager.SharedInstance();
			bool handBack = mHandBackOnExit;
			mHandBackOnExit = false;
			if (manager == null) {
				return;
			}
			if (handBack && manager.CURRENT_UI == this) {
				UserInterfaceCommunicationData closeData = mPopUpCloseData;
				mPopUpCloseData = null;
				manager.OnPopUpClosed(closeData);
				manager.StartCoroutine(manager.ClosingTopMostUI());
			} else {
				// Closed by the manager, whose own closing takes it off the stack; or another screen was
				// opened over this one meanwhile: it leaves the stack where it stands, unheard of below.
				manager.UI_EXIT_ANIMATION_STATUS = false;
				if (handBack) {
					manager.RemoveFromStack(this);
					if (SHOULD_DESTROY) {
						Destroy(gameObject);
					} else {
						gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// The screen below this one was closed by a back; inData is what that screen handed back.
		/// </summary>
		public virtual void OnPopUpClosed(UserInterfaceCommunicationData inData)
		{
		}

		private void PlayExit(bool inHandBack)
		{
			if (!mIsShown || mIsClosing) {
				return;
			}
			mIsClosing = true;
			mHandBackOnExit = inHandBack;
			// An exit during the entry ends the entry first: its end hands the input back to the manager.
			Transform element = ELEMENT;
			element.DOKill(true);
			RYUserInterfaceManager manager = RYUserInterfaceManager.SharedInstance();
			if (manager != null) {
				manager.UI_EXIT_ANIMATION_STATUS = true;
			}
			OnDialogueExitAnimationStarted();

			switch (mCurrentExitAnimation) {
			case UserInterfaceExitAnimation.DialogueScaletoZero:
				element.DOScale(Vector3.zero, kExitScaleTime).SetEase(Ease.InBack).OnComplete(FinishExit);
				break;
			case UserInterfaceExitAnimation.DialogueSlidetoRight:
				element.DOLocalMoveX(mRestPosition.x + ElementWidth(element), kSlideTime).SetEase(Ease.InExpo).OnComplete(FinishExit);
				break;
			default:
				if (inHandBack) {
					// No animation: the screen is gone before the caller goes on.
					FinishExit();
				} else {
					// Closed by the manager: done on the next frame, as ClosePreviousUI waits a frame for
					// the exit before it looks at its stack again.
					element.DOScale(element.localScale, 0f).OnComplete(FinishExit);
				}
				break;
			}
		}

		private void FinishExit()
		{
			mIsShown = false;
			mIsClosing = false;
			OnDialogueExitAnimationCompleted();
		}
		#endregion

		private static float ElementWidth(Transform inElement)
		{
			RectTransform rect = inElement as RectTransform;
			return rect != null ? rect.rect.width : Screen.width;
		}
	}
}
