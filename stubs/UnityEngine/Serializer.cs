// Stand-in for Unity's serializer: which fields a scene, a prefab or Instantiate carries, copying them for Instantiate, blank placeholders for the scene content that is not here, and JsonUtility's field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Assembly s_StandIns = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		// Placeholders for plain serializable objects go this deep, so that a cycle of them cannot go on without end.
		const int MaxDepth = 3;

		internal static bool IsStandIn(Type t) { return t.Assembly == s_StandIns; }

		// The engine's own base classes hold no serialized fields.
		static bool IsCore(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject) || t == typeof(ValueType);
		}

		// The serialized fields of a type and its bases: in the game's classes, as Unity has them (public or
		// [SerializeField], not [NonSerialized], of a type Unity stores); in the stand-ins' classes, every field
		// that is not readonly or [NonSerialized], since they keep what Unity keeps natively.
		internal static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t is not null && !IsCore(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (IsStandIn(t) || (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)))
						list.Add(f);
			return s_Fields[type] = list.ToArray();
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
			return IsElement(t);
		}

		static bool IsElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray || t.IsGenericType || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly) return false;
			return IsStandIn(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static Type FindType(string name)
		{
			if (s_Types.TryGetValue(name, out Type t)) return t;
			t = Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x is not null);
			return s_Types[name] = t;
		}

		internal static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is not null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// Instantiate: copies a component's serialized fields onto its clone; map holds the originals of the
		// cloned hierarchy and their clones, so that references inside it point at the clones.
		internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v is null || v is string || v is Delegate || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				if (t.GetElementType().IsPrimitive || t.GetElementType() == typeof(string)) return map[v] = a.Clone();
				var c = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = c;
				for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), map), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var c = (IList)Activator.CreateInstance(t);
				map[v] = c;
				foreach (object e in (IList)v) c.Add(Copy(e, map));
				return c;
			}
			if (!IsElement(t)) return v;
			object copy = New(t);
			map[v] = copy;
			foreach (FieldInfo f in Fields(t)) f.SetValue(copy, Copy(f.GetValue(v), map));
			return copy;
		}

		// Scene and prefab content that is not here: the null serialized fields that the game's classes declare
		// get a blank string, an empty array or list, a new serializable object, a GameObject or a component of
		// the field's type on a new child object, or a blank asset. One filling (a scene's roots, a prefab, a
		// clone) makes one component of each game class and points every field of that class at it, using the
		// scene's own object (active or not) where one exists; a prefab cannot point into the scene, so there the field of a
		// manager (a class on a root object) stays null. A field named "...prefab..." gets a separate blank
		// prefab, filled in turn when it is instantiated.
		static Dictionary<Type, Component> s_Known;
		static HashSet<Type> s_OnRoots;
		static bool s_InScene;

		internal static void FillPlaceholders(IEnumerable<object> targets, bool inScene)
		{
			var saved = (s_Known, s_OnRoots, s_InScene);
			(s_Known, s_OnRoots, s_InScene) = (null, null, inScene);
			try
			{
				object[] all = targets.ToArray();
				// A prefab's own components are what its fields of their classes point at.
				Index();
				foreach (object t in all)
					if (t is MonoBehaviour mb && !IsStandIn(t.GetType())) s_Known.TryAdd(t.GetType(), mb);
				foreach (object t in all)
					Fill(t, (t as Component)?.gameObject, 0);
			}
			finally { (s_Known, s_OnRoots, s_InScene) = saved; }
		}

		static void Index()
		{
			if (s_Known is not null) return;
			(s_Known, s_OnRoots) = (new Dictionary<Type, Component>(), new HashSet<Type>());
			foreach (MonoBehaviour mb in HeadlessEngine.s_Behaviours)
			{
				if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy && !s_InScene) continue;
				if (s_InScene) s_Known.TryAdd(mb.GetType(), mb);
				if (mb.transform.m_Parent is null) s_OnRoots.Add(mb.GetType());
			}
		}

		static void Fill(object target, GameObject holder, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (IsStandIn(f.DeclaringType)) continue;
				// Unity never leaves an element of an array or list of a serializable class null.
				if (f.GetValue(target) is IList items && (f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0]) is Type e
					&& !e.IsPrimitive && !e.IsEnum && e != typeof(string) && !typeof(Object).IsAssignableFrom(e))
					for (int i = 0; i < items.Count && depth < MaxDepth; i++)
						if (items[i] is null) items[i] = Placeholder(e, f.Name, holder, depth);
						else { object item = items[i]; Fill(item, holder, depth + 1); items[i] = item; }
				if (f.GetValue(target) is not null) continue;
				object p = Placeholder(f.FieldType, f.Name, holder, depth);
				if (p is not null) f.SetValue(target, p);
			}
		}

		static object Placeholder(Type t, string name, GameObject holder, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType) return Activator.CreateInstance(t);
			if (!typeof(Object).IsAssignableFrom(t))
			{
				object o = New(t);
				if (depth < MaxDepth) Fill(o, holder, depth + 1);
				return o;
			}
			bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
			if (t == typeof(GameObject)) return NewObject(name, prefab ? null : holder);
			if (!typeof(Component).IsAssignableFrom(t)) return Blank(t, name);
			// An abstract class (TMP_Text, Renderer, Graphic...) gets its first concrete subclass by name.
			if (t.IsAbstract) t = t.Assembly.GetTypes().Where(c => !c.IsAbstract && t.IsAssignableFrom(c)).OrderBy(c => c.Name, StringComparer.Ordinal).FirstOrDefault();
			if (t is null) return null;
			if (prefab) return NewObject(name, null).AddComponent(t);
			bool game = !IsStandIn(t);
			if (game)
			{
				Index();
				if (s_Known.TryGetValue(t, out Component known)) return known;
				if (!s_InScene && s_OnRoots.Contains(t)) return null;
			}
			// In a scene, a game class's one component is on an object under the root object, so that cloning the
			// object that first pointed at it does not clone it too.
			GameObject go = NewObject(name, game && s_InScene ? holder.transform.root.gameObject : holder);
			Component c = go.AddComponent(t);
			if (game)
			{
				s_Known[t] = c;
				Fill(c, go, depth);
			}
			return c;
		}

		// A new object under the holder (an asset if the holder is one), or a separate asset if there is no holder.
		static GameObject NewObject(string name, GameObject holder)
		{
			bool asset = holder is null || holder.m_IsAsset;
			if (asset) HeadlessEngine.s_CreatingAsset++;
			try
			{
				var go = new GameObject(name);
				if (holder is not null) go.transform.SetParent(holder.transform, false);
				return go;
			}
			finally { if (asset) HeadlessEngine.s_CreatingAsset--; }
		}

		// A blank asset of a type, by its name (none for an abstract type): a GameObject or component is an
		// empty asset object; a ScriptableObject gets the JSON description (as a prefab line's) and placeholders before Awake.
		internal static Object Blank(Type t, string name, string json = null)
		{
			if (t is null || t.IsAbstract || t == typeof(Object)) return null;
			Object o;
			if (t == typeof(GameObject)) o = NewObject(name, null);
			else if (typeof(Component).IsAssignableFrom(t)) o = NewObject(name, null).AddComponent(t);
			else if (typeof(ScriptableObject).IsAssignableFrom(t))
				o = ScriptableObject.Create(t, so => { if (json is not null) Describe(so, null, Newtonsoft.Json.Linq.JObject.Parse(json)); FillPlaceholders(new object[] { so }, false); });
			else
			{
				ConstructorInfo c = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(k => k.GetParameters().Length).FirstOrDefault();
				if (c is null) return null;
				o = (Object)c.Invoke(c.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
			}
			o.name = name;
			return o;
		}

		// A description's fields (a prefab line's or a scene root's JSON) on a component: JSON values, where an array
		// or list of engine objects may be given as a count, that many blank placeholders on new objects under it,
		// or an engine object (or an array or list of them) as the path (paths) of objects below it, made as needed,
		// holding a component of the field's type; and a serializable class (or an array or list of them) as such a
		// description (an array of them).
		internal static void Describe(Component c, string json) { Describe(c, c.gameObject, Newtonsoft.Json.Linq.JObject.Parse(json)); }

		static void Describe(object target, GameObject holder, Newtonsoft.Json.Linq.JObject fields)
		{
			foreach (var p in fields.Properties().ToList())
			{
				FieldInfo field = Fields(target.GetType()).FirstOrDefault(f => f.Name == p.Name);
				Type t = field?.FieldType;
				Type e = t is null ? null : t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : null;
				Type r = t is not null && typeof(Object).IsAssignableFrom(t) ? t : e;
				string[] paths = p.Value.Type == Newtonsoft.Json.Linq.JTokenType.String ? new[] { (string)p.Value }
					: p.Value is Newtonsoft.Json.Linq.JArray named && named.Count > 0 && named.All(v => v.Type == Newtonsoft.Json.Linq.JTokenType.String) ? named.Select(v => (string)v).ToArray() : null;
				if (paths is not null && r is not null && (r == typeof(GameObject) || typeof(Component).IsAssignableFrom(r)))
				{
					var found = Array.CreateInstance(r, paths.Length);
					for (int i = 0; i < paths.Length; i++)
					{
						GameObject go = Resources.Child(holder, paths[i]);
						found.SetValue(r == typeof(GameObject) ? go : go.GetComponent(r) ?? go.AddComponent(r), i);
					}
					field.SetValue(target, r == t ? found.GetValue(0) : t.IsArray ? found : Activator.CreateInstance(t, found));
					p.Remove();
					continue;
				}
				if (t is not null && e is null && !typeof(Object).IsAssignableFrom(t) && p.Value is Newtonsoft.Json.Linq.JObject one)
				{
					object o = field.GetValue(target) ?? New(t);
					Describe(o, holder, one);
					field.SetValue(target, o);
					p.Remove();
					continue;
				}
				bool objects = e is not null && typeof(Object).IsAssignableFrom(e) && p.Value.Type == Newtonsoft.Json.Linq.JTokenType.Integer;
				bool described = e is not null && !objects && p.Value is Newtonsoft.Json.Linq.JArray list && list.All(v => v is Newtonsoft.Json.Linq.JObject);
				if (!objects && !described) continue;
				var items = Array.CreateInstance(e, objects ? (int)p.Value : ((Newtonsoft.Json.Linq.JArray)p.Value).Count);
				for (int i = 0; i < items.Length; i++)
				{
					if (described) { object o = New(e); Describe(o, holder, (Newtonsoft.Json.Linq.JObject)p.Value[i]); items.SetValue(o, i); continue; }
					GameObject go = NewObject(p.Name + i, holder);
					items.SetValue(e == typeof(GameObject) ? go : typeof(Component).IsAssignableFrom(e) ? go.AddComponent(e) : Blank(e, go.name), i);
				}
				field.SetValue(target, t.IsArray ? items : Activator.CreateInstance(t, items));
				p.Remove();
			}
			JsonUtility.Overwrite(fields.ToString(), target);
		}

		// The type of a blank asset for a file name's extension, where none is asked.
		internal static Type TypeOfFile(string file)
		{
			switch (System.IO.Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return s_StandIns.GetType("UnityEngine.Texture2D");
				case ".mp3": case ".wav": case ".ogg": return s_StandIns.GetType("UnityEngine.AudioClip");
				case ".mat": return s_StandIns.GetType("UnityEngine.Material");
				case ".prefab": return typeof(GameObject);
				case ".txt": case ".json": case ".bytes": return typeof(TextAsset);
				default: return null;
			}
		}

		// JsonUtility reads and writes the serialized fields (not properties), leaving out references to engine objects.
		internal sealed class FieldResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return Fields(objectType).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType) && !typeof(Delegate).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}
		}
	}
}
