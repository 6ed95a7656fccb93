/*
 * Places a profile-picture marker beside a level on the map and styles it as either the player's
 * own or a friend's by switching pointer and frame objects. Awake builds fixed local positions:
 * one slot for the player, front and back slots for friends, and four expanded slots in a
 * two-by-two grid. The Move methods fan a friend picture out to one expanded slot and bring it
 * back to the back slot after a 3 s delay. A click passes the level number and the pointerYou
 * state to the chunk manager.
 */
using UnityEngine;
using Almevia;
using DG.Tweening;

public class RYLeveMapFBPic : MonoBehaviour
{
    public GameObject pointerYou;
    public GameObject pointerFriends;
    public GameObject frameYou;
    public GameObject frameFriends;
    public SpriteRenderer profilePic;
    private Vector3 FriendFrontPicPos;
    private Vector3 FriendBackPicPos;
    private Vector3 MyPicPos;
    private int levelNo= -1;
    /// <summary>
    /// Index 0 is the friend front slot, 1 is 1.3 to its left, 2 is 1.6 above it, and 3 is both
    /// offsets; for example, [3] is (-2.58, 1.912, 0).
    /// </summary>
    private Vector3[] PicExpandPos = new Vector3[4] ;

    void Awake()
    {
        PicExpandPos[0] = new Vector3(-1.28f, 0.312f, 0.0f);
        PicExpandPos[1] = PicExpandPos[0] + new Vector3(-1.3f, 0.0f, 0.0f);
        PicExpandPos[2] = PicExpandPos[0] + new Vector3(0.0f, 1.6f, 0.0f);
        PicExpandPos[3] = PicExpandPos[0] + new Vector3(-1.3f, 1.6f, 0.0f);
        
        FriendFrontPicPos = PicExpandPos[0];
        // The back slot sits 0.11 left of and 0.11 above the front slot, giving (-1.39, 0.422, 0).
        FriendBackPicPos = PicExpandPos[0] + new Vector3(-0.11f, 0.11f, 0.0f);
        MyPicPos = new Vector3(1.38f, 0.312f, 0.0f);
    }
    public Vector3 getMyPicPos()
    {
        return MyPicPos;
    }

    public Vector3 getFriendFrontPicPos()
    {
        return FriendFrontPicPos;
    }

    public Vector3 getFriendBackPicPos()
    {
        return FriendBackPicPos;
    }

    /// <summary>
    /// Indexes 0 to 3 return their own slot; any index of 4 or more returns slot 0.
    /// </summary>
    public Vector3 getPicExpandPos(int posIndex)
    {
        Vector3 returnValue;
        if (posIndex < PicExpandPos.LongLength)
        {
            returnValue = PicExpandPos[posIndex];
        }
        else {
            returnValue = PicExpandPos[0];
        }
       
        return returnValue;
    }

    public void setForFriends()
    {
        pointerYou.SetActive(false);
        pointerFriends.SetActive(true);

        frameYou.SetActive(false);
        frameFriends.SetActive(true);
    }
    public void setForMe()
    {
        pointerYou.SetActive(true);
        pointerFriends.SetActive(false);
        frameYou.SetActive(true);
        frameFriends.SetActive(false);
    }

    public void setProfilePic(Sprite pic)
    {
        profilePic.sprite = pic;
    }

    public void setLevelNo(int no)
    {
        levelNo = no;
    }

    void OnMouseDown()
    {
        // levelNo stays -1 until setLevelNo is called. pointerYou being active is the only record
        // of whether setForMe or setForFriends ran last.
        RYChunkManager.SharedInstance().OnClickProfilePic(levelNo, pointerYou.activeSelf);
    }

    public void resetToPrevPos()
    {
        transform.DOKill(false);
        transform.DOLocalMove(FriendBackPicPos, 0.5f, false).SetEase(Ease.OutExpo);
    }
    /// <summary>
    /// Each Move method starts at the back slot, reaches its expanded slot in 0.6 s and returns
    /// after a 3 s delay. Killing tweens first stops an earlier fan-out's delayed return from
    /// dragging the picture back mid-move. The friend pointer is hidden and is not shown again
    /// here.
    /// </summary>
    public void MoveLeft()
    {
        pointerFriends.SetActive(false);
        transform.DOKill(false);
        transform.localPosition = FriendBackPicPos;
        transform.DOLocalMove(PicExpandPos[1], 0.6f, false).SetEase(Ease.OutExpo);
        transform.DOLocalMove(FriendBackPicPos, 0.5f, false).SetEase(Ease.OutExpo).SetDelay(3.0f);
    }
    public void MoveUp()
    {
        pointerFriends.SetActive(false);
        transform.DOKill(false);
        transform.localPosition = FriendBackPicPos;
        transform.DOLocalMove(PicExpandPos[2], 0.6f, false).SetEase(Ease.OutExpo);
        transform.DOLocalMove(FriendBackPicPos, 0.5f, false).SetEase(Ease.OutExpo).SetDelay(3.0f);
    }
    public void MoveLeftUp()
    {
        pointerFriends.SetActive(false);
        transform.DOKill(false);
        transform.localPosition = FriendBackPicPos;
        transform.DOLocalMove(PicExpandPos[3], 0.6f, false).SetEase(Ease.OutExpo);
        transform.DOLocalMove(FriendBackPicPos, 0.5f, false).SetEase(Ease.OutExpo).SetDelay(3.0f);
    }
}
