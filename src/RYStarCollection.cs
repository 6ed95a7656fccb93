/*
 * Animates one pooled collectible from a board position to a goal slot on the gameplay screen,
 * then hides it and marks it free again. StartAnimation resets the visuals and flags, and
 * CollectionAnim plays a short dip with the backgrounds fading in and particles running. pulledOut
 * then arcs the object to destinationPosition, and moveCompleted deactivates it. A second chain
 * (itemCollectionAnimation, moveItemNew, moveCompletedNew, moveToGoalPanel) first parks the object
 * at a slot borrowed from RYGamePlayer, returns the slot after 1.6 seconds, then flies to the
 * goal. m_isReward skips the start sound and the goals-panel refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using UnityEngine;
using Object = System.Object;

public class RYStarCollection : MonoBehaviour
{
    [SerializeField] private Renderer mRenderer;
    
    /// <summary>
    /// Pool flag: true from StartAnimation until a completion handler clears it, so isAvailable is
    /// false for the whole flight.
    /// </summary>
    private bool isInUse = false;
    private bool m_isReward = false;
    /// <summary>
    /// Slot taken from RYGamePlayer in moveItemNew; moveToGoalPanel hands it back before the final
    /// move.
    /// </summary>
    private Vector3 mAllocatedPosition;
    
    RewardTypes m_reward;

    public GameObject m_spriteObject;
    public SpriteRenderer m_sprite;
    
    [SerializeField] private TrailRenderer m_trail;
    [SerializeField] private GameObject m_starSpine;
    [SerializeField] private Sprite m_starSpriteImage;
    [SerializeField] private ParticleSystem m_partSystem;
    
    [SerializeField] private SpriteRenderer yellowBackground;
    [SerializeField] private SpriteRenderer redBackground;
    
    public bool isAvailable()
    {
        return !isInUse;
    }

    /// <summary>
    /// Non-reward objects shrink and move to a goal slot before animationDone runs. Reward objects
    /// scale in place and fade the sprite alpha from 1 to 0 over 0.6s, then animationDone runs.
    /// </summary>
    void onAnimComplete()
    {
        RYGamePlayScreen gp = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        
        if (!m_isReward)
        {
            this.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.4f);

            // Slot index: 1 if any recipe goal exists, plus each non-recipe goal before the first
            // collectible or the first non-recipe goal with SubType 6. For example, [Recipe,
            // Score, Collectible] gives 1 + 1 = 2.
            var temp = 0;

            var details = RYGamePlayer.SharedInstance().GOAL_DETAILS;
            for (int index = 0; index < details.Count; index++)
            {
                if (details[index].GOAL_TYPE == GoalType.eRecipe)
                {
                    temp++;
                    break;
                }
            }
            for (int index = 0; index < details.Count; index++)
            {
                if (details[index].GOAL_TYPE == GoalType.eCollectible)
                {
                    break;
                }

                if (details[index].GOAL_TYPE != GoalType.eRecipe)
                {
                    if (details[index].SubType == 6)
                    {
                        break;
                    }
                    temp = temp + 1;
                }
            }

            this.transform.DOMove(gp.getGoalPosition(temp), 0.4f).OnComplete(animationDone).SetEase(Ease.Linear);
        }
        else
        {
            var hashtab = new Hashtable();
            hashtab["time"] = 0.4f;
            hashtab["islocal"] = true;
            
            Vector3 finalScale;
            if (m_reward != Almevia.RewardTypes.eStars)
            {
                hashtab["scale"] = new Vector3(1.5f, 1.5f, 1.5f);
                finalScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                hashtab["scale"] = new Vector3(1.0f, 1.0f, 1.0f);
                finalScale = new Vector3(1f, 1f, 1f);
            }

            this.transform.DOScale(finalScale, 0.4f);
            DOTween.To(changeAlpha, 1, 0.0f, 0.6f).OnComplete(animationDone);
        }
    }

    /// <summary>
    /// Setter used by DOTween.To; it changes only the sprite's alpha, so the sprite keeps its tint.
    /// </summary>
    void changeAlpha(float val)
    {
        var color = m_sprite.color;
        color.a = val;
        m_sprite.color = color;
    }
    
    /// <summary>
    /// Resets alpha, trail and flags so the next StartAnimation begins from a clean state.
    /// </summary>
    void animationDone()
    {
        if (!m_isReward)
        {
            RYGamePlayer.SharedInstance().updateStarsGoalsPanel();
        }
        gameObject.SetActive(false);

        changeAlpha(1f);
        m_trail.gameObject.SetActive(false);
        
        isInUse = false;
        m_isReward = false;
    }

    /// <summary>
    /// m_finalDestionation must already be set, as itemCollectionAnimation does. The path passes
    /// through it and ends at the reserved slot over 0.8s.
    /// </summary>
    void moveItemNew()
    {
        mAllocatedPosition = RYGamePlayer.SharedInstance().getAvailablePositionForCollection();

        var endValues = new[] {m_finalDestionation, mAllocatedPosition};
        gameObject.transform.DOPath(endValues, 0.8f, PathType.CatmullRom).OnComplete(moveCompletedNew).SetEase(Ease.Linear);
        this.transform.DOScale(gameObject.transform.localScale * 1.5f, 0.6f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Ends the main chain. Scale is zeroed before deactivation, so nothing shows until
    /// StartAnimation sets the scale to 0.5 again.
    /// </summary>
    void moveCompleted()
    {
        gameObject.transform.localScale = Vector3.zero;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
        if (!m_isReward)
        {
            RYGamePlayer.SharedInstance().updateStarsGoalsPanel();
        }
        gameObject.SetActive(false);

        changeAlpha(1f);
        m_trail.gameObject.SetActive(false);
        
        isInUse = false;
        m_isReward = false;
    }

    /// <summary>
    /// Grows the object, replays particles and fades the backgrounds in, then the coroutine waits
    /// before the final flight.
    /// </summary>
    void moveCompletedNew()
    {
        this.transform.DOScale(gameObject.transform.localScale * 1.8f, 0.4f).SetEase(Ease.Linear);
        m_partSystem.Play();
        animateImageAlpha();
        
        StartCoroutine(moveToGoalPanel());
    }

    /// <summary>
    /// Unlike onAnimComplete, the scan stops only at a collectible goal with SubType 6. For
    /// [Recipe, Score, Collectible(6)]: temp is 1 after the first loop, Score adds 1, and the loop
    /// breaks, giving slot 2.
    /// </summary>
    Vector3 destinationPosition()
    {
        Vector3 des = new Vector3(-2.5f, 5f, 0);
        RYGamePlayScreen gp = RYUserInterfaceManager.SharedInstance()
            .GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
        
        var temp = 0;

        var details = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for (int index = 0; index < details.Count; index++)
        {
            if (details[index].GOAL_TYPE == GoalType.eRecipe)
            {
                temp++;
                break;
            }
        }

        for (int index = 0; index < details.Count; index++)
        {
            if (details[index].GOAL_TYPE == GoalType.eCollectible && details[index].SubType == 6)
            {
                break;
            }
            if (details[index].GOAL_TYPE != GoalType.eRecipe)
            {
                temp = temp + 1;
            }
        }

        // Any exception thrown here, including from a failed screen lookup or cast, leaves the
        // fallback (-2.5, 5, 0).
        try
        {
            des = gp.getGoalPosition(temp);
        }
        catch (Exception)
        {
            
        }
        return des;
    }

    void animateImageAlpha()
    {
        yellowBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
    }

    void animateAlphaComplete()
    {
    }
    
    /// <summary>
    /// The 1.6s wait keeps the object parked at its slot. The slot is released before the object
    /// leaves so another collectible can reuse it.
    /// </summary>
    IEnumerator moveToGoalPanel()
    {
        yield return new WaitForSeconds(1.6f);
        RYGamePlayer.SharedInstance().addToAvailablePosition(mAllocatedPosition);
        m_partSystem.Stop();
        yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        this.transform.DOMove(destinationPosition(), 0.8f).OnComplete(moveCompleted).SetEase(Ease.Linear);
        // The zero z-scale flattens the object as it shrinks into the goal panel.
        this.transform.DOScale(new Vector3(0.27f, 0.27f, 0.0f), 0.6f).SetEase(Ease.Linear);
    }

    private Vector3 m_finalDestionation;
    public void StartAnimation(Vector3 srcPos,Vector3 destPos,RewardTypes rewardType,bool isReward = false)
    {
        // Kills leftover spine scaling from an earlier CollectionAnim before resetting to scale
        // one.
        m_starSpine.gameObject.transform.DOKill();
        m_starSpine.gameObject.transform.localScale = Vector3.one;
        
        
        // Both backgrounds start fully transparent because CollectionAnim fades them to 1.
        var yColor = yellowBackground.color;
        yColor.a = 0;
        yellowBackground.color = yColor;
        
        yColor = redBackground.color;
        yColor.a = 0;
        redBackground.color = yColor;
        
        if (!isReward)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01);
        }
        
        m_reward = rewardType;
        // Star rewards show the spine object and hide the sprite; other rewards do the opposite.
        if (rewardType == RewardTypes.eStars)
        {
            m_sprite.enabled = false;
            m_starSpine.SetActive( true );
            mRenderer.sortingOrder = 41;
        }
        else
        {
            m_sprite.enabled = true;
            m_starSpine.SetActive( false );
        }
        
        this.DOKill();
        // Flags and position are set before activation so the object never shows at its old place.
        transform.localScale = Vector3.one/2.0f;
        isInUse = true;
        m_isReward = isReward;
        gameObject.transform.position = srcPos;
        gameObject.SetActive(true);
        CollectionAnim();
    }
    
    /// <summary>
    /// Rows cycle through three drop sounds. A negative row gives a negative remainder in C#, so no
    /// case matches and no sound plays.
    /// </summary>
    void playLevelCompleteAnimationForEachRow(int row)
    {
        switch (row %3)
        {
            case 0:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_01);
                break;
            case 1:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_02);
                break;
            case 2:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_03);
                break;
        }
    }

    void itemCollectionAnimation(Vector3 pos)
    {
        m_finalDestionation = pos;
        moveItemNew();
    }

    void CollectionAnim()
    {
        // Start and middle are the current position and the end is 0.25 lower in y, so the object
        // makes a small dip in 0.4s.
        var endValues = new Vector3[3];
        endValues[0] = gameObject.transform.position;
        endValues[1] = gameObject.transform.position;
        endValues[2] = gameObject.transform.position;
        endValues[2].y -= 0.5f;
        endValues[2].y += 0.25f;
        
        animateImageAlpha();
        m_partSystem.Play();
        m_starSpine.transform.DOScale(Vector3.one * 1.5f, 0.2f).SetEase(Ease.Linear);
        gameObject.transform.DOPath(endValues, 0.4f, PathType.CatmullRom).OnComplete(pulledOut).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Background tweens are killed first so the fade-in from CollectionAnim cannot override the
    /// near-instant fade-out.
    /// </summary>
    void pulledOut()
    {
        m_partSystem.Stop();
        yellowBackground.DOKill();
        redBackground.DOKill();
        yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        var endValues = new Vector3[3];
        endValues[0] = gameObject.transform.position;

        endValues[2] = destinationPosition();
        // The control point is the midpoint pushed 0.7 left or right at random, giving the curve a
        // sideways bow.
        endValues[1] = (endValues[0] + endValues[2]) / 2f;
        var midX = endValues[1].x;
        var height = 2f * Camera.main.orthographicSize;
        var width = height * Camera.main.aspect;
        var offsetX = UnityEngine.Random.Range(0, 2) != 0 ? -0.7f : 0.7f;
        // If the bow plus a 0.5 margin would leave the visible half-width, it flips sides. With
        // orthographicSize 5 and aspect 0.5625, the half-width is 2.8125; midX 2.5 + 0.7 gives
        // 3.7, so midX becomes 1.8.
        if (Mathf.Abs(midX + offsetX) + 0.5f > width / 2f) midX += -1 * offsetX;
        else midX += offsetX;
        endValues[1].x = midX;
        
        // The 0.4s delay and InCirc ease hold the object briefly, then speed it toward the goal.
        gameObject.transform.DOPath(endValues, 0.8f, PathType.CatmullRom).OnComplete(moveCompleted).SetDelay(0.4f).SetEase(Ease.InCirc);
    }
}
