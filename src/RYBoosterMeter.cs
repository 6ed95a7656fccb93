/*
 * Drives a chef's booster meter. Values pushed through UpdateBoosterMeter or
 * UpdateProgressiveMeter are tweened into two image fills while the panel is shown. A main fill
 * that settles below 1 holds for a second and then fades out, while a full one stays shown until
 * TriggerBoosterForChef spends it. Spending plays the chef's booster animation and flies a pooled
 * piece to a cell chosen by the grid manager. When the piece lands, the booster is placed and the
 * chef returns to idle or dance. The panel's alpha serves as the shown flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Almevia;

public class RYBoosterMeter : MonoBehaviour {

    [SerializeField]
    private CanvasGroup mBoosterPanel;
    [SerializeField]
    private ParticleSystem mGlow;
    [SerializeField]
    private Transform mHolder;

    [SerializeField]
    private Image mBoosterMat;
    [SerializeField]
    private Image mBackground;
    [SerializeField]
    private Image mProgressiveMat;

    [SerializeField]
    private Image mActualBooster;
    [SerializeField]
    private GameObject mAnimationObject;

    [SerializeField]
    private TextMeshProUGUI mMovesCount;
    /// <summary>
    /// Assigned only in UpdateBoosterImage; its ingredient, booster kind and range drive the
    /// highlight, labels and placement, and TriggerBoosterForChef does nothing while it is null.
    /// </summary>
    private RYChefAnimation mChef;

    [SerializeField]
    private TextMeshProUGUI mAnimMovesText;

    /// <summary>
    /// Last landing cell, passed to the booster tutorial; when no cell is found it is not updated,
    /// so it keeps the previous cell or null.
    /// </summary>
    private RYCell mTriggeredCell;
    private WaitForSeconds mWaitSecond = new WaitForSeconds(1f);

    private Vector3 mInititalScale = new Vector3(1f, 1f, 1f);
    private Vector3 mAnimScale = Vector3.one * 1.5f;

    private void OnEnable()
    {

        // Removing first keeps the handler from being registered twice if OnEnable runs again.
        GameEventManager.Instance.EventPointerUp -= GameEventManager_Instance_EventPointerUp;
        GameEventManager.Instance.EventPointerUp += GameEventManager_Instance_EventPointerUp;
    }

    private void OnDisable()
    {
        GameEventManager.Instance.EventPointerUp -= GameEventManager_Instance_EventPointerUp;
    }

    /// <summary>
    /// Returns false only when three things hold: the current level has reached the configured
    /// chef-upgrade button level, no booster ingredient is selected, and the latest match does not
    /// qualify. A match qualifies when its first matched cell's CELL_INDEX equals the chef's
    /// ingredient type and at least one move has been made. Below that level, or with a booster
    /// selected, the result is always true.
    /// </summary>
    private bool BoosterHiglightRequired()
    {
        RYGridManager gridMgr = null;
        // A failed lookup is swallowed, leaving gridMgr null so the match test counts as false.
        try
        {
            gridMgr = RYGameSceneManager.SharedInstance().mGridManager;
        }
        catch{}

        bool canStart = RYGamePlayer.SharedInstance().CURRENT_LEVEL >= RYConfigManager.SharedInstance().GetChefUpgradeIngameButtonLevel();
        bool startHiglight = (gridMgr != null && gridMgr.MATCHED_CELLS != null && gridMgr.MATCHED_CELLS.Count > 0 && 
            			gridMgr.MATCHED_CELLS [0].CELL_INDEX == mChef.INGRDIENT_TYPE && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0);
        startHiglight = canStart == false ? true : startHiglight;
        bool boosterButtonPressed = RYGamePlayer.SharedInstance().BoosterSelectedIngredient != null;
        startHiglight = (boosterButtonPressed == false) ? startHiglight : true;
        return startHiglight;
    }

    private void OnBoosterEnabled()
    {
        mHolder.DOKill();
        mHolder.localScale = mInititalScale;

        if (BoosterHiglightRequired())
        {
            mGlow.gameObject.SetActive(true);
            mGlow.Play();
            // Pulses between scale 1 and 1.5, one second each way, until a DOKill on the holder;
            // any pointer release freezes it at the enlarged scale.
            mHolder.DOScale(mAnimScale, 1f).SetLoops(-1, LoopType.Yoyo);
        }
    }

    private void GameEventManager_Instance_EventPointerUp(Vector3 p)
    {
        OnBoosterPreDisabled();
    }

    /// <summary>
    /// Runs once the fade ends; besides resetting the visuals it clears the player's selected
    /// booster ingredient, which BoosterHiglightRequired reads.
    /// </summary>
    private void OnBoosterDisabled()
    {
        mHolder.DOKill();
        mHolder.localScale = mInititalScale;
        mGlow.gameObject.SetActive(false); 
        mGlow.Stop();
        RYGamePlayer.SharedInstance().BoosterSelectedIngredient = null;
    }

    private void OnBoosterPreDisabled()
    {
        mHolder.DOKill();
        mHolder.localScale = mAnimScale; 
    }


    /// <summary>
    /// Replaces the serialized label with the animation object's first child and deactivates the
    /// whole meter; while the meter is inactive, the fill callbacks skip starting TurnOffMeter.
    /// </summary>
    public void InitializeProgressBars()
    {
        mProgressiveMat.fillAmount = 0;
        mBoosterMat.fillAmount = 0;
        mAnimMovesText = mAnimationObject.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        mAnimationObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stopping coroutines cancels a pending TurnOffMeter and killing the panel tween cancels a
    /// fade in progress, so a new value always leaves the meter visible. Negative input is raised
    /// to 0, e.g. -0.3 tweens to 0; values above 1 pass unchanged and count as full.
    /// </summary>
    public void UpdateBoosterMeter(float inValue)
    {
        StopAllCoroutines();
        mBoosterPanel.DOKill();
        EnableBoosterMeter();
        float val = inValue;
        val = val >= 0 ? val : 0;
        AnimateFill(val);
    }

    /// <summary>
    /// Same cancel-and-show steps, but tweens only the secondary fill and never schedules the
    /// fade-out.
    /// </summary>
    public void UpdateProgressiveMeter(float inValue)
    {
        StopAllCoroutines();
        mBoosterPanel.DOKill();
        EnableBoosterMeter();
        float val = inValue;
        val = val >= 0 ? val : 0;
        AnimateProgressiveFill(val);
    }

    /// <summary>
    /// Labels read "+range" (range 3 shows "+3") only for the three-moves and extra-match boosters,
    /// and are left untouched when the chef or either label is missing.
    /// </summary>
    public void UpdateBoosterImage(IngredientBoosters inBooster, RYChefAnimation inChef)
    {
        mChef = inChef;
        if (inChef != null && mMovesCount && mAnimMovesText)
        {
            if (inBooster == IngredientBoosters.e3MovesBooster || inBooster == IngredientBoosters.eExtraMatchBooster)
            {
                mMovesCount.text = string.Format("+{0}", inChef.BOOSTER_RANGE);
                mAnimMovesText.text = string.Format("+{0}", inChef.BOOSTER_RANGE);
            } else
            {
                mMovesCount.text = string.Empty;
                mAnimMovesText.text = string.Empty;
            }
        }

        mActualBooster.sprite = RYCellDisplayManager.SharedInstance().getBoosterSprite (inBooster, inChef.INGRDIENT_TYPE, RYGridConfigManger.Instance ().getCurrentLevelIngredientSet ());
        Sprite animSprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(inBooster, inChef.INGRDIENT_TYPE, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());

        mAnimationObject.GetComponent<Image>().sprite = animSprite;
        // The secondary fill uses the same hue at 70% opacity.
        mBoosterMat.color = GetColor(inChef.INGRDIENT_TYPE);
        Color boosterProgColor = mBoosterMat.color;
        boosterProgColor.a = 0.7f;
        mProgressiveMat.color = boosterProgColor;
    }


    private Color GetColor(IngredientsType inType)
    {
        Color boosterColor = Color.white;
        switch (inType)
        {   
            case IngredientsType.eVeggies:
                boosterColor = new Color(40f / 255f, 255f / 255f, 0f / 255f, 1f); //Green  
                break;
            case IngredientsType.eMilkProducts:
                boosterColor = new Color(245f / 255f, 255f / 255f, 21f / 255f, 1f); //yellow 
                break;
            case IngredientsType.eFruits:
                boosterColor = new Color(255f / 255f, 30f / 255f, 30f / 255f, 1f); //red 
                break;
            case IngredientsType.eMeat:
                boosterColor = new Color(255f / 255f, 135f / 255f, 217f / 255f, 1f); //pink   
                break;
            case IngredientsType.eSpices:
                boosterColor = new Color(209f / 255f, 108f / 255f, 16f / 255f, 1f); //orange 
                break;
            default:
                break;
        }
        return boosterColor;
    }

    private void AnimateFill(float val)
    {
        mBoosterMat.transform.DOKill();
        EnableBoosterMeter();
        float inittial = mBoosterMat.fillAmount;
        DOTween.To(OnUpdateFill, inittial, val, 0.2f).OnComplete(OnCompleteFill);
    }

    private void AnimateProgressiveFill(float val)
    {
        float inittial = mProgressiveMat.fillAmount;
        EnableBoosterMeter();
        mProgressiveMat.transform.DOKill();
        DOTween.To(OnUpdateProgressiveFill, inittial, val, 0.2f).OnComplete(() =>
        {
            OnCompleteProgressiveFill(val);
        });
    }

    private void OnUpdateFill(float val)
    {
        mBoosterMat.fillAmount = val;
    }

    /// <summary>
    /// Once the main fill settles, the secondary fill snaps to the same amount. At 1 or more the
    /// meter stays up and the animation object is parked on the meter. Below 1, TurnOffMeter hides
    /// it, so a fill of 0.4 shows for about a second and then fades.
    /// </summary>
    private void OnCompleteFill() 
    {
        EnableBoosterMeter();
        float val = mBoosterMat.fillAmount;
        mProgressiveMat.fillAmount = val;
        if (val >= 1)
        {
            mAnimationObject.transform.position = this.gameObject.transform.position;
            RYUtilities.LogText("Booster can be triggered");
        }
        else
        {
            if (this.gameObject.activeSelf)
            {
                StartCoroutine(TurnOffMeter());
            }
        }
    }

    /// <summary>
    /// Holds the enlarged scale for one second, then fades the panel over 0.2 s; either Update
    /// method cancels this by stopping coroutines.
    /// </summary>
    IEnumerator TurnOffMeter()
    {   
        OnBoosterPreDisabled();
        yield return mWaitSecond;
        AnimateDisable(); 
    }

    /// <summary>
    /// Effects restart only when the panel was not fully opaque, so repeated calls while shown do
    /// not restart the glow or pulse, but a call during a fade does.
    /// </summary>
    private void EnableBoosterMeter()
    {
        if (mBoosterPanel.alpha != 1)
        {
            OnBoosterEnabled();
        }
        mBoosterPanel.alpha = 1;
    }

    public void AnimateDisable()
    {
        mBoosterPanel.DOKill();
        mBoosterPanel.DOFade(0, 0.2f).OnComplete(() =>
        {
           OnBoosterDisabled();
        });
    }

    private void OnCompleteProgressiveFill(object val)
    {
        EnableBoosterMeter();
        mProgressiveMat.fillAmount =  (float)val;
    }

    private void OnUpdateProgressiveFill(float val)
    {
        EnableBoosterMeter();
        mProgressiveMat.fillAmount = val;
    }

    public bool isMeterFilled()
    {
        if (mBoosterMat.fillAmount >= 1)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Does nothing unless a chef is set and the main fill is at least 1. IS_BOOSTER_FALLING stays
    /// true until the chef's booster animation reports back. Both fills drop to 0 at once rather
    /// than tweening, while the panel stays visible until the booster lands or no cell is found.
    /// </summary>
    public void TriggerBoosterForChef()
    {
        EnableBoosterMeter();
        float val = mBoosterMat.fillAmount;

        if (mChef != null && val >= 1f)
        {
            RYGameSceneManager.SharedInstance().mChefController.IS_BOOSTER_FALLING = true;
            mChef.PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1f, (resp) =>
            {
                RYGameSceneManager.SharedInstance().mChefController.IS_BOOSTER_FALLING = false; 
            });
            RYGameSceneManager.SharedInstance().PlayBoosterSfx(mChef.CHEF_Type);
            PushBoosterToGrid(true);

            OnUpdateProgressiveFill(0);
            OnUpdateFill(0);
        }
    }

    /// <summary>
    /// The piece starts at the meter and flies to the cell the grid manager picks for this chef's
    /// booster and ingredient, continuing in onBoosterFell. With no cell, the meter still fades and
    /// the chef's animation still finishes.
    /// </summary>
    private void PushBoosterToGrid(bool inVal)
    {
        Sprite inSprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(mChef.CHEF_BOOSTER, mChef.INGRDIENT_TYPE, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
        RYCell cell = RYGameSceneManager.SharedInstance().mGridManager.getCellToPlaceBooster(mChef.CHEF_BOOSTER, mChef.INGRDIENT_TYPE);
        if (cell != null)
        {
            Vector3[] inValues = new Vector3[3];
            Vector3 posToMove = cell.transform.position;
            inValues[0] = transform.position;
            Vector3 cp1 = new Vector3((inValues[0].x + posToMove.x) / 2f, inValues[0].y + 0.7f, inValues[0].z);
            inValues[1] = cp1;
            inValues[2] = posToMove;

            RYSubBoosterObjects piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBoosterFallObject();
            piece.transform.position = transform.position;
            piece.boosterFall(inSprite, mChef.CHEF_BOOSTER, mChef.BOOSTER_RANGE, cell, false, (inCell, gridgameObj, islast) =>
            {
                onBoosterFell(inCell);
            });
        } else
        {
            if (this.gameObject.activeSelf)
            {
                StartCoroutine(TurnOffMeter()); 
            }
            OnChefPlayComplete();
        }
    }

    private void onBoosterFell(object inCell)
    {
        RYCell cell = inCell as RYCell;
        mTriggeredCell = cell;
        RYGameSceneManager.SharedInstance().mGridManager.placeBoosterOverCell(cell, (int)mChef.CHEF_BOOSTER, mChef.INGRDIENT_TYPE);
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(TurnOffMeter()); 
        }
        OnChefPlayComplete();
    }

    /// <summary>
    /// Handles several pieces: each landing hides its animation object, places a booster and moves
    /// the object back to the meter. Only the piece flagged lastOne fades the meter, finishes the
    /// chef animation and hides mAnimationObject.
    /// </summary>
    private void onCustomBoosterFell(object inCell, GameObject animeObj, bool lastOne)
    {
        RYCell cell = inCell as RYCell;
        mTriggeredCell = cell;
        animeObj.SetActive(false);
        RYGameSceneManager.SharedInstance().mGridManager.placeBoosterOverCell(cell, (int)mChef.CHEF_BOOSTER, mChef.INGRDIENT_TYPE);
        animeObj.transform.position = this.gameObject.transform.position;
        if (lastOne)
        {
            if (this.gameObject.activeSelf)
            {
                StartCoroutine(TurnOffMeter());
            }
            OnChefPlayComplete();

            mAnimationObject.SetActive(false);
            mAnimationObject.transform.position = this.gameObject.transform.position;
        }
    }

    /// <summary>
    /// Dances in a loop if the player's goal is cleared, otherwise idles and shows the booster
    /// tutorial on mTriggeredCell.
    /// </summary>
    private void OnChefPlayComplete()
    {
        if (RYGamePlayer.SharedInstance().isGoalCleared())
        {
            mChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);
        } else
        {
            mChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
            mChef.ShowBoosterTutorial(mTriggeredCell);
        }
    }

    public float GetFillValue()
    {
        return mBoosterMat.fillAmount >= 0 ? mBoosterMat.fillAmount  : 0;
    }

}
