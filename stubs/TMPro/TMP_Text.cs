// Stand-in for TextMesh Pro's TMP_Text, TextMeshProUGUI and TextMeshPro: they keep their text and settings, and build a plain text info (one quad a visible character) from the text.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		static readonly Regex s_Tags = new Regex("<[^<>]*>");

		[SerializeField] protected string m_text = string.Empty;
		[SerializeField] protected float m_fontSize = 36f;
		[SerializeField] protected TMP_FontAsset m_fontAsset;
		[SerializeField] protected Material m_sharedMaterial;
		protected Color32 m_outlineColor = new Color32(0, 0, 0, 255);
		protected int m_maxVisibleCharacters = 99999;
		[System.NonSerialized] protected TMP_TextInfo m_textInfo;
		bool m_textChanged = true;

		public virtual string text
		{
			get { return m_text; }
			set
			{
				m_text = value ?? string.Empty;
				m_textChanged = true;
			}
		}

		public void SetText(string sourceText) { text = sourceText; }

		public float alpha
		{
			get { return color.a; }
			set { Color c = color; c.a = value; color = c; }
		}

		public float fontSize
		{
			get { return m_fontSize; }
			set { m_fontSize = value; m_textChanged = true; }
		}

		public TMP_FontAsset font
		{
			get { return m_fontAsset; }
			set { m_fontAsset = value; }
		}

		public virtual Material fontSharedMaterial
		{
			get { return m_sharedMaterial; }
			set { m_sharedMaterial = value; }
		}

		public Color32 outlineColor
		{
			get { return m_outlineColor; }
			set { m_outlineColor = value; }
		}

		public int maxVisibleCharacters
		{
			get { return m_maxVisibleCharacters; }
			set { m_maxVisibleCharacters = value; }
		}

		// The text info of the current text; rebuilt when the text has changed since it was last built.
		public TMP_TextInfo textInfo
		{
			get
			{
				if (m_textInfo == null || m_textChanged)
					ForceMeshUpdate();
				return m_textInfo;
			}
		}

		// Rebuilds the text info from the text (rich-text tags left out) and tells TEXT_CHANGED_EVENT.
		public void ForceMeshUpdate()
		{
			m_textChanged = false;
			m_textInfo ??= new TMP_TextInfo();
			m_textInfo.Build(s_Tags.Replace(m_text, string.Empty), m_fontSize);
			TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this);
		}

		// Hands a changed mesh to the renderer; nothing is drawn here.
		public void UpdateGeometry(Mesh mesh, int index) { }

		public void UpdateFontAsset() { }
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
		[SerializeField] int m_sortingOrder;

		public int sortingOrder
		{
			get { return m_sortingOrder; }
			set { m_sortingOrder = value; }
		}
	}
}
