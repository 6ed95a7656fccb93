/*
 * Shows one side-blocker stick as a Spine animation with a strength counter. Awake loads the
 * shared skeleton, and initializeStick sets the strength and the skin. Each
 * playStickDestoryAnimation call then removes one level of strength and plays a chop animation.
 * After the chop, the stick returns to the idle for its new strength, or hides at zero.
 */
using System ;
using UnityEngine ;
using Almevia ;
using Spine.Unity ;

public class RYStickUnit : MonoBehaviour
{
    [SerializeField]
    private Renderer mRenderer ;
    private int m_strength ;
    [SerializeField]
    private SpriteRenderer m_sprite ;
    [SerializeField]
    private SideBlockers m_id ;
    [SerializeField]
    private cellSpinAnimationModel m_stickSpine ;

    public int STRENGTH
    {
        get
        {
            return m_strength ;
        }
    }

    public void Awake()
    {
        SkeletonDataAsset skeletonData = RYCellDisplayManager.SharedInstance().getStickSkeletonData() ;
        m_stickSpine.setSkeletonAsset( skeletonData , null) ;
    }

    /// <summary>
    /// Negative strength becomes 0. The first display uses the strength-3 idle whatever str is, but
    /// zero strength still hides the object. A matching side-blocker skin replaces the theme skin,
    /// and strength above 3 uses level_05.
    /// </summary>
    public void initializeStick( SideBlockers id , int str )
    {
        m_id = id ;
        m_strength = ( str <= 0 ? 0 : str ) ;
        updateDisplay( 3 ) ;

        string val = RYCellDisplayManager.SharedInstance().getSideBlockerSkinForTheme( RYGridConfigManger.Instance().getGridThemeForLevel( RYGamePlayer.SharedInstance().CURRENT_LEVEL) ) ;

        switch (RYGridConfigManger.Instance().getSideBlockerSkin())
        {
            case SideBlockerSkin.eGrass:
                val = "level_04";
                break;
            case SideBlockerSkin.eDesert:
                val = "level_03";
                break;
            case SideBlockerSkin.eNormal:
                val = "level_01";
                break;
            case SideBlockerSkin.eCandy:
                val = "level_02";
                break;
        }

        if ( m_strength > 3)
        {
            val = "level_05";
        }
        m_stickSpine.changeSkin(val);
    }

    /// <summary>
    /// Strength 4 never drops here and 0 is left alone, while 1 to 3 lose one level. The callback
    /// fires at once with true in every case, before the chop ends.
    /// </summary>
    public void playStickDestoryAnimation( Action<bool> callback )
    {
        if ( m_strength != 4 )
        {
            if ( m_strength > 0 )
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_sideblock_removal_01, false) ;
                m_strength-- ;
                animateDestroy() ;
            }
        }
        if ( callback != null )
        {
            callback( true ) ;
        }
    }

    private void animateDestroy()
    {
        RYBlockerPieces blockerPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBlockerPiece();
        blockerPiece.animateBlockerPieces(gameObject.transform.position, IngredientBlockers.eNone, IngredientsType.eNone, true);
        // Chop is picked by the strength before the decrement (m_strength + 1). When it ends,
        // updateDisplay(0) shows the new strength's idle, or hides the stick at 0.
        string val = RYCellDisplayManager.SharedInstance().getStickAnimationName( m_id , CellAnimations.eChop , (m_strength + 1) ) ;
        m_stickSpine.playAnimation( val , false , (val2) =>
        {
            updateDisplay( 0 ) ;

        } , 1 , true ) ;
    }

    private void updateDisplay( int strength = 0 )
    {
        string val = RYCellDisplayManager.SharedInstance().getStickAnimationName( m_id , CellAnimations.eIdle , m_strength ) ;

        if ( strength != 0 )
        {
            val = RYCellDisplayManager.SharedInstance().getStickAnimationName( m_id , CellAnimations.eIdle , strength ) ;
        }
        mRenderer.sortingOrder = 14 ;
        m_stickSpine.playAnimation( val , true , (val2) =>
        {
            // Do nothing , just wait for animation complete

        } , 1 , true ) ;

        if ( m_strength <= 0 )
        {
            gameObject.SetActive( false ) ;
        }
        else
        {
            gameObject.SetActive( true ) ;
        }
    }
}
