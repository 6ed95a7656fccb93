/*
 * Runs a collectible piece on a grid cell: a napkin, blueberry jam, or one of four table cloths.
 * setCollectible records the id and chooses the skeleton, skin and looping animation.
 * collectCollectible reports the pickup and clears the id, then chains DOTween tweens that spin
 * and grow the piece and then move and shrink it toward a goal slot. The fade, pulse and stop
 * methods return early for the four cloth ids. A cloth needs SetAnimation before setCollectible is
 * called with its flag set, because the cloth path plays the name that SetAnimation stores.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;

public class RYCollectible : MonoBehaviour
{
    /// <summary>
    /// Sorting order is 4 from Awake, rises to 45 while the piece flies, and can be set directly
    /// through SetOrderInLayer.
    /// </summary>
    [SerializeField] private Renderer mRenderer;
    [SerializeField] private cellSpinAnimationModel m_collectibleSpine;
    [SerializeField] private Almevia.Collectibles m_collectibleId;
    private Almevia.Collectibles m_temporaryCollectibleId;
    /// <summary>
    /// Scale captured in setCollectible; stopTween restores it after an iTween pulse is cut short.
    /// </summary>
    private Vector3 intialScale;
    private bool isSimpleAnimationRunning ;
    /// <summary>
    /// Animation name chosen by SetAnimation. It is played once when the cloth is set up and again
    /// after the staggered delay in AnimateTableCloth.
    /// </summary>
    private string mTableClothAnimationName = string.Empty;
    private SkeletonDataAsset mTaleClothSkeletonData;
    private Vector3 mlocalScaleOfTableCloth;

    //method to change the alpha of collectible(napkin)
    public void fadeCollectible()
    {
        // Cloth ids are never dimmed; the same four-id check guards every alpha and pulse method.
        if (m_collectibleId == Almevia.Collectibles.ePurpleCrisCross || m_collectibleId == Almevia.Collectibles.eBlueCrisCross1 || m_collectibleId == Almevia.Collectibles.eBlueCrisCross2 || m_collectibleId == Almevia.Collectibles.eBlueChecks)
            return;

        Color col = Color.white;
        // Half alpha dims a napkin. resetNapkinAlpha and the animate methods set it back to 1.
        col.a = 0.5f;
        m_collectibleSpine.changecol(col);
    }

    /*
     * awake method to set up the mrenderer and the sprite for napkins and jam 
     */
    public void Awake()
    {
        // Napkin skeleton is the starting asset; updateSprite swaps in the jam or cloth skeleton
        // by id. The cloth data is cached here for those later swaps.
        SkeletonDataAsset asset1 = RYCellDisplayManager.SharedInstance().getNapkinSkeletonData();
        mTaleClothSkeletonData = RYCellDisplayManager.SharedInstance().GetTableClothSkeletonData();
        m_collectibleSpine.setSkeletonAsset(asset1, null);
        mRenderer.sortingOrder = 4;
        mlocalScaleOfTableCloth = new Vector3(0.7f, 0.7f, 1);
    }

    public void animateCollectible()
    {
        if (m_collectibleId == Almevia.Collectibles.ePurpleCrisCross || m_collectibleId == Almevia.Collectibles.eBlueCrisCross1 || m_collectibleId == Almevia.Collectibles.eBlueCrisCross2 || m_collectibleId == Almevia.Collectibles.eBlueChecks)
            return;
        
        Color col = Color.white;
        col.a = 1f;
        m_collectibleSpine.changecol(col);
        isSimpleAnimationRunning = true ;
        // PunchScale with a negative amount squeezes the piece by a quarter in x and y and springs
        // back over 1.6 seconds, looping until stopTween.
        Hashtable ht = new Hashtable();
        ht["time"] = 1.6f;
        ht["islocal"] = true;
        ht["amount"] = new Vector3(-0.25f, -0.25f, 0.0f);
        ht["easetype"] = iTween.EaseType.linear;
        ht["looptype"] = iTween.LoopType.loop;
        iTween.PunchScale(gameObject, ht);

    }
        

    /// <summary>
    /// Plays a bounded number of pulses. While round is below 3, iTween calls this method again on
    /// completion with round + 1. Starting at 1 runs rounds 1, 2 and 3, three pulses; starting at 0
    /// gives four.
    /// </summary>
    public void animateCollectibleOnce(int round)
    {
        if (m_collectibleId == Almevia.Collectibles.ePurpleCrisCross || m_collectibleId == Almevia.Collectibles.eBlueCrisCross1 || m_collectibleId == Almevia.Collectibles.eBlueCrisCross2 || m_collectibleId == Almevia.Collectibles.eBlueChecks)
            return;
        
        Color col = Color.white;
        col.a = 1f;
        m_collectibleSpine.changecol(col);
        
        Hashtable ht = new Hashtable();
        isSimpleAnimationRunning = true ;
        ht["time"] = 1.6f;
        ht["islocal"] = true;
        ht["amount"] = new Vector3(-0.25f, -0.25f, 0.0f);
        ht["easetype"] = iTween.EaseType.linear;
        
        if (round < 3)
        {
            // iTween finds this callback by name on the target object, so renaming the method
            // breaks the chain.
            ht["oncomplete"] = "animateCollectibleOnce";
            ht["oncompleteparams"] = round + 1;
            ht["oncompletetarget"] = gameObject;
        }
        
        iTween.PunchScale(gameObject, ht);
    }

    //to stop the tween when the user is doing a swipe
    public void stopTween()
    {
        if (m_collectibleId == Almevia.Collectibles.ePurpleCrisCross || m_collectibleId == Almevia.Collectibles.eBlueCrisCross1 || m_collectibleId == Almevia.Collectibles.eBlueCrisCross2 || m_collectibleId == Almevia.Collectibles.eBlueChecks)
            return;
        
        isSimpleAnimationRunning = false ;
        // Stopping leaves the scale mid-punch, so the scale recorded in setCollectible is put
        // back.
        iTween.Stop(gameObject);
        gameObject.transform.localScale = intialScale;
    }

    public void collectCollectible ()
    {
        // eNone means the cell is empty or already collected, so a repeat call adds nothing to the
        // goal count.
        if (m_collectibleId == Almevia.Collectibles.eNone) 
        {
            //DO NOTHING
        } 
        else 
        {
            Color col = Color.white;
            col.a = 1f;
            m_collectibleSpine.changecol(col);
            // Id is reported before being cleared. After clearing to eNone, later updateSprite
            // calls hide the spine once the flight ends.
            m_temporaryCollectibleId = m_collectibleId;
            RYGamePlayer.SharedInstance ().collectedCollectible (m_temporaryCollectibleId, 1);
            m_collectibleId = Almevia.Collectibles.eNone;
            resetNapkinAlpha ();
            StartCoroutine (collectibleCollectionAnimation ());
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cookies_collection, false, 0f, 1f, 1f);
        }
    }

    //method to take the colleted collectible to the goal bar
    IEnumerator collectibleCollectionAnimation()
    {
        // Waits one frame before starting the tweens.
        yield return null;
        Color c = Color.white;
        c.a = 1.0f;
        m_collectibleSpine.changecol(c);
        Vector3 initialScale = gameObject.transform.localScale;
        // Punch with vibrato 10 and elasticity 1 over one second, run alongside a relative 360
        // degree spin and a growth to 1.8 times the starting scale over 0.8 seconds. The growth's
        // completion starts moveCollectible.
        gameObject.transform.DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f) , 1f, 10,1f).SetEase(Ease.InBounce);

        gameObject.transform.DORotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.Fast).SetRelative();
        Tweener t = gameObject.transform.DOScale(initialScale * 1.8f, 0.8f);
        t.OnComplete(moveCollectible);

        mRenderer.sortingOrder = 45;
    }

    //find the goal to move to
    Vector3 destinationPosition()
    {
        // Fallback target, kept when the goal lookup throws, for example when no game scene is
        // found.
        Vector3 pos = new Vector3(-2.5f, 5, 0);
        RYGamePlayScreen gameScene = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy (Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
        int count = 0;
        List<GoalDetail> goals = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        // Slot index: every recipe goal together takes one slot, counted once here. Then each
        // non-recipe goal before the first collectible goal adds one. Goals recipe, recipe,
        // another type, collectible give 1 + 1 = 2.
        for (int i = 0; i < goals.Count; i++)
        {
            if (goals[i].GOAL_TYPE == Almevia.GoalType.eRecipe)
            {
                count++;
                break;
            }
        }

        for (int i = 0; i < goals.Count; i++)
        {
            if (goals[i].GOAL_TYPE == Almevia.GoalType.eCollectible)
            {
                break;
            }
            if (goals[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
            {
                count++;
            }
        }
        try
        {
            // Any exception from the lookup is swallowed, and the default position is kept.
            pos = gameScene.getGoalPosition(count) ;
        }
        catch(Exception exp)
        {
        }
        return pos;
    }

    //move the collectible to the goal bar
    void moveCollectible()
    {
        // Move and shrink to 0.4 of the current scale run together, linear over 0.6 seconds. The
        // shrink's completion calls updateSprite, which hides the spine because the id is now
        // eNone. The move's completion plays the landing sound and refreshes the goals panel.
        resetNapkinAlpha();
		Tweener t = transform.DOMove(destinationPosition(), 0.6f, false);
        t.SetEase(Ease.Linear);
        t.OnComplete(moveCompleted);
        Tweener t1 = transform.DOScale(gameObject.transform.localScale * 0.4f, 0.6f);
        t1.SetEase(Ease.Linear);
        t1.OnComplete(updateSprite);
    }

    //remove the collectible
    void moveCompleted()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0f, 1f, 1f);
        updateSprite();
        RYGamePlayer.SharedInstance().updateCollectibleGoalsPanel ();
    }

    /// <summary>
    /// Current id, which reads eNone after collection.
    /// </summary>
    public Almevia.Collectibles COLLECTIBLE_ID
    {
        get 
        {
            return m_collectibleId;
        }

    }

    //set the id of the collectible in the cell
    public void setCollectible (Almevia.Collectibles id, bool b = false)
    {
        // Recorded before any tween can change the scale.
        intialScale = gameObject.transform.localScale;
        
        m_collectibleId = id;
        // True selects the table cloth path, which also counts the goal right away.
        if (b)
        {
            UpdateSpriteForTableCloth ();
        }
        else
        {
            updateSprite();
        }
    }

    public void resetNapkinAlpha ()
    {
        if (m_collectibleId == Almevia.Collectibles.ePurpleCrisCross || m_collectibleId == Almevia.Collectibles.eBlueCrisCross1 || m_collectibleId == Almevia.Collectibles.eBlueCrisCross2 || m_collectibleId == Almevia.Collectibles.eBlueChecks)
            return;
        
        ///set the alpha in case of napkin
        Color col = Color.white ;
        col.a = 1 ;
        m_collectibleSpine.changecol (col);

    }

    /// <summary>
    /// Only ids other than jam and the cloths reach the play call, which runs "light_fly" once. It
    /// plays only when the spine alpha is exactly 1, so a napkin dimmed by fadeCollectible stays
    /// still.
    /// </summary>
    public void playWaveAnimation ()
    {
        if (m_collectibleSpine != null)
        {
            {
                string animationName = "light_fly";

                if(m_collectibleId == Almevia.Collectibles.eBlueberryJam)
                {
                    animationName = "b_lvl_4_idle" ;
                }
                else
                {
                    animationName = "light_fly";
                    if (m_collectibleId == Almevia.Collectibles.eBlueberryJam)
                    {
                        animationName = "b_lvl_4_idle" ;
                    }
                    else if (m_collectibleId == Almevia.Collectibles.ePurpleCrisCross || m_collectibleId == Almevia.Collectibles.eBlueCrisCross1 || m_collectibleId == Almevia.Collectibles.eBlueCrisCross2 || m_collectibleId == Almevia.Collectibles.eBlueChecks)
                    {
                        return;
                    }
                    else 
                    {
                        animationName = "light_fly";
                        
                    }

                    Almevia.GridColor activeLevelColor = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                    if (m_collectibleSpine.SPINE_COLOR.a == 1)
                    {
                        m_collectibleSpine.playAnimationNoRandom(animationName, false, (bool val) =>
                        {
                            
                        }, 1.0f, true);
                    }
                    
                }

            }
        }
    }
    //update the image deoending upon the collt.
    void updateSprite()
    {
        
        // An empty or collected cell hides the spine instead of playing anything.
        if(m_collectibleId == Almevia.Collectibles.eNone)
        {
            m_collectibleSpine.gameObject.SetActive(false);
        }
        else
        {

            m_collectibleSpine.gameObject.SetActive(true);
            string animationName;

            if(m_collectibleId == Almevia.Collectibles.eBlueberryJam)
            {
                // Jam borrows the blueberry blocker skeleton and its idle animation.
                var skeletonAsset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(Almevia.IngredientBlockers.eBlueberry);
                m_collectibleSpine.setSkeletonAsset(skeletonAsset, null);
                animationName = "b_lvl_4_idle" ;
                m_collectibleSpine.playAnimation(animationName, true, null, 1.0f, true);
            }
            else if (m_collectibleId == Almevia.Collectibles.ePurpleCrisCross || m_collectibleId == Almevia.Collectibles.eBlueCrisCross1 || m_collectibleId == Almevia.Collectibles.eBlueChecks || m_collectibleId == Almevia.Collectibles.eBlueCrisCross2)
            {
                // Each cloth id picks its own skin from the cached cloth skeleton; any other id
                // leaves the skin unchanged.
                m_collectibleSpine.setSkeletonAsset(mTaleClothSkeletonData, null);
                switch (m_collectibleId)
                {
                case Almevia.Collectibles.ePurpleCrisCross:
                    m_collectibleSpine.changeSkin("table_cloth2") ;
                    break;
                case Almevia.Collectibles.eBlueCrisCross1:
                    m_collectibleSpine.changeSkin("table_cloth3") ;
                    break;
                case Almevia.Collectibles.eBlueChecks:
                    m_collectibleSpine.changeSkin("table_cloth4") ;
                    break;
                case Almevia.Collectibles.eBlueCrisCross2:
                    m_collectibleSpine.changeSkin("table_cloth5") ;
                    break;
                }
                animationName = "idle";
                m_collectibleSpine.playAnimation(animationName, true, null, 1.0f, true);
            }
            else
            {
                animationName = "light_idle";
                Almevia.GridColor activeLevelColor = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                m_collectibleSpine.playAnimation(animationName, true, null, 1.0f, true);
            }
            
        }
            
    }

    public void UpdateTableClothGoal ()
    {
        // A cloth counts toward its goal as soon as it is placed, through
        // UpdateSpriteForTableCloth, not when it is swiped.
        RYGamePlayer.SharedInstance ().collectedCollectible (m_collectibleId, 1);
        RYGamePlayer.SharedInstance().updateCollectibleGoalsPanel ();
    }

    public void PlayFlyAnimationForTableCloth ()
    {
        string animationName = "fly";
        m_collectibleSpine.playAnimationNoRandom(animationName, false, (bool b) =>  {
            
        }, 0.7f, false);
    }

    private IEnumerator AnimateTableCloth()
    {
        // Shared delay grows by 0.1 per cloth and is clamped to 0 to 1. Starting from 0,
        // successive cloths wait 0.1, 0.2 and so on, capped at one second, which staggers them.
        float time = RYGamePlayer.SharedInstance().TABLE_CLOTH_ANIMATION_TIME;
        time += 0.1f;
        string animationName = "idle";
        time = Mathf.Clamp(time, 0, 1);
        RYGamePlayer.SharedInstance().TABLE_CLOTH_ANIMATION_TIME = time;

        yield return new WaitForSeconds(time);
        {
            // Restores the 0.7 scale that ResetTableClothSize had set to zero, then replays the
            // chosen animation. Its callback runs updateSprite, which switches to the looping
            // idle.
            m_collectibleSpine.transform.localScale = mlocalScaleOfTableCloth;
            m_collectibleSpine.playAnimationNoRandom(mTableClothAnimationName, false, (bool val) => {
                updateSprite () ;
            }, 1.0f, false);
        }
    }

    void UpdateSpriteForTableCloth ()
    {
        if (m_collectibleId == Almevia.Collectibles.eNone)
        {
            m_collectibleSpine.gameObject.SetActive (false) ;
        }
        else
        {
            string animationName = "idle";
            // Goal is counted before any visuals change.
            UpdateTableClothGoal ();
            
            m_collectibleSpine.setSkeletonAsset (mTaleClothSkeletonData, null);
            switch (m_collectibleId)
            {
            case Almevia.Collectibles.ePurpleCrisCross:
                m_collectibleSpine.changeSkin ("table_cloth2");
                break;
            case Almevia.Collectibles.eBlueCrisCross1:
                m_collectibleSpine.changeSkin ("table_cloth3");
                break;
            case Almevia.Collectibles.eBlueChecks:
                m_collectibleSpine.changeSkin ("table_cloth4");
                break;
            case Almevia.Collectibles.eBlueCrisCross2:
                m_collectibleSpine.changeSkin ("table_cloth5");
                break;
            }

            m_collectibleSpine.gameObject.SetActive (true) ;
            // The spine is still at zero scale from SetAnimation, so this first play stays hidden
            // until the coroutine restores the scale.
            m_collectibleSpine.playAnimationNoRandom(mTableClothAnimationName, false, (bool val) => {
                
            }, 0.5f, true);

            StartCoroutine (AnimateTableCloth());
            
        }
    }

    public void SetAnimation (Almevia.Positions inPos, bool inIsDirectionBased)
    {
        string animationName = string.Empty;
        if (inIsDirectionBased)
        {
            animationName = RYCellDisplayManager.SharedInstance ().GetAnimationNamesForTableCloth (inPos);
        }
        else
        {
            // Integer Range excludes the upper bound, giving 0 to 7, cast to the first eight
            // Positions values.
            int index = UnityEngine.Random.Range (0, 8);
            inPos = (Almevia.Positions)index;
            animationName = RYCellDisplayManager.SharedInstance ().GetAnimationNamesForTableCloth (inPos);
            
        }

        mTableClothAnimationName = string.Format("{0}", animationName);
        ResetTableClothSize ();

    }

    private void ResetTableClothSize ()
    {
        // Zero scale hides the cloth until AnimateTableCloth sets it to 0.7.
        m_collectibleSpine.transform.localScale = Vector3.zero;
    }
    public void PlayFinalAnimationForTableCloth ()
    {
        // From makes the tween start at 1.1 times the current scale and settle back over 1.4
        // seconds with an overshoot ease.
        transform.DOScale (transform.localScale * 1.1f, 1.4f).From ().SetEase (Ease.OutBack);
    }

    public void SetOrderInLayer (int inOrder)
    {
        mRenderer.sortingOrder = inOrder;
    }
	
    
}
