/*
 * Sets up one level node on the map and turns mouse releases on it into level-selection events.
 * SetLevelData stores the level number; for unlocked levels (those given a sprite) it also shows
 * the number text and sets glow and medals through the chunk manager. It then adds a gift box or
 * paygate when those managers list this level. Releases on unlocked levels count only when short
 * and above a bottom strip of the screen, and paygate levels raise the event even when the first
 * test fails. The node also keeps profile-picture and medal references for other code to read
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class RYLevelController : MonoBehaviour
{
    private int LevelNo;
    private bool isUnlock;
    private Vector3 touchPosPressed;
    private Vector3 touchPodReleased;
    private GameObject[] picHolder = new GameObject[4];
    private RYLevelMapMedals medalObj;

    private TextMeshProUGUI myText;

    /// <summary>
    /// Percentage of screen height, measured from the bottom, in which releases are ignored. On a
    /// 1920-pixel-high screen the limit is 1920 × 10.42 / 100 ≈ 200, so a release at y 200 or below
    /// is ignored.
    /// </summary>
    private float percentValueCovered = 10.42f;

    // Use this for initialization
    public void SetLevelData(int levelNo,Sprite unlockSprite,bool isCurrentLevel,int lastUnlockLevel,TextMeshProUGUI textmesh,Transform ParentCanvas)
    {
        LevelNo = levelNo;
        if (unlockSprite != null)
        {
            
            isUnlock = true;
            GetComponent<SpriteRenderer>().sprite = unlockSprite;
            myText = textmesh;
            myText.transform.gameObject.SetActive(true);
            myText.text = levelNo.ToString();
            if (isCurrentLevel)
            {
                RYChunkManager.SharedInstance().SetGlowData(gameObject);
                // The current level gets medals only once the last level has been crossed.
                if (RYChunkManager.SharedInstance().IsCrossLastLevel())
                {
                    int badgeCount = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(levelNo);
                    RYChunkManager.SharedInstance().CreateMedals(this, badgeCount,true, ParentCanvas);
                }

            }
            else
            {
                int badgeCount = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(levelNo);
                bool curNextLvl = false;
                // A non-current unlocked level gets the next-level flag only when the last level
                // is not yet crossed and lastUnlockLevel - 1 equals it; for example,
                // lastUnlockLevel 8 flags level 7.
                if (!RYChunkManager.SharedInstance().IsCrossLastLevel() && lastUnlockLevel - 1 == levelNo)
                {
                    curNextLvl = true;
                }
                RYChunkManager.SharedInstance().CreateMedals(this, badgeCount,curNextLvl, ParentCanvas);
            }

        }

		//check gifts are there
		List<Almevia.GiftType> ListOfBoxes = RYGiftManager.SharedInstance().getGiftBoxesForLevel(LevelNo);

		int giftCounter = ListOfBoxes.Count;
		if (ListOfBoxes != null && giftCounter > 0) {

			// Only the first listed gift type for the level gets a box, even when several are
			// listed.
			RYChunkManager.SharedInstance().CreateGiftBox(ListOfBoxes[0], gameObject, levelNo);

		}

        List<int> payGatelvels = RYPayGateManager.SharedInstance().PayGateLevel();
        // The break means at most one paygate is created, even if the level appears in the list
        // more than once.
        for (int i = 0,l= payGatelvels.Count; i < l; i++)
        {
            if (levelNo== payGatelvels[i])
            {
                RYChunkManager.SharedInstance().CreatePaygate(gameObject, levelNo);
                break;
            }
        }
        
    }

    public void SetTextEnable(bool isEnable)
    {
       myText.transform.gameObject.SetActive(isEnable);
    }

    public Transform GetTextMeshTransform()
    {
        return myText.transform;
    }

    void OnMouseUp()
    {
        if (isUnlock && RYChunkManager.SharedInstance().getLevelClickAlow() && !RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING)
        {
            touchPodReleased = Input.mousePosition;

            float maxTouchAreaValue = Screen.height * percentValueCovered / 100.0f;
            // A release counts only above the bottom strip and within 10 pixels of where the press
            // began, so drags that scroll the map do not select a level.
            if (touchPodReleased.y > maxTouchAreaValue && Vector3.Distance(touchPosPressed, touchPodReleased) < 10.0f)
            {
                GameEventManager.Instance.onLevelButtonPressed(LevelNo);
            }
        }
        else
        {
            //check for paygate
            List<int> payGatelvels = RYPayGateManager.SharedInstance().PayGateLevel();
            // This path also runs for unlocked levels while clicks are disallowed or an asset
            // bundle is downloading. There is no break here, so a level listed twice raises the
            // event twice.
            for (int i = 0; i < payGatelvels.Count; i++)
            {
                if (LevelNo== payGatelvels[i])
                {
                    GameEventManager.Instance.onLevelButtonPressed(LevelNo);
                }
                
            }
        }

    }

    void OnMouseDown()
    {
        if (isUnlock)
        {
            touchPosPressed = Input.mousePosition;
        }
    }

    /// <summary>
    /// index must be 0 to 3, the length of picHolder.
    /// </summary>
    public void SetProfilePic(int index,GameObject obj)
    {
        picHolder[index] = obj;
    }

    public GameObject[] GetProfilePicObj()
    {
        return picHolder;
    }

        
    public void setMedalObj(RYLevelMapMedals obj)
    {
        medalObj = obj;
    }
    
    public  RYLevelMapMedals getMedalObj()
    {
        return medalObj;
    }
}
