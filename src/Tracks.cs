/*
 * Displays one piece of animated track as a looping Spine animation. intialize takes an id from 1
 * to 12, loads the shared track skeleton, sets the base draw order, and picks one of four clips
 * plus horizontal or vertical flips. AnimateTrack then applies the flips as 180-degree rotations
 * and plays the clip. Any other id leaves the piece inactive, and AnimateTrack then does nothing.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.SceneManagement;

public class RYTrack : MonoBehaviour
{
    public SkeletonDataAsset m_movingTrack;
    cellSpinAnimationModel m_movingTrackSpine;
    string m_animName;
    int m_id;
    public bool flipX,flipY;
    Renderer backgroundMeshRenderer;
    bool setActive = true;

    public void Awake()
    {
        m_movingTrackSpine = GetComponent<cellSpinAnimationModel>();
        backgroundMeshRenderer = GetComponent<Renderer>();
        // Stays false until intialize receives a known id.
        setActive = false;
    }

    public void AnimateTrack()
    {
        if (setActive)
        {
            // flipX turns the piece 180 degrees about y and flipY turns it 180 degrees about z; id
            // 8, which has both, ends at (0, 180, 180).
            transform.localRotation = Quaternion.Euler(new Vector3(0, !flipX ? 0 : 180, flipY ? 180 : 0));
            m_movingTrackSpine.playAnimationNoRandom(m_animName, true);
        }
    }

    /// <summary>
    /// Ids 1, 4, 7 and 10 draw at the given order, and every other id draws one above it. intialize
    /// passes 7, so id 4 sorts at 7 and id 2 at 8.
    /// </summary>
    public void changeSortingOrder(int order)
    {
        bool shouldOnTop = true;
        
        switch (m_id)
        {
            case 1:
            case 4:
            case 7:
            case 10:
                shouldOnTop = false;
                break;
            default:
                shouldOnTop = true;
                break;
        }

        if(shouldOnTop)
        {
            backgroundMeshRenderer.sortingOrder = order + 1;
        }
        else
        {
            backgroundMeshRenderer.sortingOrder = order;
        }
    }

    public void intialize(int id)
    {
        m_id = id;
        m_movingTrack = RYCellDisplayManager.SharedInstance().getTrackSkeletonDataFromResource();
        m_movingTrackSpine.setSkeletonAsset(m_movingTrack);
        changeSortingOrder(7);
        if (m_movingTrackSpine != null)
        {
            setActive = true;
            // The twelve ids share four clips and differ only by flips; for example, ids 5 and 6
            // both use animation4, one flipped in y and one in x. Flags are only ever set to true
            // here, so a flag already true on the component stays true.
            switch (m_id)
            {
                case 1:
                    m_animName = "animation2";
                    break;
                case 2:
                    m_animName = "animation1";
                    flipX = true;
                    break;
                case 3:
                    m_animName = "animation1";
                    break;
                case 4:
                    m_animName = "animation3";
                    break;
                case 5:
                    m_animName = "animation4";
                    flipY = true;
                    break;
                case 6:
                    m_animName = "animation4";
                    flipX = true;
                    break;
                case 7:
                    m_animName = "animation2";
                    flipY = true;
                    break;
                case 8:
                    m_animName = "animation1";
                    flipY = true;
                    flipX = true;
                    break;
                case 9:
                    m_animName = "animation1";
                    flipY = true;
                    break;
                case 10:
                    m_animName = "animation3";
                    flipX = true;
                    break;
                case 11:
                    m_animName = "animation4";
                    break;
                case 12:
                    m_animName = "animation4";
                    flipX = true;
                    flipY = true;
                    break;
                default:
                    setActive = false;
                    break;
            }
        }
    }
}
