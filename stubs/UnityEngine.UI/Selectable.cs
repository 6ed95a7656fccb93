// Stand-in for UnityEngine.UI's Selectable, Button, Slider, Scrollbar, InputField and Dropdown: they keep their values (an input field shows its text in its text component), and a button's onClick runs its listeners when invoked; no pointer input comes here.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// The target graphic as an Image; in a scene a control's target is the Image on its own object.
		public Image image
		{
			get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); }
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
		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;

		// Kept within the slider's range, 0..1 unless the scene sets another.
		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
		}
	}

	public class Scrollbar : Selectable
	{
		[SerializeField] float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = string.Empty;
		// The text that shows what is typed.
		[SerializeField] Text m_TextComponent;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; if (m_TextComponent != null) m_TextComponent.text = m_Text; }
		}
	}

	public class Dropdown : Selectable
	{
		[SerializeField] int m_Value;

		public int value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
	}
}
