/*
 * Plays and tears down a level-complete celebration. OnEnable puts the chef, particles, background
 * sprites, text and panel into a hidden start state. PlaytEntryAnimation then takes one of two
 * branches. If the flag behind IS_SKIP_BUTTON_PRESSED is false, it runs the full timed sequence of
 * overlay fade, elastic panel and text pop, background fades and particles. Otherwise it fades in
 * only the overlay and tries to skip at once. PlaytExitAnimation runs once per entry, guarded by
 * m_isChefDancing, while m_canSkipButtonTakeTap limits how many taps can trigger it. Exit stops
 * the effects, asks the UI manager for the LevelComplete screen, fades the panel, then deactivates
 * the object and calls OnEnable to reset it for reuse.
 */
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;
using UnityEngine;

public class RYLevelEndEffect : MonoBehaviour 
{

    public Transform[] mLevelEndPosition;

    [SerializeField] private ParticleSystem mParticleRay;
	[SerializeField] private ParticleSystem mParticleConfetti; 
	[SerializeField] private SpriteRenderer mPurpleBg; 
	[SerializeField] private SpriteRenderer mPinkBg; 
	[SerializeField] public SpriteRenderer mBackGroundBg; 
	[SerializeField] private CanvasGroup mLevelCompletePanel; 
    [SerializeField] private GameObject mLevelCompletePanelBg; 
    [SerializeField] private TMPro.TextMeshProUGUI mLevelCompleteText; 

    [SerializeField] public RYChefAnimation mChef;

    /// <summary>
    /// Backed by m_can_skipFromGrid; its value when PlaytEntryAnimation runs chooses between the
    /// full sequence and the immediate skip branch.
    /// </summary>
    public bool IS_SKIP_BUTTON_PRESSED
    {
        get { return m_can_skipFromGrid; }
        set { m_can_skipFromGrid = value; }
    }
    
    Vector3 mLevelCompletePanelPos = Vector3.zero;
    /// <summary>
    /// Set at entry and cleared on exit, on a skip, or when the level is at or below the skip
    /// threshold, so one tap at most leads to the exit.
    /// </summary>
    bool m_canSkipButtonTakeTap;
    bool m_isChefDancing;

    void Awake()
    {
        string skipText = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_skip");

        // The panel's world position as placed in the scene.
        mLevelCompletePanelPos = mLevelCompletePanel.transform.position;
        mBackGroundBg.gameObject.SetActive(false);
    }

    void OnEnable()
    {   
        mChef.AssignChefProperties(202);
        mChef.transform.localScale = Vector3.zero;
        mChef.ChangeColor(new Color(1,1,1,1));
        mChef.ChangeSortingOrder(50);

        mParticleRay.gameObject.SetActive(false);
        mParticleConfetti.gameObject.SetActive(false);
        mPurpleBg.color = new Color(0.32941177f, 0.07450981f, 0.7058824f, 0.0f);
        mPinkBg.color = new Color(0.97647058823529411764705882352941f, 0.69019607843137254901960784313725f, 0.92156862745098039215686274509804f, 0.0f);
        mLevelCompletePanelBg.transform.localScale = Vector3.zero;
        mLevelCompleteText.transform.localScale = Vector3.zero;
        mLevelCompleteText.alpha = 0.0f;

        // The exit fades the panel to alpha 0 and then calls OnEnable directly, so the alpha must
        // be restored here for the next run.
        mLevelCompletePanel.alpha = 1.0f;
        mLevelCompletePanel.gameObject.SetActive(false);
    }

    public void EnableBgOverlay()
    {
        mBackGroundBg.gameObject.SetActive(true);
        mBackGroundBg.color = new Color(0, 0, 0, 0.0f);
        // Fades from alpha 0 to the target over 0.3 s.
        mBackGroundBg.DOFade(0.84705882352941176470588235294118f, 0.3f).SetEase(Ease.OutExpo);
    }

