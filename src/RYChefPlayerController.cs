/*
 * Builds a row of chef characters for the current level under the scene manager and drives their
 * animations through matches, booster fills, tutorials and the level-end sequence. GenerateChefs
 * must run first, because it fills mChefGenerated, the slot arrays and the stored edge positions
 * that every other method reads. Most per-ingredient work goes through
 * GetChefObjectFronIngredient, which scans the generated holders for the chef whose ingredient
 * type matches. OnMakingMatch sets mCurrentChar and starts a cooking animation whose completion
 * returns the chef to idle and clears mCooking, while RevertChefs polls the cooking,
 * booster-falling and grid-overlay flags before it restores colour, scale and sorting.
 * DeleteAllBoosterMeter tears everything down, destroys this object and clears the scene manager's
 * reference to it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using DG.Tweening.Core;
using Almevia.SpineController;


public class RYChefPlayerController : MonoBehaviour {

    /// <summary>
    /// Set to this component's own GameObject in GenerateChefs; every chef holder is parented under
    /// it, so hiding this object hides the whole row.
    /// </summary>
    private GameObject mChefPlaceHolders;
    /// <summary>
    /// Chef whose ingredient was matched last, set by OnMakingMatch. It stays null until the first
    /// match, and PlayChefAttentiveAnimation and DeleteAllBoosterMeter set it back to null.
    /// </summary>
    private RYChefAnimation mCurrentChar;
    private RYGamePlayScreen mGamePlay;
    /// <summary>
    /// Holders in left-to-right layout order. Index 0 and the last index are the edge chefs whose
    /// positions are kept in mFirstChefPos and mLastPos.
    /// </summary>
    public List<RYChefHolder> mChefGenerated;
    /// <summary>
    /// Transforms of the same holders. Only its count and whether it is null are read, by
    /// CoverFlowEffect and AnimateCoverFlow.
    /// </summary>
    private List<Transform> mChefReferences;
    private List<Vector3> mChefPositions;
    private GameObject mChef;
    /// <summary>
    /// World positions of the two edge chefs, captured once layout is finished, so
    /// ResetCornerChefPosition and AnimateCoverFlow can snap them back.
    /// </summary>
    private Vector3 mFirstChefPos;
    private Vector3 mLastPos;
    /// <summary>
    /// Chef currently playing the attentive animation. It is separate from mCurrentChar, which
    /// tracks the matched chef.
    /// </summary>
    private RYChefAnimation currentChef;
    private bool mAttentive;
    private bool mBoosterIsFalling;
    private bool mGridOverLayEnable;
    private bool mCooking;
    /// <summary>
    /// Five evenly spaced world slots centred on the origin, computed from the camera width in
    /// InitializemChefAnimationDataForIngredient.
    /// </summary>
    private Vector3[] mPlaceHolders;
    /// <summary>
    /// Three slots at y = -2, spaced more widely than mPlaceHolders.
    /// </summary>
    private Vector3[] mPlaceHoldersLevelEffect;
    /// <summary>
    /// Guards PlayDanceAnimationOnAllChefs so that level completion fires only once for each
    /// generated row; it is reset when the row is built.
    /// </summary>
    private bool mCalledOnce;
    private Vector3 mInitialPos = Vector3.zero;

    /// <summary>
    /// Written by callers and cleared by ResetCornerChefPosition and PlayChefAttentiveAnimation.
    /// CoverFlowEffect slides an edge chef only while this is true.
    /// </summary>
    public bool IS_ATTENTIVE_PLAYING
    {
        set
        {
            mAttentive = value;
        }
        get
        {
            return mAttentive;
        }
    }

    /// <summary>
    /// Set true by OnMakingMatch when a cooking animation starts and false by OnCompleteAnim.
    /// RevertChefs waits on it.
    /// </summary>
    public bool IS_COOKING_PLAYING
    {
        set
        {
            mCooking = value;
        }
        get
        {
            return mCooking;
        }
    }

    /// <summary>
    /// Only read here by RevertChefs, as one of the conditions that keep the reset waiting.
    /// </summary>
    public bool IS_BOOSTER_FALLING
    {
        set
        {
            mBoosterIsFalling = value;
        }
        get
        {
            return mBoosterIsFalling;
        }
    }

    /// <summary>
    /// While this is true, RevertChefs keeps waiting with no time limit.
    /// </summary>
    public bool IS_GRID_OVERLAY_ACTIVE
    {
        set
        {
            mGridOverLayEnable = value;
        }
        get
        {
            return mGridOverLayEnable;
        }
    }

    public RYChefAnimation CURRENT_CHEF
    {
        get { return mCurrentChar; }
    }

    /// <summary>
    /// Deactivating this object hides every chef at once. Several methods check activeSelf, so
    /// meter updates and coroutine starts also stop while it is hidden.
    /// </summary>
    public void setAllChefsVisiblity(bool val)
    {
        gameObject.SetActive(val);
    }

    /// <summary>
    /// Entry point that must run before any other method. It reparents the row under the scene
    /// manager, caches the gameplay screen, then builds and lays out the chefs.
    /// </summary>
    public void GenerateChefs()
    {
        mChefGenerated = new List<RYChefHolder>();
        mChefPlaceHolders = this.gameObject;
        mChefPlaceHolders.transform.SetParent(RYGameSceneManager.SharedInstance().transform);
        mGamePlay = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;

        InitializemChefAnimationDataForIngredient();
    }
    /// <summary>
    /// Returns the chef ids to spawn. When the grid config asks for the tutorial chef check and
    /// fewer than six chefs are unlocked up to the current level, the unlocked list is used;
    /// otherwise the level's own chef list is returned. For example, with the check on and four
    /// unlocked chefs those four are returned, and with six unlocked chefs the level list is
    /// returned.
    /// </summary>
    private List<int> GetListOfValidChefs()
    {
        List<int> list = new List<int>();

        List<int> unlockedChefs = RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        bool shouldCheckForTutorialChef = RYGridConfigManger.Instance().ShouldHaveTutorialChefCheck();
        //Add chefs which are in level but unlock level is lowest
        List<int> currentChef = new List<int>(RYGamePlayer.SharedInstance().CurrentChefList);
        if (currentChef != null)
        {
            for (int i = 0; i < currentChef.Count; i++)
            {
                //Add chef which are enable and able to unlock
                bool isValid = RYChefDetailManager.SharedInstance().IsCharacterUnlocked(currentChef[i]);
                if(isValid)
                    list.Add(currentChef[i]);
            }
        }
       
        if (shouldCheckForTutorialChef && unlockedChefs!=null && unlockedChefs.Count < 6)
            list = unlockedChefs;
        else
            list = currentChef;
        return list;
    }

    /// <summary>
    /// Marks the chefs' intro prefs as seen, computes the slot positions from the camera, spawns
    /// one holder per chef id, places each holder by chef count and gives each chef its own booster
    /// meter.
    /// </summary>
    private void InitializemChefAnimationDataForIngredient()
    {
        mCalledOnce = false;

        //Get list of chefs
        List<int> mCurrentChefs = GetListOfValidChefs();
        for(int i=0;i< mCurrentChefs.Count; i++)
        {
            int chefId = mCurrentChefs[i];
            int chefPurchaseLevel = RYUserConfigManager.SharedInstance().GetChefPurchasedLevel(chefId);
            int chefUnlockLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefUnlockLevel));
            // The keys combine the chef id with its purchased level or its unlock level. A stored
            // 1 is moved to 2; values of 0 or 2 are left unchanged.
            string purchaseKey = string.Format("chef_purchased_shown_{0}_{1}",chefId.ToString(), chefPurchaseLevel.ToString());
            string unlockKey = string.Format("chef_shown_{0}_{1}", chefId.ToString(), chefUnlockLevel.ToString());
            if (PlayerPrefs.GetInt(purchaseKey) == 1)
            {
                PlayerPrefs.SetInt(purchaseKey, 2);
            }
            if (PlayerPrefs.GetInt(unlockKey) == 1)
            {
                PlayerPrefs.SetInt(unlockKey, 2);
            }
        }
        int chefCount = mCurrentChefs.Count;

        // Orthographic world width is 2 × orthographicSize × aspect. For example, size 5 and
        // aspect 0.5625 give a height of 10 and a width of 5.625.
        Camera cam = Camera.main.GetComponent<Camera>();
        float amectHeight = 2f * cam.orthographicSize;
        float camWidth = amectHeight * cam.aspect;

        // With three or fewer chefs, one world unit is removed from the width, which slightly
        // narrows the spacing between slots.
        float padding = 0;
        if(chefCount <= 3)
            padding = 1;

        // Slot spacing is (width − padding) / 5. With width 5.625 and four or more chefs, the
        // spacing is 1.125, so the slots sit at x −2.25, −1.125, 0, 1.125 and 2.25. With padding 1
        // the spacing is 0.925.
        float movement = (camWidth - padding) / 5;
        mPlaceHolders = new Vector3[5];
        mPlaceHolders[2] = new Vector3(0f, 0f, 0f);
        mPlaceHolders[1] = new Vector3(mPlaceHolders[2].x - movement, mPlaceHolders[2].y, mPlaceHolders[2].z);
        mPlaceHolders[0]= new Vector3(mPlaceHolders[2].x - (2 * movement), mPlaceHolders[2].y, mPlaceHolders[2].z);
        mPlaceHolders[3]  = new Vector3(mPlaceHolders[2].x + movement, mPlaceHolders[2].y, mPlaceHolders[2].z);
        mPlaceHolders[4] = new Vector3(mPlaceHolders[2].x + (2 * movement), mPlaceHolders[2].y, mPlaceHolders[2].z);

        mPlaceHoldersLevelEffect = new Vector3[3];
        padding = 2;
        // The movement variable is reused here and now holds the three-slot spacing. With width
        // 5.625 it is (5.625 − 2) / 3 ≈ 1.208, and the four-chef layout below reads this value.
        movement = (camWidth - padding) / 3;
        mPlaceHoldersLevelEffect[1] = new Vector3(0, -2, 0);
        mPlaceHoldersLevelEffect[0] = new Vector3(mPlaceHoldersLevelEffect[1].x - movement, mPlaceHoldersLevelEffect[1].y, mPlaceHoldersLevelEffect[1].z);
        mPlaceHoldersLevelEffect[2] = new Vector3(mPlaceHoldersLevelEffect[1].x + movement, mPlaceHoldersLevelEffect[1].y, mPlaceHoldersLevelEffect[1].z);
         
        mChefReferences = new List<Transform>();
        mChefPositions = new List<Vector3>();

        for (int i = 0; i < chefCount; i++)
        {
            // One model is fetched from the spine animation controller for each chef id. A model
            // without a RYChefHolder is skipped, so mChefGenerated can end up shorter than
            // chefCount.
            RYChefHolder holder = Almevia.SpineController.RYSpineAnimationController.SharedInstance().GetChefModel().GetComponent<RYChefHolder>();
            if (holder != null)
            {
                holder.transform.parent = mChefPlaceHolders.transform;
                holder.mChefModel.AssignChefProperties(mCurrentChefs[i]);
                holder.mChefModel.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
                mChefGenerated.Add(holder);
                mChefReferences.Add(holder.transform);
            }
        }

        // Placement by count: one chef goes in the centre slot, two in slots 1 and 3, three in
        // slots 0, 2 and 4, and five fill every slot. With four chefs the inner pair is pulled
        // inward by movement / 3, which is about 0.403 for width 5.625, so the second chef sits at
        // x ≈ −0.722. Any other count leaves the holders where they were.
        switch (chefCount)
        {
            case 1:
                mChefGenerated[0].transform.position = mPlaceHolders[2];
                break;
            case 2:
                mChefGenerated[0].transform.position = new Vector3(mPlaceHolders[1].x, mPlaceHolders[1].y, mPlaceHolders[1].z);
                mChefGenerated[1].transform.position = new Vector3(mPlaceHolders[3].x, mPlaceHolders[3].y, mPlaceHolders[3].z);
                break;
            case 3:
                mChefGenerated[0].transform.position = mPlaceHolders[0];
                mChefGenerated[1].transform.position = mPlaceHolders[2];
                mChefGenerated[2].transform.position = mPlaceHolders[4];
                break;
            case 4:
                 mChefGenerated[0].transform.position = new Vector3(mPlaceHolders[0].x, mPlaceHolders[0].y, mPlaceHolders[0].z);
                 mChefGenerated[1].transform.position = new Vector3(mPlaceHolders[1].x + (movement / 3), mPlaceHolders[1].y, mPlaceHolders[1].z);
                 mChefGenerated[2].transform.position = new Vector3(mPlaceHolders[3].x - (movement / 3), mPlaceHolders[2].y, mPlaceHolders[2].z);
                 mChefGenerated[3].transform.position = new Vector3(mPlaceHolders[4].x, mPlaceHolders[4].y, mPlaceHolders[4].z);
                break;
            case 5:
                mChefGenerated[0].transform.position = mPlaceHolders[0];
                mChefGenerated[1].transform.position = mPlaceHolders[1];
                mChefGenerated[2].transform.position = mPlaceHolders[2];
                mChefGenerated[3].transform.position = mPlaceHolders[3];
                mChefGenerated[4].transform.position = mPlaceHolders[4];
                break;
        }
        for (int i = 0; i < chefCount; i++)
        {
            // Each chef starts at scale zero and stays invisible until PlayChefEnableAnimation or
            // OnMakingMatch scales it up. Its local position is lifted by 0.2.
            mChefGenerated[i].transform.localScale = Vector3.zero;
            mChefGenerated[i].transform.localPosition = new Vector3(mChefGenerated[i].transform.localPosition.x, mChefGenerated[i].transform.localPosition.y + 0.2f, mChefGenerated[i].transform.localPosition.z);
            mChefGenerated[i].gameObject.SetActive(true);
            // Each chef gets its own copy of the gameplay screen's progress bar, created under the
            // panel and placed at the chef's world position. When IsDeviceIPhoneX is true, the
            // copy is raised 30 local units.
            mChefGenerated[i].mChefModel.BOOSTER_METER = (Instantiate(mGamePlay.mProgressBarCollections.gameObject, mGamePlay.myPanel.transform) as GameObject).GetComponent<RYBoosterMeter>();
            if(RYUtilities.IsDeviceIPhoneX())
            {
                mChefGenerated[i].mChefModel.BOOSTER_METER.transform.position = mChefGenerated[i].mChefModel.transform.position;
                mChefGenerated[i].mChefModel.BOOSTER_METER.transform.localPosition = mChefGenerated[i].mChefModel.BOOSTER_METER.transform.localPosition + new Vector3(0, 30, 0);
            }
            else
                mChefGenerated[i].mChefModel.BOOSTER_METER.transform.position = mChefGenerated[i].mChefModel.transform.position;
            
            mChefGenerated[i].mChefModel.BOOSTER_METER.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            mChefGenerated[i].mChefModel.UpdateBoosterImages();
            mChefPositions.Add(mChefGenerated[i].transform.position);
        }

        // The meters are hidden right after they are created; later calls show them again.
        DisableAllBoosterMeters();

        // When IsDeviceIPhoneX is true, the whole row's local y is set to 30.
        if(RYUtilities.IsDeviceIPhoneX())
        {
            Vector3 boosterPos = this.transform.localPosition;
            boosterPos.y = 30;
            this.transform.localPosition = boosterPos;
        }

        // Store the edge chefs position
        if (mChefGenerated != null && mChefGenerated.Count > 0)
        {
            mFirstChefPos = mChefGenerated[0].transform.position;
            mLastPos = mChefGenerated[chefCount - 1].transform.position;
        }
    }
    /// <summary>
    /// Starts the enable animation as a coroutine owned by this component.
    /// </summary>
    public void StartTheCoroutin()
    {
        StartCoroutine(PlayChefEnableAnimation());
    }
    /// <summary>
    /// From level 5 on, chefs pop in one per frame, scaling from 0.5 to 1 over 0.8 s with elastic
    /// easing; DOKill first stops any tween still running on the transform. The loop count comes
    /// from the level's chef list, so mChefGenerated must hold at least that many holders. Below
    /// level 5 the chefs stay at scale zero. In both cases the tutorial coroutine starts afterwards
    /// on this component.
    /// </summary>
    public IEnumerator PlayChefEnableAnimation()
    {
        List<int> listOfChef = RYGamePlayer.SharedInstance().CurrentChefList;
        int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        int levelCheck = 5;
        if (currentLevel >= levelCheck)
        {
            int count = listOfChef.Count;
            for (int i = 0; i < count; i++)
            {
                mChefGenerated[i].gameObject.SetActive(true);
                mChefGenerated[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                mChefGenerated[i].transform.DOKill();
                mChefGenerated[i].transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutElastic);
                yield return null;
            }
        }
        StartCoroutine(RYGameSceneManager.SharedInstance().StartTutorial());
    }

    /// <summary>
    /// Completion callback for a cooking animation. It returns the matched chef to idle, snaps it
    /// back if it is an edge chef and clears mCooking. The boolean argument is ignored.
    /// </summary>
    void OnCompleteAnim(bool inValue)
    {
        if (mCurrentChar != null)
        {
            mCurrentChar.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
            ResetCornerChefPosition(mCurrentChar);
        }
        mCooking = false;
    }

    /// <summary>
    /// Waits for the matched pieces to fall on the grid: 1.4 s for more than ten matches, otherwise
    /// 1 s. It then launches one cut piece per matched cell from the current chef's platform toward
    /// the current recipe.
    /// </summary>
    IEnumerator MovePieces()
    {
        //Take time to show the fall of match on grid , then animate
        if (RYGamePlayer.SharedInstance().MATCH_COUNT > 10)
            yield return new WaitForSeconds(1.4f);
        else
            yield return new WaitForSeconds(1f);

        // With no recipe controller, or while a basket collection exists, nothing is launched, and
        // MATCH_COUNT and MATCHED_CELL are left as they were.
        if (RYGameSceneManager.SharedInstance().mRecipeController != null && !RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists)
        {
            RYCell cell = RYGamePlayer.SharedInstance().MATCHED_CELL;
            // Rainbow cells and item-type ingredients produce no flying pieces.
            if (cell != null && cell.CELL_INDEX != Almevia.IngredientsType.eRainbow && !RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(cell.CELL_INDEX))
            { 
                for (int i = 0; i < RYGamePlayer.SharedInstance().MATCH_COUNT; i++)
                {
                    // The final piece is flagged so that startAnimation can tell when the batch
                    // ends.
                    bool isLastCell = (i == RYGamePlayer.SharedInstance().MATCH_COUNT - 1) ? true : false;
                    RYIngredientCutPieces horizontalPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableIngredientCutPieces(cell);
                    horizontalPiece.m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 14;
                   
                    if (horizontalPiece != null && this.mCurrentChar != null)
                    {
                        // For goal-specific recipes no piece flies, but the delay between
                        // iterations still runs.
                        if (!RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType))
                            horizontalPiece.startAnimation(this.mCurrentChar.CHEF_PLATFORM.transform.position, mCurrentChar.INGRDIENT_TYPE, RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe(), isLastCell);
                        
                        // Delay between launches is 0.05 s, or 0.1 s for three or fewer matches.
                        // Three matches therefore take 0.3 s and eight matches take 0.4 s.
                        float fastSpeed = 0.05f;
                        try
                        {
                            if (RYGamePlayer.SharedInstance().MATCH_COUNT <= 3)
                            {
                                fastSpeed = 0.1f;
                            }
                        }
                        catch { }
                        yield return new WaitForSeconds(fastSpeed);
                    }
                }
            }
            // Cleared so that the next match starts with no leftover count or cell.
            RYGamePlayer.SharedInstance().MATCH_COUNT = 0;
            RYGamePlayer.SharedInstance().MATCHED_CELL = null;
        }
    }

    /// <summary>
    /// Applies inColor to every chef whose ingredient is in the player's valid list, except the
    /// chef for inType, which keeps its colour.
    /// </summary>
    public void UpdateColorOfChefToGrey (Almevia.IngredientsType inType, Color inColor, bool shouldScale = true)
    {
        int kLen = RYGamePlayer.SharedInstance().mValidIngredients.Length;
        for (int i = 0; i < kLen; i++) {
            RYChefAnimation anim = GetChefObjectFronIngredient (RYGamePlayer.SharedInstance ().mValidIngredients [i]);
            if (anim != null && RYGamePlayer.SharedInstance ().mValidIngredients [i] != inType) {
                anim.UpdateColorOfChef (inColor);
            }
        }
    }

    /// <summary>
    /// Tints every generated chef, whatever its ingredient, by looking up each enum value.
    /// </summary>
    public void ChangeColorOfChefToGrey (Color inColor)
    {
        foreach (Almevia.IngredientsType type in Enum.GetValues(typeof(Almevia.IngredientsType)))
        {
            RYChefAnimation anim = GetChefObjectFronIngredient (type);
            if (anim != null) {
                anim.UpdateColorOfChef (inColor);
            }
        }
    }

    /// <summary>
    /// Applies inScale to each chef found for any ingredient type.
    /// </summary>
    void UpdateChefScale (float inScale)
    {
        foreach (Almevia.IngredientsType type in Enum.GetValues(typeof(Almevia.IngredientsType))) {
            RYChefAnimation anim = GetChefObjectFronIngredient (type);
            if (anim != null) {
                anim.ScaleChef (inScale);
            }
        }
    }

    /// <summary>
    /// Pins the bar's anchor to the object's viewport point, which runs from 0 to 1 on each axis.
    /// Setting min and max to the same point makes the bar follow that spot regardless of its
    /// parent's size; z is dropped by the Vector2 conversion.
    /// </summary>
    void PlaceProgressBarBelowChef (RectTransform inBar, GameObject inObject)
    {
        Vector2 barPos = inObject.transform.position;
        Vector2 viewPortPos = Camera.main.WorldToViewportPoint (barPos);
        inBar.anchorMin = viewPortPos;
        inBar.anchorMax = viewPortPos;
        inBar.gameObject.SetActive (true);
    }


    /// <summary>
    /// Updates the progressive meter only for a positive count, a chef platform whose alpha is
    /// above zero and an active row, so hidden chefs never change their meters.
    /// </summary>
    public void UpdateBoosterProgressiveMeter (Almevia.IngredientsType inType, int count)
    {
        RYChefAnimation anim = GetChefObjectFronIngredient (inType);
        if (anim != null && count > 0) {
            if (anim.CHEF_PLATFORM.color.a > 0 && this.gameObject.activeSelf) {
                anim.UpdateProgressiveMeter (count);
            }
        }
    }

    /// <summary>
    /// Same guards as UpdateBoosterProgressiveMeter, but updates the booster's actual count.
    /// </summary>
    public void UpdateBoosterActualMeter (Almevia.IngredientsType inType, int count)
    {
        RYChefAnimation anim = GetChefObjectFronIngredient (inType);
        if (anim != null && count > 0) {
            if (anim.CHEF_PLATFORM.color.a > 0 && this.gameObject.activeSelf) {
                anim.UpdateBoosterProgressCount (count);
            }
        }
    }

    /// <summary>
    /// Linear scan that returns the first chef whose ingredient type matches. It returns null when
    /// none matches, or when the row was never generated or has been torn down, so every caller
    /// checks for null.
    /// </summary>
    public RYChefAnimation GetChefObjectFronIngredient (Almevia.IngredientsType inType)
    {
        RYChefAnimation anim = null;

        int count = mChefGenerated != null ? mChefGenerated.Count : 0;
        if (mChefGenerated != null && count != 0) {
            for (int i = 0; i < count; i++)
            {
                RYChefAnimation item = mChefGenerated[i].mChefModel;
                if (item.INGRDIENT_TYPE == inType) {
                    anim = item;
                    break;
                }
            }
        }
        return anim;
    }

    /// <summary>
    /// Plays the given animation on every chef, resets each chef to white with its platform at
    /// scale 0.4 and sets SHOULD_HALT on all of them.
    /// </summary>
    public void DeactivateAllChefs(Almevia.ChefAnimationStatus anim, bool loop)
    {
        if (mChefGenerated != null && mChefGenerated.Count != 0)
        {
            for (int i = 0; i < mChefGenerated.Count; i++)
            {
                RYChefAnimation item = mChefGenerated[i].mChefModel;
                item.PlayChefAnimation(anim, loop, 1f);
                item.UpdateColorOfChef(Color.white);

                if (item.CHEF_PLATFORM != null)
                    item.CHEF_PLATFORM.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                item.SHOULD_HALT = true;
            }
        }
    }

    /// <summary>
    /// With activate false, every chef except inId goes idle and halts, and chef inId is left
    /// untouched. With activate true, every chef's halt flag is cleared and inId plays no part.
    /// </summary>
    public void DeactivateChefForCurrentLevel(int inId, bool activate = true)
    {
        int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

        if (mChefGenerated != null && mChefGenerated.Count != 0)
        {
            for (int i = 0; i < mChefGenerated.Count; i++)
            {
                RYChefAnimation anim = mChefGenerated[i].mChefModel;
                int chefLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(anim.CHEF_ID, ChefParam.eChefUnlockLevel));
                if (!activate)
                {
                    if (anim.CHEF_ID == inId)
                    {
                        continue;
                    }
                    else
                    {
                        anim.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
                        anim.SHOULD_HALT = true;
                    }
                }
                else
                {
                    anim.SHOULD_HALT = false;
                }  
            }
        }
    }

    void FadeChefAlpha(float value)
    {
    }


    /// <summary>
    /// Hides the meter of each chef found for any ingredient type.
    /// </summary>
    public void DisableAllBoosterMeters()
    {
        foreach (Almevia.IngredientsType type in Enum.GetValues(typeof(Almevia.IngredientsType)))
        {
            RYChefAnimation anim = GetChefObjectFronIngredient(type);
            if (anim != null)
            {
                anim.HideBoosterMeter();
            }
        }
    }

    /// <summary>
    /// Teardown. The meters are removed with DestroyImmediate so they are gone before this method
    /// returns, all cached references are cleared, this object is queued for Destroy and the scene
    /// manager's reference is cleared. After this, lookups return null because mChefGenerated is
    /// null.
    /// </summary>
    public void DeleteAllBoosterMeter()
    {
        foreach(Almevia.IngredientsType type in Enum.GetValues(typeof(Almevia.IngredientsType)))
        {
            RYChefAnimation anim = GetChefObjectFronIngredient(type);
            if(anim != null)
            {
                DestroyImmediate(anim.BOOSTER_METER.gameObject);
            }
        }
        //Set All these objects to null after deleting
        mChefPlaceHolders = null;
        mCurrentChar = null;
        mChefGenerated = null;
        mChefReferences = null;
        mChefPositions = null;
        mChef = null;
        currentChef = null;
        mPlaceHolders = null;
        mPlaceHoldersLevelEffect = null;
        mGamePlay = null;
        Destroy(this.gameObject);
        RYGameSceneManager.SharedInstance().mChefController = null;
    }

    /// <summary>
    /// Returns the fill of the meter belonging to the chef for inType, or 0 when no such chef
    /// exists.
    /// </summary>
    public float GetBoosterMeterValue(Almevia.IngredientsType inType)
    {
        float value = 0;
        foreach (Almevia.IngredientsType type in Enum.GetValues(typeof(Almevia.IngredientsType)))
        {
            RYChefAnimation anim = GetChefObjectFronIngredient(type);
            if (anim != null && anim.INGRDIENT_TYPE == inType)
            {
                value = anim.BOOSTER_METER.GetFillValue();
                break;
            }
        }

        return value;
    }

    /// <summary>
    /// Runs once for each generated row. Every chef dances at sorting order 15 with its meter
    /// hidden; after 0.1 s the tutorial ends, then the coroutine waits 1.7 s if a star or gingy is
    /// being collected, otherwise 0 s, and finally reports the level as completed.
    /// </summary>
    public IEnumerator PlayDanceAnimationOnAllChefs()
    {
        if (!mCalledOnce)
        {
            mCalledOnce = true;

            Almevia.IngredientsType ingredient;
            IEnumerator enumerator;
            enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
            // The enumerator is walked by hand, and the finally block disposes it if it supports
            // IDisposable, as a foreach loop would.
            try
            {
                while (enumerator.MoveNext())
                {
                    ingredient = (Almevia.IngredientsType)enumerator.Current;
                    RYChefAnimation anim = GetChefObjectFronIngredient(ingredient);
                    if (anim != null)
                    {
                        anim.PlayChefAnimation(Almevia.ChefAnimationStatus.eDanceAnim, true, 1f);
                        anim.ChangeSortingOrder(15);
                        anim.CHEF_PLATFORM.sortingOrder = 15;
                        anim.HideBoosterMeter();
                    }
                }
            }
            finally
            {
                IDisposable disposable;
                if ((disposable = enumerator as IDisposable) != null)
                {
                    disposable.Dispose();
                }
            }

            yield return new WaitForSeconds(0.1f);


            RYTutorialManager.SharedInstance().EndTutorial(false);
            bool isStarOrGingyCollected = RYGamePlayer.SharedInstance().isStarOrGingyGettingCollected;
            float time = !isStarOrGingyCollected ? 0 : 1.7f;
            yield return new WaitForSeconds(time);

            RYGameSceneManager.SharedInstance().LevelCompleted();
        }
    }

    public void PlayIdleAnimationOnCurrentChef()
    {
        if (mCurrentChar != null)
        {
            mCurrentChar.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
        }
    }

    /// <summary>
    /// Unity does not start coroutines on an inactive object, so the reset is skipped while the row
    /// is hidden.
    /// </summary>
    public void ResetAllChefs(bool valid)
    {
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(RevertChefs(valid));
        }
    }

    /// <summary>
    /// Waits in 0.01 s steps while the grid overlay is on, with no limit, or while cooking,
    /// booster-falling and a filled meter on the current chef all hold, for at most 2 s from the
    /// call. For example, if all three stay true, the wait ends after 2 s anyway. It then restores
    /// each chef's colour, platform scale and edge position.
    /// </summary>
    public IEnumerator RevertChefs(bool isValid)
    {
        //Wait till gravity moves are still going on 
        float time = UnityEngine.Time.time;
        WaitForSeconds wait = new WaitForSeconds(0.01f);
        while (mGridOverLayEnable || (mCooking && (UnityEngine.Time.time < time + 2 && mBoosterIsFalling && mCurrentChar != null && mCurrentChar.BOOSTER_METER.isMeterFilled())))
            yield return wait;

        RYChefAnimation anim = null;
        int sortingOrder = int.MaxValue;
        IEnumerator enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Almevia.IngredientsType ingredient = (Almevia.IngredientsType)enumerator.Current;
                anim = GetChefObjectFronIngredient(ingredient);
                if (anim != null)
                {
                    anim.UpdateColorOfChef(Color.white);
                    if (anim.getSortingOrder() < sortingOrder)
                        sortingOrder = anim.getSortingOrder();

                    if (anim.CHEF_PLATFORM != null)
                        anim.CHEF_PLATFORM.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                    // An invalid result pulls every chef out of its attentive loop.
                    if (!isValid)
                        anim.RevertFromAttentiveLoop();

                    // A valid result sends every other chef to idle, while the matched chef keeps
                    // its current animation.
                    if (isValid && mCurrentChar != null && mCurrentChar.INGRDIENT_TYPE != ingredient)
                        anim.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
                    ResetCornerChefPosition(anim);
                }
            }
        }
        finally
        {
            IDisposable disposable;
            if ((disposable = enumerator as IDisposable) != null)
            {
                disposable.Dispose();
            }
        }
        // The second pass raises every chef to sorting order 15 only after all chefs have been
        // reset in the first pass.
        enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Almevia.IngredientsType ingredient = (Almevia.IngredientsType)enumerator.Current;
                anim = GetChefObjectFronIngredient(ingredient);
                if (anim != null)
                {
                    anim.ChangeSortingOrder(15);
                }
            }
        }
        finally
        {
            IDisposable disposable2;
            if ((disposable2 = enumerator as IDisposable) != null)
            {
                disposable2.Dispose();
            }
        }
    }

    /// <summary>
    /// If a callback is given and any meter is filled, it polls every 0.1 s until no chef is
    /// cooking, pulls chefs with a filled meter out of their attentive loop and then calls back
    /// with true. Otherwise the callback is never invoked.
    /// </summary>
    public IEnumerator CheckForBoosterFall(Action<bool> inCall)
    {
        bool shouldWait = false;

        WaitForSeconds wait = new WaitForSeconds(0.1f);

        if (inCall != null)
        {
            if (IsBoosterFilled())
            {
                while (IsChefThrowingBooster())
                {
                    yield return wait;
                }

                Almevia.IngredientsType ingredient;
                IEnumerator enumerator;
                enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ingredient = (Almevia.IngredientsType)enumerator.Current;
                        RYChefAnimation item = GetChefObjectFronIngredient(ingredient);
                        if (item != null && item.BOOSTER_METER.isMeterFilled() && item.IsAnimationRunning(Almevia.ChefAnimationStatus.eAttentiveLoop))
                            item.RevertFromAttentiveLoop();
                    }
                }
                finally
                {
                    IDisposable disposable;
                    if ((disposable = enumerator as IDisposable) != null)
                    {
                        disposable.Dispose();
                    }
                }
                if (inCall != null)
                    inCall(true);
            }
        }
    }

    bool isDone = false;
    /// <summary>
    /// Returns true as soon as any chef's booster meter reports filled, and false when none does or
    /// when no chefs exist.
    /// </summary>
    public bool IsBoosterFilled()
    {
        bool isValid = false, didCategoryChanged = false, chefPresent = false;
        IEnumerator enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Almevia.IngredientsType ingredient = (Almevia.IngredientsType)enumerator.Current;
                RYChefAnimation anim = GetChefObjectFronIngredient(ingredient);
                if (anim != null && anim.BOOSTER_METER.isMeterFilled())
                {
                    chefPresent = true;
                    break;
                }
            }
        }
        finally
        {
            IDisposable disposable;
            if ((disposable = enumerator as IDisposable) != null)
            {
                disposable.Dispose();
            }
        }

        if (!chefPresent)
        {
            isValid = false;
            return isValid;
        }

        isDone = true;

        enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Almevia.IngredientsType ingredient = (Almevia.IngredientsType)enumerator.Current;
                RYChefAnimation anim = GetChefObjectFronIngredient(ingredient);
                if (anim != null && anim.BOOSTER_METER.isMeterFilled())
                {
                    isValid = true;
                    break;
                }
            }
        }
        finally
        {
            IDisposable disposable;
            if ((disposable = enumerator as IDisposable) != null)
            {
                disposable.Dispose();
            }
        }

        isValid = isValid || didCategoryChanged;
        return isValid;
    }

    /// <summary>
    /// True when some chef with a filled meter has the special type eSpecial in the chef data.
    /// </summary>
    public bool IsChefTutorialTriggered()
    {
        bool validation = false;

        IEnumerator enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Almevia.IngredientsType ingredient = (Almevia.IngredientsType)enumerator.Current;
                RYChefAnimation anim = GetChefObjectFronIngredient(ingredient);
                if (anim != null && anim.BOOSTER_METER.isMeterFilled())
                {
                    Almevia.ChefSpecialType specialType = (Almevia.ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(anim.CHEF_ID, ChefParam.eChefSpecialType));
                    if (specialType == Almevia.ChefSpecialType.eSpecial)
                    {
                        validation = true;
                        break;
                    }
                }
            }
        }
        finally
        {
            IDisposable disposable;
            if ((disposable = enumerator as IDisposable) != null)
            {
                disposable.Dispose();
            }
        }

        return validation;
    }

    /// <summary>
    /// True while any chef is playing its cooking animation; CheckForBoosterFall polls it.
    /// </summary>
    public bool IsChefThrowingBooster()
    {
        bool validation = false;
        IEnumerator enumerator = Enum.GetValues(typeof(Almevia.IngredientsType)).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                Almevia.IngredientsType ingredient = (Almevia.IngredientsType)enumerator.Current;
                RYChefAnimation anim = GetChefObjectFronIngredient(ingredient);
                if (anim != null && anim.IsAnimationRunning(Almevia.ChefAnimationStatus.eCookingAnim))
                {
                    validation = true;
                    break;
                }
            }
        }
        finally
        {
            IDisposable disposable;
            if ((disposable = enumerator as IDisposable) != null)
            {
                disposable.Dispose();
            }
        }

        return validation;
    }

    /// <summary>
    /// Sends the previous attentive chef and the matched chef to idle, clears the attentive and
    /// cooking flags, and clears mCurrentChar so later completion handlers skip it. Every other
    /// chef is greyed to 0.7 while the target chef rises to sorting order 19, plays the attentive
    /// animation once and then loops it. Because mAttentive is cleared here, the cover-flow slide
    /// in the callback runs only if IS_ATTENTIVE_PLAYING is set again before the callback fires.
    /// </summary>
    public void PlayChefAttentiveAnimation(Almevia.IngredientsType inType)
    {

        if (currentChef != null)
        {
            currentChef.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
        }

        currentChef = null;
        mAttentive = false;
        mCooking = false;

        PlayIdleAnimationOnCurrentChef();

        currentChef = GetChefObjectFronIngredient(inType);
        mCurrentChar = null;

        UpdateColorOfChefToGrey(inType, new Color(0.7f, 0.7f, 0.7f), true);

        //Change chef to light color and raise sorting order
        if (currentChef != null)
        {
            currentChef.ChangeSortingOrder(19);
    
            currentChef.PlayChefAnimation(Almevia.ChefAnimationStatus.eAttentiveAnim, false, 1f, (resp) =>
            {
                if (currentChef != null)
                {
                    currentChef.PlayAttentiveLoop();
                    if(!RYGamePlayer.SharedInstance().isGoalCleared())
                        CoverFlowEffect(currentChef);
                }
            });
        }
    }

    Action<bool> inCallBack;
    /// <summary>
    /// Invokes the stored callback with true if one is set.
    /// </summary>
    public void PlayPendingCallback()
    {
        if (inCallBack != null)
            inCallBack(true);
    }

    /// <summary>
    /// Called for each match. It selects the chef for inType and, the first time that chef appears
    /// (holder scale zero), reveals it, plays cooking and then idle, and launches pieces unless the
    /// recipe is a basket or the goal is cleared.
    /// </summary>
    public void OnMakingMatch(Almevia.IngredientsType inType, int count)
    {
        mCurrentChar = GetChefObjectFronIngredient(inType);
        bool shouldScaleLocalScale = false;

        RYRecipeAnimation currentRecipe = RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE;

        if (mCurrentChar != null && mCurrentChar.transform.parent.localScale == Vector3.zero)
        {
            mCurrentChar.transform.parent.transform.localScale = Vector3.one;
            mCurrentChar.UpdateColorOfChef(Color.white);
            mCurrentChar.PlayChefAnimation(Almevia.ChefAnimationStatus.eCookingAnim, false, 1f, (resp) =>
            {
                mCurrentChar.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
            });

            if (this.gameObject.activeSelf && currentRecipe != null)
            {
                if (currentRecipe.mRecipeType != Almevia.RecipeType.eBasket)
                {
                    if(!RYGamePlayer.SharedInstance().isGoalCleared())
                        StartCoroutine(MovePieces());
                }
            }
            shouldScaleLocalScale = true;
        }

        //Check if tutorial is going on
        if (!RYUserInterfaceManager.SharedInstance().mTutorials.mChefModel.gameObject.activeSelf)
        {
            for (int i = 0; i < mChefGenerated.Count; i++)
            {
                RYChefAnimation anim = mChefGenerated[i].mChefModel;
                if (anim != null && anim.transform.parent.localScale == Vector3.zero)
                {
                    anim.transform.parent.transform.localScale = Vector3.one;
                    anim.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true, 1f);
                }
            }
        }

        // Outside a tutorial view, with the row active and the goal not yet cleared, the chef
        // cooks and OnCompleteAnim returns it to idle. Pieces launch here only if the
        // first-appearance branch above did not already launch them.
        if (mCurrentChar != null && !RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && this.gameObject.activeSelf && !RYGamePlayer.SharedInstance().isGoalCleared())
        {
            if (currentRecipe != null && !shouldScaleLocalScale)
            {
                if (currentRecipe.mRecipeType != Almevia.RecipeType.eBasket)
                {
                    StartCoroutine(MovePieces());
                }
            }
            mCooking = true;
            mCurrentChar.PlayChefAnimation(Almevia.ChefAnimationStatus.eCookingAnim, false, 1f, OnCompleteAnim);
        }
        else if (!shouldScaleLocalScale)
            OnCompleteAnim(true);

    }

    /// <summary>
    /// Moves the last or first chef back to its stored edge position; middle chefs are not moved.
    /// The last chef is checked first, so a single chef matches that branch. mAttentive is cleared
    /// in every case.
    /// </summary>
    public void ResetCornerChefPosition(RYChefAnimation inChef)
    {
        if (inChef != null && mChefReferences != null && mChefGenerated.Count > 0 && inChef != null)
        {
            if (inChef == mChefGenerated[mChefGenerated.Count - 1].mChefModel)
                mChefGenerated[mChefGenerated.Count - 1].transform.position = mLastPos;
            else if (inChef == mChefGenerated[0].mChefModel)
                mChefGenerated[0].transform.position = mFirstChefPos;
        }
        mAttentive = false;
    }

    // Move the chef which was attentive. 
    public void CoverFlowEffect(RYChefAnimation inChef)
    {
        if (inChef != null && mChefReferences != null && mChefReferences.Count > 0 && mAttentive)
        {
            if (inChef == mChefGenerated[mChefGenerated.Count - 1].mChefModel)
            {
                AnimateCoverFlow(true, mChefGenerated[mChefGenerated.Count - 1].gameObject);
            }
            else if (inChef == mChefGenerated[0].mChefModel)
            {
                AnimateCoverFlow(false, mChefGenerated[0].gameObject);
            }
        }
    }

    /// <summary>
    /// Used when the level end is skipped. After 0.1 s it dims the gameplay screen to alpha 0.06
    /// and enables the overlay. A zero-length move on this transform is used only to run the
    /// OnComplete callback through DOTween, which starts the dance and the exit animation.
    /// </summary>
    public IEnumerator PlayLevelEndEffectOnSkipLevel()
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        yield return wait;

        mGamePlay.UpdateAlpha(0.06f);

        RYLevelEndEffect levelEndEffect = RYGameSceneManager.SharedInstance().mLevelEndEffect;
        levelEndEffect.EnableBgOverlay();

        List<RYChefHolder> chefSetUp = this.mChefGenerated;
        RYChefHolder selectedChef = null;
        int count = chefSetUp.Count;

        this.transform.DOMove(this.transform.position, 0.0f).OnComplete(() =>
        {
            DOTween.To((resp) =>
            {
            }, 1f, 0f, 0.5f);
            levelEndEffect.SetChefDance(true);
            levelEndEffect.PlaytExitAnimation();
        });

    }

    /// <summary>
    /// Level-end sequence. After 0.1 s it dims the gameplay screen and plays the entry animation.
    /// Unless skip was pressed, it shows a single dancing chef that moves to the third end position
    /// and then fades out.
    /// </summary>
    public IEnumerator PlayLevelEndEffect()
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        yield return wait;
        mGamePlay.UpdateAlpha(0.06f);
        int chefCount = RYGamePlayer.SharedInstance().CurrentChefList.Count;

        RYLevelEndEffect levelEndEffect = RYGameSceneManager.SharedInstance().mLevelEndEffect;
        levelEndEffect.gameObject.SetActive(true);

        levelEndEffect.PlaytEntryAnimation();

        if (!levelEndEffect.IS_SKIP_BUTTON_PRESSED)
        {
            if (chefCount >= 1)
                chefCount = 1;

            List<RYChefHolder> chefSetUp = this.mChefGenerated;
            RYChefHolder selectedChef = null;

            int levelUnlockChef = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL - 1, 0);
            if (chefSetUp.Count > 0)
            {
                int index = 0;
                // The stored index is saved incremented before the bounds check. Once the index
                // reaches the chef count, 0 is used and 0 is saved, so the chosen chef rotates
                // across completed levels.
                index = PlayerPrefs.GetInt("level_complete_chef_index", 0);
                PlayerPrefs.SetInt("level_complete_chef_index", index + 1);

                if (index >= chefSetUp.Count)
                {
                    index = 0;
                    PlayerPrefs.SetInt("level_complete_chef_index", 0);
                }

                selectedChef = chefSetUp[index];
                // All chefs are hidden first. A chef whose id matches the chef unlocked at the
                // previous level replaces the rotation pick.
                for (int i = 0; i < chefSetUp.Count; i++)
                {
                    chefSetUp[i].gameObject.SetActive(false);
                    if (chefSetUp[i].mChefModel.CHEF_ID == levelUnlockChef)
                        selectedChef = chefSetUp[i];
                }
                // Only the chosen chef is shown, with its base and meter hidden, dancing at
                // sorting order 40 while it moves over 0.5 s and shrinks to 0.5.
                selectedChef.gameObject.SetActive(true);
                selectedChef.mChefBase.gameObject.SetActive(false);
                selectedChef.mChefModel.BOOSTER_METER.gameObject.SetActive(false);
                selectedChef.mChefModel.PlayChefAnimation(Almevia.ChefAnimationStatus.eDanceAnim, true, 1f);
                selectedChef.mChefModel.ChangeSortingOrder(40);

                selectedChef.mChefModel.transform.DOMove(levelEndEffect.mLevelEndPosition[2].position, 0.5f).OnStart(() =>
                {
                    selectedChef.mChefModel.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.OutSine);
                });

                selectedChef.mChefModel.PlayChefAnimation(Almevia.ChefAnimationStatus.eDanceAnim, true, 1f);
                // A 2.5 s move to the current position acts as a delay. Afterwards the chef's
                // alpha fades from 1 to 0 over 0.5 s and the exit animation starts.
                this.transform.DOMove(this.transform.position, 2.5f).OnComplete(() =>
                {
                    DOTween.To((resp) =>
                    {
                        selectedChef.mChefModel.ChangeColor(new Color(1, 1, 1, resp));
                    }, 1f, 0f, 0.5f);
                    levelEndEffect.PlaytExitAnimation();
                });
            }
            else
            {
                // With no generated chefs, the level-end effect's own chef is shown instead and
                // scaled to 85 on its own scale.
                levelEndEffect.mChef.transform.position = levelEndEffect.mLevelEndPosition[2].position;
                levelEndEffect.mChef.gameObject.SetActive(true);
                levelEndEffect.mChef.PlayChefAnimation(Almevia.ChefAnimationStatus.eDanceAnim, true, 1f);

                levelEndEffect.mChef.transform.DOScale(new Vector3(85, 85, 85), 0.5f).SetEase(Ease.OutSine);
                this.transform.DOMove(this.transform.position, 2.5f).OnComplete(() =>
                {
                    DOTween.To((resp) =>
                    {
                        levelEndEffect.mChef.ChangeColor(new Color(1, 1, 1, resp));
                    }, 1f, 0f, 0.5f);
                    levelEndEffect.PlaytExitAnimation();
                });
            }
        }
        // Cleared in every case so that the next level end starts without the skip state.
        levelEndEffect.IS_SKIP_BUTTON_PRESSED = false;



    }

    /// <summary>
    /// Returns the platform transform of the matched chef, or null when no chef has been matched.
    /// </summary>
    public Transform GetPositionOfCurrentChef()
    {
        Transform tr = null;
        if (mCurrentChar != null)
        {
            float x = mCurrentChar.transform.position.x;
            float y = mCurrentChar.transform.position.y;
            float z = mCurrentChar.transform.position.z;
            tr = mCurrentChar.CHEF_PLATFORM.transform;


        }
        return tr;
    }

    /// <summary>
    /// Snaps the edge chef to its stored position first. With more than three chefs it then slides
    /// 0.3 units inward over 0.2 s; for example, a last chef at x 2.25 moves to 1.95. With three or
    /// fewer chefs it is only snapped.
    /// </summary>
    void AnimateCoverFlow(bool moveLeft, GameObject inObj)
    {
        if (moveLeft)
            mInitialPos = mLastPos;
        else
            mInitialPos = mFirstChefPos;

        inObj.transform.position = mInitialPos;

        int count = mChefReferences.Count;
        if (count > 3 && moveLeft)
        {
            inObj.transform.DOKill();
            inObj.transform.DOMove(new Vector3(mLastPos.x - 0.3f, mLastPos.y, mLastPos.z), 0.2f);
        }
        else if (count > 3 && !moveLeft)
        {
            inObj.transform.DOKill();
            inObj.transform.DOMove(new Vector3(mFirstChefPos.x + 0.3f, mFirstChefPos.y, mFirstChefPos.z), 0.2f);
        }
    }
}
