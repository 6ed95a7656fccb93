// Stand-in for UnityEngine.GameObject: components, active state, tags and the scene searches (Find, FindWithTag).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		// A prefab or bundle asset: outside the scene, so no callbacks run on it and the searches skip it.
		internal readonly bool m_IsAsset;
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object") { }

		// Every object's Transform is a RectTransform here, so UI code that casts to one or asks for one finds it.
		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = HeadlessEngine.s_CreatingAsset > 0;
			m_Transform = (Transform)AttachNew(typeof(RectTransform));
			if (!m_IsAsset) HeadlessEngine.s_Objects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string tag) { return this.tag == tag; }
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => !m_IsAsset && !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent is null || m_Transform.m_Parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			HeadlessEngine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			Component c = AttachNew(componentType);
			HeadlessEngine.Added(c);
			return c;
		}

		// Puts a new component on this object without running its callbacks.
		internal Component AttachNew(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb && !m_IsAsset) HeadlessEngine.s_Behaviours.Add(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.m_Components.OfType<T>()).ToArray(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t is not null; t = t.m_Parent)
				if (t.gameObject.GetComponent(typeof(T)) is Component c) return (T)(object)c;
			return default;
		}

		// This object and those below it, leaving out inactive ones (and what is below them) unless asked.
		IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !m_ActiveSelf) yield break;
			yield return this;
			foreach (Transform child in m_Transform.m_Children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(includeInactive))
					yield return g;
		}

		// Finds an active object by name, or by a path of names ("Parent/Child", "/Root/Child").
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in HeadlessEngine.s_Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t is not null && t.gameObject.name == parts[i]) { t = t.m_Parent; i--; }
				if (i < 0 && (!name.StartsWith("/") || t is null)) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return HeadlessEngine.s_Objects.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}
	}
}
