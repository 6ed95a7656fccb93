/*
 * Runs the fork-and-knife swap booster on two grid ingredients. A caller sticks one ingredient to
 * the fork and then one to the knife, and each is shrunk and carried to its utensil tip. When the
 * knife's bounce finishes, the swap starts: the grid manager exchanges the two cells, each
 * ingredient moves to the other tip, and both utensils turn upright. After a pause the ingredients
 * are tweened back out, effects play, and the knife call's callback receives both objects. Update
 * keeps each utensil drawn just behind its ingredient throughout, and intialize or
 * playIdleAnimations return the ring to its resting pose.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System;

public class RYSwapperRing : MonoBehaviour
{
    [SerializeField]
    GameObject mKnife, mFork,mKnifeTip,mForkTip;
    [SerializeField] GameObject mKnifeTrail, mForkTrail;
    [SerializeField] private SpriteRenderer mKnifeSpriteRender, mForkSpriteRender;
    [SerializeField] private Sprite mForkCompleteSprite, mForkCutSprite, mKnifeCompleteSprite, mKnifeCutSprite;
    [SerializeField] private ParticleSystem mSwapperParticleEffect;
    
    public GameObject mIngredient1, mIngredient2;
    public RYCell mIngredientCell1, mIngredientCell2;
    public Renderer mKnifeRender,mForkRender;

    /// <summary>
    /// Set only by stickThisIngredientToKnife, so the callback at the end of the swap is always the
    /// one passed to the knife call.
    /// </summary>
    Action<GameObject, GameObject> m_callbak;
    Vector3 mForkIngredientPosition, mKnifeIngredientPosition;
    /// <summary>
    /// Both stick calls write this field, so both ingredients get back the scale recorded by
    /// whichever call ran last.
    /// </summary>
    public Vector3 prevScale = new Vector3(0.3f, 0.3f, 0f);

    /// <summary>
    /// Once a cell is known, its utensil draws one step below it; for example, a cell at order 50
    /// puts the fork at 49. intialize clears the ingredient objects but not these cell references,
    /// so sorting keeps following the previous cells until new ones are stuck.
    /// </summary>
    void updateSortingLayers()
    {
        if(mIngredientCell1 != null)
        {
            mForkRender.sortingOrder = mIngredientCell1.SORTING_ORDER - 1;
        }

        if(mIngredientCell2 != null)
        {
            mKnifeRender.sortingOrder = mIngredientCell2.SORTING_ORDER - 1;
        }
    }

    /// <summary>
    /// Records where the ingredient was and its scale, then stops the fork sprite's idle bob. It
    /// attaches the fork trail to the ingredient so the trail follows it, carries the ingredient to
    /// the fork tip in 0.4 s, and parents it there. It must run before the knife sequence reaches
    /// swapForkAndKnife, which reads mIngredient1.
    /// </summary>
    public void stickThisIngredientToFork(GameObject ing)
    {
        mForkRender.sortingOrder = ing.GetComponent<RYCell>().SORTING_ORDER - 1;
        prevScale = ing.transform.localScale;
        mForkIngredientPosition = ing.transform.position;
        mForkSpriteRender.transform.DOKill();
        mIngredientCell1 = ing.GetComponent<RYCell>();
        mIngredient1 = ing;
        mForkTrail.transform.SetParent(ing.transform);
        mForkTrail.transform.localPosition = Vector3.zero;
        mForkTrail.gameObject.SetActive(true);
        ing.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        ing.transform.DOMove(mForkTip.transform.position, 0.4f, false).SetEase(Ease.Linear).OnComplete(()=> {
            ing.transform.SetParent(mForkTip.transform);
            stickedToFork();
        });
    }

    /// <summary>
    /// Same steps as the fork version, but after parenting it runs stickedToKnife. That bounce ends
    /// in swapForkAndKnife about 0.8 s (0.4 + 0.15 + 0.25) after this call.
    /// </summary>
    public void stickThisIngredientToKnife(GameObject ing, Action<GameObject,GameObject> callback)
    {
        m_callbak = callback;
        mKnifeIngredientPosition = ing.transform.position;
        mIngredient2 = ing;
        mIngredientCell2 = ing.GetComponent<RYCell>();
        prevScale = ing.transform.localScale;
        mKnifeSpriteRender.transform.DOKill();
        mKnifeTrail.transform.SetParent(ing.transform);
        mKnifeRender.GetComponent<Renderer>().sortingOrder = ing.GetComponent<RYCell>().SORTING_ORDER - 1;
        mKnifeTrail.transform.localPosition = Vector3.zero;
        mKnifeTrail.gameObject.SetActive(true);
        ing.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        ing.transform.DOMove(mKnifeTip.transform.position, 0.4f,false).SetEase(Ease.Linear).OnComplete(()=> {
            ing.transform.SetParent(mKnifeTip.transform);
            stickedToKnife();
        });
            
    }

    public void Update()
    {
        updateSortingLayers();
    }

    public void intialize()
    {
        mKnifeRender.sortingOrder = 38;
        mForkRender.sortingOrder = 38;
        mIngredient1 = null;
        mIngredient2 = null;
        mFork.transform.DOKill();
        mKnife.transform.DOKill();
        mKnifeSpriteRender.gameObject.transform.DOKill();
        mForkSpriteRender.gameObject.transform.DOKill();
        mKnifeSpriteRender.sprite = mKnifeCompleteSprite;
        mForkSpriteRender.sprite = mForkCompleteSprite;
        mKnife.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30));
        mFork.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -30));
        mKnifeSpriteRender.gameObject.transform.localPosition = new Vector3(-0.2f, -1.74f, 0);
        mForkSpriteRender.gameObject.transform.localPosition = new Vector3(0f, -1.76f, 0);
    }

    private void swapForkAndKnife()
    {
        RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
        gridManager.swapIngredients(mIngredient1.GetComponent<RYCell>(), mIngredient2.GetComponent<RYCell>());
       
        mKnifeTrail.gameObject.SetActive(false);
        mForkTrail.gameObject.SetActive(false);

        // Saves ingredient 1's position before it is overwritten, so the two positions can be
        // exchanged after each ingredient is parented to the opposite tip.
        Vector3 prevpos = mIngredient1.transform.position;
        mIngredient2.transform.SetParent(mForkTip.transform);
        mIngredient1.transform.SetParent(mKnifeTip.transform);
        mIngredient1.transform.position = mIngredient2.transform.position;
        mIngredient2.transform.position = prevpos;
        mSwapperParticleEffect.Play(true);
        
        mFork.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f);
        // Only the knife's rotation gets the completion hook; both tweens last 0.4 s, so they end
        // together.
        mKnife.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f).OnComplete(finishAnimation);

    }

    public void resetTrails()
    {
        mForkTrail.transform.SetParent(this.gameObject.transform);
        mKnifeTrail.transform.SetParent(this.gameObject.transform);
        mForkTrail.gameObject.SetActive(false);
        mKnifeTrail.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns both trails to the ring and hides them, plays a flash and a dust effect at each
    /// ingredient, and restores the saved scale before invoking the callback.
    /// </summary>
    void animationCompleteCallback()
    {
        mForkTrail.transform.SetParent(this.gameObject.transform);
        mKnifeTrail.transform.SetParent(this.gameObject.transform);
        mForkTrail.gameObject.SetActive(false);
        mKnifeTrail.gameObject.SetActive(false);

        RYFlashEffectPiece effectpiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableFlashEffectPiece();
        effectpiece.StartAnimation(mIngredient1.transform.position);
        RYDustEffect dustEffect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableDustEffect();
        dustEffect.startAnimation(mIngredient1.transform.position, Almevia.IngredientsType.eFruits);

        RYFlashEffectPiece effectpiece2 = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableFlashEffectPiece();
        effectpiece2.StartAnimation(mIngredient2.transform.position);
        RYDustEffect dustEffect2 = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableDustEffect();
        dustEffect2.startAnimation(mIngredient2.transform.position, Almevia.IngredientsType.eFruits);

        mIngredient1.transform.localScale = prevScale;
        mIngredient2.transform.localScale = prevScale;

        if (m_callbak != null)
        {
            m_callbak(mIngredient1, mIngredient2);
        }
    }

    void finishAnimation()
    {
        StartCoroutine(finish());
    }

    /// <summary>
    /// After a 0.4 s pause, each ingredient tweens back to the world position it was lifted from
    /// while still hanging from the opposite tip. The knife ingredient's tween ends in
    /// animationCompleteCallback.
    /// </summary>
    IEnumerator finish()
    {
        yield return new WaitForSeconds(0.4f);
        mForkTrail.gameObject.SetActive(true);
        mKnifeTrail.gameObject.SetActive(true);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_swipe_ingame_booster_release,false,0f,1f,1f);
        mForkSpriteRender.sprite = mForkCompleteSprite;
        mKnifeSpriteRender.sprite = mKnifeCompleteSprite;
        mIngredient1.transform.DOMove(mForkIngredientPosition, 0.5f,false);
        mIngredient2.transform.DOMove(mKnifeIngredientPosition, 0.5f,false).OnComplete(animationCompleteCallback);
    }

    void stickedToKnife()
    {
        mKnifeSpriteRender.gameObject.transform.DOLocalMove(new Vector3(0, 0.4f, 0), 0.15f,false).SetRelative().SetEase(Ease.OutExpo).OnComplete(() => {
            mKnifeSpriteRender.gameObject.transform.DOLocalMove(new Vector3(0, -0.4f, 0), 0.25f,false).SetRelative().SetEase(Ease.OutBounce).OnComplete(swapForkAndKnife);
        });
    }

    void stickedToFork()
    {
        mForkSpriteRender.gameObject.transform.DOLocalMove(new Vector3(0, 0.4f, 0), 0.15f, false).SetRelative().SetEase(Ease.OutExpo).OnComplete(() => {
            mForkSpriteRender.gameObject.transform.DOLocalMove(new Vector3(0, -0.4f, 0), 0.25f, false).SetRelative().SetEase(Ease.OutBounce);
        });
    }

    /// <summary>
    /// The knife's loop starts 0.7 s after the fork's, so with 0.7 s yoyo legs the two bob out of
    /// step. The loops run until a stick call or intialize kills the sprite tweens.
    /// </summary>
    public void playIdleAnimations()
    {
        mKnifeSpriteRender.sprite = mKnifeCompleteSprite;
        mForkSpriteRender.sprite = mForkCompleteSprite;
        mKnife.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30));
        mFork.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -30));
        mKnifeSpriteRender.gameObject.transform.DOLocalMove(new Vector3(0, -0.5f, 0), 0.7f,false).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).SetDelay(0.7f);
        mForkSpriteRender.gameObject.transform.DOLocalMove(new Vector3(0, -0.5f, 0), 0.7f,false).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
}