    public void PlaytEntryAnimation()
    {
        m_canSkipButtonTakeTap = true;
        m_isChefDancing = true;

        if (!m_can_skipFromGrid)
        {
            RYGameSceneManager.SharedInstance().mGridManager.stopBlackOverlay();
            // Tweening z to its current value moves nothing; it acts as a 0.1 s delay before the
            // sequence starts.
            transform.DOMoveZ(transform.position.z, 0.1f).OnComplete(() =>
            {
                RYGameSceneManager.SharedInstance().mGridManager.stopBlackOverlay();
                mBackGroundBg.gameObject.SetActive(true);
                mBackGroundBg.color = new Color(0, 0, 0, 0.0f);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_dancing);

                mBackGroundBg.DOFade(0.84705882352941176470588235294118f, 0.3f).SetEase(Ease.OutExpo).OnComplete(() =>
                {
                    RYGameSceneManager.SharedInstance().mGridManager.stopBlackOverlay();
                    mLevelCompletePanel.gameObject.SetActive(true);
                    mLevelCompletePanelBg.transform.localScale = Vector3.one;
                    // From() makes the scale start at 1.6 and settle elastically onto the 1 set
                    // just above, over 1.6 s.
                    mLevelCompletePanelBg.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 1.6f).SetEase(Ease.OutElastic).From().OnComplete(() =>
                    {
                    });

                    mLevelCompleteText.alpha = 1.0f;
                    mLevelCompleteText.transform.localScale = Vector3.one;
                    mLevelCompleteText.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 1.6f).SetEase(Ease.OutElastic).From();
                });

                // These fades start together with the overlay fade, not after it finishes.
                mPurpleBg.DOFade(1.0f, 0.3f);
                mPinkBg.DOFade(1.0f, 0.3f);

                mParticleRay.gameObject.SetActive(true);
                mParticleConfetti.gameObject.SetActive(true);

                mParticleRay.Play();
                mParticleConfetti.Play();
            });
        }
       else
        {
            mBackGroundBg.gameObject.SetActive(true);
            mBackGroundBg.color = new Color( 0,0,0, 0.0f);
            mBackGroundBg.DOFade(0.84705882352941176470588235294118f, 0.3f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                RYGameSceneManager.SharedInstance().mGridManager.stopBlackOverlay();
            });

            // In the skip branch no panel or particles are shown; the exit follows only if the tap
            // gate allows it.
            TapToSkipLevelCompleteChefAnimation();
        }
    }

    public void PlaytExitAnimation()
    {
        // Makes the exit run once per entry; SetChefDance can re-arm or block it from outside.
        if(m_isChefDancing)
        {
            m_isChefDancing = false;

            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.DisableSkipText();
               
            mParticleRay.Stop();
            mParticleRay.gameObject.SetActive(false);
            mParticleConfetti.Stop();
            mParticleConfetti.gameObject.SetActive(false);
            mPurpleBg.DOFade(0.0f, 1.0f);
            mPinkBg.DOFade(0.0f, 1.0f);

            m_canSkipButtonTakeTap = false;

            // Moving to the current position is a 0.3 s delay, so the LevelComplete UI opens while
            // the 1 s panel fade is still running.
            transform.DOMove(transform.position, 0.3f).OnComplete(() =>
            {
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelComplete, null);
            });
            
            mLevelCompletePanel.DOFade(0.0f, 1.0f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                // Deactivation alone does not call OnEnable, so it is invoked here to put every
                // visual back into its start state.
                this.OnEnable();
            });
        }
    }

    bool m_can_skipFromGrid = false;

    public void TapToSkipLevelCompleteChefAnimation()
    {
        int level = RYConfigManager.SharedInstance().GetTapToSkipLevelNumber();
        // For example, with a threshold of 5, level 3 clears the gate and this call does nothing,
        // while level 6 with the gate still open triggers the exit.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= level)
            m_canSkipButtonTakeTap = false;

        if (m_canSkipButtonTakeTap)
        {
            m_canSkipButtonTakeTap = false;
            PlaytExitAnimation();
        }
    }

    public void SetChefDance(bool inIsChefDancing)
    {
        m_isChefDancing = inIsChefDancing;
    }
}
