// Stand-in for TextMesh Pro's TMP_FontAsset, TMP_SubMesh, TextContainer, TMP_MaterialManager and TMPro_EventManager.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : ScriptableObject
	{
	}

	// The extra mesh a text uses for a second font or sprite; it draws through its own renderer.
	public class TMP_SubMesh : MonoBehaviour
	{
		public Renderer renderer
		{
			get { return GetComponent<MeshRenderer>() ?? (Renderer)gameObject.AddComponent<MeshRenderer>(); }
		}
	}

	public class TextContainer : MonoBehaviour
	{
		[SerializeField] float m_width = 20f;

		public float width
		{
			get { return m_width; }
			set { m_width = value; }
		}
	}

	public static class TMP_MaterialManager
	{
		// Copies the font material settings of source to destination; the only one kept here is the texture.
		public static void CopyMaterialPresetProperties(Material source, Material destination)
		{
			if (source != null && destination != null)
				destination.mainTexture = source.mainTexture;
		}
	}

	// A list of callbacks that Call runs in order.
	public class FastAction<A>
	{
		readonly List<Action<A>> m_delegates = new List<Action<A>>();

		public void Add(Action<A> rhs) { if (!m_delegates.Contains(rhs)) m_delegates.Add(rhs); }
		public void Remove(Action<A> rhs) { m_delegates.Remove(rhs); }
		public void Call(A a) { foreach (Action<A> d in m_delegates.ToArray()) d(a); }
	}

	public static class TMPro_EventManager
	{
		// Told each time a text rebuilds its text info; the argument is the text object.
		public static readonly FastAction<UnityEngine.Object> TEXT_CHANGED_EVENT = new FastAction<UnityEngine.Object>();
	}
}
