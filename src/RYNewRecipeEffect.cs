/*
 * Plays the new-recipe celebration. The recipe bowl flies along a curve to just below mPosition
 * while background sprites fade in and particles play; afterwards everything fades and switches
 * off. PlayNewRecipeIntroAnimation starts the chain and hands off to MoveRecipeToDown and
 * PlayEffect. The caller's callback fires when the bowl lands, followed by the game screen's
 * new-dish animation. A game-completed event sets mIsSkipButtonPressed, and from then on each step
 * goes straight to OnTapToSkipAction, which hides everything at once. Only the
 * IS_SKIP_BUTTON_PRESSED setter can clear that flag again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Almevia;
using TMPro;

public class RYNewRecipeEffect : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mOuterBg;

    [SerializeField]
    public SpriteRenderer mInnerBg;

    [SerializeField]
    private ParticleSystem mRayParticle;

    [SerializeField]
    private ParticleSystem mStarParticle;

    [SerializeField]
    private Transform mPosition;

    [SerializeField]
    private CanvasGroup mBannerPanel;

    [SerializeField]
    private CanvasGroup mEffectPanel;

    [SerializeField]
    private TextMeshProUGUI mRecipeUnlockText;

    public bool mRecipeEffectRunning = false;

    bool mIsSkipButtonPressed = false;

    System.Action mCallback;

    public bool IS_SKIP_BUTTON_PRESSED
    {
        set
        {
            mIsSkipButtonPressed = value;
        }
        get
        {
            return mIsSkipButtonPressed;
        }
    }


    private void ResetTextAnims()
    {
        SetBgAlpha(0);
        mRecipeUnlockText.transform.localScale = Vector3.zero;
        float lSecsScale = 30;
        mBannerPanel.transform.localScale = new Vector3(lSecsScale, lSecsScale, lSecsScale);
    }

    public void PlayNewRecipeIntroAnimation(RYRecipeAnimation inRecipe, System.Action inCall)
    {
        // Removing before adding keeps a single subscription even when this runs for several
        // recipes.
        GameEventManager.Instance.GameEventCompletedAction -= OnTapToSkipAction;
        GameEventManager.Instance.GameEventCompletedAction += OnTapToSkipAction;

        if (!mIsSkipButtonPressed)
        {
            mCallback = inCall;
            // The banner text is the localized string for the recipe's name parameter.
            mRecipeUnlockText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(inRecipe.mCurrentRecipeId, RecipeParam.eRecipeName).ToString());

            inRecipe.gameObject.GetComponent<Renderer>().sortingOrder = 60;
            MoveRecipeToDown(inRecipe);
        }
        else
        {
            // When skip is already set, the callback is neither stored nor called; only the
            // teardown runs.
            OnTapToSkipAction();
        }
    }

    private void MoveRecipeToDown(RYRecipeAnimation inRecipe)
    {
        if (!mIsSkipButtonPressed)
        {
            Vector3 lInitialPos = inRecipe.transform.position;
            // Taking initial pos ay y -= 2 for raising the boiled bowl a bit up before moving it down
            Vector3 lFinalPos = mPosition.position;
            lFinalPos.y -= 2;

            // Three-point Catmull-Rom path. It runs from the start, through a middle point at half
            // the start x and at mPosition's height, to an end 2 below mPosition. With the bowl at
            // (4, 3) and mPosition at (0, 0), it goes (4, 3), then (2, 0), then (0, -2).
            Vector3[] lPoints = new Vector3[3];
            lPoints[0] = lInitialPos;
            Vector3 dd = new Vector3(lPoints[0].x / 2, lFinalPos.y + 2, lPoints[0].z);
            lPoints[1] = dd;
            lPoints[2] = lFinalPos;

            float lMoveTimeSecs = 0.2f;

            // The bowl swells to 1.5 times its scale in the first 0.02 s and shrinks back over the
            // remaining 0.18 s, matching the 0.2 s flight.
            float scaleAnimationTimeOne = 0.1f * lMoveTimeSecs;
            float scaleAnimationTotalTime = lMoveTimeSecs - scaleAnimationTimeOne;

            Vector3 lOriginalScale = inRecipe.transform.localScale;

            inRecipe.DOKill();
            inRecipe.transform.DOScale(lOriginalScale * 1.5f, scaleAnimationTimeOne);
            inRecipe.transform.DOScale(lOriginalScale, scaleAnimationTotalTime).SetDelay(scaleAnimationTimeOne);

            ResetTextAnims();
            PlayEffect();
            inRecipe.transform.DOPath(lPoints, lMoveTimeSecs, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(() =>
            {
                OnMoveComplete();
            });
        }
        else
        {
            OnTapToSkipAction();
        }
    }

    /// <summary>
    /// The caller's callback runs before the new-dish animation starts.
    /// </summary>
    private void OnMoveComplete()
    {
        if(mCallback != null)
        {
            mCallback();
        }
        PlayTextAnimation();
    }

    private void PlayTextAnimation()
    {
        RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.PlayNewDishAnimation();
    }

    private void PlayEffect()
    {
        if (!mIsSkipButtonPressed)
        {
            mEffectPanel.gameObject.SetActive(true);
            // After the 0.1 s fade-in, a 1.5 s scale tween to the panel's current scale leaves it
            // unchanged and serves as a wait before teardown.
            FadeInBgAlpha(1.0f, () =>
            {
                mEffectPanel.transform.DOScale(mEffectPanel.transform.localScale, 1.5f).SetEase(Ease.OutElastic).OnComplete(() =>
                {
                    OnNewRecipeAnimationComplete();
                });
            });
            mRayParticle.gameObject.SetActive(true);
            mStarParticle.gameObject.SetActive(true);
            mRayParticle.Play();
            mStarParticle.Play();
        }
        else
        {
            OnTapToSkipAction();
        }
    }

    private void OnNewRecipeAnimationComplete()
    {
        // While the scene manager reports a new-recipe effect running, teardown is skipped and the
        // panel and backgrounds stay up.
        if (!RYGameSceneManager.SharedInstance().IS_NEW_RECIEPE_EFFECT_RUNNING)
        {
            FadeOutBgAlpha(0.0f, () =>
            {
                mBannerPanel.gameObject.SetActive(false);
                SetBgAlpha(0);
                RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = false;
                mEffectPanel.gameObject.SetActive(false);
            });
            // Particles switch off after 0.4 s; meanwhile the backgrounds wait 0.1 s and then fade
            // over 0.1 s.
            StartCoroutine(TurnOffParticle());
        }
    }

    IEnumerator TurnOffParticle()
    {
        yield return new WaitForSeconds(0.4f);
        mRayParticle.gameObject.SetActive(false);
        mStarParticle.gameObject.SetActive(false);
    }

    private void FadeInBgAlpha(float inValue, System.Action callback)
    {
        // Killing earlier fades first stops a running fade-out from fighting this one.
        mOuterBg.DOKill();
        mInnerBg.DOKill();
        mOuterBg.DOFade(0.75f, 0.1f).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
        // Only the outer sprite's fade triggers the callback; both fades last 0.1 s.
        mInnerBg.DOFade(0.6f, 0.1f);
    }

    private void FadeOutBgAlpha(float inValue, System.Action callback)
    {
        mOuterBg.DOKill();
        mInnerBg.DOKill();
        mOuterBg.DOFade(0, 0.1f)
            .SetDelay(0.1f)
            .OnStart(() =>
            {
                // The inner fade begins together with the outer one, after the delay, rather than
                // immediately.
                mInnerBg.DOFade(0, 0.1f);
            })
            .OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
    }

    private void SetBgAlpha(float inAlphaVal)
    {
        Color lColor = mOuterBg.color;
        lColor.a = inAlphaVal;
        mOuterBg.color = lColor;

        lColor = mInnerBg.color;
        lColor.a = inAlphaVal;
        mInnerBg.color = lColor;
    }

    private void OnTapToSkipAction()
    {
        // Stays set, so every later call in this chain comes straight back here.
        mIsSkipButtonPressed = true;

        if (mBannerPanel != null) {
            mBannerPanel.gameObject.SetActive(false);
        }
        SetBgAlpha(0);

        if (RYGameSceneManager.SharedInstance() != null)
        {
            RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = false;
        }

        if (mEffectPanel != null) {
            mEffectPanel.gameObject.SetActive(false);
        }
        StartCoroutine(TurnOffParticle());
    }
}
