/*
 * One border tile of the grid at an x,y index, recording which BorderSides are active in 45 flags.
 * The border display manager picks the main and overlay sprite from this object, and getBorderId
 * turns the flags into a string key.
 */
using UnityEngine;

public class RYBorder : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer mMainSprite;
    [SerializeField]
    private SpriteRenderer mOverlaySprite;
    private int x_index;
    private int y_index;
    private Color m_overlayColor = Color.white;
    /// <summary>
    /// Indexed by the BorderSides value, so that enum's values must stay below 45; flags are only
    /// ever set here, never cleared.
    /// </summary>
    private bool[] mActiveBorders = new bool[45];

    public int X
    {
        get
        {
            return x_index;
        }
    }

    public int Y
    {
        get
        {
            return y_index;
        }
    }

    public void setIndex(int x, int y, Color overlayColor)
    {
        m_overlayColor = overlayColor;
        x_index = x;
        y_index = y;
    }

    /// <summary>
    /// The overlay is always black; only its alpha varies.
    /// </summary>
    public void changeOverLayAlpha(float alpha)
    {
        Color col = Color.black;
        if (mOverlaySprite != null)
        {
            col.a = alpha;
            mOverlaySprite.color = col;
        }
    }

    public void flipMainSprite(bool flipX, bool flipY)
    {
        mMainSprite.flipX = flipX;
        mMainSprite.flipY = flipY;
        mOverlaySprite.flipX = flipX;
        mOverlaySprite.flipY = flipY;
    }

    public bool isBorderVisible(BorderSides side)
    {
        return mActiveBorders[(int)side];
    }

    public void updateBorderVisibility()
    {
        mMainSprite.sprite = RYGameSceneManager.SharedInstance().mBorderDisplayManger.getSpriteForBorder(this);
        mOverlaySprite.sprite = RYGameSceneManager.SharedInstance().mBorderDisplayManger.getSpriteForBorder(this);
    }

    public void enableBorder(BorderSides side)
    {
        mActiveBorders[(int)side] = true;
    }

    /// <summary>
    /// One character per flag in index order, '1' when active: with only sides 0 and 2 enabled the
    /// id starts "101" and is 45 characters long.
    /// </summary>
    public string getBorderId()
    {
        string id = string.Empty;
        for (int i = 0; i < mActiveBorders.Length; i++)
        {
            id += mActiveBorders[i] ? "1" : "0";
        }

        return id;
    }

    public void printBorderId()
    {
        string id = string.Empty;
        for (int i = 0; i < mActiveBorders.Length; i++)
        {
            id += mActiveBorders[i] ? "1" : "0";
        }
    }
}
