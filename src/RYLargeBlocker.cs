/*
 * Drives one large blocker that covers several board cells. initialize copies a details record
 * into per-type state (cake layers, flower slots or bottle counts), works out a strength and calls
 * updateCellDisplay to build the spines, bottles and count text. During play, the eChop path of
 * playCellAnimation applies one hit for the blocker's type and reports breaks to RYGamePlayer. It
 * can also spawn a goal-collection piece. When strength reaches zero it sets the type to eNone,
 * resets the cells registered through addToBottomCells and hides or shrinks the object.
 * ANIMATION_COMPLETED tells callers when a chop sequence has finished, and
 * ENABLE_BLOCKER_DESTRUCTION re-arms the once-per-turn guards.
 */
using DG.Tweening;
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance per large blocker. m_cellBlockerType decides which of the arrays, sprites and spine
/// lists below are in use; the rest stay idle for that instance.
/// </summary>
public class RYLargeBlocker : MonoBehaviour
{
  /// <summary>
  /// Shared spine used directly by pizza and grocery bag. updateCellDisplay and playCellAnimation
  /// hide it for cakes, icing flowers and every bottle type, which draw their own spines instead.
  /// </summary>
  [SerializeField] cellSpinAnimationModel m_blockerSpinModel;
  /// <summary>
  /// Copied from the details record in initialize and exposed read-only through UNIQUE_ID.
  /// </summary>
  private int m_uniqueId;
  /// <summary>
  /// Remaining hits, with a meaning that depends on the type. For a rainbow cake it counts the
  /// valid layers in the first four slots. For bottle types it is the sum of the bottle counts. For
  /// icing flowers it is the number of empty slots still to fill. Pizza and grocery bag copy it
  /// from the details. updateCellDisplay hides the object once it is zero or below.
  /// </summary>
  int m_blocker_strength;
  /// <summary>
  /// Set once in initialize and overwritten with eNone by changeCellProperty when the blocker is
  /// destroyed. After that, playCellAnimation takes none of its type branches.
  /// </summary>
  IngredientBlockers m_cellBlockerType;
  /// <summary>
  /// For a rainbow cake this holds the valid ingredient at the highest index of the layer order,
  /// which is the layer the next chop removes. Bottle types fix it to eFruits. Pizza and grocery
  /// bag take it from the details.
  /// </summary>
  IngredientsType m_collectibleType;

  /// <summary> This particle System is used to play grocery bag collection effect </summary> 
  [SerializeField] ParticleSystem mGroceryBagCollectionEffect;

  /// <summary>
  /// Starts true. A chop sets it false and sets it back to true when that chop's sequence is done,
  /// so ANIMATION_COMPLETED can be polled between moves.
  /// </summary>
  bool isAnimationCompleted = true;

  public bool ANIMATION_COMPLETED
  {
    get
    {
      return isAnimationCompleted;
    }
  }

  public int UNIQUE_ID
  {
    get
    {
      return m_uniqueId;
    }
  }

  /// <summary>
  /// For the two jam jar types the getter sums the counts of bottles whose type is not eNone and
  /// writes the total back into m_blocker_strength, so each read also refreshes the stored value.
  /// Example: counts 3 and 2 plus an eNone bottle holding 4 give 5. Every other type returns the
  /// stored value unchanged.
  /// </summary>
  public int STRENGTH
  {
    get
    {
      if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
      {
        m_blocker_strength = 0;

        for(int l_i=0;l_i< mJamJarBottles.Length;l_i++)
        {
          if(mJamJarBottles[l_i].mIngType != IngredientsType.eNone)
          {
            m_blocker_strength += mJamJarBottles[l_i].mCount;
          }
        }

      }
      else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
      {
        m_blocker_strength = 0;

        for (int l_i = 0; l_i < mJamJarBottles.Length; l_i++)
        {
          if (mJamJarBottles[l_i].mIngType != IngredientsType.eNone)
          {
            m_blocker_strength += mJamJarBottles[l_i].mCount;
          }
        }

      }

      return m_blocker_strength;
    }
  }

  public IngredientBlockers LARGE_BLOCKER_TYPE
  {
    get
    {
      return m_cellBlockerType;
    }
  }

  [SerializeField] Renderer m_blockerRender;
  [SerializeField] TMPro.TextMeshPro m_BlockerCountText;
  [SerializeField] SpriteRenderer mJamJarStackBG;

  /// <summary>
  /// Once-per-turn guard. A landed chop sets it. Setting ENABLE_BLOCKER_DESTRUCTION to true clears
  /// it. Pizza, rainbow cake, essence bottle and icing flower chops do nothing while it is set.
  /// </summary>
  bool m_blockerDestroyedInThisTurn = false;
  [SerializeField] SpriteRenderer mJamJarQueueOverlay;

  /// <summary>
  /// Both bottle arrays start with six entries and are replaced by the details' ESSENCE_BOTTLES in
  /// initialize. Index i lines up with mIngredientBottle[i], and for jam jars with mTotalGoals[i].
  /// </summary>
  EssenceBottle[] mEssenceBottles = new EssenceBottle[6];
  EssenceBottle[] mJamJarBottles = new EssenceBottle[6];

  [SerializeField] GameObject mRainbowCakeStack;
  [SerializeField] SpriteRenderer mIceCream;
  /// <summary>
  /// One spine per layer or petal. A rainbow cake uses indices 0 to 3. Icing flowers use one per
  /// slot of mRainbowCakesOrder, and their loops index this array up to that length.
  /// </summary>
  [SerializeField] cellSpinAnimationModel[] mRainbowCakesSpines;
  /// <summary>
  /// Five slots. A rainbow cake fills only the first four from the details and ignores index 4
  /// everywhere. Icing flowers use all five and write matched ingredients into slots that are
  /// eNone.
  /// </summary>
  IngredientsType[] mRainbowCakesOrder = new IngredientsType[5];

  /// <summary>
  /// Assigned in the scene for essence bottles, which index it directly. Jam jar types append
  /// pooled bottles from RYCellDisplayManager whenever the list has no entry yet at a bottle's
  /// index.
  /// </summary>
  [SerializeField] List<RYIngredientBottle> mIngredientBottle;

  [SerializeField] SpriteRenderer mJamJarStackBaseImage;

  /// <summary>
  /// Starting count of each jam jar bottle, recorded in initialize. The chop and idle paths divide
  /// the remaining count by it to choose a fill-step animation.
  /// </summary>
  List<int> mTotalGoals = new List<int>();

  [SerializeField] SpriteRenderer mIcingFlowerSprite;
  [SerializeField] Sprite mIcingFlowerBG;
  [SerializeField] Sprite mIceCreamSprite;
  /// <summary>
  /// Snapshot of the icing flower slots as configured. It is used to count the empty slots, and the
  /// ring is restored from it each time it fills up.
  /// </summary>
  IngredientsType[] mInitialIngredient = new IngredientsType[5];
  [SerializeField] GameObject m_RainbowCakeSprite;

  /// <summary>
  /// Cells lying under the blocker. The list is created on first add, and each entry is reset to
  /// eNone/eNone when the blocker is destroyed.
  /// </summary>
  List<RYCell> m_bottomCells;


  /// <summary>
  /// Index of the front jar of a jam jar queue. It advances by one each time the front jar's last
  /// unit is taken.
  /// </summary>
  int mCurrentIndex = 0;

  /// <summary>
  /// Lets ShakeIcingFlower run only once. Rainbow and icing chops also set it, and
  /// ENABLE_BLOCKER_DESTRUCTION = true clears it.
  /// </summary>
  bool mShakeAnimationPlayed;

  /// <summary>
  /// Footprint layout. It selects the bottle offsets in getBottleLocalPosition and the background
  /// scaling for a jam jar stack.
  /// </summary>
  LargeBlockerSize mBlockerSize;

  /// <summary>
  /// Ignores a cell that is already listed, so registering the same cell twice resets it only once
  /// on destruction.
  /// </summary>
  public void addToBottomCells(RYCell cell)
  {
    if (m_bottomCells == null)
    {
      m_bottomCells = new List<RYCell>();
    }

    if (!m_bottomCells.Contains(cell))
    {
      m_bottomCells.Add(cell);
    }
  }

