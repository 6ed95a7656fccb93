/*
 * Drives the full-upgrade chef screen. InitializeScreen sets the localized texts, stores the chef
 * and ingredient, resets every centre element to hidden or zero scale, starts the chef's idle loop
 * and, unless bypassed, activates the screen. CenterFullImageAnimated then pops in the masking
 * background after a 1.3 s delay. When that finishes, it starts endlessly rotating glows and the
 * Spine vine, whose grow animation hands off to an idle loop and clears the upgrade UI's
 * animation-running flags. HideAllExceptFullCenterChef shrinks the glows, vine and mask back to
 * zero over 0.5 s and stops the vine particles.
 */
using System.Collections.Generic;
using Almevia;
using DG;
using DG.Tweening;
using Spine.Unity;
using Spine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class RYFullUpgradeChef : MonoBehaviour
{
    [SerializeField]
    public CenterObjects mCenterObjects;
    [SerializeField]
    public TextMeshProUGUI mFullUpgradeText;
    [SerializeField]
    public TextMeshProUGUI mChefUpgraded;

    [SerializeField]
    public ParticleSystem[] mVineSurroundingParticles;
    [SerializeField]
    public GameObject mCenterChefHolder;
    [SerializeField]
    public RYChefUpgradeUI mUpgradeUI;
    [SerializeField]
    public CanvasGroup mChefHolderCanvas;


    private int mChefId;
    private IngredientsType mIngredientType;
    /// <summary>
    /// The vine appears 5% wider than unit scale on X.
    /// </summary>
    private Vector3 mVineScale = new Vector3(1.05f, 1f, 1f);

    /// <summary>
    /// isBypass leaves the GameObject's active state untouched, so the screen can be prepared
    /// without being shown.
    /// </summary>
    public void InitializeScreen(int inChefId, IngredientsType inIngType, bool isBypass = false)
    {
        mFullUpgradeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("fantastic_chef");
        
        RYLocalizationManager.SharedInstance().SetTextMat(mFullUpgradeText, FontMatType.eTextEffect);
        mChefUpgraded.text = RYLocalizationManager.SharedInstance().getLocalizedString("max_upgrade_level");
        // Chinese is passed as an exclusion for the black-border material; how it is handled is up
        // to SetTextMat.
        List<Languages> exclusionList = new List<Languages>() { Languages.eChinese };
        RYLocalizationManager.SharedInstance().SetTextMat(mChefUpgraded, FontMatType.eBlackBorder,exclusionList);
        
        mChefId = inChefId;
        mIngredientType = inIngType;
        // The reset must run after mChefId is stored, because it places the centre chef by that
        // id.
        ResetScreenElements();
        UpdateReleventChefs(false);
        if ( !isBypass )
            gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the centre elements to their pre-animation state: vine and mask at zero scale,
    /// particles stopped, glows hidden and slightly stretched, and the chef hidden at 0.85 scale.
    /// </summary>
    private void ResetScreenElements()
    {
        mCenterObjects.mGameObject.SetActive(false);
        mCenterChefHolder.gameObject.SetActive( false );
        mCenterObjects.mVine.gameObject.SetActive(true);
        mCenterObjects.mVine.transform.localScale = Vector3.zero;

        stopVineSurroundingParticles();
        mCenterObjects.mBGGlow.transform.localScale = new Vector3(1.03f,1f,1f);
        mCenterObjects.mBGGlow1.transform.localScale = new Vector3(1f, 1.03f, 1f);
        mCenterObjects.mBGGlow.gameObject.SetActive(false);
        mCenterObjects.mBGGlow1.gameObject.SetActive(false);
        mCenterObjects.mCenterChef.gameObject.SetActive(false);
        mCenterObjects.mVine.gameObject.SetActive(true);
        mCenterObjects.mVine.transform.localScale = Vector3.zero;

        stopVineSurroundingParticles();

        mCenterObjects.mCenterChef.gameObject.SetActive(false);
        mCenterObjects.mCenterChef.transform.localScale = new Vector3(0.85f,0.85f,0.85f);
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        mCenterObjects.mMaskingBG.transform.localScale = Vector3.zero;
        // Places the centre chef where the description screen reports this chef id sits.
        mCenterObjects.mCenterChef.transform.position = mUpgradeUI.mChefDescScreen.GetChefPossition(false, mChefId);

    }

    /// <summary>
    /// Gives the centre chef this chef's properties, then loops its idle animation.
    /// </summary>
    private void UpdateReleventChefs(bool fromUpgradeAnim)
    {
        int currentEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        //play the new full chef anim
        mCenterObjects.mCenterChef.AssignChefProperties(mChefId);
        mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1f, null, true);
    }

    /// <summary>
    /// Shows the holder and centre chef, both of which the reset leaves hidden.
    /// </summary>
    public void EnableCenterChef(bool isBypass = false)
    {
            mCenterChefHolder.gameObject.SetActive(true);
            mCenterObjects.mCenterChef.gameObject.SetActive(true);
    }


    public void HideAllExceptFullCenterChef()
    {
        // Any exception from the vine's Spine calls is swallowed, so the shrink tweens below still
        // start.
        try
        {
        mCenterObjects.mVine.AnimationState.ClearTracks();
        mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_frame", false);
        }catch{}
        // Each shrink takes 0.5 s and leaves its object active at zero scale.
        mCenterObjects.mBGGlow.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mBGGlow1.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mVine.transform.DOScale(Vector3.zero, 0.5f);
        stopVineSurroundingParticles();

        mCenterObjects.mMaskingBG.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mMaskingBG.transform.DOScale(Vector3.zero, 0.5f);
    }



    public void CenterFullImageAnimated(bool isByPassToInfoScreen = false)
    {
        mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_frame", false);
        mCenterObjects.mMaskingBG.gameObject.SetActive(true);
        // Killing earlier tweens and zeroing the scale makes a repeated call restart the pop-in
        // from nothing.
        mCenterObjects.mMaskingBG.transform.DOKill();
        mCenterObjects.mMaskingBG.transform.localScale = Vector3.zero;
       
        mCenterChefHolder.gameObject.SetActive(true);
        mChefHolderCanvas.alpha = 1f;
        // A relative -360 on Z spins the mask one full turn in 0.1 s after the same 1.3 s delay as
        // the scale-up. Id 9991 lets DOTween address this tween by that id.
        mCenterObjects.mMaskingBG.transform.DORotate(new Vector3(0,0,-360),0.1f).SetRelative().SetDelay(1.3f).SetId(9991);
        // The glows and vine below start only once this delayed 0.1 s OutCirc scale-up completes.
        mCenterObjects.mMaskingBG.transform.DOScale(Vector3.one, 0.1f).SetDelay(1.3f).SetEase(Ease.OutCirc).OnComplete(() =>
        {
            // Old glow tweens are killed first, so repeated calls don't stack infinite rotations.
            mCenterObjects.mBGGlow.transform.DOKill();
            mCenterObjects.mBGGlow1.transform.DOKill();
            mCenterObjects.mBGGlow.gameObject.SetActive(true);
            mCenterObjects.mBGGlow1.gameObject.SetActive(true);
            // Loops -1 with Incremental repeats forever, each cycle turning a further -360° over 8
            // s.
            mCenterObjects.mBGGlow1.transform.DORotate(new Vector3(0f, 0f, -360f), 8f).SetRelative().SetDelay(0f).SetLoops(-1, LoopType.Incremental);
            mCenterObjects.mBGGlow.transform.DORotate(new Vector3(0f, 0f, -360f), 8f).SetRelative().SetLoops(-1, LoopType.Incremental);
            mCenterObjects.mVine.gameObject.SetActive(true);
            mCenterObjects.mVine.transform.localScale = mVineScale;
            PlayVine();
        }
        );
    }


    /// <summary>
    /// If the skeleton's AnimationState is null, neither the grow animation nor the particles
    /// start.
    /// </summary>
    private void PlayVine()
    {
        if (mCenterObjects.mVine.AnimationState != null)
        {
            // Removing before adding keeps a single OnVineGrowComplete subscription even when
            // PlayVine runs repeatedly.
            mCenterObjects.mVine.AnimationState.Complete -= OnVineGrowComplete;
            mCenterObjects.mVine.AnimationState.Complete += OnVineGrowComplete;
            mCenterObjects.mVine.AnimationState.ClearTracks();
            mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_grow", false);
            startVineSurroundingParticles();
        }
    }

    /// <summary>
    /// After the grow animation completes, this switches to the looping idle and unsubscribes
    /// itself, so the idle's loop completions don't re-enter. It also clears the upgrade UI flags
    /// for the entry, upgrade and info-back animations.
    /// </summary>
    private void OnVineGrowComplete(TrackEntry inEntry)
    {
        mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_idle", true);
        mCenterObjects.mVine.AnimationState.Complete -= OnVineGrowComplete;
        mUpgradeUI.mInitialScreenEntryAnimation = false;
        mUpgradeUI.mUpgradeAnimationRunning = false;
        mUpgradeUI.mChefDescScreen.mChefInfoUI.mInitialInfoScreenBackAnimation = false;
    }


    private void startVineSurroundingParticles()
    {
        int currentEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        // Chef ids 201 and 202 each need a config check to pass before the particles play; every
        // other id plays them.
        if(mChefId == 201)
        {
            if(!RYUserConfigManager.SharedInstance().CanShowChefBoxLevelMap())
            {
                return;
            }
        }else if(mChefId == 202)
        {
            if(!RYUserConfigManager.SharedInstance().CanShowChefBox())
            {
                return;
            }
        }
        for (int i = 0; i < mVineSurroundingParticles.Length; i++)
        {
            mVineSurroundingParticles[i].gameObject.SetActive(true);
            mVineSurroundingParticles[i].Play(true);
        }
    }

    /// <summary>
    /// Deactivates and stops each vine particle system; used by both reset and hide.
    /// </summary>
    private void stopVineSurroundingParticles()
    {
        for (int i = 0; i < mVineSurroundingParticles.Length; i++)
        {
            mVineSurroundingParticles[i].gameObject.SetActive(false);
            mVineSurroundingParticles[i].Stop();
        }
    }
}
