/*
 * Animates one pooled star or reward sprite. StartAnimationNew claims the piece and pops it
 * straight up to a random height. onAnimComplete then either flies it into a goal slot or scales
 * and fades it where it is, and animationDone returns it to the pool. A second chain runs
 * itemCollectionAnimation, moveItemNew, moveCompletedNew, moveToGoalPanel and moveCompleted: it
 * swoops along a curve, pauses, then shrinks into the slot that destinationPosition finds. isInUse
 * marks the piece as taken until either end step runs, and m_isReward decides whether the goal
 * panel is refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using UnityEngine;

public class RYStarPiece : MonoBehaviour
{
    bool isInUse = false;
    private bool m_isReward;
    private RewardTypes m_reward;

    public bool isAvailable()
    {
        return !isInUse;
    }

    [SerializeField]
    private TrailRenderer m_trail;
    public GameObject m_spriteObject;
    public SpriteRenderer m_sprite;

    private void onAnimComplete()
    {
        RYGamePlayScreen gameScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;

        if (!m_isReward)
        {
            transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.4f);

            Hashtable config = new Hashtable();
            config["time"] = 0.4f;
            config["easetype"] = iTween.EaseType.linear;
            // The slot index counts one slot if any recipe goal exists, then one per non-recipe
            // goal listed before the first collectible or subtype-6 goal. Example: goals [recipe,
            // blocker subtype 2, collectible] give 1 from the first loop, then 2 after the
            // blocker, and the loop stops at the collectible.
            int goalIndex = 0;
            List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
            for(int i = 0; i < goalDetails.Count; i++)
            {
                GoalDetail golDetail = goalDetails[i];
                if(goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
                {
                    goalIndex += 1;
                    break;
                }
            }

            for (int i = 0; i < goalDetails.Count; i++)
            {
                GoalDetail goalDetail = goalDetails[i];
                if (goalDetails[i].GOAL_TYPE == GoalType.eCollectible)
                {
                    break;
                }
                else if (goalDetail.GOAL_TYPE != GoalType.eRecipe)
                {
                    if (goalDetail.SubType == 6)
                        break;
                    goalIndex ++;
                }
                
            }

            config["position"] = gameScreen.getGoalPosition(goalIndex);
            config["oncompletetarget"] = gameObject;
            config["oncomplete"] = "animationDone";

            transform.DOMove(gameScreen.getGoalPosition(goalIndex), 0.4f).OnComplete(animationDone).SetEase(Ease.Linear);
        }
        else
        {
            // Rewards stay in place: non-star rewards grow to 1.5 and stars to 1, while alpha
            // fades from 1 to 0 over 0.6 s, so animationDone follows the fade rather than the
            // scale.
            Hashtable config = new Hashtable();
            config["time"] = 0.4f;
            config["islocal"] = true;
            Vector3 scale;

            if (m_reward != RewardTypes.eStars)
            {
                config["scale"] = new Vector3(1.5f, 1.5f, 1.5f);
                scale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                config["scale"] = new Vector3(1f, 1f, 1f);
                scale = new Vector3(1f, 1f, 1f);
            }

            transform.DOScale(scale, 0.4f);
            DOTween.To(changeAlpha, 1f, 0, 0.6f).OnComplete(animationDone);
        }
    }

    void changeAlpha(float val)
    {
        Color curColor = m_sprite.color;
        curColor.a = val;
        m_sprite.color = curColor;
    }

    /// <summary>
    /// Resets the piece for reuse. Alpha goes back to 1 so the next use is visible after a reward
    /// fade, the trail is hidden, and both flags are cleared.
    /// </summary>
    void animationDone()
    {
        if (!m_isReward)
        {
            RYGamePlayer.SharedInstance().updateStarsGoalsPanel();
        }

        gameObject.SetActive(false);
        changeAlpha(1);
        m_trail.gameObject.SetActive(false);
        isInUse = false;
        m_isReward = false;
    }

    void rotateStar()
    {
       
        Hashtable rotate = new Hashtable();
        rotate["time"] = 2.0f;
        rotate["amount"] = new Vector3(0, 0, 0.5f);
        rotate["islocal"] = true;
        rotate["looptype"] = iTween.LoopType.loop;
        rotate["easetype"] = iTween.EaseType.linear;
        iTween.RotateBy(m_spriteObject, rotate);
    }

    /// <summary>
    /// Path runs through the stored target, then to (0, -1.5, 0), in 0.8 s. The 20-degree punch
    /// waits 0.9 s, until the path has ended.
    /// </summary>
    void moveItemNew()
    {               
        transform.DOPath(new Vector3[] { m_finalDestionation, new Vector3(0f, -1.5f, 0f) }, 0.8f, PathType.CatmullRom, PathMode.Full3D, 10)
             .OnComplete(moveCompletedNew).SetEase(Ease.Linear);

        transform.DOScale(gameObject.transform.localScale * 1.5f, 0.6f).SetEase(Ease.Linear);

        transform.DOPunchRotation(new Vector3(0f, 0f, 20f), 0.6f, 0, 0f).SetEase(Ease.Linear).SetDelay(0.9f).OnComplete(() => { });
    }

    /// <summary>
    /// Collapses scale to zero and plays the collect sound before the same reset that animationDone
    /// does.
    /// </summary>
    void moveCompleted()
    {
        gameObject.transform.localScale = Vector3.zero;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false);
        if (!m_isReward)
        {
            RYGamePlayer.SharedInstance().updateStarsGoalsPanel();
        }
        gameObject.SetActive(false);
        changeAlpha(1);
        m_trail.gameObject.SetActive(false);
        isInUse = false;
        m_isReward = false;
    }

    void moveCompletedNew()
    {
        transform.DOScale(gameObject.transform.localScale * 1.8f, 0.6f).SetEase(Ease.Linear);
        StartCoroutine(moveToGoalPanel());
    }

    /// <summary>
    /// Builds the index like onAnimComplete, except the second loop stops at the first blocker goal
    /// with subtype 7 or more. If the screen lookup gives null or getGoalPosition throws, the catch
    /// keeps (-2.5, 5, 0).
    /// </summary>
    Vector3 destinationPosition()
    {
        Vector3 destPos = new Vector3(-2.5f, 5.0f, 0.0f);

        RYGamePlayScreen gameScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
        int goalIndex = 0;

        List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        
        for (int i = 0; i < goalDetails.Count; i++)
        {
            GoalDetail goalDetail = goalDetails[i];
            if (goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
            {
                goalIndex += 1;
                break;
            }
        }



        for (int i = 0; i < goalDetails.Count; i++)
        {
            if(goalDetails[i].GOAL_TYPE == GoalType.eBlockers && goalDetails[i].SubType >= 7)
            {
                break;
            }
            GoalDetail goalDetail = goalDetails[i];
            if (goalDetail.GOAL_TYPE != GoalType.eRecipe)
            {
                goalIndex++;
            }

        }

        try
        {
            destPos = gameScreen.getGoalPosition(goalIndex);   
        }
        catch
        {
            
        }
        return destPos;
    }

    /// <summary>
    /// Waits 1.4 s after the path ends, then flies to the slot in 0.8 s while shrinking to 0.27,
    /// with z scale going to 0.
    /// </summary>
    IEnumerator moveToGoalPanel()
    {
        yield return new WaitForSeconds(1.4f);
        transform.DOMove(destinationPosition(), 0.8f).OnComplete(moveCompleted).SetEase(Ease.Linear);
        transform.DOScale(new Vector3(0.27f, 0.27f, 0), 0.6f).SetEase(Ease.Linear);
    }

    private Vector3 m_finalDestionation;

    private void itemCollectionAnimation(Vector3 pos)
    {
        m_finalDestionation = pos;
        moveItemNew();
    }

    

    /// <summary>
    /// Row 4 gives 4 % 3 = 1, so the second clip plays. A negative row leaves a negative remainder
    /// that matches no case, so nothing plays.
    /// </summary>
    void playLevelCompleteAnimationForEachRow(int row)
    {
        switch(row % 3)
        {
            case 0:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_01, false);
                break;

            case 1:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_02, false);
                break;

            case 2:
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_movesdrop_03, false);
                break;
        }
    }


    /// <summary>
    /// destPos is overwritten, so the piece rises straight up from srcPos to a random y between 2
    /// and 4. Lives and gold bars skip the spin.
    /// </summary>
    public void StartAnimationNew(Vector3 srcPos, Vector3 destPos, RewardTypes rewardType, bool isReward = false)
    {
        waitTime = new WaitForSeconds(0.1f);

        m_reward = rewardType;
        if (rewardType == RewardTypes.eStars)
        {
            m_sprite.enabled = true;
        }
        else
        {
            m_sprite.enabled = true;
        }

        isInUse = true;

        m_isReward = isReward;

        iTween.Stop(gameObject);
        gameObject.transform.position = srcPos;
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);

        if (rewardType == RewardTypes.eLives)
        { }
        else if (rewardType == RewardTypes.eGoldBars)
        { }
        else
        {
            rotateStar();
        }
        gameObject.SetActive(true);

        // Trail time 0 keeps the trail from streaking from the last position to srcPos.
        // EnableTrailTimer restores it after 0.1 s.
        m_trail.time = 0;

        Vector3 scale;
        if (rewardType == RewardTypes.eStars)
        {
            scale = new Vector3(0.3f, 0.3f, 0.3f);
        }
        else
        {
            scale = new Vector3(0.6f, 0.6f, 0.9f);
        }
        transform.DOScale(scale, 0.4f);
        destPos = srcPos;

        destPos.y = UnityEngine.Random.Range(2f, 4f);
        transform.DOMove(destPos, 0.5f).OnComplete(onAnimComplete).SetEase(Ease.OutExpo);

        StartCoroutine(EnableTrailTimer());
    }

    WaitForSeconds waitTime;
    IEnumerator EnableTrailTimer()
    {
        yield return waitTime;
        m_trail.gameObject.SetActive(true);
        m_trail.sortingOrder = 20;
        m_trail.time = 0.2f;
    }
}
