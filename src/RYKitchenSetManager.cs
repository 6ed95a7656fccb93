/*
 * Arranges a kitchen set: the appliance sprites, left and right decorative items, a tint wall and
 * a flame. It assigns sprites, positions and animator controllers by index. setAllOrderLayer
 * derives sorting orders from each renderer's world z, so it reflects whatever placement is
 * current when it runs. The component also stores a max health value and a last-recipe flag for
 * other code to read.
 */
using UnityEngine;

public class RYKitchenSetManager : MonoBehaviour
{

	enum PillarShowcase
	{
		PillarWall =0,
		PillarWall3d = 1,
		Stand_1 = 2,
		Stand_2 = 3,
		Stand_3 = 4,
		PictureFramePossition = 5,
		UpCenterPosstion = 6,
		DownCenterPossition = 7,
		DownRightPossition = 8,		
		DownLeftPossition = 9,
		DownLeftOuterPossition = 10
	}

	public SpriteRenderer appliances_top;
	public SpriteRenderer appliance_center;
	public SpriteRenderer appliances_base;

	[System.Serializable]
	public class KitchenSetItems
	{
		public SpriteRenderer mSpriteRenderer;
		public Transform mItemPosition;
		public Animator mAnim;
	}
	
	[SerializeField] KitchenSetItems[] LeftItem;
	[SerializeField] KitchenSetItems[] RightItem;

    public SpriteRenderer TintWall;
    public GameObject Flame;

	int MaxHealth;
    float defaultCamTintDistant = 1.709883f;
    public Renderer flameRenderer;
    bool isLastRecipe;
    void Awake()
	{
        // The visible height of a 60° vertical field of view at distance d is 2·d·tan(30°). With d
        // = 1.709883 that is about 1.974. At a 16:9 aspect, horizontal is about 3.510 and
        // PixelValue about 35.56, which becomes the wall's x scale.
        float vertical = 2.0f * defaultCamTintDistant * Mathf.Tan(60 * Mathf.Deg2Rad / 2);
        float horizontal = vertical * RYEnvtCamController.SharedInstance().GetAspectRatio();
        float PixelValue = 1013 *horizontal/100;
		TintWall.transform.localScale = new Vector3(PixelValue, TintWall.transform.localScale.y,TintWall.transform.localScale.z);
    }


	/// <summary>
	/// Returns the order it sets: world z times -10, truncated toward zero. For example, z = -0.59
	/// gives 5 and z = 0.56 gives -5, so lower z draws in front.
	/// </summary>
	int setOrderLayer(Transform tra, SpriteRenderer spre)
	{
		int id = (int)(tra.position.z * -10);
		spre.sortingOrder = id;

		return id;
	}
	int topOrder;
	/// <summary>
	/// Switches to the layout with the center appliance and tint wall hidden; resetApplFalse
	/// restores the other layout. Because orders come from z, call setAllOrderLayer after either
	/// one.
	/// </summary>
	public void setApplFalse()
	{
		appliances_top.gameObject.transform.localPosition = new Vector3(0f, -0.67f, 0.02f);
		appliance_center.gameObject.SetActive(false);
		appliances_base.gameObject.transform.localPosition = new Vector3(0f, -1.2f, 0.56f);
        TintWall.gameObject.SetActive(false);
    }
	public void resetApplFalse()
	{
		appliances_top.gameObject.transform.localPosition = new Vector3(0f, -1.26f, -0.59f);
		appliance_center.gameObject.SetActive(true);
		appliances_base.gameObject.transform.localPosition = new Vector3(0f, -2.3f, 0.05f);
        TintWall.gameObject.SetActive(true);
    }
    public SpriteRenderer getBgWallSpriteRenderer()
    {
        return TintWall;
    }
	public void SetActiveStatusOfItems(bool isActive)
	{
		for (int i = 0; i < LeftItem.Length; i++)
		{
			LeftItem[i].mSpriteRenderer.gameObject.SetActive(isActive);
		}
		
		for (int i = 0; i < RightItem.Length; i++)
		{
			RightItem[i].mSpriteRenderer.gameObject.SetActive(isActive);
		}
	}
	public void setAllOrderLayer()
	{
		// The center and flame are offset from the top's order, so they always draw just above it
		// whatever its z.
		topOrder = setOrderLayer(appliances_top.transform, appliances_top);
		appliance_center.sortingOrder = topOrder + 1;
        flameRenderer.sortingOrder = topOrder+2;
        setOrderLayer(appliances_base.transform, appliances_base);

		for (int i = 0; i < LeftItem.Length; i++)
		{
			setOrderLayer(LeftItem[i].mItemPosition.transform, LeftItem[i].mSpriteRenderer);
		}

		for (int i = 0; i < RightItem.Length; i++)
		{
			setOrderLayer(RightItem[i].mItemPosition.transform, RightItem[i].mSpriteRenderer);
		}
		setOrderLayer(TintWall.transform,TintWall);
    }
	public int GetTopApplinceOrder()
	{
		return topOrder;
	}


