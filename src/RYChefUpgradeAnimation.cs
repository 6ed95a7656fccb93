/*
 * Plays a chef upgrade as a chain of DOTween callbacks. InitiateAnimation picks the chef from the
 * row by evolve level and runs a minor or a major sequence. Each sequence tweens the progress bar
 * by one eighth, then reloads the levels, marks the reached checkpoint and flips in the card
 * panel. The panel's completion shows the congratulation texts and counts the cooking speed up;
 * the number flies to its UI label, the card base is reset, and FinishAnimation resets everything
 * and notifies mSubUpgradeClass. Shared fields hold the level state and the particle instances,
 * and isAnimating decides whether particles are spawned.
 */
using Almevia;
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYChefUpgradeAnimation : MonoBehaviour
{

    /// <summary>
    /// One-based evolve level; it indexes mChefsRow and the checkpoint arrays as mEvolveLevel - 1,
    /// so it must stay between 1 and the array length.
    /// </summary>
    private int mEvolveLevel = 1;
    private int mChefId = 101;

    // The background images which shows under the chefs
    [SerializeField] private RYChefUI[] mChefsRow;
    /// <summary>
    /// Upgrade step inside the evolve level; GetProgressBarValue combines it with mEvolveLevel.
    /// </summary>
    private int mUpgradeLevel;
    /// <summary>
    /// Hit point of the chef taken before any level change, used as the starting number of the
    /// speed count-up.
    /// </summary>
    private int mCurrentSpeed;
    private RYChefUI mCurrentChef;

    // Data Values Used While scalling of chef
    private Vector3 mNormalScale = new Vector3(0.36f, 0.36f, 0.36f);
    /// <summary>
    /// Target size for the chef in the major sequence, passed through GetAdjustScaleValue before
    /// use.
    /// </summary>
    private Vector3 mAnimScale = new Vector3(0.7f, 0.7f, 0.7f);
    private Vector3 mPos = Vector3.zero;
    /// <summary>
    /// Scale step per row slot: slot i gets 0.36 + 0.04 * i, so slot 2 gets 0.44 before adjustment.
    /// </summary>
    private float incrementalValue = 0.04f;

    // Images which shows Progress level
    [SerializeField] private ProgressBarDetails mProgressBar;

    // 5 Text cards which shows animation towards Open Card animation
    [SerializeField] private TextAnimationPanel mAnimationPanel;

    // Cooking Base Prefabs
    [SerializeField] private GameObject mCardBase;
    [SerializeField] private GameObject mChefBase;

    /// <summary>
    /// Receives the level update, the booster and speed refresh and the final
    /// FinishPromoteAnimation call.
    /// </summary>
    [SerializeField] private RYSubChefUpgrade mSubUpgradeClass;


    // Different Animation types
    public enum UpgradeType
    {
        eNone,
        eMinor,
        eMajor
    }

    /// <summary>
    /// Set in InitiateAnimation and read again by OnProgressFillComplete and
    /// OnCookingSpeedMoveComplete to pick their branch.
    /// </summary>
    private UpgradeType mUpgradeType;

    /// <summary>
    /// Particle instances are kept in fields so they can be destroyed before a respawn and by
    /// ResetAnimation.
    /// </summary>
    private GameObject mSparkleObject;
    private GameObject mRingObject;

    private GameObject mSpiralObject;
    private GameObject mBurstObject1;
    private GameObject mBurstObject2;
    /// <summary>
    /// True from InitiateAnimation until ResetAnimation; callbacks that outlive a reset still run
    /// but skip spawning particles while this is false.
    /// </summary>
    private bool isAnimating;
    /// <summary>
    /// Set by ResetAnimation; while true, ResetScale leaves the chef row untouched.
    /// </summary>
    private bool isThisScreenClosed = false;
    /// <summary>
    /// Lets other code see whether a sequence is in progress.
    /// </summary>
    public bool UI_ANIMATING
    {
        get { return isAnimating; }
    }

    /// <summary>
    /// Entry point. Upgrade level 1 takes the major path and any other value the minor one. For
    /// example, evolve 2 and upgrade 1 select mChefsRow[1] and start the major sequence.
    /// </summary>
    public void InitiateAnimation(int chefID, int inEvolveLevel, int inUpgradeLevel)
    {
        isAnimating = true;
        RYUtilities.LogText($"Chef Id: {chefID} Evolve: {inEvolveLevel} Upgrade: {inUpgradeLevel}");
        mChefId = chefID;
        mEvolveLevel = inEvolveLevel;
        mUpgradeLevel = inUpgradeLevel;

        // inEvolveLevel must be at least 1 and at most mChefsRow.Length, or this indexing throws.
        mCurrentChef = mChefsRow[mEvolveLevel - 1];
        mCurrentSpeed = mCurrentChef.CHEF_HIT_POINT;
        //Decide UpgradeType
        if (mUpgradeLevel != 1)
        {
            {
                mUpgradeType = UpgradeType.eMinor;
                BeginMinorUpgrade();
            }
        }
        else
        {
            mUpgradeType = UpgradeType.eMajor;
            BeginMajorUpgrade();
        }
    }

    /* STEPS FOR UPGRADE
     * #1 Chef Will jump on top of Bar (starting point)
     * #2 Bar will start to fill
     * #3 Next Stage Released
     * #4 Card Base Checks for Chef level and start updating the Lights
     * #5 Increase Speed of Chef
    */

    #region Minor -Steps

    private void BeginMinorUpgrade()
    {
        // Without a chef the bar is never updated, so nothing further in the chain runs.
        if (mCurrentChef != null)
        {
            Vector3 currPos = mCurrentChef.transform.position;
            // The target equals the current position, so the jump lands where it starts; DOJump
            // uses power 1, one jump and 1 second.
            Vector3 endRot = new Vector3(currPos.x, mCurrentChef.transform.position.y,
                mCurrentChef.transform.position.z);
            //*** 1# Start Jump on the Towars Bar ***//
            mCurrentChef.transform.DOKill();
            // DOKill stops earlier tweens on this transform so they do not fight the jump.
            mCurrentChef.transform.DOJump(endRot, 1, 1, 1);
            // The booster animation plays once, and its callback returns the chef to looping idle;
            // the chef is checked again because the reference may be cleared by then.
            mCurrentChef.PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1f,
                resp =>
                {
                    if (mCurrentChef != null)
                        mCurrentChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1);
                });

            // The bar fill starts together with the jump, not after it.
            UpdateProgressBar();
        }
    }

    #endregion

    #region Major - Steps

    private void BeginMajorUpgrade()
    {
        if (mCurrentChef != null)
        {
            // For example, evolve 3 gives 0.36 + 0.04 * 2 = 0.44 before adjustment, matching the
            // row size ResetScale uses for slot 2.
            float newScale =
                (mNormalScale.x + incrementalValue * (mEvolveLevel - 1)); // to decrease the difference in chef size
            newScale = mSubUpgradeClass.GetAdjustScaleValue(newScale);
            mCurrentChef.transform.DOScale(new Vector3(newScale, newScale, newScale), 0.4f).SetEase(Ease.OutFlash);
            mCurrentChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
            UpdateProgressBar();
        }
    }

    #endregion

    #region Animation Functions

    /// <summary>
    /// With isImmediate the fill is set at once; otherwise it tweens over 1 second from the
    /// level-based value up by 0.125, one of eight steps, under id 91 so KillAllAnimations can stop
    /// it. The rest of the chain starts from the completion callback.
    /// </summary>
    private void UpdateProgressBar(bool isImmediate = false)
    {
        if (isImmediate)
        {
            mProgressBar.mProgressBarForeground.fillAmount = GetProgressBarValue();
        }
        else
        {
            // The start comes from the levels, not from the current fillAmount: evolve 2, upgrade
            // 1 gives 3/8 = 0.375, tweened to 0.5.
            float currVal = GetProgressBarValue();
            float newVal = currVal + 0.125f;
            DOTween.To((value) => { ProgressBarIncresing(value); }, currVal, newVal, 1.0f)
                .OnComplete(OnProgressFillComplete).SetId(91);
        }
    }

    private void UpgradeChef()
    {
    }

    private void OnProgressFillComplete()
    {
        // After updateChefLevel, both levels are reloaded from RYUserConfigManager, and every
        // index below uses these reloaded values, not the ones given to InitiateAnimation.
        mSubUpgradeClass.updateChefLevel(mChefId);
        mEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        mUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        RYUtilities.LogText($"Chef Id: {mChefId} Evolve: {mEvolveLevel} Upgrade: {mUpgradeLevel}");
        if (mUpgradeType == UpgradeType.eMinor)
        {
            //*** 3#. When Bar Fill Animation Completes. ***//
            // Second stage released
            Image mark = mProgressBar.mSubUpgradesPointers[mEvolveLevel - 1].mMainMark;
            mProgressBar.mSubUpgradesPointers[mEvolveLevel - 1].mMainMark.material = null;
            mark.transform.DOKill();
            // From() makes the mark start at 3x and shrink back to its current scale.
            mark.transform.DOScale(new Vector3(3.0f, 3.0f, 3.0f), .5f).From().SetEase(Ease.OutBack);
            // The old ring is destroyed before a new one is spawned, so the field refers to only
            // the newest instance.
            if (mRingObject != null)
            {
                Destroy(mRingObject);
            }

            if (isAnimating)
            {
                mRingObject = RYUserInterfaceManager.SharedInstance().PlayParticle(
                    RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eRing),
                    mark.transform, Vector3.zero, 3.0f);
            }

            AnimateCheckMark(mProgressBar.mSubUpgradesPointers[mEvolveLevel - 1]);

            //*** 4# Animation of FlyOn Card base ***//
            BeginCardBaseAnimation();
        }
        else if (mUpgradeType == UpgradeType.eMajor)
        {
            //Change the Chef ReferenceClass only for Major UPgrade
            mCurrentChef = mChefsRow[mEvolveLevel - 1];
            // Only Major Upgrade we have to Upgrade Evolve level
            Image mark = mProgressBar.mMainUpgradesPointers[mEvolveLevel - 1].mMainMark;
            mProgressBar.mMainUpgradesPointers[mEvolveLevel - 1].mMainMark.material = null;
            mark.transform.DOKill();
            // In this branch the checkpoint sizes are updated only after the mark's pop has
            // finished.
            mark.transform.DOScale(new Vector3(3.0f, 3.0f, 3.0f), .5f).From().SetEase(Ease.OutBack).OnComplete(() =>
            {
                // to scale last checkpoint only
                OnProgressAnimComplete();
            });
            if (mSpiralObject != null)
            {
                Destroy(mSpiralObject);
            }

            if (isAnimating)
            {
                mSpiralObject = RYUserInterfaceManager.SharedInstance().PlayParticle(
                    RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eSpiral),
                    mCurrentChef.transform, new Vector3(0, 150, 0), 1.0f);
            }

            mCurrentChef.transform.DOKill();

            // The later SetDelay(0.2f) and SetEase(Ease.OutFlash) calls replace the 1.0 delay and
            // the InOutBack ease set first, because each setter overwrites the tween's value.
            float newScale = mSubUpgradeClass.GetAdjustScaleValue(mAnimScale.x);
            mCurrentChef.transform.DOScale(new Vector3(newScale, newScale, newScale), 0.4f).SetEase(Ease.InOutBack)
                .SetDelay(1.0f).OnStart(() =>
                {
                    // When scaling starts, the other chefs shrink away and this chef is tinted
                    // white.
                    HideAllChefs();
                    mCurrentChef.UpdateColorOfChef(Color.white);
                }).OnComplete(() =>
                {
                    // The dance plays once, then OnChefExecutionCompleted restores idle and the
                    // row.
                    mCurrentChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, false, 1.0f,
                        resp => { OnChefExecutionCompleted(); });
                }).SetDelay(0.2f).SetEase(Ease.OutFlash);
            // The check mark and the card flip start right away, alongside the delayed chef scale.
            AnimateCheckMark(mProgressBar.mMainUpgradesPointers[mEvolveLevel - 1]);
            BeginCardBaseAnimation();
        }
    }

    /// <summary>
    /// Runs after the dance: burst particle, looping idle, then the row's sizes and colours are
    /// restored.
    /// </summary>
    private void OnChefExecutionCompleted()
    {
        if (mCurrentChef != null)
        {
            if (isAnimating)
            {
                mBurstObject2 = RYUserInterfaceManager.SharedInstance().PlayParticle(
                    RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.ePopOut),
                    mCurrentChef.transform, new Vector3(0, 50, 0), 1.0f);
            }

            mCurrentChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1.0f);
            ResetScale();
        }
    }

    /// <summary>
    /// Every slot except the current evolve level shrinks to zero over 0.3 seconds; DOKill first
    /// stops any tween on it.
    /// </summary>
    private void HideAllChefs()
    {
        for (int i = 0; i < mChefsRow.Length; i++)
        {
            if (i != mEvolveLevel - 1)
            {
                mChefsRow[i].transform.DOKill();
                mChefsRow[i].transform.DOScale(Vector3.zero, 0.3f);
            }
        }
    }

    /// <summary>
    /// The other slots return to 0.36 + 0.04 * i after adjustment, and slots below the current
    /// level get the dull colour. The current chef is moved to the last sibling so it draws on top.
    /// For evolve 3, slots 0 and 1 are dulled, slot 2 goes last, and slot 3 and up are only
    /// rescaled.
    /// </summary>
    private void ResetScale()
    {
        if (!isThisScreenClosed)
            for (int i = 0; i < mChefsRow.Length; i++)
            {
                if (i != mEvolveLevel - 1)
                {
                    mChefsRow[i].transform.DOKill();
                    float newScale = (mNormalScale.x + incrementalValue * i); // to increase the size b/w chefs
                    newScale = mSubUpgradeClass.GetAdjustScaleValue(newScale);
                    mChefsRow[i].transform.DOScale(new Vector3(newScale, newScale, newScale), 0.3f);
                    if (i + 1 < mEvolveLevel)
                    {
                        mChefsRow[i].UpdateColorOfChef(RYColorDataManager.SharedInstance()
                            .GetChefUnlockDullColor());
                    }
                }
                else
                {
                    mChefsRow[i].transform.SetAsLastSibling();
                }
            }
    }

    #endregion

    #region Completion of Animation in Different Stages

    /// <summary>
    /// Update the points scale when UPGRADE point completes dance once (Stage 4 to 5)
    /// </summary>
    private void OnProgressAnimComplete()
    {
        // The checkpoint for the current evolve level is set to 1.2 and every other one to 1, so
        // only the latest stage stands out.
        for (int i = 0; i < mProgressBar.mMainUpgradesPointers.Length; i++)
        {
            if (i != mEvolveLevel - 1)
            {
                mProgressBar.mMainUpgradesPointers[i].mMainMark.transform.localScale = Vector3.one;
            }
            else
            {
                mProgressBar.mMainUpgradesPointers[i].mMainMark.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
        }
    }

    private void Movechef(Vector3 from, Vector3 to, Action onComplete)
    {
        Vector3[] waypoints =
        {
            from,
            new Vector3((from.x + to.x) / 2, from.y + 1, from.z),
            to
        };
        mCurrentChef.transform.DOKill();
        mCurrentChef.transform.DOPath(waypoints, 2f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.InOutExpo)
            .OnComplete(() => { onComplete(); });
    }

    #endregion

    #region Animate CheckMark

    /// <summary>
    /// The check mark appears and shrinks from 5x to its own size over 1.5 seconds after 0.1
    /// seconds. It is swapped for the level number only when mLevelNo is assigned; otherwise the
    /// check mark stays visible.
    /// </summary>
    private void AnimateCheckMark(CheckPoints inObject)
    {
        inObject.mRightMark.gameObject.SetActive(true);
        inObject.mRightMark.transform.DOKill();
        inObject.mRightMark.transform.DOScale(new Vector3(5.0f, 5.0f, 5.0f), 1.5f).SetDelay(.1f).From()
            .SetEase(Ease.OutExpo).OnComplete(() =>
            {
                if (inObject.mLevelNo != null)
                {
                    inObject.mLevelNo.gameObject.SetActive(true);
                    inObject.mRightMark.gameObject.SetActive(false);
                }
            });
    }

    #endregion

    #region ResetAnimations

    /// <summary>
    /// Records the screen-closed flag, kills the id tweens, hides and destroys the particles, hides
    /// the card panel, zeroes the texts' scale and alpha, and clears isAnimating. FinishAnimation
    /// calls it with the default false.
    /// </summary>
    public void ResetAnimation(bool isScreenClosed = false)
    {
        isThisScreenClosed = isScreenClosed;
        KillAllAnimations();
        // Particles are deactivated first because Unity's Destroy only takes effect at the end of
        // the frame; SetActive(false) hides them at once.
        if (mRingObject != null)
        {
            mRingObject.SetActive(false);
        }

        if (mSparkleObject != null)
        {
            mSparkleObject.SetActive(false);
        }

        if (mSpiralObject != null)
        {
            mSpiralObject.SetActive(false);
        }

        if (mBurstObject1 != null)
        {
            mBurstObject1.SetActive(false);
        }

        if (mBurstObject2 != null)
        {
            mBurstObject2.SetActive(false);
        }

        mAnimationPanel.mBgPanel.gameObject.SetActive(false);
        mAnimationPanel.mChefUpgradedText.transform.localScale = Vector3.zero;
        mAnimationPanel.mFullUpgradeText.transform.localScale = Vector3.zero;

        mAnimationPanel.mCookingSpeedPanel.transform.localScale = Vector3.zero;
        mAnimationPanel.mChefUpgradedText.transform.DOKill();
        // A fade with zero duration sets the alpha to 0 at once.
        mAnimationPanel.mChefUpgradedText.DOFade(0, 0);
        mAnimationPanel.mCookingSpeedPanel.transform.DOKill();
        mAnimationPanel.mCookingSpeedPanel.DOFade(0, 0);
        mAnimationPanel.mCookingSpeed.DOFade(0, 0);
        if (mRingObject != null)
        {
            Destroy(mRingObject);
        }

        if (mSparkleObject != null)
        {
            Destroy(mSparkleObject);
        }

        if (mSpiralObject != null)
        {
            Destroy(mSpiralObject);
        }

        if (mBurstObject1 != null)
        {
            Destroy(mBurstObject1);
        }

        if (mBurstObject2 != null)
        {
            Destroy(mBurstObject2);
        }

        // Cleared last; tweens not killed above can still complete, but they spawn no particles
        // after this.
        isAnimating = false;
    }

    #endregion

    #region Animate Card Base

    /// <summary>
    /// The card base turns edge-on to 90 degrees on x over 0.5 seconds, is hidden and has its
    /// rotation reset. The background panel starts edge-on and turns flat after 0.25 seconds, so
    /// the two flips overlap; its completion starts the cooking speed texts.
    /// </summary>
    private void BeginCardBaseAnimation()
    {
        // The colour comes from the current chef's ingredient type, so mCurrentChef must be set
        // when this runs.
        mAnimationPanel.mBgPanel.color = RYColorDataManager.SharedInstance().GetCardBasePanelColor(
            mCurrentChef.INGRDIENT_TYPE);

        mAnimationPanel.mBgPanel.gameObject.SetActive(false);
        mCardBase.transform.DOKill();
        mCardBase.transform.DOLocalRotate(new Vector3(90f, 0, 0), 0.5f).OnComplete(() =>
        {
            mCardBase.gameObject.SetActive(false);
            mCardBase.transform.localRotation = Quaternion.identity;
        }).SetEase(Ease.InFlash);
        // Only x is set to 90 and the other angles are copied from the card base, so the panel
        // starts edge-on in the same orientation.
        Vector3 rot = mCardBase.transform.localRotation.eulerAngles;
        rot.x = 90;
        mAnimationPanel.mBgPanel.transform.localRotation = Quaternion.Euler(rot);
        mAnimationPanel.mBgPanel.gameObject.SetActive(true);
        mAnimationPanel.mBgPanel.transform.DOKill();
        mAnimationPanel.mBgPanel.transform.DOLocalRotate(new Vector3(0f, 0f, 0), 0.5f).SetEase(Ease.OutFlash).SetDelay(0.25f).OnComplete(() =>
        {
            mAnimationPanel.mBgPanel.transform.localRotation = Quaternion.identity;
            startAnimationCookingSpeed();
        });
    }

    #endregion

    #region #5 COOKING SPEED INFO

    void BeginTextAnimations()
    {
    }

    /// <summary>
    /// Reverses the flip: the panel turns away and is hidden, and the text panels are zeroed. Both
    /// branches below end in FinishAnimation.
    /// </summary>
    void ResetCardBase()
    {
        mCardBase.gameObject.SetActive(false);
        mAnimationPanel.mBgPanel.gameObject.SetActive(false);
        mAnimationPanel.mCongradulationsText.transform.localScale = Vector3.zero;
        mAnimationPanel.mChefUpgradedText.transform.localScale = Vector3.zero;
        mAnimationPanel.mCookingSpeedPanel.transform.localScale = Vector3.zero;
        mAnimationPanel.mCookingSpeedPanel.transform.localScale = Vector3.zero;
        mAnimationPanel.mBgPanel.transform.DOKill();
        mAnimationPanel.mBgPanel.transform.DOLocalRotate(new Vector3(90f, 0, 0), 0.5f).SetEase(Ease.InFlash)
            .OnComplete(() =>
            {
                mAnimationPanel.mBgPanel.gameObject.SetActive(false);
                mAnimationPanel.mBgPanel.transform.localRotation = Quaternion.identity;
            });

        // From evolve level 5 up, the full-upgrade text scales in in place of the card base.
        if (mEvolveLevel >= 5)
        {
            mAnimationPanel.mFullUpgradeText.transform.DOKill();
            mAnimationPanel.mFullUpgradeText.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutExpo)
                .OnComplete(() => { FinishAnimation(); });
        }
        else
        {
            // The card base starts edge-on and flips back flat after 0.25 seconds.
            Vector3 rot = mAnimationPanel.mBgPanel.transform.localRotation.eulerAngles;
            rot.x = 90;
            mCardBase.transform.localRotation = Quaternion.Euler(rot);
            mCardBase.gameObject.SetActive(true);

            mCardBase.transform.DOLocalRotate(new Vector3(0f, 0f, 0), 0.5f).SetEase(Ease.OutFlash).SetDelay(0.25f)
                .OnComplete(() =>
                {
                    mCardBase.transform.localRotation = Quaternion.identity;
                    FinishAnimation();
                });
        }
    }

    /// <summary>
    /// ResetAnimation gets no argument, so isThisScreenClosed becomes false and ResetScale keeps
    /// working.
    /// </summary>
    private void FinishAnimation()
    {
        ResetAnimation();
        mSubUpgradeClass.FinishPromoteAnimation();
    }

    /// <summary>
    /// A delay cursor staggers the steps: the congratulation text at 0 seconds, the upgraded text
    /// and speed panel at 0.6, and the count-up at 0.9.
    /// </summary>
    private void startAnimationCookingSpeed()
    {
        float delay = 0.0f;
        if (mSparkleObject != null)
        {
            Destroy(mSparkleObject);
        }

        if (isAnimating)
        {
            mSparkleObject = RYUserInterfaceManager.SharedInstance().PlayParticle(
                RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eGoldenSparkles),
                mAnimationPanel.mBgPanel.transform, new Vector3(0, 200, 0), 2.0f);
        }

        mAnimationPanel.mCongradulationsText.transform.localRotation = Quaternion.identity;
        mAnimationPanel.mCongradulationsText.transform.localScale = Vector3.one;
        mAnimationPanel.mCongradulationsText.gameObject.SetActive(true);
        // From() makes the text start at 4x and shrink to the scale of 1 set just above.
        mAnimationPanel.mCongradulationsText.transform.DOScale(new Vector3(4.0f, 4.0f, 4f), .4f).SetDelay(delay).From()
            .SetEase(Ease.OutBack);

        delay += 0.6f;
        mAnimationPanel.mChefUpgradedText.transform.localRotation = Quaternion.identity;
        mAnimationPanel.mChefUpgradedText.transform.localScale = Vector3.one;
        mAnimationPanel.mChefUpgradedText.gameObject.SetActive(true);
        mAnimationPanel.mChefUpgradedText.DOFade(1, .4f).SetDelay(delay).SetEase(Ease.OutBack);
        mAnimationPanel.mChefUpgradedText.transform.DOScale(new Vector3(4.0f, 4.0f, 4), .4f).SetDelay(delay)
            .From().SetEase(Ease.OutBack);

        mAnimationPanel.mCookingSpeed.transform.localScale = Vector3.one;
        // The new speed uses the reloaded levels. Convert.ToInt16 throws OverflowException for
        // values outside -32768 to 32767.
        int newSpeedVal = Convert.ToInt16(
            RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId,
                ChefParam.eChefHitPoint, mUpgradeLevel, mEvolveLevel));
        int currSpeedVal = mCurrentSpeed;
        // The label first shows the old speed without a sign; the count-up adds a plus sign.
        mAnimationPanel.mCookingSpeed.text = currSpeedVal.ToString();
        mAnimationPanel.mCookingSpeedPanel.transform.localRotation = Quaternion.identity;
        mAnimationPanel.mCookingSpeedPanel.transform.localScale = Vector3.zero;
        mAnimationPanel.mCookingSpeedPanel.color = RYColorDataManager.SharedInstance().GetInfoBasePanelColor(
            mSubUpgradeClass.GetCurrentIngredientsType());
        mAnimationPanel.mCookingSpeedPanel.transform.DOKill();
        mAnimationPanel.mCookingSpeedPanel.transform.DOScale(Vector3.one, .4f).SetDelay(delay)
            .SetEase(Ease.OutBack).OnComplete(() =>
            {
                mAnimationPanel.mCookingSpeed.DOFade(1, 0);
                mAnimationPanel.mCookingSpeed.transform.localScale = Vector3.one;
            });
        delay += 0.3f;
        // Counts from the old to the new speed over 1 second under id 92, so KillAllAnimations can
        // stop it.
        DOTween.To(value => { IncreasingCookingSpeed(value); }, currSpeedVal, newSpeedVal, 1).SetDelay(delay)
            .OnComplete(OnCookingSpeedIncreaseComplete).SetId(92);
    }

    /// <summary>
    /// Convert.ToInt16 on a float rounds to the nearest even value at halves: 12.5 shows as +12 and
    /// 13.5 as +14.
    /// </summary>
    private void IncreasingCookingSpeed(float value)
    {
        int iVal = Convert.ToInt16(value);
        mAnimationPanel.mCookingSpeed.text = "+" + iVal.ToString();
    }

    /// <summary>
    /// The label's start position is saved in mPos so OnCookingSpeedMoveComplete can put it back
    /// after it flies to mCookingSpeedUI.
    /// </summary>
    private void OnCookingSpeedIncreaseComplete()
    {
        mPos = mAnimationPanel.mCookingSpeed.transform.position;
        mAnimationPanel.mCookingSpeed.transform.DOKill();
        mAnimationPanel.mCookingSpeed.transform.DOMove(mAnimationPanel.mCookingSpeedUI.transform.position, 0.75f)
            .SetDelay(0.1f)
            .SetEase(Ease.OutFlash).OnComplete(OnCookingSpeedMoveComplete);
    }

    /// <summary>
    /// Hides the flown label, adds a burst for the major path, resets the card base, asks
    /// mSubUpgradeClass to refresh, punches the target label and returns the label to mPos for the
    /// next run.
    /// </summary>
    private void OnCookingSpeedMoveComplete()
    {
        mAnimationPanel.mCookingSpeed.transform.localScale = Vector3.zero;
        if (mUpgradeType == UpgradeType.eMajor)
        {
            if (isAnimating)
            {
                mBurstObject1 = RYUserInterfaceManager.SharedInstance().PlayParticle(
                    RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eUpgardeBurst),
                    transform, new Vector3(0, 400, 0), 5);
            }
        }

        ResetCardBase();
        mSubUpgradeClass.updateBoosterAndCookingSpeed();
        mSubUpgradeClass.updateNewCardSetToShow(mChefId);
        mAnimationPanel.mCookingSpeed.transform.localScale = Vector3.zero;
        mAnimationPanel.mCookingSpeedUI.transform.DOPunchScale(new Vector3(0.7f, 0.7f, 0.7f), 0.5f, 10, 1.0f);
        mAnimationPanel.mCookingSpeed.transform.position = mPos;
    }

    #endregion

    #region Functions

    /// <summary>
    /// Eight steps, two per evolve level, computed in integers before dividing by 8f: evolve 1,
    /// upgrade 0 gives 0, and evolve 4, upgrade 2 gives 8/8 = 1.
    /// </summary>
    private float GetProgressBarValue()
    {
        float amount = ((mEvolveLevel - 1) * 2 + mUpgradeLevel) / 8f;
        return amount;
    }

    private void ProgressBarIncresing(float value)
    {
        mProgressBar.mProgressBarForeground.fillAmount = value;
    }

    /// <summary>
    /// Stops the bar fill (id 91), the speed count-up (id 92) and the speed label's tweens; other
    /// tweens, such as the card flips, keep running.
    /// </summary>
    public void KillAllAnimations()
    {
        DOTween.Kill(91);
        DOTween.Kill(92);
        mAnimationPanel.mCookingSpeed.transform.DOKill();
    }

    #endregion

    #region LocalClasses

    /// <summary>
    /// Serializable so Unity can show and store these groups in the inspector.
    /// </summary>
    [Serializable]
    class ProgressBarDetails
    {
        /// <summary>
        /// Main pointers are used by the major path and sub pointers by the minor path, both
        /// indexed by evolve level - 1.
        /// </summary>
        [SerializeField] public CheckPoints[] mMainUpgradesPointers;
        [SerializeField] public CheckPoints[] mSubUpgradesPointers;
        [SerializeField] public Image mProgressBarBackground;
        [SerializeField] public Image mProgressBarForeground;
    }

    [Serializable]
    class CheckPoints
    {
        [SerializeField] public Image mMainMark;
        [SerializeField] public Image mRightMark;
        [SerializeField] public TextMeshProUGUI mLevelNo;
    }

    [Serializable]
    class TextAnimationPanel
    {
        [SerializeField] public Image mBgPanel;
        [SerializeField] public TextMeshProUGUI mCookingSpeed;
        [SerializeField] public Image mCookingSpeedPanel;
        [SerializeField] public TextMeshProUGUI mChefUpgradedText;
        [SerializeField] public TextMeshProUGUI mCongradulationsText;
        [SerializeField] public TextMeshProUGUI mFullUpgradeText;

        /// <summary>
        /// Target the speed number flies to and the label that gets the final punch.
        /// </summary>
        [SerializeField] public TextMeshProUGUI mCookingSpeedUI;
    }

    #endregion

    private void gtc()
    {
        mAnimationPanel.mCookingSpeed.DOFade(1, 0.0f);
        mAnimationPanel.mCookingSpeed.transform.localScale = Vector3.one;
    }
}
