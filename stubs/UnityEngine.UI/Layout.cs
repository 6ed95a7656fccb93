// Stand-in for UnityEngine.UI's layout and clipping components (LayoutElement, layout groups, Mask, ScrollRect): they keep their settings; layout does nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Has none of the size settings of Unity's LayoutElement, such as minWidth, preferredWidth or
	/// flexibleWidth.
	/// </summary>
	public class LayoutElement : UIBehaviour
	{
	}

	/// <summary>
	/// Has no padding or childAlignment, unlike Unity's LayoutGroup.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;

		public float spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] int m_ConstraintCount = 2;

		public int constraintCount
		{
			get { return m_ConstraintCount; }
			set { m_ConstraintCount = Mathf.Max(1, value); }
		}
	}

	public class Mask : UIBehaviour
	{
		[SerializeField] bool m_ShowMaskGraphic = true;

		public bool showMaskGraphic
		{
			get { return m_ShowMaskGraphic; }
			set { m_ShowMaskGraphic = value; }
		}
	}

	public class ScrollRect : UIBehaviour
	{
		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] float m_Elasticity = 0.1f;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
	}
}
