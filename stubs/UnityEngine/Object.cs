// Stand-in for UnityEngine.Object: names, destroyed objects that compare equal to null, Destroy at the end of the frame, Instantiate, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceID = ++s_NextId;
		string m_Name;
		internal bool m_Destroyed;

		// A component's name is its GameObject's name, as in Unity.
		public string name
		{
			get { return this is Component c && c.m_GameObject is not null ? c.m_GameObject.name : m_Name; }
			set { if (this is Component c && c.m_GameObject is not null) c.m_GameObject.name = value; else m_Name = value; }
		}

		public int GetInstanceID() { return m_InstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_InstanceID; }
		public override bool Equals(object other) { return other is Object o ? this == o : other is null && !this; }

		// A destroyed object equals null, as in Unity.
		public static implicit operator bool(Object exists) { return exists is not null && !exists.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (x is null && y is null) return true;
			if (y is null) return x.m_Destroyed;
			if (x is null) return y.m_Destroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj is not null) HeadlessEngine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj is not null) HeadlessEngine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is not null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindAll(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindAll(typeof(T)).Cast<T>().ToArray(); }

		// Active scene objects (GameObjects or their components) of a type.
		static IEnumerable<Object> FindAll(Type type)
		{
			// Only GameObjects in the engine's object list and their components are searched, so
			// an instance such as a ScriptableObject is never found here. Unity's search covers
			// every loaded object of the type, leaving out assets and inactive objects.
			foreach (GameObject go in HeadlessEngine.s_Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null, false); }
		public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Clone(original, parent, instantiateInWorldSpace, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// Clones a GameObject (or a component's GameObject) with its children and the components' serialized
		// fields; references to objects inside the cloned hierarchy point at their clones. Other objects
		// (assets) are copied member by member. Null serialized fields get placeholders (as a blank prefab has them).
		// Awake and OnEnable run once the whole clone is built.
		static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source is null)
			{
				// MemberwiseClone is shallow, so an asset's copy shares the original's arrays,
				// lists and other reference fields. Unity's Instantiate gives the copy its own
				// copies of the serialized data.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_InstanceID = ++s_NextId;
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			int firstNew = HeadlessEngine.s_Objects.Count;
			using (HeadlessEngine.Suspend())
			{
				clone = CloneHierarchy(source, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component from && pair.Key is not Transform)
						Serializer.CopyFields(from, (Component)pair.Value, map);
				Serializer.FillPlaceholders(map.Values.OfType<Component>(), true);
				clone.name = source.name + "(Clone)";
				if (parent is not null) clone.transform.SetParent(parent, worldSpace);
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			}
			HeadlessEngine.Activate(clone);
			HeadlessEngine.ActivateNew(firstNew);
			return original is Component ? (Object)map[original] : clone;
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
		{
			var clone = new GameObject(source.name);
			clone.m_ActiveSelf = source.m_ActiveSelf;
			clone.tag = source.tag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.CopyFrom(source.transform);
			foreach (Component c in source.m_Components)
				if (c is not Transform)
					map[c] = clone.AttachNew(c.GetType());
			foreach (Transform child in source.transform.m_Children)
				CloneHierarchy(child.gameObject, map).transform.SetParent(clone.transform, false);
			return clone;
		}
	}
}
