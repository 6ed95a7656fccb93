/*
 * Shows one selectable chef crew icon and keeps its highlight in step with the parent panel's
 * current selection, registering itself as the panel's selected cell when its id matches.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYIconPreafbCell : MonoBehaviour
{
	[SerializeField]	
	private TextMeshProUGUI m_iconName = null;

	[SerializeField]
	private Image m_iconImageBase = null;

	[SerializeField]
	private Image m_iconImageInner =null;

	[SerializeField]
	private GameObject m_highlight = null;

	private int m_iconID;
	public int ICON_ID
	{
		get
		{
			return m_iconID;
		}		
	}

	[SerializeField]
	private RYUIScreenChefCrew m_mainUIPanel = null;

	public void Initialise(ChefCrewIcon iconProperty)
	{
		m_iconID = iconProperty.m_iconId;
		m_iconName.text = string.Empty;
		m_iconImageBase.sprite = iconProperty.m_iconImageBase;
		m_iconImageInner.sprite = iconProperty.m_iconImageInner;
		if (m_mainUIPanel.CURRENT_SELECTED_ICON == m_iconID)
		{
			m_highlight.SetActive(true);
			m_mainUIPanel.SELECTED_ICON_CELL = this;
		}
		else
		{
			m_highlight.SetActive(false);
		}		
	}

	/// <summary>
	/// Refreshes only the highlight and the selected-cell registration; the id and sprites stay as
	/// Initialise set them.
	/// </summary>
	public void ReInitialise()
	{
		if (m_mainUIPanel.CURRENT_SELECTED_ICON == m_iconID)
		{
			m_highlight.SetActive(true);
			m_mainUIPanel.SELECTED_ICON_CELL = this;
		}
		else
		{
			m_highlight.SetActive(false);
		}
	}

	/// <summary>
	/// Tells the panel about the new icon first, then highlights this cell and records it as the
	/// selected one.
	/// </summary>
	public void OnClickIconPrefab()
	{
		m_mainUIPanel.UpdateChefCrewIconOnCreatePanel(m_iconID);
		m_highlight.SetActive(true);	
		m_mainUIPanel.SELECTED_ICON_CELL = this;
	}

	/// <summary>
	/// Turns the highlight off without changing the panel's selection.
	/// </summary>
	public void DisableIconHighLight()
	{
		m_highlight.SetActive(false);
	}
}
