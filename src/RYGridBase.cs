using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// general base class for the grid
/// </summary>

public class RYGridBase : MonoBehaviour
{
	public RYCellStain m_cellLastStain;

	/// <summary>
	/// The cell argument is not read; only the direction sets the stain.
	/// </summary>
	public void setLastStainSpriteAndAnimate (RYCell cell, Almevia.Positions p)
	{
		 m_cellLastStain.animateStain (p);
	}
	
}
