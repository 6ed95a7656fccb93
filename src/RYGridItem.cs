using UnityEngine;

/// <summary>
/// A piece of art drawn on a grid cell. SORTING_ORDER is how far above its cell's base sorting
/// order the piece draws, so the cell's base order is the renderer's order less this.
/// </summary>
public class RYGridItem : MonoBehaviour
{
	[SerializeField]
	private int m_sortingOrder;

	public int SORTING_ORDER
	{
		get { return m_sortingOrder; }
	}
}
