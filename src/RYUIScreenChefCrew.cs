using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chef crew screen. Its icon cells tell it which crew icon the player picks for the crew being
/// created; it shows the pick and keeps only the picked cell highlighted.
/// </summary>
public class RYUIScreenChefCrew : RYUserInterface
{
	[SerializeField] private ChefCrewIcon[] mChefCrewIconSet;
	[SerializeField] private Image mCreateIconBase;
	[SerializeField] private Image mCreateIconInner;

	private int mCurrentSelectedIcon;
	private RYIconPreafbCell mSelectedIconCell;

	public int CURRENT_SELECTED_ICON
	{
		get { return mCurrentSelectedIcon; }
	}

	/// <summary>
	/// Setting another cell takes the highlight off the one selected before.
	/// </summary>
	public RYIconPreafbCell SELECTED_ICON_CELL
	{
		get { return mSelectedIconCell; }
		set
		{
			if (mSelectedIconCell != null && mSelectedIconCell != value)
			{
				mSelectedIconCell.DisableIconHighLight();
			}
			mSelectedIconCell = value;
		}
	}

	public void UpdateChefCrewIconOnCreatePanel(int inIconId)
	{
		mCurrentSelectedIcon = inIconId;
		for (int i = 0; i < mChefCrewIconSet.Length; i++)
		{
			if (mChefCrewIconSet[i].m_iconId == inIconId)
			{
				mCreateIconBase.sprite = mChefCrewIconSet[i].m_iconImageBase;
				mCreateIconInner.sprite = mChefCrewIconSet[i].m_iconImageInner;
				break;
			}
		}
	}
}
