// Stand-in for UnityEngine.UI's Selectable, Button, Slider, Scrollbar, InputField and Dropdown: they keep their values and run their listeners when invoked; no pointer input comes here.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}

		// The target graphic as an Image; in a scene a control's target is the Image on its own object.
		public Image image
		{
			get
			{
				if (m_TargetGraphic == null)
					m_TargetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
				return m_TargetGraphic as Image;
			}
			set { m_TargetGraphic = value; }
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }

		// Kept within minValue..maxValue; a change runs onValueChanged.
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;

		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }

		[SerializeField] string m_Text = string.Empty;

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? string.Empty;
				if (v == m_Text) return;
				m_Text = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Dropdown : Selectable
	{
		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] int m_Value;

		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
