/*
 * Drives the start-of-level goals panel. initializeGoalPanel fills up to three goal boxes from the
 * player's goal list and sets the panel's start position, then displayGoalPanel slides the panel
 * in with an iTween value tween. When the slide-in ends, the goals text and boxes punch-scale,
 * then the boxes move and shrink toward the game screen's goal positions. Either the first box's
 * move completing or a skip tap starts the slide-out, and two flags keep that to once per showing.
 * After sliding out, it either starts the chef enable animation or opens a booster reminder
 * screen, depending on a PlayerPrefs key.
 */
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class RYGoalsPanelScreen : MonoBehaviour
{
    [System.Serializable]
    public class UiGoalDetails
    {
        [SerializeField]
        public Image m_mainSprite;
        [SerializeField]
        public Text m_goalCount;
		[SerializeField]
		public GameObject m_parent; 
		[SerializeField]
		public GameObject m_goalBox;
    }

	[SerializeField]
	private GameObject m_panel;
	[SerializeField]
    private UiGoalDetails[] m_goalDetails = new UiGoalDetails[3];
    [SerializeField]
    private TextMeshProUGUI m_goalText;
	[SerializeField]
	private GameObject m_goalHolder;
	[SerializeField]
	private GameObject[] m_goalsOrigin;
	/// <summary>
	/// Scale of box 0 when moveGoals starts shrinking the boxes; slideOutGoalPanel restores all
	/// three boxes to it.
	/// </summary>
	private Vector3 initialScale;
	/// <summary>
	/// True only from slide-in until the first skip tap, so repeated taps are ignored.
	/// </summary>
	private bool m_can_take_skipButton_tap = false;
	/// <summary>
	/// Guards onMoveGoalComplete so the tween callback and a skip tap cannot both start a
	/// slide-out.
	/// </summary>
	private bool m_isMoveoutCalled = false;


	[SerializeField]
	private Button m_SkipButton;
    private int m_totalGoals = 0;

	/// <summary>
	/// Start point for the slide tweens, shared with moveGoalPanel and moveGoalPanelOut;
	/// slideInGoalPanel and slideOutGoalPanel each reassign it before tweening.
	/// </summary>
	Vector3 goalPanelPos;

    /// <summary>
    /// Must run before displayGoalPanel: it resets both flags, builds the goal boxes and stores the
    /// panel's start position.
    /// </summary>
    public void initializeGoalPanel() 
    {
		m_isMoveoutCalled = false;
		m_can_take_skipButton_tap = false;
        iTween.Stop(m_goalText.gameObject);
        m_goalText.transform.localScale = new Vector3(1f, 1f, 1f);

        for (int i = 0; i < 3; i++)
		{
			// Boxes stay hidden until punchGoals shows the ones that are in use.
			m_goalDetails[i].m_goalBox.gameObject.SetActive(false);
		}
		m_panel.gameObject.SetActive (true);
		updateGoals ();
		// The goals text is hidden here and is only shown again in slideInAnimationComplete.
		m_goalText.gameObject.SetActive(false);
        m_goalText.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals");
		for (int i = 0; i < 3; i++)
		{
			iTween.Stop(m_goalDetails[i].m_goalBox.gameObject);
		}
		m_goalHolder.gameObject.SetActive(true);
		m_panel.SetActive (false);
		RectTransform customRectTemplate = m_panel.GetComponent<RectTransform>();
		float panelWidth = customRectTemplate.rect.width;
		m_panel.transform.localPosition = Vector3.zero;
		// Offsets the panel one panel-width to the right of its parent's origin; for example, a
		// 600-wide panel ends up 600 units right.
		m_panel.transform.position = m_panel.transform.position + new Vector3(panelWidth,0,0);
		goalPanelPos = m_panel.transform.position;
		m_SkipButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as displayGoalPanel: it only starts the slide-in.
    /// </summary>
    void dialogCloseAnimation()
    {
        StartCoroutine(slideInGoalPanel());
    }

    public void displayGoalPanel()
    {
        StartCoroutine(slideInGoalPanel());
    }
	
	void onMoveGoalComplete()
	{
		if (!m_isMoveoutCalled) 
		{
			m_isMoveoutCalled = true;
			StartCoroutine (slideOutGoalPanel ());
		}
	}
	
	void scaleDownGoalText()
	{
		Hashtable args = new Hashtable();
		args["time"] = 0.4f;
		args["scale"] = Vector3.zero;
		args["islocal"] = true;
		args["easetype"] = iTween.EaseType.easeInBounce;
		iTween.ScaleTo(m_goalText.gameObject, args);
	}
	
     /// <summary>
     /// Only box 0's move carries an oncomplete callback; all three moves last 0.6s, so that
     /// callback marks the end of the whole move.
     /// </summary>
     IEnumerator moveGoals()
     {
		Hashtable args = new Hashtable();
		args["time"] = 0.6f;
		// In special-event screens the 1.6s pause and the text scale-down are skipped, and the
		// boxes move at once.
		if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			yield return new WaitForSeconds(1.6f);
			scaleDownGoalText();
		}
		RYGamePlayScreen gamePlayScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
		args["position"] = gamePlayScreen.getGoalPosition(0);
		args["oncomplete"] = "onMoveGoalComplete";
		args["oncompletetarget"] = this.gameObject;
		iTween.MoveTo(m_goalDetails[0].m_goalBox,args);
		// Uses a fresh table so the scale tween does not pick up the position and oncomplete
		// entries of the move tween.
		args = new Hashtable();
		args["time"] = 0.6f;
		initialScale = m_goalDetails[0].m_goalBox.transform.localScale;
		args["scale"] = new Vector3(0.6f,0.6f,0.6f);
		args["islocal"] = true;
		iTween.ScaleTo(m_goalDetails[0].m_goalBox,args);

		args = new Hashtable();
		args["time"] = 0.6f;
		args["position"] = gamePlayScreen.getGoalPosition(1);
		iTween.MoveTo(m_goalDetails[1].m_goalBox,args);
		args = new Hashtable();
		args["time"] = 0.6f;
		args["scale"] = new Vector3(0.6f,0.6f,0.6f);
		args["islocal"] = true;
		iTween.ScaleTo(m_goalDetails[1].m_goalBox,args);

		args = new Hashtable();
		args["time"] = 0.6f;
		args["position"] = gamePlayScreen.getGoalPosition(2);
		iTween.MoveTo(m_goalDetails[2].m_goalBox,args);
		args = new Hashtable();
		args["time"] = 0.6f;
		args["scale"] = new Vector3(0.6f,0.6f,0.6f);
		args["islocal"] = true;
		iTween.ScaleTo(m_goalDetails[2].m_goalBox,args);
     }
	
	/// <summary>
	/// Shows the used boxes one at a time, 0.1s apart, each punched from full scale; the shared
	/// args table holds no per-box data, so reusing it is harmless.
	/// </summary>
	IEnumerator punchGoals()
     {
		Hashtable args = new Hashtable();
		args["time"] = 0.8f;
        args["amount"] = new Vector3(1f, 1f, 1f);
        args["islocal"] = true;
		for (int i = 0; i < m_totalGoals; i++)
		{
			m_goalDetails[i].m_goalBox.transform.localScale = Vector3.one;
			m_goalDetails[i].m_goalBox.gameObject.SetActive(true);
			iTween.PunchScale(m_goalDetails[i].m_goalBox.gameObject, args);
			yield return new WaitForSeconds(0.1f);
		}
     }
	
	/// <summary>
	/// Recipe goals are merged into slot 0 with their counts summed, for example recipe goals of 5
	/// and 3 show as one box reading 8. Every other goal with a positive count takes the next free
	/// slot.
	/// </summary>
	void updateGoals()
	{
		Color col = Color.white;
		col.a = 0;
		List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		for (int i = 0;i < 3;i++)
		{
			m_goalDetails[i].m_parent.SetActive(false);
		}
		m_totalGoals = 0;
		int recipeGoalCount = 0;
		for (int i = 0;i < goalDetails.Count;i++)
		{
			if (goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
			{
				recipeGoalCount = recipeGoalCount + goalDetails[i].COUNT;
			}
		}
		if (recipeGoalCount > 0)
		{
			m_goalDetails[0].m_parent.SetActive(true);
			m_goalDetails[0].m_mainSprite.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites (GoalType.eRecipe, 0,RYGridConfigManger.Instance ().getCurrentLevelIngredientSet());
			m_goalDetails[0].m_mainSprite.transform.parent.gameObject.GetComponent<Image>().enabled = true;
			m_goalDetails[0].m_goalCount.text = recipeGoalCount.ToString();
			m_totalGoals++;
		}
		for (int i = 0;i < goalDetails.Count;i++)
		{
			if (goalDetails[i].COUNT > 0 && goalDetails[i].GOAL_TYPE != GoalType.eRecipe)
			{
				m_goalDetails[m_totalGoals].m_parent.SetActive(true);
				m_goalDetails[m_totalGoals].m_mainSprite.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites (goalDetails[i].GOAL_TYPE, goalDetails[i].SubType,
					RYGridConfigManger.Instance ().getCurrentLevelIngredientSet());
				m_goalDetails[m_totalGoals].m_goalCount.text = goalDetails[i].COUNT.ToString();
				if (goalDetails[i].GOAL_TYPE == GoalType.eCollectible)
				{
					// Collectible goals hide the frame image behind their sprite; other goal types
					// show it.
					m_goalDetails[m_totalGoals].m_mainSprite.transform.parent.gameObject.GetComponent<Image>().enabled = false;
				}
				else
				{
					m_goalDetails[m_totalGoals].m_mainSprite.transform.parent.gameObject.GetComponent<Image>().enabled = true;
				}
				m_totalGoals++;
			}
		}

		// Centers the used boxes: three sit at -300, 0 and 300, two at -150 and 150, and one at 0;
		// unused boxes are hidden.
		if (m_totalGoals == 3)
		{
			m_goalDetails[0].m_goalBox.transform.localPosition = new Vector3(-300,0,0);
			m_goalDetails[1].m_goalBox.transform.localPosition = new Vector3(0,0,0);
			m_goalDetails[2].m_goalBox.transform.localPosition = new Vector3(300,0,0);
		}

		if (m_totalGoals == 2)
		{
			m_goalDetails[0].m_goalBox.transform.localPosition = new Vector3(-150,0,0);
			m_goalDetails[1].m_goalBox.transform.localPosition = new Vector3(150,0,0);
			m_goalDetails[2].m_goalBox.gameObject.SetActive(false);
		}

		if (m_totalGoals == 1)
		{
			m_goalDetails[0].m_goalBox.transform.localPosition = new Vector3(0,0,0);
			m_goalDetails[1].m_goalBox.gameObject.SetActive(false);
			m_goalDetails[2].m_goalBox.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Called each tween update with val rising from 0 to 1, it moves x from goalPanelPos.x to 0;
	/// for a start of 800, x is 400 at val 0.5.
	/// </summary>
	void moveGoalPanel(float val)
	{
		RectTransform customRectTemplate = m_panel.GetComponent<RectTransform>();
		Vector3 pos = customRectTemplate.anchoredPosition;
		pos.x = goalPanelPos.x - goalPanelPos.x * val;
		customRectTemplate.anchoredPosition = pos;
	}
	
	/// <summary>
	/// Moves x from 0 at val 0 to goalPanelPos.x at val 1, the target computed in
	/// slideOutGoalPanel.
	/// </summary>
	void moveGoalPanelOut(float val)
	{
		RectTransform customRectTemplate = m_panel.GetComponent<RectTransform>();
		Vector3 pos = customRectTemplate.anchoredPosition;
		pos.x = goalPanelPos.x * val;
		customRectTemplate.anchoredPosition = pos;
	}

    /// <summary>
    /// iTween calls this by name at the end of the slide-in; the punch and move coroutines then run
    /// at the same time.
    /// </summary>
    void slideInAnimationComplete()
    {
		Hashtable args = new Hashtable();
		args["time"] = 0.8f;
        args["amount"] = new Vector3(1f, 1f, 1f);
        args["islocal"] = true;
        m_goalText.gameObject.SetActive(true);        
		iTween.PunchScale(m_goalText.gameObject, args);
		StartCoroutine (punchGoals ());
		StartCoroutine (moveGoals());
    }

	void slideOutAnimationComplete()
	{
		m_panel.gameObject.SetActive (false);
		// Special-event screens skip the booster reminder check entirely.
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			StartCoroutine (RYGameSceneManager.SharedInstance ().mChefController.PlayChefEnableAnimation ());
		}
		else
		{
		    // -1, also the default when the key is absent, means no reminder; 1 picks the color
		    // bomb; any other value picks the smasher or the swapper depending on a second key.
		    int showTutorial = PlayerPrefs.GetInt("can_show_boosterReminderDialogue", -1);
			if (showTutorial != -1)
			{
				Dictionary<string,object> dataParams = new Dictionary<string,object>();
				if (showTutorial == 1)
				dataParams.Add("booster",VirtualPurchaseItems.eColorBomb);
				else if (PlayerPrefs.GetInt("boosterTurn_may18",0) == 1)
				dataParams.Add("booster", VirtualPurchaseItems.eSmasher);
				else
				dataParams.Add("booster", VirtualPurchaseItems.eSwapper);
					
				
				RYUserInterface.UserInterfaceCommunicationData showDataInheritance = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.GameScene,AlertStatus.eNuetral,dataParams);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelFailReminderScreen,showDataInheritance);
				// The key is reset to -1 on both branches, so a reminder shows at most once per
				// set value.
				PlayerPrefs.SetInt("can_show_boosterReminderDialogue",-1);
				RYGamePlayScreen gamePlayScreen = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy
				             (UserInterfaceStates.GameScene).gameObject.GetComponent<RYGamePlayScreen> ();
				// In this branch the chef enable animation is not started here; ResetAnimation is
				// called on the game play screen.
				gamePlayScreen.ResetAnimation ();
			}
			else
			{
			    PlayerPrefs.SetInt("can_show_boosterReminderDialogue",-1);
				StartCoroutine (RYGameSceneManager.SharedInstance ().mChefController.PlayChefEnableAnimation ());
			}
		}
	}
	
    IEnumerator slideOutGoalPanel()
    {
		((Image)m_SkipButton.gameObject.GetComponent(typeof(Image))).enabled = false;
		// A zero wait yields once before the holder is hidden and the left panel is shown.
		yield return new WaitForSeconds (0.0f);
		m_goalHolder.gameObject.SetActive(false);
		RYGamePlayScreen gamePlayScreen = RYUserInterfaceManager.SharedInstance ().GetAnyUSerInterfaceInHierarchy
			(UserInterfaceStates.GameScene).gameObject.GetComponent<RYGamePlayScreen> ();
		if (gamePlayScreen != null) {
			gamePlayScreen.setLeftPanelVisibility (true);
		}
		for (int i = 0; i < 3; i++)
		{
			m_goalDetails[i].m_goalBox.transform.localScale = initialScale;
		}
		
		Hashtable args = new Hashtable();
		args["time"] = 0.2f;
        args["easetype"] = iTween.EaseType.linear;
        args["onupdate"] = "moveGoalPanelOut";
        args["onupdatetarget"] = this.gameObject;
        args["from"] = 0.0f;
        args["to"] = 1.0f;
        args["oncomplete"] = "slideOutAnimationComplete";
        args["oncompletetarget"] = this.gameObject;
   
		RectTransform customRectTemplate = m_panel.GetComponent<RectTransform>();
		float panelWidth = customRectTemplate.rect.width;
		// Target x is the panel's current world x minus 1.5 panel widths; for x 500 and width 400,
		// that is 500 - 600 = -100.
		goalPanelPos = m_panel.transform.position;
		panelWidth = panelWidth*0.5f + panelWidth;
		goalPanelPos.x = goalPanelPos.x - panelWidth;
        m_panel.SetActive(true);        
        iTween.ValueTo(m_panel.gameObject, args);
    }

    
    /// <summary>
    /// The skip button becomes tappable at once, even before the slide-in tween begins.
    /// </summary>
    IEnumerator slideInGoalPanel()
    {
		m_SkipButton.gameObject.SetActive(true);
		((Image)m_SkipButton.gameObject.GetComponent(typeof(Image))).enabled = true;
		// Clears the flag so the move callback or a skip can trigger the slide-out once.
		m_isMoveoutCalled = false;
		m_can_take_skipButton_tap = true;
		// Waits one frame before the sound plays and the tween starts.
		yield return null;
		RYSoundManager.SharedInstance().PlaySFX( AudioClips.sx_goal_panel_sliding_in_01);
		Hashtable args = new Hashtable();
		args["time"] = 0.25f;
        args["easetype"] = iTween.EaseType.easeOutExpo;
        args["onupdate"] = "moveGoalPanel";
        args["onupdatetarget"] = this.gameObject;
		args["oncomplete"] = "slideInAnimationComplete";
        args["oncompletetarget"] = this.gameObject;
        args["from"] = 0.0f;
        args["to"] = 1.0f;
		// Captures the anchored position as the start value, which moveGoalPanel eases toward 0.
		goalPanelPos = m_panel.GetComponent<RectTransform>().anchoredPosition;
        m_panel.SetActive(true);
        
        iTween.ValueTo(m_panel.gameObject, args);
    }

	/// <summary>
	/// Clearing the flag first makes any later tap a no-op; onMoveGoalComplete's own guard still
	/// blocks a second slide-out if the tween callback also fires.
	/// </summary>
	public void SkipButtonTap()
	{
		if(m_can_take_skipButton_tap)
		{
			m_can_take_skipButton_tap = false;
			onMoveGoalComplete();
		}
	}
}