	public void setAppliancesTop(Sprite appliancesSprite)
	{
		appliances_top.sprite = appliancesSprite;
	}

	public void setAppliancesCenter(Sprite appliancesSprite)
	{
		appliance_center.sprite = appliancesSprite;
	}
	 
	public void setAppliancesBase(Sprite appliancesSprite)
	{
		appliances_base.sprite= appliancesSprite;
	}

	public void setLeftItemPossition(int itemIndex, Vector3 itemPos)
	{
		LeftItem[itemIndex].mItemPosition.transform.localPosition = itemPos;
	}

	public void setLeftItemSprite(int itemIndex, Sprite sprite)
	{
		SpriteRenderer spriteRen = LeftItem[itemIndex].mSpriteRenderer;
		spriteRen.sprite = sprite;
		// Left items are mirrored and right items are not, so one sprite can serve both sides.
		spriteRen.flipX = true;
	}

	public void setRightItemPossition(int itemIndex, Vector3 itemPos)
	{
		RightItem[itemIndex].mItemPosition.transform.localPosition = itemPos;
	}
	
	public void setRightItemSprite(int itemIndex, Sprite sprite)
	{
		SpriteRenderer spriteRen = RightItem[itemIndex].mSpriteRenderer;
		spriteRen.sprite = sprite;
		spriteRen.flipX = false;
	}

	public void StartItemAnimation()
	{
		for (int i = 0; i < LeftItem.Length; i++)
		{
			Animator anim = LeftItem[i].mAnim;
			// Only animators enabled through setItemAnimation receive the drop flag.
			if (anim.enabled)
			{
				anim.SetBool("isDrop", true);
			}
		}

		for (int i = 0; i < RightItem.Length; i++)
		{
			Animator anim = RightItem[i].mAnim;
			if (anim.enabled)
			{
				anim.SetBool("isDrop", true);
			}
		}
	}
	
	public void resetAnimation()
	{
		for (int i = 0; i < LeftItem.Length; i++)
		{
			Animator anim = LeftItem[i].mAnim;
			if (anim.enabled)
			{
				anim.SetBool("isDrop", false);
				// Disabled animators are skipped by StartItemAnimation until setItemAnimation
				// re-enables them.
				anim.enabled = false;
			}
		}

		for (int i = 0; i < RightItem.Length; i++)
		{
			Animator anim = RightItem[i].mAnim;
			if (anim.enabled)
			{
				anim.SetBool("isDrop", false);
				anim.enabled = false;
			}
		}
	}

	public void setItemAnimation(int itemIndex, RuntimeAnimatorController controller, bool isLeft)
	{

		Animator anim;
		if (isLeft)
		{
			anim = LeftItem[itemIndex].mAnim;
		}
		else
		{
			anim = RightItem[itemIndex].mAnim;
		}


		// Replaces the controller and enables the animator. An out-of-range index throws.
		anim.runtimeAnimatorController = controller;
		anim.enabled = true;

	}

	public void SetMaxHealth(int health)
	{
		MaxHealth = health;
	}

	public int GetMaxHealth()
	{
		return MaxHealth;
	}
    public void SetActiveFlame(bool isActive)
    {
        Flame.SetActive(isActive);
    }

    public void SetAsLastRecipe(bool isLast)
	{
        isLastRecipe = isLast;
	}

    public bool IsLastRecipe()
    {
        return isLastRecipe;
    }

    public void FlameReposition(bool isAdjust)
    {
        if (isAdjust)
        {
            Flame.transform.localPosition = new Vector3(0.115f, 1.82f, 0.21f);
        }
        else
        {
            Flame.transform.localPosition = new Vector3(0.115f, 2.02f, 0.64f);
        }
    }
}
