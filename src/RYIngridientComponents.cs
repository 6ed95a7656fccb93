/*
 * Pooled sprite and Spine effect objects are animated with DOTween. Ingredient pieces fly along a
 * three-point curve from a grid position toward a recipe or other target while scaling, one
 * variant chains through the matched cells to the chef, pest buster particles arc onto an affected
 * cell, and portals offset and animate themselves by type. Each pooled type reports isAvailable
 * from an in-use flag. That flag is set when an animation starts and cleared in the completion
 * callback, which also deactivates or zero-scales the object so it can be handed out again. The
 * flying pieces in RYIngredientCutPieces and RYIngridientPiece raise the piece-fall-completed game
 * event when they land.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using UnityEngine;

public class RYIngredientCutPieces : RYSpineAnimationModel {

    [SerializeField]
        private Renderer mRenderer = null;

    [SerializeField]
    private Spine.Unity.SkeletonDataAsset mCutPieceAsset = null;

    protected bool isInUse;

    protected bool isLastCell;

    private Vector3[] m_path = null;

    public cellSpinAnimationModel m_cellSpinModel;
    private float m_totalTime = 0.5f;

    private void OnEnable()
    {
        try
        {
            // The flying skeleton is taken from the spin model whenever the piece is enabled; any
            // exception here, such as an unassigned spin model, is swallowed so enabling never
            // fails.
            AnimationModel = m_cellSpinModel.getSkeletonAsset();
        }
        catch { }
    }

    /// <summary>
    /// Completion callback for both startAnimation overloads, and also the direct path for star
    /// cells. It frees the piece for the pool, raises the fall-completed event, hides the object
    /// and puts the sorting order back to 22.
    /// </summary>
    private void pieceAnimComp()
    {
        isInUse = false;

        GameEventManager.Instance.onEventPieceFallCompleted();
                gameObject.SetActive(false);

        mRenderer.sortingOrder = 22;
        // isLastCell is set only by the IngredientsType overload, so only that path can return the
        // recipe to idle. The recipe is left alone while a goal-oriented drop is playing.
        if (isLastCell)
        {
            if (RYGameSceneManager.SharedInstance().mRecipeController != null && RYGameSceneManager.SharedInstance().mRecipeController.IS_GOAL_ORIENTED_DROP_PLAYING != true)
            {
                RYGameSceneManager.SharedInstance().mRecipeController.PlayIdleOnCurrentRecipe();
            }
            isLastCell = false;
        }
    }

    private void startMoving()
    {
        // The move uses a Catmull-Rom curve through the three points in m_path over m_totalTime
        // (0.5 s), so m_path must be filled before this is called.
        transform.DOPath(m_path, m_totalTime, PathType.CatmullRom).OnComplete(pieceAnimComp);
    }

    private void movePiece(float percentage)
    {
        gameObject.transform.position = iTween.PointOnPath(m_path, percentage);
    }

    /// <summary>
    /// A star ingredient skips the flight and completes at once. Any other type activates the piece
    /// at srcPos and flies it to a point derived from dest.
    /// </summary>
    public virtual void startAnimation(Vector3 srcPos, IngredientsType inCellIndex, Vector3 dest, bool isLast = false)
    {
        if (inCellIndex == IngredientsType.eStar)
        {
            pieceAnimComp();
        } else
        {
            m_path = new Vector3[3];
            Spine.Unity.SkeletonDataAsset inAsset = RYCellDisplayManager.SharedInstance().getSkeletonDataForFlying(inCellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            isLastCell = isLast;
            // The skeleton asset is only replaced when it differs, which avoids reloading the same
            // data on a reused piece.
            if (m_cellSpinModel.getSkeletonAsset() != inAsset)
            {
                m_cellSpinModel.setSkeletonAsset(inAsset);
            }
            this.transform.gameObject.SetActive(true);
            isInUse = true;
            gameObject.transform.position = srcPos;

            Vector3 positionChef = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();
             
            
                Vector3 posComplete = dest;
            // When dest is exactly the current recipe position, the end point is pulled to x = 0
            // and raised by 0.8; otherwise it is raised by 2. For example, src (4,-2,0) with dest
            // equal to a recipe at (3,5,0) gives end (0,5.8,0) and midpoint (2,5.8,0).
            if(positionChef == dest)
            {
                posComplete.x = 0.0f;
                posComplete.y = posComplete.y + 0.8f;
            }
            else {
                posComplete.y = posComplete.y + 2.0f;
            }

            m_path[0] = srcPos;
            // The middle control point sits at half the source x and at the end point's height,
            // which bends the curve upward before it reaches the target.
            Vector3 inter = new Vector3(m_path[0].x / 2, posComplete.y, m_path[0].z);
            m_path[1] = inter ;
            m_path[2] = posComplete;


            string animationName = RYCellDisplayManager.SharedInstance().getIngridientFlyingAnimationName( inCellIndex);
            PlayAnimation(animationName, null, true, 0.5f);

            // With m_totalTime 0.5, the scale rises from 0.2 to 0.6 in 0.05 s, then falls back to
            // 0.2 over 0.45 s. The delay makes the second tween start only when the first ends, so
            // the whole scale change matches the 0.5 s path.
            float scaleUpTime = 0.1f * m_totalTime;
            float scaleDownTime = m_totalTime - scaleUpTime;

            // Stopping any iTween on the object first keeps an earlier iTween motion from fighting
            // the DOTween tweens started below.
            iTween.Stop(gameObject);
            gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
            gameObject.transform.DOScale(new Vector3(0.6f, 0.6f, 0.8f), scaleUpTime);

            gameObject.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), scaleDownTime).SetDelay(scaleUpTime);


            startMoving();
        }
    }
    /// <summary>
    /// A cell that is neither a star nor valid (invalid ingredient or invalid cell type) does
    /// nothing: the piece stays inactive and keeps its in-use state.
    /// </summary>
    public virtual void startAnimation(Vector3 srcPos, RYCell inCell, Vector3 dest, bool isGroceryBagCollection = false)
    {
        if (inCell.CELL_INDEX == IngredientsType.eStar)
        {
            pieceAnimComp();
        }
        else if ((inCell.CELL_INDEX != IngredientsType.eInvalidIngredient) && (inCell.CELL_TYPE != Almevia.CellTypes.eInvalid))
        {
            m_path = new Vector3[3];
            Spine.Unity.SkeletonDataAsset inAsset = RYCellDisplayManager.SharedInstance().getSkeletonDataForFlying(inCell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            if (m_cellSpinModel.getSkeletonAsset() != inAsset)
            {
                m_cellSpinModel.setSkeletonAsset(inAsset);
            }
            this.transform.gameObject.SetActive(true);
            isInUse = true;
            gameObject.transform.position = srcPos;

            Vector3 positionChef = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();



            Vector3 posComplete = dest;
            // Only x is pulled to 0 for the recipe target here; there is no extra lift on the end
            // point, but the midpoint below adds 1 to its height.
            if (positionChef == dest)
            {
                posComplete.x = 0.0f;
            }

            // The path points are flattened to z = 0. srcPos was already applied to the transform,
            // so only the path values change.
            srcPos.z = 0f;
            posComplete.z = 0f;

            m_path[0] = srcPos;

            Vector3 inter = new Vector3(m_path[0].x / 2, posComplete.y + 1f, m_path[0].z);

            m_path[2] = posComplete;
            // For a grocery bag the arc is centred between the two points and peaks 1 above the
            // lower of them. For example, src (2,-3) to (4,1) gives midpoint (3,-2).
            if(isGroceryBagCollection == true)
            {
                inter.x = (m_path[0].x + posComplete.x) / 2;
                inter.y = m_path[0].y > posComplete.y ? posComplete.y : m_path[0].y;
                inter.y = inter.y + 1f;
            }
            m_path[1] = inter;


            string animationName = RYCellDisplayManager.SharedInstance().getIngridientFlyingAnimationName(inCell);
            PlayAnimation(animationName, null, true, 0.5f);

            float scaleUpTime = 0.1f * m_totalTime;
            float scaleDownTime = m_totalTime - scaleUpTime;

            iTween.Stop(gameObject);
            // This overload starts larger than the IngredientsType one: 0.5 up to 1.1, then down
            // to 0.2, on the same 0.05 s / 0.45 s split.
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), scaleUpTime);

            gameObject.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), scaleDownTime).SetDelay(scaleUpTime);


            startMoving();
        }
    }

    public void changeSkin(RYCell cell)
    {
        ChangeSkin(RYCellDisplayManager.SharedInstance().getSkinName(cell));
    }

    /// <summary>
    /// True once the completion callback has cleared isInUse, or before any animation has started.
    /// </summary>
    public bool isAvailable()
    {
        return !isInUse;
    }

}

    /// <summary>
    /// Variant piece that travels from its own matched cell through every later matched cell to the
    /// chef and shrinks to nothing; its completion does not raise the fall event.
    /// </summary>
    public class RYIngredientPieceNew : RYIngridientPiece
    {
        [SerializeField]
        private Renderer mRenderer = null;


    private void OnEnable()
    {
        try
        {
            // Caches the SkeletonAnimation and resets the scale to 0.4 on each enable, so a reused
            // piece starts at the same size.
            SpineAnimationComponent = GetComponent<Spine.Unity.SkeletonAnimation>();
            transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        }
        catch { }
    }

    /// <summary>
    /// Maps the ingredient type's integer value to a prefix and appends "sliced_loop"; for example,
    /// a value of 1 gives "red_sliced_loop". Values above 13 throw IndexOutOfRangeException.
    /// </summary>
    private string getAnimationName(IngredientsType type)
    {
        string[] animationnames = { string.Empty,   "red_", "pink_",
            "green_",  "yellow_", "brown_", "star_",
            "item_", "broom_","item_","item_","item_","item_","item_"};

        string animation = animationnames[ (int)type];

        animation = animation + "sliced_loop";
        return animation;
    }
        public override void startAnimation(Vector3 srcPos, RYCell inCell)
    {
        // Later cells in the match list draw on top of earlier ones. OnReachedChef resets the
        // order to 22, so a reused piece draws at 22 plus its match index.
        mRenderer.sortingOrder = mRenderer.sortingOrder + RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.IndexOf(inCell);

        // The first matched cell seeds ANIM_MATCH_COUNT with the match size. Each later call then
        // reads and decrements it, so this ordering relies on the cells being started from index 0
        // upward.
        if(RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS[0] == inCell)
        {
            RYGamePlayer.SharedInstance().ANIM_MATCH_COUNT = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count;
        }
        isInUse = true;
       
        Spine.Unity.SkeletonDataAsset inAsset = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(inCell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());


        this.transform.gameObject.SetActive(true);

        if (SpineAnimationComponent.skeletonDataAsset != inAsset)
        {
            // the new interactive ing assets have no skins, so we use the regular assets.
            AnimationModel = inAsset;
        }
        m_cellSpinModel.setSkeletonAsset(inAsset);
        
        string animationName = getAnimationName(inCell.CELL_INDEX);
        PlayAnimation(animationName, null, true, 0.0f, true);

        transform.position = srcPos;

        Transform positionChef = RYGameSceneManager.SharedInstance().mChefController.GetPositionOfCurrentChef();

        float totalMoveTime = 0.6f;

        List<RYCell> matchingCells = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS;

        List<Vector3> pathPoints = new List<Vector3>();
        int currentIndex = matchingCells.IndexOf(inCell);

        // For example, with three matched cells and this cell at index 1, the path is cell 1, cell
        // 2, then the chef.
        for (int i = currentIndex; i < matchingCells.Count; i++)
            {
            pathPoints.Add(matchingCells[i].gameObject.transform.position);
            }

        pathPoints.Add(positionChef.position);

        // The move takes 0.3 s on a linear path. Its delay uses the counter before the
        // post-decrement, so three cells start after 0.3, 0.2 and 0.1 s. The shrink starts when
        // the move starts and takes 1.2 s, with a delay read from the counter at that moment.
        transform.DOPath(pathPoints.ToArray(), 0.6f * 0.5f, PathType.Linear, PathMode.Full3D).SetDelay(RYGamePlayer.SharedInstance().ANIM_MATCH_COUNT-- * 0.1f).SetEase(Ease.OutSine).OnStart(()=>
        {
            transform.DOScale(Vector3.zero, 2f * totalMoveTime).SetDelay(RYGamePlayer.SharedInstance().ANIM_MATCH_COUNT * 0.2f).SetEase(Ease.OutSine);
        }).OnComplete(OnReachedChef);
    }

    /// <summary>
    /// Returns the midpoint of the two vectors.
    /// </summary>
    public Vector3 CenterOfVectors( Vector3 inPut1, Vector3 inPut2)
    {

        Vector3 resultPos = Vector3.zero;
        resultPos = ( inPut1 + inPut2);
        return resultPos / 2;
    }
    /// <summary>
    /// Evaluates a cubic Bezier at t in [0,1]. It starts 2 units below the begin transform and ends
    /// at the end transform; the control points are offset by the begin transform's forward and
    /// this object's forward.
    /// </summary>
    private Vector3 GetBezierPosition(float t, Transform transformBegin, Transform transformEnd)
    {
        Vector3 p0 = transformBegin.position + new Vector3(0, -2.0f, 0);
        Vector3 p1 = p0 + transformBegin.forward; // Adding transform.forward to the start point gives us Beziers control point.
        Vector3 p3 = transformEnd.position;
        Vector3 p2 = p3 - this.transform.forward * -1;

        return Mathf.Pow(1 - t, 3) * p0 +
               3 * Mathf.Pow(1 - t, 2) * t * p1 +
               3 * (1 - t) * Mathf.Pow(t, 2) * p2 +
               Mathf.Pow(t, 3) * p3;

    }


    void OnReachedChef()
    {
        isInUse = false;

        // Killing with completion forces every remaining tween on this transform to its end state,
        // so a pending shrink snaps to zero scale before the piece is hidden.
        this.transform.DOKill(true);
        {
            mRenderer.sortingOrder = 22;

            gameObject.SetActive(false);
        }
    }
}


/// <summary>
/// Base flying piece. Unlike RYIngredientCutPieces, it sets the skeleton asset on every start and
/// does not restore sorting order on completion.
/// </summary>
public class RYIngridientPiece : RYSpineAnimationModel
{

    [SerializeField]
    protected Spine.Unity.SkeletonDataAsset mPieceAsset = null;

    protected bool isInUse;

    private Vector3[] m_path = null;

    public cellSpinAnimationModel m_cellSpinModel;
    private float m_totalTime = 0.5f;

    private void OnEnable()
    {
        try
        {
        }
        catch { }
    }

    /// <summary>
    /// Shared completion for both overloads and the direct star path: it frees the piece, raises
    /// the fall event and hides it.
    /// </summary>
    private void pieceAnimComp()
    {
        isInUse = false;

        GameEventManager.Instance.onEventPieceFallCompleted();
        gameObject.SetActive(false);
    }

    private void startMoving()
    {
        transform.DOPath(m_path, m_totalTime, PathType.CatmullRom).OnComplete(pieceAnimComp);
    }

    private void movePiece(float percentage)
    {
        gameObject.transform.position = iTween.PointOnPath(m_path, percentage);
    }

    public virtual void startAnimation(Vector3 srcPos, RYCell inCell)
    {
        if (inCell.CELL_INDEX == IngredientsType.eStar)
        {
            pieceAnimComp();
        }
        else if ((inCell.CELL_INDEX != IngredientsType.eInvalidIngredient) && (inCell.CELL_TYPE != Almevia.CellTypes.eInvalid))
        {
            m_path = new Vector3[3];
            Spine.Unity.SkeletonDataAsset inAsset = RYCellDisplayManager.SharedInstance().getSkeletonDataForFlying(inCell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            m_cellSpinModel.setSkeletonAsset(inAsset);
            this.transform.gameObject.SetActive(true);
            isInUse = true;
            gameObject.transform.position = srcPos;

            // This overload always targets the current recipe position with x forced to 0, so the
            // piece lands on the horizontal centre line.
            Vector3 posComplete = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();
            posComplete.x = 0.0f;

            m_path[0] = srcPos;
            Vector3 inter = new Vector3(m_path[0].x / 2, posComplete.y + 1f, m_path[0].z);
            m_path[1] = inter;
            m_path[2] = posComplete;


            string animationName = RYCellDisplayManager.SharedInstance().getIngridientFlyingAnimationName(inCell);
            PlayAnimation(animationName, null, true, 1f);

            float scaleUpTime = 0.1f * m_totalTime;
            float scaleDownTime = m_totalTime - scaleUpTime;

            iTween.Stop(gameObject);
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), scaleUpTime);

            gameObject.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), scaleDownTime).SetDelay(scaleUpTime);


            startMoving();
        }
    }
    public virtual void startAnimation(Vector3 srcPos, RYCell inCell, Vector3 inPos, bool isGroceyBagCollection = false)
    {
        if (inCell.CELL_INDEX == IngredientsType.eStar)
        {
            pieceAnimComp();
        }
        else if ((inCell.CELL_INDEX != IngredientsType.eInvalidIngredient) && (inCell.CELL_TYPE != Almevia.CellTypes.eInvalid))
        {
            m_path = new Vector3[3];
            Spine.Unity.SkeletonDataAsset inAsset = RYCellDisplayManager.SharedInstance().getSkeletonDataForFlying(inCell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            m_cellSpinModel.setSkeletonAsset(inAsset);
            this.transform.gameObject.SetActive(true);
            isInUse = true;
            gameObject.transform.position = srcPos;

            Vector3 posComplete = inPos;
            Vector3 positionChef = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();
            if (positionChef == posComplete)
            {
                posComplete.x = 0.0f;

            }

            srcPos.z = 0f;
            posComplete.z = 0f;

            m_path[0] = srcPos;

            Vector3 inter = new Vector3(m_path[0].x / 2, posComplete.y + 1f, m_path[0].z);

            m_path[2] = posComplete;
            // For a grocery bag the arc peaks 2 above the lower end point. For example, src (2,-3)
            // to (4,1) gives midpoint (3,-1).
            if(isGroceyBagCollection == true)
            {
                inter.x = (m_path[0].x + posComplete.x) / 2;
                inter.y = m_path[0].y > posComplete.y ? posComplete.y : m_path[0].y;
                inter.y = inter.y + 2f;
            }
            m_path[1] = inter;

            string animationName = RYCellDisplayManager.SharedInstance().getIngridientFlyingAnimationName(inCell);
            m_cellSpinModel.playAnimation(animationName, true, null, 0.5f, false);

            float scaleUpTime = 0.1f * m_totalTime;
            float scaleDownTime = m_totalTime - scaleUpTime;

            iTween.Stop(gameObject);
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            // Grocery bag pieces keep their initial 0.5 scale for the whole flight; other pieces
            // grow to 1.1 and shrink to 0.2.
            if (!isGroceyBagCollection)
            {
                gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), scaleUpTime);

                gameObject.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), scaleDownTime).SetDelay(scaleUpTime);
            }


            startMoving();
        }
    }

    public void changeSkin(RYCell cell)
    {
        ChangeSkin(RYCellDisplayManager.SharedInstance().getSkinName(cell));
    }

    public bool isAvailable()
    {
        return !isInUse;
    }
}



/// <summary>
/// Ripple effect that plays for a fixed second and then hides itself by zero scale while staying
/// active.
/// </summary>
public class RYPestBusterCenterParticle : MonoBehaviour
    {
        public bool mIsInUse = false;

        public ParticleSystem rippleSystem;

        public bool isAvailable()
        {
            return !mIsInUse;
        }

        public void startAnimation()
        {
            rippleSystem.Play();

            gameObject.transform.localScale = Vector3.one;

            mIsInUse = true;
            // The object is activated before the coroutine starts because Unity cannot start a
            // coroutine on an inactive GameObject.
            gameObject.SetActive(true);

            StartCoroutine(onComplete());
        }

        IEnumerator onComplete()
        {
            // After one second the particle is returned to the pool. Zero scale hides it; the
            // particle system itself is not stopped here.
            yield return new WaitForSeconds(1f);

            mIsInUse = false;

            gameObject.transform.localScale = Vector3.zero;
        }
    }

/// <summary>
/// Booster sprite that arcs from its current position onto a grid cell and, for the
/// multiple-ingredient converter, sets off the cell effects when it lands.
/// </summary>
public class RYPestBusterParticle : MonoBehaviour
{
    public bool mIsInUse = false;

    [SerializeField]
    private SpriteRenderer mSprite = null;

    [SerializeField]
    private Renderer mRenderer = null;

    private RYCell mAffectedCell = null;

    private IngredientBoosters mBoosterType;

    public bool isAvailable()
    {
        return !mIsInUse;
    }

    public void startAnimation(RYCell affectedCell, IngredientBoosters booster, Almevia.IngredientsType ingType, IngredientSet inSet)
    {
        mBoosterType = booster;

        mAffectedCell = affectedCell;

        Vector3 wayPoint = affectedCell.transform.position;

        // The arc's x is halfway between the two points and its y is 1 above the higher one. For
        // example, (0,0) to (4,2) gives midpoint (2,3).
        Vector3 inter = new Vector3((transform.position.x + wayPoint.x) / 2, (transform.position.y + wayPoint.y) / 2, 0);
        inter.y = transform.position.y > wayPoint.y ? transform.position.y : wayPoint.y;
        inter.y = inter.y + 1f;

        Vector3[] path = new Vector3[3];
        path[0] = gameObject.transform.position;
        path[1] = inter;
        path[2] = wayPoint;

        mSprite.sprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(booster, ingType, inSet);

        gameObject.transform.localScale = Vector3.one;

        // Sorting order 80 keeps the flying booster drawn above the grid pieces, which use lower
        // orders such as 22.
        mRenderer.sortingOrder = 80;
        mIsInUse = true;
        gameObject.SetActive(true);

        gameObject.transform.DOPath(path, 1f, PathType.CatmullRom).OnComplete(onComplete);
    }

    private void onComplete()
    {
        mIsInUse = false;
        // Only the multiple-ingredient converter triggers the dust, move, flash and blast effects
        // at the cell. Every other booster just frees and hides the particle.
        if (mAffectedCell != null && mBoosterType == IngredientBoosters.eMultipleIngredientConverter)
        {
            RYDustEffect dustEffect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableDustEffect();
            dustEffect.startAnimation(mAffectedCell.gameObject.transform.position, IngredientsType.eVeggies);

            RYGameSceneManager.SharedInstance().mGridManager.ingredientMoveEffect(mAffectedCell,true);

            RYFlashEffectPiece flash = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableFlashEffectPiece();
            flash.StartAnimation(mAffectedCell.transform.position);

            RYFireBlast part = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBlastPiece();
            part.scales(mAffectedCell.gameObject.transform.position);
        }

        gameObject.transform.localScale = Vector3.zero;
    }
}

/// <summary>
/// Grid portal marker: it stores its grid coordinates, portal type and id, and positions and
/// animates itself from the type.
/// </summary>
public class RYPortal : MonoBehaviour
{
    [SerializeField]
    private cellSpinAnimationModel m_portalSpine;

    [SerializeField]
    private MeshRenderer m_portalMesh = null;

    [SerializeField]
    private CellPortalType m_portal_type;

    [SerializeField]
    private int m_portal_id;

    public CellPortalType PORTAL_TYPE
    {
        get { return m_portal_type; }
    }

    public int PORTAL_ID
    {
        get { return m_portal_id; }
    }

    [SerializeField]
    private int x_coOrdinate;

    [SerializeField]
    private int y_coOrdinate;

    public int X
    {
        get { return x_coOrdinate; }
    }
    public int Y
    {
        get { return y_coOrdinate; }
    }

    public void Awake()
    {
        // The skeleton is loaded in Awake, so the spine model is ready before intializeAsset plays
        // an animation on it.
        var model = RYCellDisplayManager.SharedInstance().getPortalSkeletonData();
        m_portalSpine.setSkeletonAsset(model, (RYCell)null);
        m_portalMesh.sortingOrder = 10;
    }

    public void setCoOrdinates(int inX, int inY)
    {
        x_coOrdinate = inX;
        y_coOrdinate = inY;
    }

    public void setCellPortal(CellPortalType inPortalType, int inPortalId)
    {
        m_portal_type = inPortalType;
        m_portal_id = inPortalId;
    }

    /// <summary>
    /// The portal is shifted by 40% of a grid unit: entries move down and play "portal_down", exits
    /// move up and play "portal_up". For a unit distance of 1.5, the shift is 0.6.
    /// </summary>
    public void intializeAsset(float inUnitDistance)
    {
        Vector3 vPos = transform.position;
        float offset = inUnitDistance * 0.4f;
        string animName = "portal_up";
        if (m_portal_type == CellPortalType.eEntry)
        {
            animName = "portal_down";
            vPos.y -= offset;
        }
        else if (m_portal_type == CellPortalType.eExit)
        {
            animName = "portal_up";
            vPos.y += offset;
        }
        else {
            // Any other type hides the mesh and keeps its position, but the default "portal_up"
            // animation is still started.
            m_portalMesh.enabled = false;
        }


        m_portalSpine.playAnimationNoRandom(animName, true);
        transform.position = vPos;
    }
}