  /// <summary>
  /// Counts valid ingredients in slots 0 to 3 only. Example: fruits, meat, eNone, eNone gives 2.
  /// The result is used both as the strength and as the number of layer spines shown.
  /// </summary>
  int getStrengthForRainbowCake()
  {
    int strength = 0;
    for (int l = 0; l < 4; l++)
    {
      if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[l]))
      {
        strength++;
      }
    }
    return strength;
  }

  /// <summary>
  /// Counts the eNone entries of the initial snapshot, which is the number of flowers needed to
  /// complete the ring. Example: fruits, meat, eNone, eNone, eNone gives 3. The loop bound uses
  /// mRainbowCakesOrder, which has the same length as the snapshot.
  /// </summary>
  int GetStrengthForIcingFlowers()
  {
    int strength = 0;
    for (int l = 0; l < mRainbowCakesOrder.Length; l++)
    {
      if (mInitialIngredient[l] == IngredientsType.eNone)
      {
        strength++;
      }
    }
    return strength;
  }

  /// <summary>
  /// Sums the counts of bottles whose ingredient is not eNone. A type other than the three bottle
  /// types gives 0. A bottle is set to eNone when it empties, so spent bottles drop out of the
  /// total.
  /// </summary>
  int getTotalStrengthBottles(IngredientBlockers block)
  {
    int strength = 0;
    if (block == IngredientBlockers.eEssenceBottle)
    {
      for (int l = 0; l < mEssenceBottles.Length; l++)
      {
        if (mEssenceBottles[l].mIngType != IngredientsType.eNone)
        {
          strength += mEssenceBottles[l].mCount;
        }
      }
    }
    if (block == IngredientBlockers.eJamJarStack)
    {
      for (int l = 0; l < mJamJarBottles.Length; l++)
      {
        if (mJamJarBottles[l].mIngType != IngredientsType.eNone)
        {
          strength += mJamJarBottles[l].mCount;
        }
      }
    }
    else if (block == IngredientBlockers.eJamJarQueue)
    {
      for (int l = 0; l < mJamJarBottles.Length; l++)
      {
        if (mJamJarBottles[l].mIngType != IngredientsType.eNone)
        {
          strength += mJamJarBottles[l].mCount;
        }
      }
    }

    return strength;
  }

  /// <summary>
  /// Returns the world position of the first bottle that holds ing with a count above zero, read
  /// from mIngredientBottle at the same index. When no bottle matches, or the type is not
  /// bottle-based, it falls back to the blocker's own position.
  /// </summary>
  public Vector3 GetIngredientBottlePosition(IngredientsType ing)
  {

    Vector3 _newPosition = this.transform.position;

    if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
    {
      for (int i = 0; i < mJamJarBottles.Length; i++)
      {
        if (mJamJarBottles[i].mIngType == ing && mJamJarBottles[i].mCount > 0)
        {
          _newPosition = mIngredientBottle[i].transform.position;
          break;
        }

      }
    }
    else if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
    {
      for (int i = 0; i < mEssenceBottles.Length; i++)
      {
        if (mEssenceBottles[i].mIngType == ing && mEssenceBottles[i].mCount > 0)
        {
          _newPosition = mIngredientBottle[i].transform.position;
          break;
        }
      }
    }
    else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
    {
      for (int i = 0; i < mJamJarBottles.Length; i++)
      {
        if (mJamJarBottles[i].mIngType == ing && mJamJarBottles[i].mCount > 0)
        {
          _newPosition = mIngredientBottle[i].transform.position;

          break;
        }
      }
    }

    return _newPosition;
  }

  /// <summary>
  /// The ingredient must first pass IsValidIngredient. Rainbow cake and grocery bag then require it
  /// to equal m_collectibleType. Essence and stack need any bottle of that type with units left. A
  /// queue accepts only the front jar's type, without checking its count. Icing flowers accept it
  /// only while it sits in no slot. Pizza and any other type return false.
  /// </summary>
  public bool IsTargettedIngredient(IngredientsType ing)
  {
    bool hasRequiredIngredient = false;
    if (RYGamePlayer.SharedInstance().IsValidIngredient(ing))
    {
      if (m_cellBlockerType == IngredientBlockers.eRainbowCake || m_cellBlockerType == IngredientBlockers.eGroceryBag)
      {
        hasRequiredIngredient = m_collectibleType == ing;
      }
      else if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
      {
        for (int i = 0; i < mEssenceBottles.Length; i++)
        {
          if (mEssenceBottles[i].mIngType == ing && mEssenceBottles[i].mCount > 0)
          {
            hasRequiredIngredient = true;
            break;
          }
        }
      }
      else if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
      {
        for (int i = 0; i < mJamJarBottles.Length; i++)
        {
          if (mJamJarBottles[i].mIngType == ing && mJamJarBottles[i].mCount > 0)
          {
            hasRequiredIngredient = true;
            break;
          }
        }
      }
      else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
      {
        if (mCurrentIndex < mJamJarBottles.Length && mJamJarBottles[mCurrentIndex].mIngType == ing)
        {
          hasRequiredIngredient = true;
        }
      }
      else if (m_cellBlockerType == IngredientBlockers.eIcingFlowers)
      {
        // l is declared outside the loop so that after the loop l equal to the length means no
        // slot matched, which is the accepting case.
        int l;
        for (l = 0; l < mRainbowCakesOrder.Length; l++)
        {
          if (mRainbowCakesOrder[l] == ing)
          {
            hasRequiredIngredient = false;
            break;
          }
        }

        if (l == mRainbowCakesOrder.Length)
        {
          hasRequiredIngredient = true;
        }
      }
    }
    return hasRequiredIngredient;
  }

  /// <summary>
  /// Same slot check as the icing flower branch above, without the validity test.
  /// </summary>
  private bool IsIcingFlowerIngredient(IngredientsType ing)
  {
    bool hasRequiredIngredient = false;

    int l;
    for (l = 0; l < mRainbowCakesOrder.Length; l++)
    {
      if (mRainbowCakesOrder[l] == ing)
      {
        hasRequiredIngredient = false;
        break;
      }
    }

    if (l == mRainbowCakesOrder.Length)
    {
      hasRequiredIngredient = true;
    }
    return hasRequiredIngredient;
  }

  /// <summary>
  /// Plays a punch rotation on every layer spine plus the ice cream sprite (icing flowers), or plus
  /// the cake sprite after a 0.2 second delay (rainbow cake). The flag is set on the first call
  /// whatever the type, so later calls do nothing until ENABLE_BLOCKER_DESTRUCTION = true clears
  /// it.
  /// </summary>
  public void ShakeIcingFlower()
  {
    bool makeCallback = true;

    if (mShakeAnimationPlayed == false)
    {
      mShakeAnimationPlayed = true;

      if (m_cellBlockerType == IngredientBlockers.eIcingFlowers && makeCallback != false)
      {

        // A 20 degree punch about z, lasting 1 second with vibrato 10 and elasticity 1.
        Vector3 dir = new Vector3(0, 0, 20);

        for (int i = 0; i < mRainbowCakesSpines.Length; i++)
        {
          TweenSettingsExtensions.SetLoops<Tweener>(TweenSettingsExtensions.From<Tweener>(ShortcutExtensions.DOPunchRotation(mRainbowCakesSpines[i].transform, dir, 1, 10, 1)), 1, LoopType.Yoyo);
        }

        TweenSettingsExtensions.SetLoops<Tweener>(TweenSettingsExtensions.From<Tweener>(ShortcutExtensions.DOPunchRotation(mIceCream.transform, dir, 1, 10, 1)), 1, LoopType.Yoyo);
      }
      else if (m_cellBlockerType == IngredientBlockers.eRainbowCake)
      {
        Vector3 dir = new Vector3(0, 0, 20);
        for (int i = 0; i < mRainbowCakesSpines.Length; i++)
        {
          TweenSettingsExtensions.SetLoops<Tweener>(TweenSettingsExtensions.From<Tweener>(ShortcutExtensions.DOPunchRotation(mRainbowCakesSpines[i].transform, dir, 1, 10, 1)), 1, LoopType.Yoyo);
        }

        TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetLoops<Tweener>(TweenSettingsExtensions.From<Tweener>(ShortcutExtensions.DOPunchRotation(m_RainbowCakeSprite.transform, dir, 1, 10, 1)), 1, LoopType.Yoyo), 0.2f);
      }
    }
  }

  /// <summary>
  /// Offset of bottle index from the blocker's centre, measured in cell sizes. With a 1 by 1 cell,
  /// eTwoTwo gives (-0.5, 0.5) for index 0 and (0.5, -0.5) for index 3. eTwoThree spreads three
  /// columns at x = -1, 0, 1 and y = ±0.5. eThreeTwo uses x = ±0.5 and rows y = 1, 0, -1. Unlisted
  /// indices or sizes give zero.
  /// </summary>
  Vector3 getBottleLocalPosition(int index)
  {
    Vector3 position = Vector3.zero;

    float x = 0;
    float y = 0;

    switch (mBlockerSize)
    {
      case LargeBlockerSize.eTwoTwo:

        switch (index)
        {
          case 0:
            x = -1 * mCellSize.x / 2;
            y = 1 * mCellSize.y / 2;
            break;

          case 1:
            x = 1 * mCellSize.x / 2;
            y = 1 * mCellSize.y / 2;
            break;

          case 2:
            x = -1 * mCellSize.x / 2;
            y = -1 * mCellSize.y / 2;
            break;

          case 3:
            x = 1 * mCellSize.x / 2;
            y = -1 * mCellSize.y / 2;
            break;
        }

        break;

      case LargeBlockerSize.eTwoThree:

        switch (index)
        {
          case 0:
            x = -1 * mCellSize.x;
            y = 1 * mCellSize.y / 2;
            break;

          case 1:
            x = 0 * mCellSize.x / 2;
            y = 1 * mCellSize.y / 2;
            break;

          case 2:
            x = 1 * mCellSize.x;
            y = 1 * mCellSize.y / 2;
            break;

          case 3:
            x = -1 * mCellSize.x;
            y = -1 * mCellSize.y / 2;
            break;

          case 4:
            x = 0 * mCellSize.x / 2;
            y = -1 * mCellSize.y / 2;
            break;

          case 5:
            x = 1 * mCellSize.x;
            y = -1 * mCellSize.y / 2;
            break;
        }

        break;

      case LargeBlockerSize.eThreeTwo:

        switch (index)
        {
          case 0:
            x = -.5f * mCellSize.x;
            y = 1 * mCellSize.y;
            break;

          case 1:
            x = .5f * mCellSize.x;
            y = 1 * mCellSize.y;
            break;

          case 2:
            x = -.5f * mCellSize.x;
            y = 0 * mCellSize.y;
            break;

          case 3:
            x = .5f * mCellSize.x;
            y = 0 * mCellSize.y;
            break;

          case 4:
            x = -.5f * mCellSize.x;
            y = -1 * mCellSize.y;
            break;

          case 5:
            x = .5f * mCellSize.x;
            y = -1 * mCellSize.y;
            break;
        }

        break;
    }

    position.x += x;
    position.y += y;
    return position;

  }

  /// <summary>
  /// Set first thing in initialize. Layout, scaling and the bottle tweens all read it afterwards.
  /// </summary>
  Vector2 mCellSize;

  /// <summary>
  /// Must run before any display or chop call. It stores the cell size, type, id and size first,
  /// because the per-type setup and the final updateCellDisplay read them. Each type branch fills
  /// its own order, slot or bottle state and sets the strength.
  /// </summary>
  public void initialize(RYLargeBlockerDetails blckDet, Vector2 eachCellSize)
  {
    mCellSize = eachCellSize;

    m_cellBlockerType = blckDet.ID;
    m_uniqueId = blckDet.UNIQUE_ID;
    mBlockerSize = blckDet.BLOCKER_SIZE;

    if (blckDet.ID == IngredientBlockers.eRainbowCake)
    {
      // Copies up to four layers and pads missing ones with eNone. When the order is null the
      // array keeps its current contents.
      if (blckDet.INGREDIENT_ORDER != null)
      {
        for (int l = 0; l < 4; l++)
        {
          if (l < blckDet.INGREDIENT_ORDER.Count)
          {
            mRainbowCakesOrder[l] = blckDet.INGREDIENT_ORDER[l];
          }
          else
          {
            mRainbowCakesOrder[l] = IngredientsType.eNone;
          }
        }
      }

      m_blocker_strength = getStrengthForRainbowCake();

      // Scans from the highest index down, so the collectible is the same layer the chop path
      // removes first.
      for (int i = mRainbowCakesOrder.Length - 1; i >= 0; i--)
      {
        if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[i]))
        {
          m_collectibleType = mRainbowCakesOrder[i];
          break;
        }
      }
    }
    else if (blckDet.ID == IngredientBlockers.eEssenceBottle)
    {
      // Essence strength is the sum of all bottle counts. Example: counts 2, 3 and 1 give 6.
      mEssenceBottles = blckDet.ESSENCE_BOTTLES;

      m_blocker_strength = getTotalStrengthBottles(IngredientBlockers.eEssenceBottle);
      m_collectibleType = IngredientsType.eFruits;
    }
    else if (blckDet.ID == IngredientBlockers.eJamJarStack)
    {
      mJamJarBottles = blckDet.ESSENCE_BOTTLES;

      // Records each jar's starting count so later chops can work out how much of it has been
      // used.
      for (int l = 0; l < mJamJarBottles.Length; l++)
      {
        mTotalGoals.Add(mJamJarBottles[l].mCount);

        int ll = mTotalGoals[l];
        RYUtilities.LogText(ll.ToString());
      }

      m_blocker_strength = getTotalStrengthBottles(IngredientBlockers.eJamJarStack);
      m_collectibleType = IngredientsType.eFruits;


      // Shows the background and base art, then sizes them to the footprint. With a 1 by 1 cell,
      // eTwoTwo scales the background to (2, 2) and the base to 0.73 at y 0.08. eTwoThree gives
      // (3, 2) and a base that is 1.5 times wider. eThreeTwo gives (2, 3) with the base raised to
      // 0.6 cell.
      mJamJarStackBaseImage.gameObject.SetActive(true);
      mJamJarStackBG.gameObject.SetActive(true);

      Vector3 bgPos = Vector3.zero;
      Vector3 scale = eachCellSize;
      // z = 1 pushes the background behind the bottles in local space, in addition to its lower
      // sorting order.
      bgPos.z = 1;
      Vector3 basePos = Vector3.zero;

      Vector3 baseScale = eachCellSize;

      switch (mBlockerSize)
      {
        case LargeBlockerSize.eTwoTwo:
          baseScale = 0.730f * baseScale;

          scale *= 2;

          basePos.y = eachCellSize.x * 0.08f;
          break;

        case LargeBlockerSize.eTwoThree:
          scale.x = scale.x * 3;
          scale.y = scale.y * 2;

          baseScale.x = baseScale.x * 0.730f * 1.5f;
          baseScale.y = baseScale.y * 0.730f;

          basePos.y = eachCellSize.x * 0.08f;
          break;

        case LargeBlockerSize.eThreeTwo:
          scale.x = 2 * baseScale.x;
          scale.y = scale.y * 3;

          basePos.y = eachCellSize.y * .6f;

          baseScale = baseScale * 0.730f;
          break;
      }

      mJamJarStackBG.transform.localPosition = bgPos;
      mJamJarStackBG.transform.localScale = scale;
      // The layering runs background 10, base 11, count text 20, bottles 21 and up.
      mJamJarStackBG.sortingOrder = 10;
      mJamJarStackBaseImage.transform.localPosition = basePos;
      mJamJarStackBaseImage.transform.localScale = baseScale;
      mJamJarStackBaseImage.sortingOrder = 11;

      // The three-by-two layout gets a second base image under the same parent, lowered by 0.35 of
      // a cell width.
      if (mBlockerSize == LargeBlockerSize.eThreeTwo)
      {
        GameObject duplicateBaseImage = GameObject.Instantiate(mJamJarStackBaseImage.gameObject, base.gameObject.transform);

        duplicateBaseImage.transform.SetParent(base.gameObject.transform);

        Vector3 _localPos = Vector3.zero;

        _localPos.y -= eachCellSize.x * .35f;

        duplicateBaseImage.transform.localPosition = _localPos;


      }
    }
    else if (blckDet.ID == IngredientBlockers.eJamJarQueue)
    {
      // A queue records the starting counts like a stack. It then centres a background scaled to 2
      // cells and an overlay scaled to 2.8 cells.
      mJamJarBottles = blckDet.ESSENCE_BOTTLES;

      for (int l = 0; l < mJamJarBottles.Length; l++)
      {
        mTotalGoals.Add(mJamJarBottles[l].mCount);
      }

      m_blocker_strength = getTotalStrengthBottles(IngredientBlockers.eJamJarQueue);
      m_collectibleType = IngredientsType.eFruits;

      mJamJarStackBG.transform.localPosition = Vector3.zero;
      mJamJarStackBG.transform.localScale = 2 * eachCellSize;
      mJamJarStackBG.sortingOrder = 11;

      mJamJarStackBG.gameObject.SetActive(true);

      mJamJarQueueOverlay.gameObject.SetActive(true);
      mJamJarQueueOverlay.transform.localPosition = Vector2.zero;
      mJamJarQueueOverlay.transform.localScale = 2.8f * eachCellSize;
    }
    else if (blckDet.ID == IngredientBlockers.eIcingFlowers)
    {

      // Fills both the working slots and the snapshot. Later, the working slots change as flowers
      // are added, while the snapshot keeps the starting pattern for resets.
      if (blckDet.INGREDIENT_ORDER != null)
      {

        for (int l = 0; l < mRainbowCakesOrder.Length; l++)
        {
          if (l < blckDet.INGREDIENT_ORDER.Count)
          {
            mRainbowCakesOrder[l] = blckDet.INGREDIENT_ORDER[l];
            mInitialIngredient[l] = blckDet.INGREDIENT_ORDER[l];
          }
          else
          {
            mRainbowCakesOrder[l] = IngredientsType.eNone;
            mInitialIngredient[l] = IngredientsType.eNone;
          }
        }
      }

      mIcingFlowerSprite.transform.localPosition = Vector3.zero;

      mIcingFlowerSprite.sprite = mIcingFlowerBG;

      // With a 1 by 1 cell the flower background becomes (0.65, 0.70), a little taller than wide.
      Vector3 scale = mCellSize * 0.650f;
      scale.y += 0.05f;
      mIcingFlowerSprite.transform.localScale = scale;
      mIceCream.sprite = mIceCreamSprite;
      mIceCream.transform.localPosition = Vector3.zero;
      mIceCream.gameObject.SetActive(true);
      mIceCream.sortingOrder = 28;

      // Strength is the number of empty slots. AnimateIcingFlower then lays the petal spines out
      // in a ring.
      m_blocker_strength = GetStrengthForIcingFlowers();
      AnimateIcingFlower();
    }
    else
    {
      // Pizza, grocery bag and any other type take strength and collectible straight from the
      // details.
      m_blocker_strength = blckDet.STRENGTH;
      m_collectibleType = blckDet.COLLLECTIBLE_TYPE;
    }

    updateCellDisplay();
  }

  /// <summary>
  /// Centres each petal spine at 0.7 cell size and turns it l × 72 degrees, so five petals share
  /// 360 degrees. The rotate tween has zero duration.
  /// </summary>
  void AnimateIcingFlower()
  {

    Vector3 rot = Vector3.zero;
    for (int l = 0; l < mRainbowCakesSpines.Length; l++)
    {
      mRainbowCakesSpines[l].gameObject.SetActive(true);
      mRainbowCakesSpines[l].gameObject.transform.localScale = mCellSize * 0.7f;
      mRainbowCakesSpines[l].gameObject.transform.localPosition = Vector3.zero;
      rot.z = l * 72;
      ShortcutExtensions.DOLocalRotate(mRainbowCakesSpines[l].gameObject.transform, rot, 0, RotateMode.Fast);
    }
  }

  /// <summary>
  /// Waits on the shared short delay constant, then stops the effect with its children and plays it
  /// again so each call restarts it.
  /// </summary>
  IEnumerator waitAndShowParticleEffect()
  {
    yield return Almevia.RYConstants.kPointTwoSeconds;

    mGroceryBagCollectionEffect.Stop(true);
    mGroceryBagCollectionEffect.Play(true);
  }

  /// <summary>
  /// True while the count text punch runs. Calls made during that time update the number without a
  /// new punch or particle burst.
  /// </summary>
  bool mBlockerStrengthTextAnimating = false;


  /// <summary>
  /// Subtracts removeCount from the number currently shown, clamped at zero. The number is parsed
  /// from the text, and m_blocker_strength is used when the text doesn't parse. Example: "5" with 2
  /// removed shows "3", and with 7 removed shows "0". The stored strength itself is not changed
  /// here.
  /// </summary>
  public void UpdateCellBlockerDisplay(int removeCount)
  {


    if (mBlockerStrengthTextAnimating == false)
    {
      mBlockerStrengthTextAnimating = true;

      StartCoroutine(waitAndShowParticleEffect());

      // Kills any tween still on the text and resets its scale, so the punch starts from scale
      // one.
      m_BlockerCountText.transform.DOKill();
      m_BlockerCountText.transform.localScale = Vector3.one;

      int val = m_blocker_strength;

      try
      {
        val = Convert.ToInt32(m_BlockerCountText.text);
      }
      catch { }

      val -= removeCount;

      if (val < 0)
      {
        val = 0;
      }

      m_BlockerCountText.text = val.ToString();

      // The punch runs for 0.6 seconds with no vibrato. Its completion clears the flag and allows
      // the next full effect.
      ShortcutExtensions.DOPunchScale(m_BlockerCountText.transform, Vector3.one, 0.6f, 0, 0).SetRelative().OnComplete(() =>
      {
        mBlockerStrengthTextAnimating = false;
      });
    }
    else
    {
      int val = m_blocker_strength;

      try
      {
        val = Convert.ToInt32(m_BlockerCountText.text);
      }
      catch { }

      val -= removeCount;

      if (val < 0)
      {
        val = 0;
      }

      m_BlockerCountText.text = val.ToString();
    }
  }

  /// <summary>
  /// Rebuilds the visuals from the current state and is called after initialize and after each
  /// chop. It also hides the object once strength is zero or below, then ends by refreshing the
  /// bottle counts.
  /// </summary>
  public void updateCellDisplay()
  {
    m_blockerSpinModel.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    m_blockerSpinModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    m_BlockerCountText.sortingOrder = 20;

    Spine.Unity.SkeletonDataAsset skeletonDataAsset = null;
    skeletonDataAsset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(m_cellBlockerType);

    // The shared spine is reset (asset, bag skin, order 19, looping idle) only for types outside
    // the bottle and flower family, and only when the skeleton asset changes.
    if (m_blockerSpinModel.getSkeletonAsset() != skeletonDataAsset)
    {
      if (m_cellBlockerType != IngredientBlockers.eEssenceBottle && m_cellBlockerType != IngredientBlockers.eJamJarStack &&
          m_cellBlockerType != IngredientBlockers.eJamJarQueue && m_cellBlockerType != IngredientBlockers.eIcingFlowers)
      {
        m_blockerSpinModel.setSkeletonAsset(skeletonDataAsset, null);
        changeSkin();
        m_blockerSpinModel.ChangeOrder(19);
        playCellAnimation(CellAnimations.eIdle, true, 1.0f, IngredientsType.eNone);
      }
    }

    // Types that draw their own per-layer or per-bottle visuals hide the shared count text.
    // Grocery bag and any other type show m_blocker_strength in it.
    if (m_cellBlockerType == IngredientBlockers.ePizza || m_cellBlockerType == IngredientBlockers.eRainbowCake || m_cellBlockerType == IngredientBlockers.eIcingFlowers)
    {
      m_BlockerCountText.gameObject.SetActive(false);
    }
    else if (m_cellBlockerType == IngredientBlockers.ePizza || m_cellBlockerType == IngredientBlockers.eEssenceBottle || m_cellBlockerType == IngredientBlockers.eJamJarStack || m_cellBlockerType == IngredientBlockers.eJamJarQueue)
    {
      m_BlockerCountText.gameObject.SetActive(false);
    }
    else
    {
      m_BlockerCountText.gameObject.SetActive(true);
      m_BlockerCountText.text = "" + m_blocker_strength;
    }

    // The cake stack holder carries the layer and petal spines, so it is shown only for rainbow
    // cake and icing flowers.
    mRainbowCakeStack.gameObject.SetActive(m_cellBlockerType == IngredientBlockers.eRainbowCake || m_cellBlockerType == IngredientBlockers.eIcingFlowers);

    // Starts above the count text (20) and the shared spine (19), so the bottles and layers draw
    // on top.
    int bottleOrderInLayer = 21;

    if (m_cellBlockerType == IngredientBlockers.eRainbowCake)
    {

      m_blockerSpinModel.gameObject.SetActive(false);

      // Layers are shown by count, not by type: with strength 2, spines 0 and 1 are shown and 2
      // and 3 are hidden. Each layer draws at order 21 + l, so higher layers cover lower ones.
      for (int l = 0; l < 4; l++)
      {
        mRainbowCakesSpines[l].gameObject.SetActive(true);
        if (mRainbowCakesSpines[l].getSkeletonAsset() != skeletonDataAsset)
        {
          mRainbowCakesSpines[l].setSkeletonAsset(skeletonDataAsset, null);
          mRainbowCakesSpines[l].ChangeOrder(bottleOrderInLayer + l);
        }

        if (l >= getStrengthForRainbowCake())
        {
          mRainbowCakesSpines[l].gameObject.SetActive(false);
        }
        else
        {
          // Ingredient-to-skin colour mapping, the same table as GetSkinName. Unmapped ingredients
          // use "default".
          string inSkinName = "default";
          IngredientsType i = mRainbowCakesOrder[l];
          switch (i)
          {
            case IngredientsType.eFruits:
              inSkinName = "red";
              break;

            case IngredientsType.eMeat:
              inSkinName = "pink";
              break;

            case IngredientsType.eMilkProducts:
              inSkinName = "yellow";
              break;

            case IngredientsType.eVeggies:
              inSkinName = "green";
              break;

            case IngredientsType.eSpices:
              inSkinName = "brown";
              break;

            default:
              inSkinName = "default";
              break;
          }

          mRainbowCakesSpines[l].gameObject.SetActive(true);
          mRainbowCakesSpines[l].changeSkin(inSkinName);
        }
      }
      playCellAnimation(CellAnimations.eIdle, true, 1.0f, IngredientsType.eNone);
    }
    else if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
    {
      m_blockerSpinModel.gameObject.SetActive(false);

      // Shows and skins every bottle that still has units and hides the empty ones.
      // mIngredientBottle must hold at least as many entries as mEssenceBottles, because it is
      // indexed directly.
      for (int i = 0; i < mEssenceBottles.Length; i++)
      {
        if (mEssenceBottles[i].mIngType != IngredientsType.eNone && mEssenceBottles[i].mCount > 0)
        {
          mIngredientBottle[i].gameObject.SetActive(true);

          mIngredientBottle[i].spinModel.setSkeletonAsset(skeletonDataAsset, null);

          mIngredientBottle[i].ChangeOrder(bottleOrderInLayer);

          string inSkinName = "default";
          IngredientsType ii = mEssenceBottles[i].mIngType;
          switch (ii)
          {
            case IngredientsType.eFruits:
              inSkinName = "red";
              break;

            case IngredientsType.eMeat:
              inSkinName = "pink";
              break;

            case IngredientsType.eMilkProducts:
              inSkinName = "yellow";
              break;

            case IngredientsType.eVeggies:
              inSkinName = "green";
              break;

            case IngredientsType.eSpices:
              inSkinName = "brown";
              break;

            default:
              inSkinName = "default";
              break;
          }

          mIngredientBottle[i].spinModel.changeSkin(inSkinName);
        }
        else
        {
          mIngredientBottle[i].gameObject.SetActive(false);
        }
      }

      playCellAnimation(CellAnimations.eIdle, true, 1.0f, IngredientsType.eNone);
    }
    else if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
    {
      m_blockerSpinModel.gameObject.SetActive(false);

      // Creates a pooled bottle the first time an index needs one, parents it here and scales it
      // to 0.23 of a cell. Its count text is put below it at four times scale. Every shown bottle
      // is then placed by getBottleLocalPosition.
      for (int i = 0; i < mJamJarBottles.Length; i++)
      {
        if (mJamJarBottles[i].mIngType != IngredientsType.eNone && mJamJarBottles[i].mCount > 0)
        {
          if (mIngredientBottle == null)
          {
            mIngredientBottle = new List<RYIngredientBottle>();
          }

          // True when the list has no entry at i yet; one pooled bottle is appended for that
          // index.
          if (mIngredientBottle.Count - 1 < i)
          {
            RYIngredientBottle b = RYCellDisplayManager.SharedInstance().GetIngredientBottle();

            mIngredientBottle.Add(b);

            b.gameObject.transform.parent = gameObject.transform;
            b.gameObject.transform.localPosition = Vector3.zero;

            Vector2 scale = Vector2.zero;
            scale.x = mCellSize.x * 0.23f;
            scale.y = scale.x;

            b.gameObject.transform.localScale = scale;

            b.m_BlockerCountText.gameObject.transform.localPosition = new Vector2(0, -0.3f);
            b.m_BlockerCountText.gameObject.transform.localScale = Vector3.one * 4;
          }

          mIngredientBottle[i].gameObject.SetActive(true);
          mIngredientBottle[i].spinModel.setSkeletonAsset(skeletonDataAsset, null);
          mIngredientBottle[i].ChangeOrder(bottleOrderInLayer);

          string inSkinName = "default";
          IngredientsType ii = mJamJarBottles[i].mIngType;
          switch (ii)
          {
            case IngredientsType.eFruits:
              inSkinName = "red";
              break;

            case IngredientsType.eMeat:
              inSkinName = "pink";
              break;

            case IngredientsType.eMilkProducts:
              inSkinName = "yellow";
              break;

            case IngredientsType.eVeggies:
              inSkinName = "green";
              break;

            case IngredientsType.eSpices:
              inSkinName = "brown";
              break;

            default:
              inSkinName = "default";
              break;
          }

          mIngredientBottle[i].spinModel.changeSkin(inSkinName);

          mIngredientBottle[i].transform.localPosition = getBottleLocalPosition(i);
        }
        else
        {
          // Emptied jars keep their list entry but are deactivated.
          if (mIngredientBottle.Count > i && mIngredientBottle[i] != null)
          {
            mIngredientBottle[i].gameObject.SetActive(false);
          }
        }
      }

      playCellAnimation(CellAnimations.eIdle, true, 1.0f, IngredientsType.eNone);
    }
    else if (m_cellBlockerType == IngredientBlockers.eGroceryBag)
    {
      playCellAnimation(CellAnimations.eIdle, true, 1.0f, IngredientsType.eNone);
    }
    else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
    {
      // Queue bottles draw from order 28 downward (28 - i), so earlier jars sit in front of later
      // ones.
      bottleOrderInLayer = 28;
      m_blockerSpinModel.gameObject.SetActive(false);

      for (int i = 0; i < mJamJarBottles.Length; i++)
      {
        int pressedIngCount = 0;
        if (mJamJarBottles[i].mIngType != IngredientsType.eNone && mJamJarBottles[i].mCount > 0)
        {
          if (mIngredientBottle == null)
          {
            mIngredientBottle = new List<RYIngredientBottle>();
          }

          if (mIngredientBottle.Count - 1 < i)
          {
            RYIngredientBottle b = RYCellDisplayManager.SharedInstance().GetIngredientBottle();

            mIngredientBottle.Add(b);

            b.gameObject.transform.parent = gameObject.transform;
            b.gameObject.transform.localPosition = Vector3.zero;

            Vector2 scale = Vector2.zero;
            // Queue bottles are larger (0.4 cell). The one at the front index starts slightly
            // below centre at (0, -0.1).
            scale.x = mCellSize.x * 0.4f;
            scale.y = scale.x;

            b.gameObject.transform.localScale = scale;

            b.m_BlockerCountText.gameObject.transform.localPosition = new Vector2(0, -0.3f);
            b.m_BlockerCountText.gameObject.transform.localScale = Vector3.one * 4;

            if (i == mCurrentIndex)
            {
              b.transform.localPosition = new Vector2(0, -.1f);
            }
          }

          // Puts the overlay one step below the front jar. Example: with mCurrentIndex 1 the front
          // jar draws at 27 and the overlay at 26.
          mJamJarQueueOverlay.sortingOrder = bottleOrderInLayer - mCurrentIndex - 1;

          mIngredientBottle[i].gameObject.SetActive(true);
          mIngredientBottle[i].spinModel.setSkeletonAsset(skeletonDataAsset, null);
          mIngredientBottle[i].ChangeOrder(bottleOrderInLayer - (i));
          pressedIngCount++;
          string inSkinName = "default";
          IngredientsType ii = mJamJarBottles[i].mIngType;
          switch (ii)
          {
            case IngredientsType.eFruits:
              inSkinName = "red";
              break;

            case IngredientsType.eMeat:
              inSkinName = "pink";
              break;

            case IngredientsType.eMilkProducts:
              inSkinName = "yellow";
              break;

            case IngredientsType.eVeggies:
              inSkinName = "green";
              break;

            case IngredientsType.eSpices:
              inSkinName = "brown";
              break;

            default:
              inSkinName = "default";
              break;
          }

          mIngredientBottle[i].spinModel.changeSkin(inSkinName);
          // Lays out the whole queue each time, so the positions depend only on mCurrentIndex.
          SetBottlePosition();
        }
        else
        {
          if (mIngredientBottle.Count > i && mIngredientBottle[i] != null)
          {
            mIngredientBottle[i].gameObject.SetActive(false);
          }
        }
      }



      playCellAnimation(CellAnimations.eIdle, true, 1.0f, IngredientsType.eNone);
    }
    else if (m_cellBlockerType == IngredientBlockers.eIcingFlowers)
    {
      this.gameObject.SetActive(true);
      m_blockerSpinModel.gameObject.SetActive(false);

      for (int l = 0; l < mRainbowCakesOrder.Length; l++)
      {
        mRainbowCakesSpines[l].gameObject.SetActive(true);
        if (mRainbowCakesSpines[l].getSkeletonAsset() != skeletonDataAsset)
        {
          mRainbowCakesSpines[l].setSkeletonAsset(skeletonDataAsset, null);
          mRainbowCakesSpines[l].ChangeOrder(25 - l);
        }

        string inSkinName = "default";
        switch (mRainbowCakesOrder[l])
        {
          case IngredientsType.eFruits:
            inSkinName = "red";
            break;

          case IngredientsType.eMeat:
            inSkinName = "pink";
            break;

          case IngredientsType.eMilkProducts:
            inSkinName = "yellow";
            break;

          case IngredientsType.eVeggies:
            inSkinName = "green";
            break;

          case IngredientsType.eSpices:
            inSkinName = "brown";
            break;

          default:
            inSkinName = "default";
            break;
        }

        mRainbowCakesSpines[l].gameObject.SetActive(true);
        mRainbowCakesSpines[l].changeSkin(inSkinName);
      }
      playCellAnimation(CellAnimations.eIdle, true, 1.0f, IngredientsType.eNone);
    }

    // A destroyed blocker ends with strength 0 and is deactivated here.
    if (m_blocker_strength <= 0)
    {
      this.gameObject.SetActive(false);
    }

    // Runs last so the counts written on the bottles match the state just drawn.
    updateBlockerDisplayForBottles();
  }

  /// <summary>
  /// Leaves the front jar where it is and tweens the next two to side slots over 0.5 seconds. It
  /// hides every other bottle, including jars already emptied. With a 1 unit cell the next jar goes
  /// to (-0.225, 0.125) at alpha 0.75 and the one after it to (0.225, 0.125) at alpha 0.7. When
  /// only one jar follows, it takes the left slot.
  /// </summary>
  void SetBottlePosition()
  {
  for(int i=0; i<mIngredientBottle.Count;i++)
    {
      if (i == mCurrentIndex)
      {
        if (i + 2 < mIngredientBottle.Count)
        {
          Vector2 posInit2;
          posInit2 = default(Vector2);
          float scaleInit2 = mCellSize.x * 0.5f;
          posInit2.x = scaleInit2*0.45f;
          posInit2.y = scaleInit2 *0.25f * 1.0f;
          TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMove(mIngredientBottle[i+2].transform, posInit2, .5f, false), Ease.Linear);
          mIngredientBottle[i+2].spinModel.ChangeAlpha(0.7f);

          posInit2.x = -1 * (scaleInit2 * 0.45f);
          TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMove(mIngredientBottle[i+1].transform, posInit2, .5f, false), Ease.Linear);
          mIngredientBottle[i+1].spinModel.ChangeAlpha(0.75f);

          mIngredientBottle[i + 2].gameObject.SetActive(true);
          mIngredientBottle[i + 1].gameObject.SetActive(true);
          // Skips past the two jars just placed, so they are not hidden by the line below.
          i = i + 2;
        }
        else if(i + 1 < mIngredientBottle.Count)
        {
          Vector2 posInit2;
          posInit2 = default(Vector2);
          float scaleInit2 = mCellSize.x * 0.5f;
          posInit2.x = -1 * (scaleInit2 * 0.45f);
          posInit2.y = scaleInit2 * 0.25f *1.0f;
          TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMove(mIngredientBottle[i+1].transform, posInit2, .5f, false), Ease.Linear);

          mIngredientBottle[i + 1].gameObject.SetActive(true);
          i = i + 1;
        }
        continue;
      }

      mIngredientBottle[i].gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Called with eNone and 0 to mark the blocker destroyed before the final refresh.
  /// </summary>
  void changeCellProperty(IngredientBlockers blocker, int strength)
  {
    m_cellBlockerType = blocker;
    m_blocker_strength = strength;
  }

  /// <summary>
  /// Only a grocery bag changes skin: a "bag_" colour chosen by its collectible ingredient, or
  /// "default" for unmapped ones.
  /// </summary>
  void changeSkin()
  {
    if (m_cellBlockerType == IngredientBlockers.eGroceryBag)
    {
      string inSkinName = "default";
      switch (m_collectibleType)
      {
        case IngredientsType.eFruits:
          inSkinName = "bag_red";
          break;

        case IngredientsType.eMilkProducts:
          inSkinName = "bag_yellow";
          break;

        case IngredientsType.eSpices:
          inSkinName = "bag_brown";
          break;

        case IngredientsType.eMeat:
          inSkinName = "bag_pink";
          break;

        case IngredientsType.eVeggies:
          inSkinName = "bag_green";
          break;

        default:
          inSkinName = "default";
          break;
      }
      m_blockerSpinModel.changeSkin(inSkinName);
    }
  }

  /// <summary>
  /// Write-only. True clears both the once-per-turn chop guard and the shake guard, and false sets
  /// both, so chops and shakes are ignored until they are cleared again.
  /// </summary>
  public bool ENABLE_BLOCKER_DESTRUCTION
  {
    set
    {
      m_blockerDestroyedInThisTurn = !value;
      mShakeAnimationPlayed = !value;
    }
  }

  /// <summary>
  /// Writes each bottle's remaining count onto its label. Essence bottles index mIngredientBottle
  /// without a bounds check, while the stack checks. For a queue, the front jar is forced visible
  /// with its count, the two after it keep their state from SetBottlePosition, and all others are
  /// hidden.
  /// </summary>
  public void updateBlockerDisplayForBottles()
  {
    if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
    {
      for (int i = 0; i < mEssenceBottles.Length; i++)
      {
        mIngredientBottle[i].m_BlockerCountText.text = "" + mEssenceBottles[i].mCount;
      }
    }

    if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
    {
      for (int i = 0; i < mJamJarBottles.Length; i++)
      {
        if (mIngredientBottle.Count > i)
        {
          mIngredientBottle[i].m_BlockerCountText.text = "" + mJamJarBottles[i].mCount;
        }
      }
    }

    if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
    {
      for (int i = 0; i < mJamJarBottles.Length; i++)
      {
        if (mIngredientBottle.Count > i && i == mCurrentIndex)
        {
          mIngredientBottle[i].gameObject.SetActive(true);
          mIngredientBottle[i].m_BlockerCountText.text = "" + mJamJarBottles[i].mCount;
          continue;
        }
        else if (mIngredientBottle.Count > i && i != (mCurrentIndex + 2) && i != (mCurrentIndex + 1))
        {
          mIngredientBottle[i].gameObject.SetActive(false);
        }
        continue;
      }
    }
  }

  /// <summary>
  /// The central hit and animation method. eChop applies one hit for the type; any other value only
  /// plays the named animation. callback(true) means the blocker has just been destroyed. Non-chop
  /// paths report false. The grocery bag chop ignores timeScale and uses 2.5, and jam jar chops use
  /// 3.0.
  /// </summary>
  public void playCellAnimation(CellAnimations anim, bool loop, float timeScale, IngredientsType affectedIngredient, Action<bool> callback = null, bool setUpPose = true)
  {
    // Forwards false on every completion, for single-spine idle animations.
    System.Action<bool> _emptyAction = (val) =>
    {
      if (callback != null)
      {
        callback(false);
      }
    };

    // Forwards false once and then drops the callback, so loops that start several spines report
    // only once.
    System.Action<bool> _singleCallAction = (val) =>
    {
      if (callback != null)
      {
        callback(false);
        callback = null;
      }
    };

    // Computed from the strength before any decrement. The bottle and flower branches replace it
    // with a name based on a bottle's count or fill step.
    string animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, m_blocker_strength, anim);
    if (m_cellBlockerType == IngredientBlockers.ePizza)
    {
      if (anim == CellAnimations.eChop)
      {
        isAnimationCompleted = false;
        if (m_blockerDestroyedInThisTurn == false)
        {
          m_blockerDestroyedInThisTurn = true;
          // Each pizza hit costs one. A non-final hit is reported at once, spawns a goal piece
          // when pizzas are a goal, and calls back false. The final hit defers the report to the
          // end of the animation. Example: strength 3, so hits one and two report straight away
          // and hit three reports after the animation.
          m_blocker_strength--;

          bool proceed = false;
          // Only the final hit leaves the blocker marked busy, until its animation finishes.
          isAnimationCompleted = true;
          if (m_blocker_strength <= 0)
          {
            proceed = true;
            isAnimationCompleted = false;

            if (RYGamePlayer.SharedInstance().IS_PIZZA_BLOCKER_GOAL)
            {
              RYPizzaPiece l_Piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailablePizzaPiece();
              l_Piece.transform.position = this.gameObject.transform.position;
              l_Piece.transform.localScale = this.gameObject.transform.localScale;
              l_Piece.StartAnimation();
            }
          }
          else
          {
            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
            if (RYGamePlayer.SharedInstance().IS_PIZZA_BLOCKER_GOAL)
            {
              RYPizzaPiece l_Piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailablePizzaPiece();
              l_Piece.transform.position = this.gameObject.transform.position;
              l_Piece.transform.localScale = this.gameObject.transform.localScale;
              l_Piece.StartAnimation();
            }

            if (callback != null)
            {
              callback(m_blocker_strength == 0);
            }
          }

          // At the end of the final hit: report the break, clear the type, refresh (which hides
          // the object at strength 0), reset the covered cells, then call back true. Other hits
          // only refresh the display.
          m_blockerSpinModel.playAnimationNoRandom(animName, loop, (val) =>
          {
            if (proceed == true)
            {
              proceed = false;
              RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
              changeCellProperty(IngredientBlockers.eNone, 0);
              updateCellDisplay();
              if (m_bottomCells != null)
              {
                for (int l = 0; l < m_bottomCells.Count; l++)
                {
                  m_bottomCells[l].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone);
                }
              }

              isAnimationCompleted = true;
              if (callback != null)
              {
                callback(m_blocker_strength == 0);
              }
            }
            else
            {
              updateCellDisplay();
            }
          }, timeScale, setUpPose);
        }
        else
        {
          isAnimationCompleted = true;
          if (callback != null)
          {
            callback(false);
          }
        }
      }
      else
      {


        // Non-chop pizza animations play on the shared spine and report false through the callback
        // on each completion.
        m_blockerSpinModel.playAnimation(animName, loop, _emptyAction, timeScale, setUpPose);
      }
    }
    else if (m_cellBlockerType == IngredientBlockers.eRainbowCake)
    {
      // Forces the layered stack into view in place of the shared spine before any animation.
      m_blockerSpinModel.gameObject.SetActive(false);
      mRainbowCakeStack.gameObject.SetActive(true);

      if (anim == CellAnimations.eChop)
      {
        mShakeAnimationPlayed = true;
        isAnimationCompleted = false;

        if (m_blockerDestroyedInThisTurn == false)
        {
          m_blockerDestroyedInThisTurn = true;
          cellSpinAnimationModel _cakeSpine = null;
          // Picks the highest valid layer's spine before that layer is cleared, so the chop
          // animation plays on the layer being removed.
          for (int l = 3; l >= 0; l--)
          {
            if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[l]))
            {
              _cakeSpine = mRainbowCakesSpines[l];
              break;
            }
          }

          m_blocker_strength--;

          for (int l = 3; l >= 0; l--)
          {
            if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[l]))
            {
              mRainbowCakesOrder[l] = IngredientsType.eNone;
              break;
            }
          }

          // Keeps the removed layer's ingredient so the goal piece gets that colour, even though
          // m_collectibleType moves on below.
          IngredientsType prevTyp = m_collectibleType;

          // Recomputed from the order after clearing. Example: fruits, meat, veggies becomes
          // fruits, meat; strength goes to 2 and the collectible becomes meat.
          m_blocker_strength = getStrengthForRainbowCake();

          for (int i = mRainbowCakesOrder.Length - 1; i >= 0; i--)
          {
            if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[i]))
            {
              m_collectibleType = mRainbowCakesOrder[i];
              break;
            }
          }

          bool proceed = false;
          isAnimationCompleted = true;
          // Like pizza, a non-final layer is reported with its goal piece straight away. The last
          // layer waits for the animation, and then the cake shrinks to zero over 0.8 seconds
          // before the final refresh hides it.
          if (m_blocker_strength <= 0)
          {
            proceed = true;
            isAnimationCompleted = false;
          }
          else
          {
            if (RYGamePlayer.SharedInstance().IS_RAINBOW_CAKE_GOAL)
            {
              RYRainboCakePiece l_Piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableRainbowCakePiece();
              l_Piece.transform.position = this.gameObject.transform.position;
              l_Piece.transform.localScale = this.gameObject.transform.localScale;
              l_Piece.StartAnimation(prevTyp);
            }

            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
            if (callback != null)
            {
              callback(m_blocker_strength == 0);
            }
          }


          _cakeSpine.playAnimationNoRandom(animName, loop, (val) =>
          {
            if (proceed == true)
            {
              RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);

              if (RYGamePlayer.SharedInstance().IS_RAINBOW_CAKE_GOAL)
              {
                RYRainboCakePiece l_Piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableRainbowCakePiece();
                l_Piece.transform.position = this.gameObject.transform.position;
                l_Piece.transform.localScale = this.gameObject.transform.localScale;
                l_Piece.StartAnimation(prevTyp);
              }

              proceed = false;
              changeCellProperty(IngredientBlockers.eNone, 0);
              if (m_bottomCells != null)
              {
                for (int l = 0; l < m_bottomCells.Count; l++)
                {
                  m_bottomCells[l].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone);
                }
              }


              TweenSettingsExtensions.OnComplete<Tweener>(ShortcutExtensions.DOScale(this.gameObject.transform, Vector3.zero, 0.8f), () =>
              {
                updateCellDisplay();
              });
              isAnimationCompleted = true;

              if (callback != null)
              {
                callback(m_blocker_strength == 0);
              }
            }
            else
            {
              updateCellDisplay();
            }
          }, timeScale, setUpPose);
        }
        else
        {
          isAnimationCompleted = true;
          if (callback != null)
          {
            callback(false);
          }
        }
      }
      else
      {
        // Non-chop animations play on each remaining layer, with only the first completion
        // reported.
        for (int l = 0; l < 4; l++)
        {
          if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[l]))
          {
            mRainbowCakesSpines[l].playAnimationNoRandom(animName, loop, _singleCallAction, timeScale, setUpPose);
          }
        }
      }
    }
    else if (m_cellBlockerType == IngredientBlockers.eGroceryBag)
    {
      // No per-turn guard applies: every chop costs one. Everything else happens when the
      // animation ends. At zero the strength is clamped, the break is reported, the type is
      // cleared, the display refreshed and the covered cells reset. A bag collection is then
      // spawned in the bag's colour, since changeCellProperty does not alter m_collectibleType.
      if (anim == CellAnimations.eChop)
      {
        isAnimationCompleted = false;
        m_blocker_strength--;

        m_blockerSpinModel.playAnimationNoRandom(animName, loop, (val) =>
        {
          if (m_blocker_strength <= 0)
          {
            m_blocker_strength = 0;
            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
            changeCellProperty(IngredientBlockers.eNone, 0);

            updateCellDisplay();

            if (m_bottomCells != null)
            {
              for (int i = 0; i < m_bottomCells.Count; i++)
              {
                m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone);
              }
            }


            if (RYGamePlayer.SharedInstance().IS_GROCERYBAG_BLOCKER_GOAL)
            {
              RYGroceryBagCollection l_Collection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGroceryBag();
              l_Collection.transform.position = this.gameObject.transform.position;
              l_Collection.transform.localScale = this.gameObject.transform.localScale;
              l_Collection.StartAnimation(m_collectibleType);
            }
          }
          else
          {
            updateCellDisplay();
          }

          isAnimationCompleted = true;
          if (callback != null)
          {
            callback(m_blocker_strength == 0);
          }
        }, 2.5f, setUpPose);

      }
      else
      {
        m_blockerSpinModel.playAnimation(animName, loop, _emptyAction, timeScale, setUpPose);
      }
    }
    else if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
    {
      // Essence bottles hide both the shared spine and the cake stack, and draw only their own
      // bottles.
      m_blockerSpinModel.gameObject.SetActive(false);
      mRainbowCakeStack.gameObject.SetActive(false);
      if (anim == CellAnimations.eChop)
      {
        isAnimationCompleted = false;

        if (m_blockerDestroyedInThisTurn == false)
        {
          m_blockerDestroyedInThisTurn = true;
          cellSpinAnimationModel _cakeSpine = null;

          // The hit ingredient comes from the first matched cell reported by the game player, not
          // from affectedIngredient.
          IngredientsType matchedIngredient = RYGamePlayer.SharedInstance().getMatchedCellsDetail()[0].INGREDIENT_TYPE;

          int currentBottleIndex = -1;

          if (RYGamePlayer.SharedInstance().IsValidIngredient(matchedIngredient))
          {
            for (int l = 0; l < mEssenceBottles.Length; l++)
            {
              if (mEssenceBottles[l].mIngType == matchedIngredient && mEssenceBottles[l].mCount > 0)
              {
                _cakeSpine = mIngredientBottle[l].spinModel;
                currentBottleIndex = l;
                break;
              }
            }
          }

          // Named from the bottle's count before this hit takes a unit off.
          animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, mEssenceBottles[currentBottleIndex].mCount, anim);
          _cakeSpine.playAnimationNoRandom(animName, loop, (val) =>
          {
            // The unit is taken off when the animation ends. A bottle that reaches zero becomes
            // eNone and drops out of the strength total. Every hit spawns a goal piece when
            // essence bottles are a goal, and reports one break.
            mEssenceBottles[currentBottleIndex].mCount--;
            if (mEssenceBottles[currentBottleIndex].mCount <= 0)
            {
              mEssenceBottles[currentBottleIndex].mIngType = IngredientsType.eNone;
            }

            m_blocker_strength = getTotalStrengthBottles(m_cellBlockerType);

            if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(IngredientBlockers.eEssenceBottle))
            {
              RYRainboCakePiece l_Piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableRainbowCakePiece();
              l_Piece.transform.position = this.gameObject.transform.position;
              l_Piece.transform.localScale = this.gameObject.transform.localScale;
              l_Piece.StartAnimation(matchedIngredient);
            }

            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);

            if (m_blocker_strength <= 0)
            {
              changeCellProperty(IngredientBlockers.eNone, 0);
              if (m_bottomCells != null)
              {
                for (int i = 0; i < m_bottomCells.Count; i++)
                {
                  m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone);
                }
              }

              TweenSettingsExtensions.OnComplete<Tweener>(ShortcutExtensions.DOScale(this.gameObject.transform, Vector3.zero, 0.8f), () =>
              {

                updateCellDisplay();
              });
            }
            else
            {
              updateCellDisplay();
            }

            isAnimationCompleted = true;
            if (callback != null)
            {
              callback(m_blocker_strength == 0);
            }
          }, timeScale, setUpPose);
        }
        else
        {
          isAnimationCompleted = true;
          if (callback != null)
          {
            callback(false);
          }
        }
      }
      else
      {
        // Idle and other animations play on each bottle with units left, named by its count. Empty
        // bottles are hidden.
        for (int l = 0; l < mEssenceBottles.Length; l++)
        {
          if (mEssenceBottles[l].mIngType != IngredientsType.eNone && mEssenceBottles[l].mCount > 0)
          {
            animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, mEssenceBottles[l].mCount, anim);
            mIngredientBottle[l].gameObject.SetActive(true);
            mIngredientBottle[l].spinModel.playAnimationNoRandom(animName, loop, _singleCallAction, timeScale, setUpPose);
          }
          else
          {
            mIngredientBottle[l].gameObject.SetActive(false);
          }
        }
      }
    }

    else if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
    {
      m_blockerSpinModel.gameObject.SetActive(false);
      mRainbowCakeStack.gameObject.SetActive(false);
      if (anim == CellAnimations.eChop)
      {
        isAnimationCompleted = false;

        // Sets the per-turn flag without checking it, so a jam jar stack takes every hit.
        m_blockerDestroyedInThisTurn = true;
        RYIngredientBottle _cakeSpine = null;
        // The target is the first jar holding affectedIngredient with units left.
        IngredientsType matchedIngredient = affectedIngredient;

        int currentBottleIndex = -1;

        if (RYGamePlayer.SharedInstance().IsValidIngredient(matchedIngredient))
        {
          for (int l = 0; l < mJamJarBottles.Length; l++)
          {
            if (mJamJarBottles[l].mIngType == matchedIngredient && mJamJarBottles[l].mCount > 0)
            {
              _cakeSpine = mIngredientBottle[l];
              currentBottleIndex = l;
              break;
            }
          }
        }

        bool removeJamJar = false;
        IngredientsType emptyJamJarType = IngredientsType.eNone;
        // Noted before the decrement: taking the last unit is what counts as one broken jar.
        if (mJamJarBottles[currentBottleIndex].mCount == 1)
        {
          removeJamJar = true;
        }

        mJamJarBottles[currentBottleIndex].mCount--;

        if (mJamJarBottles[currentBottleIndex].mCount <= 0)
        {
          emptyJamJarType = mJamJarBottles[currentBottleIndex].mIngType;
          mJamJarBottles[currentBottleIndex].mIngType = IngredientsType.eNone;
        }

        // The label updates at once, before the animation ends.
        _cakeSpine.m_BlockerCountText.text = "" + mJamJarBottles[currentBottleIndex].mCount;

        m_blocker_strength = getTotalStrengthBottles(m_cellBlockerType);

        // Share of the jar already used. Example: 1 of 4 left is 75 used, giving step 2. 3 of 4
        // left is 25 used, giving step 3. 0 left is 100 used, giving step 1. Under 25 used gives
        // step 4.
        float percentage = (float)mJamJarBottles[currentBottleIndex].mCount / (float)mTotalGoals[currentBottleIndex] * 100;
        percentage = 100 - percentage;
        int spineStep = 0;

        if (percentage < 25)
        {
          spineStep = 4;
        }
        else if (percentage < 50)
        {
          spineStep = 3;
        }
        else if (percentage < 75)
        {
          spineStep = 2;
        }
        else if (percentage < 100)
        {
          spineStep = 2;
        }
        else
        {
          spineStep = 1;
        }

        // An emptied jar reports a break. When jam jar stacks are a goal, a collection piece flies
        // from the jar's position and the jar is shrunk to zero.
        if (removeJamJar == true)
        {
          RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);

          if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(IngredientBlockers.eJamJarStack))
          {
            RYGenericGoalCollection l_Collection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();

            l_Collection.transform.localScale = this.gameObject.transform.localScale;
            l_Collection.transform.position = _cakeSpine.spinModel.gameObject.transform.position;
            l_Collection.startAnimation(_cakeSpine.spinModel.gameObject.transform.position, m_cellBlockerType, emptyJamJarType);
            mIngredientBottle[currentBottleIndex].transform.localScale = Vector3.zero;
          }
        }

        animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, spineStep, anim);
        // When the animation ends and the total strength is zero, the blocker is cleared, the
        // covered cells are reset, and it shrinks away over 0.8 seconds. Otherwise the display is
        // refreshed.
        _cakeSpine.spinModel.playAnimationNoRandom(animName, loop, (val) =>
        {
          if (m_blocker_strength <= 0)
          {
            changeCellProperty(IngredientBlockers.eNone, 0);
            if (m_bottomCells != null)
            {
              for (int i = 0; i < m_bottomCells.Count; i++)
              {
                m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone);
              }
            }
            TweenSettingsExtensions.OnComplete<Tweener>(ShortcutExtensions.DOScale(this.gameObject.transform, Vector3.zero, 0.8f), () =>
            {

              updateCellDisplay();
            });
          }
          else
          {
            updateCellDisplay();
          }

          isAnimationCompleted = true;
          if (callback != null)
          {
            callback(m_blocker_strength == 0);
          }
        }, 3.0f, setUpPose);
      }
      else
      {
        // The same fill-step thresholds as the chop path; the missing under-75 case gives step 2
        // either way. Update(0) on the skeleton applies the new animation straight away instead of
        // on the next frame.
        for (int l = 0; l < mJamJarBottles.Length; l++)
        {
          if (mJamJarBottles[l].mIngType != IngredientsType.eNone && mJamJarBottles[l].mCount > 0)
          {
            float percentage = (float)mJamJarBottles[l].mCount / (float)mTotalGoals[l] * 100;
            percentage = 100 - percentage;
            int spineStep = 0;

            if (percentage < 25)
            {
              spineStep = 4;
            }
            else if (percentage < 50)
            {
              spineStep = 3;
            }
            else if (percentage < 100)
            {
              spineStep = 2;
            }
            else
            {
              spineStep = 1;
            }

            animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, spineStep, anim);
            mIngredientBottle[l].gameObject.SetActive(true);
            mIngredientBottle[l].spinModel.playAnimation(animName, loop, _singleCallAction, 1.0f, setUpPose);
            mIngredientBottle[l].GetComponent<Spine.Unity.SkeletonAnimation>().Update(0);
          }
        }
      }
    }



    else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
    {
      // The queue chop mirrors the stack chop, with the front index advancing as jars empty.
      m_blockerSpinModel.gameObject.SetActive(false);
      mRainbowCakeStack.gameObject.SetActive(false);
      if (anim == CellAnimations.eChop)
      {
        isAnimationCompleted = false;

        m_blockerDestroyedInThisTurn = true;
        RYIngredientBottle _cakeSpine = null;
        IngredientsType matchedIngredient = affectedIngredient;

        int currentBottleIndex = -1;

        if (RYGamePlayer.SharedInstance().IsValidIngredient(matchedIngredient))
        {
          for (int l = 0; l < mJamJarBottles.Length; l++)
          {
            if (mJamJarBottles[l].mIngType == matchedIngredient && mJamJarBottles[l].mCount > 0)
            {
              _cakeSpine = mIngredientBottle[l];
              currentBottleIndex = l;
              break;
            }
          }
        }

        bool removeJamJar = false;
        IngredientsType emptyJamJarType = IngredientsType.eNone;
        if (mJamJarBottles[currentBottleIndex].mCount == 1)
        {
          removeJamJar = true;
        }

        mJamJarBottles[currentBottleIndex].mCount--;

        if (mJamJarBottles[currentBottleIndex].mCount <= 0)
        {
          emptyJamJarType = mJamJarBottles[currentBottleIndex].mIngType;
          mJamJarBottles[currentBottleIndex].mIngType = IngredientsType.eNone;
        }

        _cakeSpine.m_BlockerCountText.text = "" + mJamJarBottles[currentBottleIndex].mCount;

        m_blocker_strength = getTotalStrengthBottles(m_cellBlockerType);

        float percentage = (float)mJamJarBottles[currentBottleIndex].mCount / (float)mTotalGoals[currentBottleIndex] * 100;
        percentage = 100 - percentage;
        int spineStep = 0;

        if (percentage < 25)
        {
          spineStep = 4;
        }
        else if (percentage < 50)
        {
          spineStep = 3;
        }
        else if (percentage < 75)
        {
          spineStep = 2;
        }
        else if (percentage < 100)
        {
          spineStep = 2;
        }
        else
        {
          spineStep = 1;
        }

        if (removeJamJar == true)
        {
          // The front index always advances on an emptied jar, and the break is always reported.
          // Only when jam jar queues are a goal does the old jar shrink to zero, and the next jar
          // slide to the front spot at (0, -0.1) after a 1 second delay and become fully opaque.
          mCurrentIndex++;
          RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);

          if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(IngredientBlockers.eJamJarQueue))
          {
            RYGenericGoalCollection l_Collection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();

            l_Collection.transform.localScale = this.gameObject.transform.localScale;
            l_Collection.transform.position = _cakeSpine.spinModel.gameObject.transform.position;
            l_Collection.startAnimation(_cakeSpine.spinModel.gameObject.transform.position, m_cellBlockerType, emptyJamJarType);

            if (mCurrentIndex <= mIngredientBottle.Count)
            {
              mIngredientBottle[mCurrentIndex - 1].transform.localScale = Vector3.zero;
              if (mCurrentIndex < mIngredientBottle.Count)
              {
                TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMove(mIngredientBottle[mCurrentIndex].transform, new Vector2(0, -.1f), .5f, false), Ease.Linear), 1.0f);
                mIngredientBottle[mCurrentIndex].spinModel.ChangeAlpha(1.0f);
              } 
            }
          }
        }

        animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, spineStep, anim);
        _cakeSpine.spinModel.playAnimationNoRandom(animName, loop, (val) =>
        {
          if (m_blocker_strength <= 0)
          {
            changeCellProperty(IngredientBlockers.eNone, 0);
            if (m_bottomCells != null)
            {
              for (int i = 0; i < m_bottomCells.Count; i++)
              {
                m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone);
              }
            }
            TweenSettingsExtensions.OnComplete<Tweener>(ShortcutExtensions.DOScale(this.gameObject.transform, Vector3.zero, 0.8f), () =>
            {

              updateCellDisplay();
            });
          }
          else
          {
            updateCellDisplay();
          }

          isAnimationCompleted = true;
          if (callback != null)
          {
            callback(m_blocker_strength == 0);
          }
        }, 3.0f, setUpPose);
      }
      else
      {
        // Loops over the bottles created so far, not over all jars, and animates each jar with
        // units left by its fill step.
        for (int l = 0; l < mIngredientBottle.Count; l++)
        {
          if (mJamJarBottles[l].mIngType != IngredientsType.eNone && mJamJarBottles[l].mCount > 0)
          {
            float percentage = (float)mJamJarBottles[l].mCount / (float)mTotalGoals[l] * 100;
            percentage = 100 - percentage;
            int spineStep = 0;

            if (percentage < 25)
            {
              spineStep = 4;
            }
            else if (percentage < 50)
            {
              spineStep = 3;
            }
            else if (percentage < 100)
            {
              spineStep = 2;
            }
            else
            {
              spineStep = 1;
            }

            animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, spineStep, anim);
            mIngredientBottle[l].gameObject.SetActive(true);
            mIngredientBottle[l].spinModel.ChangeTimeScale(.1f);
            mIngredientBottle[l].spinModel.playAnimation(animName, loop, _singleCallAction, 1.0f, setUpPose);
            mIngredientBottle[l].GetComponent<Spine.Unity.SkeletonAnimation>().Update(0);
          }
        }
      }
    }
    else if (m_cellBlockerType == IngredientBlockers.eIcingFlowers)
    {
      // Icing flowers are never removed. Each matching hit adds a flower to an empty slot, and a
      // full ring is collected and then reset to its starting pattern.
      bool needToBeCollected = true;
      m_blockerSpinModel.gameObject.SetActive(false);
      mRainbowCakeStack.gameObject.SetActive(true);
      int animationType = 0;
      bool makeCallback = false;
      if (anim == CellAnimations.eChop)
      {
        isAnimationCompleted = false;
        // The guard is only set once the ring completes, so several flowers can be added in one
        // turn before that.
        if (m_blockerDestroyedInThisTurn == false)
        {
          mShakeAnimationPlayed = true;

          cellSpinAnimationModel _cakeSpine = null;

          if (IsTargettedIngredient(affectedIngredient) == true)
          {
            int l;
            // Fills the first empty slot with the hit ingredient. animationType keeps that slot's
            // index so its spine can be re-skinned.
            for (l = 0; l < mRainbowCakesOrder.Length; l++)
            {
              if (mRainbowCakesOrder[l] == IngredientsType.eNone)
              {
                _cakeSpine = mRainbowCakesSpines[l];
                mRainbowCakesOrder[l] = affectedIngredient;
                animationType = l;

                needToBeCollected = true;

                break;
              }
            }

            // makeCallback is set only when the slot just filled leaves no empty slot, meaning the
            // ring is full. Only then is the goal collection played and the break reported.
            if (l < mRainbowCakesOrder.Length && Array.IndexOf(mRainbowCakesOrder, IngredientsType.eNone) < 0)
            {
              makeCallback = true;
            }
          }
          else
          {
            // An ingredient already on the ring, or an invalid one, adds nothing and calls back
            // false.
            needToBeCollected = false;
          }

          if (needToBeCollected == true)
          {
            // Every added flower uses fill step 0. The slot's spine takes the new ingredient's
            // colour and refreshes the display when its animation ends.
            animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, 0, anim);

            _cakeSpine.changeSkin(GetSkinName(mRainbowCakesOrder[animationType]));
            _cakeSpine.playAnimationNoRandom(animName, loop, (val) =>
            {
              updateCellDisplay();
            }, timeScale, true);

            // One empty slot fewer. Example: a ring that starts with 3 empty slots completes on
            // the third added flower.
            m_blocker_strength--;

            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pumpkin_collection);

            // On a full ring, the collection piece carries the petal spines, the ice cream and the
            // slot order. The break is reported only when icing flowers are part of the goal.
            if (makeCallback)
            {
              makeCallback = false;

              if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(IngredientBlockers.eIcingFlowers))
              {
                RYIcingFlowerCollection l_Collection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.GetAvailableIcingFlowers();
                l_Collection.transform.localScale = this.gameObject.transform.localScale;
                l_Collection.transform.position = this.gameObject.transform.position;
                l_Collection.startAnimation(this.transform.localPosition, mRainbowCakesSpines, mIceCream, mRainbowCakesOrder);
                RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
              }
            }

            // At zero, the ring restarts. Strength returns to the number of empty slots, the
            // petals shrink to nothing, the slots go back to the snapshot, and each petal regrows
            // to 0.7 cell over 0.2 seconds after a delay of 2 + 0.2 × i seconds (2.8 seconds for
            // the last).
            if (m_blocker_strength <= 0)
            {
              m_blockerDestroyedInThisTurn = true;

              m_blocker_strength = GetStrengthForIcingFlowers();

              for (int l = 0; l < mInitialIngredient.Length; l++)
              {
                mRainbowCakesSpines[l].transform.localScale = Vector3.zero;
                mRainbowCakesOrder[l] = mInitialIngredient[l];
              }

              for (int i = 0; i < mInitialIngredient.Length; i++)
              {
                TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(mRainbowCakesSpines[i].transform, mCellSize * 0.7f, .2f), Ease.Linear), i * 0.2f + 2f);
                RYUtilities.LogText(mRainbowCakesOrder[i].ToString());

                if (i == mInitialIngredient.Length - 1)
                {
                  // Runs on the last pass, after all slots are restored, so the skins are redrawn
                  // from the starting pattern.
                  updateCellDisplay();
                }
              }
            }

            isAnimationCompleted = true;
            if (callback != null)
            {
              // The strength has just been reset when the ring completed, so this normally reports
              // false.
              callback(m_blocker_strength == 0);
            }
          }
          else
          {
            isAnimationCompleted = true;
            if (callback != null)
            {
              callback(false);
            }
          }
        }
        else
        {
          isAnimationCompleted = true;
          if (callback != null)
          {
            callback(false);
          }
        }
      }
      else
      {
        // Non-chop animations use step 2 for empty slots and step 0 for filled ones, with only the
        // first completion reported.
        animationType = 0;

        for (int l = 0; l < mRainbowCakesOrder.Length; l++)
        {
          if (mRainbowCakesOrder[l] == IngredientsType.eNone)
          {
            animationType = 2;
          }
          else
          {
            animationType = 0;
          }
          animName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, animationType, anim);
          mRainbowCakesSpines[l].playAnimationNoRandom(animName, loop, (val) =>
          {
            if (callback != null)
            {
              callback(false);
              callback = null;
            }
          }, timeScale, setUpPose);
        }
      }
    }
    else if (callback != null)
    {
      // A type with no branch (for example eNone after destruction) just reports false.
      callback(false);
    }
  }

  /// <summary>
  /// Maps an ingredient to its spine skin colour; unmapped values give "default".
  /// </summary>
  String GetSkinName(IngredientsType inIngredientType)
  {
    string inSkinName = "default";
    switch (inIngredientType)
    {
      case IngredientsType.eFruits:
        inSkinName = "red";
        break;

      case IngredientsType.eMeat:
        inSkinName = "pink";
        break;

      case IngredientsType.eMilkProducts:
        inSkinName = "yellow";
        break;

      case IngredientsType.eVeggies:
        inSkinName = "green";
        break;

      case IngredientsType.eSpices:
        inSkinName = "brown";
        break;

      default:
        inSkinName = "default";
        break;
    }

    return inSkinName;
  }

  /// <summary>
  /// Chooses which ingredient to hit with, per type, and then runs one chop. Grocery bag, rainbow
  /// cake and pizza use their collectible. The queue uses the front jar's ingredient. Icing flowers
  /// use the first valid ingredient not already on the ring. A jam jar stack resolves the
  /// ingredient from inPos. Essence bottles have no branch here.
  /// </summary>
  public void PickerUsageOnLargeBlocker(Vector3 inPos)
  {
    if (m_cellBlockerType == IngredientBlockers.eGroceryBag)
    {
      playCellAnimation(CellAnimations.eChop, false, 3f, m_collectibleType);
    }
    else if (m_cellBlockerType == IngredientBlockers.eRainbowCake)
    {
      playCellAnimation(CellAnimations.eChop, false, 6f, m_collectibleType);
    }
    else if (m_cellBlockerType == IngredientBlockers.ePizza)
    {
      playCellAnimation(CellAnimations.eChop, false, 1f, m_collectibleType);
    }
    else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
    {
      playCellAnimation(CellAnimations.eChop, false, 1f, mJamJarBottles[mCurrentIndex].mIngType);
    }
    else if (m_cellBlockerType == IngredientBlockers.eIcingFlowers)
    {
      int count = RYGamePlayer.SharedInstance().mValidIngredients.Length;
      IngredientsType ingType = IngredientsType.eNone;
      // For each valid ingredient in order, the inner loop breaks as soon as a slot already holds
      // it. Reaching the last slot with no match selects it, and setting l to count ends the outer
      // loop. If every valid ingredient is on the ring, ingType stays eNone.
      for (int l = 0; l < count; l++)
      {
        for (int i = 0; i < mRainbowCakesOrder.Length; i++)
        {
          if (RYGamePlayer.SharedInstance().mValidIngredients[l] == mRainbowCakesOrder[i])
          {
            break;
          }
          else if (i == mRainbowCakesOrder.Length - 1)
          {
            ingType = RYGamePlayer.SharedInstance().mValidIngredients[l];
            l = count;
          }
        }
      }
      playCellAnimation(CellAnimations.eChop, false, 1f, ingType);
    }
    else if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
    {
      IngredientsType ing = IngredientsType.eNone;
      // A bottle matches when its world position and inPos have equal squared lengths after the
      // difference is rounded to two decimals; a difference of 0.004 formats as 0.00 and matches.
      // When several match, the last one wins.
      for (int l = 0; l < mIngredientBottle.Count; l++)
      {
        Vector3 bottleSquare = mIngredientBottle[l].transform.position;
        float sqBottle = Vector3.SqrMagnitude(bottleSquare);
        float sqInput = Vector3.SqrMagnitude(inPos);
        float final = sqBottle - sqInput;

        final = System.Convert.ToSingle(string.Format("{0:0.00}", final));

        if (final == 0)
        {
          ing = mJamJarBottles[l].mIngType;
        }
      }

      if (ing != IngredientsType.eNone)
      {
        playCellAnimation(CellAnimations.eChop, false, 1f, ing);
      }
      else
      {
        // When no bottle matches, the first active bottle's ingredient is used.
        for (int l = 0; l < mIngredientBottle.Count; l++)
        {
          if (mIngredientBottle[l].isActiveAndEnabled)
          {
            ing = mJamJarBottles[l].mIngType;
            break;
          }
        }

        playCellAnimation(CellAnimations.eChop, false, 1f, ing);
      }
    }
  }
}
