/*
 * Animates a four-step flow: four images pop in one after another, with arrows filling between
 * them, and then a looping "tap to continue" prompt appears. animateGameFlowUI resets everything
 * and starts the startAnimation coroutine. The coroutine runs each step only while mAnimating is
 * true, so clearing the flag drops the remaining steps. Arrow progress is a single iTween value
 * from 0 to 40, and updateArrowFillAmount splits it into four 10-unit segments, one per arrow.
 * stopAndCompleteAllAnimation stops the coroutine and the arrow tween and jumps straight to the
 * finished layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

//In game UI Ready
public class RYGameFlowUI : MonoBehaviour {

    //UI Images of game flow
    [SerializeField]
    private TextMeshProUGUI mEarnStarLabel;
    [SerializeField]
    private TextMeshProUGUI mCollectSkillLabel;
    [SerializeField]
    private TextMeshProUGUI mUpgradeCharacterLabel;
    [SerializeField]
    private TextMeshProUGUI mCompleteLevelsLabel;

    [SerializeField]
    private Image mBackgroundImage;
    [SerializeField]
    private GameObject mLevelImage;
    [SerializeField]
    private GameObject mStarImage;
    [SerializeField]
    private GameObject mChestImage;
    [SerializeField]
    private GameObject mChefImage;
    [SerializeField]
    private Image mArrow1 ;
    [SerializeField]
    private Image mArrow2 ;
    [SerializeField]
    private Image mArrow3 ;
    [SerializeField]
    private Image mArrow4 ;
    [SerializeField]
    private GameObject mTapToContinueSet;

    /// <summary>
    /// True while the flow coroutine is running, and checked before each step. It ends false
    /// whether the flow finishes or is stopped.
    /// </summary>
    public bool mAnimating;
    //Variables
    private bool userTapped;
    /// <summary>
    /// Kept so stopAndCompleteAllAnimation can stop this exact coroutine.
    /// </summary>
    private Coroutine mFlowCoroutine;

    //animate arrow between points
    private void animateArrow(int id)
    {
        float from = 0f;
        float to = 0f;

        // Each arrow id selects its own 10-unit segment of the 0–40 range. Any other id leaves
        // from and to at 0, so nothing fills.
        switch (id)
        {
            case 1:
                from = 0f;
                to = 10f;
                break;

            case 2:
                from = 10f;
                to = 20f;
                break;

            case 3:
                from = 20f;
                to = 30f;
                break;

            case 4:
                from = 30f;
                to = 40f;
                break;
        }
        animateArrowsFillAmount(from, to);
    }
    //animate arrow
    private void animateArrowsFillAmount(float from, float to)
    {
        // iTween calls the update handler by name, so renaming updateArrowFillAmount would
        // silently stop the arrows from filling.
        Hashtable hT = new Hashtable();

        hT["from"] = from;
        hT["to"] = to;
        // Each segment fills in 0.2 s, well inside the 0.5 s wait the coroutine allows it.
        hT["time"] = 0.2f;
        hT["easetype"] = iTween.EaseType.linear;
        hT["oncompletetarget"] = this.gameObject;
        hT["onupdatetarget"] = this.gameObject;
        hT["onupdate"] = "updateArrowFillAmount";

        iTween.ValueTo(gameObject, hT);
    }
    //update progress when animating
    private void updateArrowFillAmount(float val)
    {
        // Arrows before the segment are full, the current one is partial, and later ones are
        // empty. For example, 15 gives arrow 1 full, arrow 2 at 0.5, and arrows 3 and 4 empty.
        if (val >= 0 && val <= 10)
        {
            mArrow1.fillAmount = (val) / 10;

            mArrow2.fillAmount = 0;
            mArrow3.fillAmount = 0;
            mArrow4.fillAmount = 0;
        }
        else if (val > 10 && val <= 20)
        {
            mArrow1.fillAmount = 1;

            mArrow2.fillAmount = (val - 10) / 10;
            mArrow3.fillAmount = 0;
            mArrow4.fillAmount = 0;
        }
        else if (val > 20 && val <= 30)
        {
            mArrow1.fillAmount = 1;
            mArrow2.fillAmount = 1;

            mArrow3.fillAmount = (val - 20) / 10;
            mArrow4.fillAmount = 0;
        }
        else if (val > 30 && val <= 40)
        {
            mArrow1.fillAmount = 1;
            mArrow2.fillAmount = 1;
            mArrow3.fillAmount = 1;

            mArrow4.fillAmount = (val - 30) / 10;
        }
    }

    private void popUpImage(GameObject gOb)
    {
        // Grows from the zero scale set at reset to full size. The 0.8 s duration matches the
        // coroutine's wait after each pop.
        gOb.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutExpo);
    }

    public void resetAllElements()
    {
        mTapToContinueSet.SetActive(false);
        mChefImage.transform.localScale = new Vector3(0, 0, 0);
        mLevelImage.transform.localScale = new Vector3(0, 0, 0);
        mChestImage.transform.localScale = new Vector3(0, 0, 0);
        mStarImage.transform.localScale = new Vector3(0, 0, 0);

        mArrow1.fillAmount = 0;
        mArrow2.fillAmount = 0;
        mArrow3.fillAmount = 0;
        mArrow4.fillAmount = 0;
    }

    public void finalStateOfAllElements()
    {
        mTapToContinueSet.SetActive(true);
        mChefImage.transform.localScale = Vector3.one;
        mLevelImage.transform.localScale = Vector3.one;
        mChestImage.transform.localScale = Vector3.one;
        mStarImage.transform.localScale = Vector3.one;

        // Also re-activates the arrows, which resetAllElements does not touch.
        mArrow1.gameObject.SetActive(true);
        mArrow2.gameObject.SetActive(true);
        mArrow3.gameObject.SetActive(true);
        mArrow4.gameObject.SetActive(true);
        mArrow1.fillAmount = 1;
        mArrow2.fillAmount = 1;
        mArrow3.fillAmount = 1;
        mArrow4.fillAmount = 1;
    }
    //Set The Background Color of the UI
    public void setBackgroundColor()
    {
        Color img_col = mBackgroundImage.color;
        // Keeps the existing colour and sets only the alpha, to about 0.965.
        img_col.a = 246 / 255f;
        mBackgroundImage.color = img_col;
    }
    //Animate Basic Flow Of the UI
    public void animateGameFlowUI()
    {
        // Stops the looping punch from an earlier run and restores the prompt's scale, since a
        // stopped punch can leave it mid-scale.
        iTween.Stop(mTapToContinueSet);
        mTapToContinueSet.transform.localScale = Vector3.one;
        mAnimating = true;
        mTapToContinueSet.SetActive(false);
        mChefImage.transform.localScale = new Vector3(0, 0, 0);
        mLevelImage.transform.localScale = new Vector3(0, 0, 0);
        mChestImage.transform.localScale = new Vector3(0, 0, 0);
        mStarImage.transform.localScale = new Vector3(0, 0, 0);

        mArrow1.fillAmount = 0;
        mArrow2.fillAmount = 0;
        mArrow3.fillAmount = 0;
        mArrow4.fillAmount = 0;

        mFlowCoroutine = StartCoroutine(startAnimation());
    }

    //Bouncing Images Animation
    IEnumerator startAnimation()
    {
        if (mAnimating)
        {
            //first start with first image
            popUpImage(mLevelImage);
            // Each image is followed by its arrow. The full flow takes four times 0.8 s plus four
            // times 0.5 s, 5.2 s in all, before the final pop.
            yield return new WaitForSeconds(0.8f);

        }

        if (mAnimating)
        {
            //animate arrow 1
            animateArrow(1);
            yield return new WaitForSeconds(0.5f);
        }

        if (mAnimating)
        {
            //now bounce second image
            popUpImage(mStarImage);
            yield return new WaitForSeconds(0.8f);
        }

        if (mAnimating)
        {
            //animate arrow 2
            animateArrow(2);
            yield return new WaitForSeconds(0.5f);
        }

        if (mAnimating)
        {
            //now third image
            popUpImage(mChestImage);
            yield return new WaitForSeconds(0.8f);
        }

        if (mAnimating)
        {
            //animate arrow 3
            animateArrow(3);
            yield return new WaitForSeconds(0.5f);
        }

        if (mAnimating)
        {
            //now fourth image
            popUpImage(mChefImage);
            yield return new WaitForSeconds(0.8f);
        }

        if(mAnimating)
        {
            //animate arrow 4
            animateArrow(4);
            yield return new WaitForSeconds(0.5f); 
        }

        if(mAnimating)
        {
            //Bouncing Composed Image
            popUpImage(mLevelImage);
            // The last steps run only while mAnimating is still true. startTapToContinueAnimation
            // also sets every element to its final state.
            mTapToContinueSet.SetActive(true);
        }
        if(mAnimating)
        startTapToContinueAnimation();

        // Reached at the end of every run, so mAnimating is false once the coroutine returns.
        mAnimating = false;
    }

    public bool USER_TAPPED_ON_GAME_FLOW
    {
        // Set to true by stopAndCompleteAllAnimation.
        set{ userTapped = value;}
        get{ return userTapped;}
    }

    public void stopAndCompleteAllAnimation()
    {
        userTapped = true;
        if (mFlowCoroutine != null)
        {
            StopCoroutine(mFlowCoroutine);
            mFlowCoroutine = null;
        }
        // Stops the arrow ValueTo so a late update cannot pull the arrows back below full after
        // the final state is set.
        iTween.Stop(this.gameObject);

        mAnimating = false;
        finalStateOfAllElements();
    }

    private void startTapToContinueAnimation()
    {
        Hashtable htbl = new Hashtable();

        htbl["time"] = 2.0f;
        // Punches the x scale by 0.2 over 2 s after a 0.8 s delay, looping until animateGameFlowUI
        // stops it.
        htbl["amount"] = new Vector3(0.2f, 0, 0);
        htbl["delay"] = 0.8f;
        htbl["looptype"] = iTween.LoopType.loop;

        iTween.PunchScale(mTapToContinueSet, htbl);
        finalStateOfAllElements();
    }

    public void updateDetails()
    {
        // Fills the four step labels with localized text.
        mEarnStarLabel.text = RYLocalizationManager.SharedInstance().getLocalizedString("earn_stars");
        mCollectSkillLabel.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect_skills");
        mUpgradeCharacterLabel.text = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_chefs");
        mCompleteLevelsLabel.text = RYLocalizationManager.SharedInstance().getLocalizedString("complete_levels");
    }
}
