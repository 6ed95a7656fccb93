// Stand-in for UnityEngine's Resources, AssetBundle, AssetBundleCreateRequest and Caching, over the folder Assets/
// (found next to the built program, else in the current directory or one above it).
//
// Resources.Load(path) looks in Assets/Resources/ for, in this order:
//   <path>.prefab   a prefab, as a plain description, one component a line:
//                     TypeName                     a component on the prefab's root object
//                     Child/Path: TypeName         a component on an object below it (made as needed;
//                                                  "Child/Path:" alone makes an empty object)
//                   a JSON object after the type name sets serialized fields, e.g. `RYFoo {"m_count": 3}`
//                   (an array or list of engine objects given as a count gets that many blank ones; an engine
//                   object given as a path, or a list of paths, is the object below the component's own ("..": its parent), with a
//                   component of the field's type; an array or list of a serializable class is a JSON array of
//                   such objects);
//                   a line starting with # is a comment. Type names are full names (Namespace.Class).
//   <path>.asset    any other asset: its type name on the first line (a ScriptableObject, a Spine
//                   SkeletonDataAsset...), then optionally a JSON object of its serialized fields.
//   <path>.json, <path>.txt, <path>.bytes   a TextAsset with the file's text and bytes.
// Art that is not there (and art files such as .png or .mp3) comes back as a blank asset of the asked type;
// a missing prefab, component, TextAsset or untyped asset is null, as in Unity. The null serialized fields
// of a prefab's or an asset's game classes get placeholders, as in a scene.
//
// An AssetBundle is any file; LoadAsset gives a blank asset of the asked type by name. For an untyped ask, the
// file's lines "name Type" (a * in the name matches any text) give the type, else the name's extension does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			if (s_Cache.TryGetValue(key, out Object o) && o) return o;
			o = Find(path, systemTypeInstance);
			if (o) s_Cache[key] = o;
			return o;
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}

		static Object Find(string path, Type type)
		{
			Object found = LoadFile(path);
			if (found && type.IsInstanceOfType(found)) return found;
			if (found is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			if (found) return null;
			if (type == typeof(Object))
			{
				string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				type = file is null ? null : Serializer.TypeOfFile(file);
			}
			bool art = type is not null && type != typeof(GameObject) && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type);
			return art ? Serializer.Blank(type, Path.GetFileName(path)) : null;
		}

		// The object that a prefab, asset or text file at the path describes (made once a path), or null.
		static Object LoadFile(string path)
		{
			if (s_Cache.TryGetValue(path, out Object o)) return o;
			string file = Path.Combine(Application.dataPath, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".prefab")) o = LoadPrefab(file + ".prefab", name);
			else if (File.Exists(file + ".asset")) o = LoadAsset(file + ".asset", name);
			else
			{
				string text = new[] { ".json", ".txt", ".bytes" }.Select(e => file + e).FirstOrDefault(File.Exists);
				if (text is not null) o = new TextAsset(File.ReadAllBytes(text)) { name = name };
			}
			return s_Cache[path] = o;
		}

		internal static GameObject LoadPrefab(string file, string name)
		{
			HeadlessEngine.s_CreatingAsset++;
			try
			{
				var root = new GameObject(name);
				var added = new List<Component>();
				foreach (string raw in File.ReadAllLines(file))
				{
					string line = raw.Trim();
					if (line.Length == 0 || line[0] == '#') continue;
					int brace = line.IndexOf('{');
					string head = brace < 0 ? line : line.Substring(0, brace);
					GameObject go = root;
					int colon = head.IndexOf(':');
					if (colon >= 0) { go = Child(root, head.Substring(0, colon).Trim()); head = head.Substring(colon + 1); }
					string typeName = head.Trim();
					// An object's line without a type sets the object itself: {"active": false} has it start hidden.
					if (typeName.Length == 0) { if (brace >= 0) go.SetActive((bool)Newtonsoft.Json.Linq.JObject.Parse(line.Substring(brace))["active"]); continue; }
					Type t = Serializer.FindType(typeName);
					if (t is null) { Debug.LogWarning("Prefab " + file + ": no type " + typeName); continue; }
					Component c = go.AddComponent(t);
					if (brace >= 0) Serializer.Describe(c, line.Substring(brace));
					added.Add(c);
				}
				Serializer.FillPlaceholders(added, false);
				return root;
			}
			finally { HeadlessEngine.s_CreatingAsset--; }
		}

		internal static GameObject Child(GameObject root, string path)
		{
			Transform t = root.transform;
			foreach (string part in path.Split('/'))
			{
				Transform next = part == ".." ? t.parent : t.Find(part);
				if (next is null) { next = new GameObject(part).transform; next.SetParent(t, false); }
				t = next;
			}
			return t.gameObject;
		}

		internal static Object LoadAsset(string file, string name)
		{
			string[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
			Type t = lines.Length == 0 ? null : Serializer.FindType(lines[0].Trim());
			if (t is null) { Debug.LogWarning("Asset " + file + ": no type named on its first line"); return null; }
			string json = lines.Length > 1 ? string.Join("\n", lines.Skip(1)) : null;
			return Serializer.Blank(t, name, json);
		}
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();
		readonly List<(string pattern, Type type, string described)> m_Listed = new List<(string, Type, string)>();

		internal AssetBundle(string name) { this.name = name; }

		// A bundle file may list what it holds, one asset a line: its name (* matches any text) and its type, or a
		// prefab or asset description (a .prefab or .asset file beside the bundle, as Resources reads them) (# starts
		// a comment).
		internal AssetBundle(string name, string file) : this(name)
		{
			foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(l => l.Length == 2 && l[0][0] != '#'))
			{
				string described = line[1].EndsWith(".prefab") || line[1].EndsWith(".asset") ? Path.Combine(Path.GetDirectoryName(file), line[1]) : null;
				m_Listed.Add(("^" + System.Text.RegularExpressions.Regex.Escape(line[0]).Replace("\\*", ".*") + "$", described is null ? Serializer.FindType(line[1]) : null, described));
			}
		}

		// The bundle is there once the next frame starts, as an asynchronous load is.
		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			var req = new AssetBundleCreateRequest();
			HeadlessEngine.NextFrame(() =>
			{
				if (File.Exists(path)) req.assetBundle = new AssetBundle(Path.GetFileName(path), path);
				else Debug.LogError("Unable to open archive file: " + path);
				req.Complete();
			});
			return req;
		}

		// Bytes downloaded as a bundle (their content is not read).
		public static AssetBundle LoadFromMemory(byte[] binary) { return binary is null ? null : new AssetBundle("bundle"); }

		// A blank asset of the asked type (for System.Object, the type the bundle lists for the name, else the one its
		// extension suggests), the same one for each ask.
		public Object LoadAsset(string name, Type type)
		{
			string key = name + "|" + type.FullName;
			if (m_Assets.TryGetValue(key, out Object o) && o) return o;
			var listed = m_Listed.FirstOrDefault(l => System.Text.RegularExpressions.Regex.IsMatch(name, l.pattern));
			string itsName = Path.GetFileNameWithoutExtension(name);
			if (listed.described is not null)
				o = listed.described.EndsWith(".prefab") ? Resources.LoadPrefab(listed.described, itsName) : Resources.LoadAsset(listed.described, itsName);
			else o = Serializer.Blank(type == typeof(object) ? listed.type ?? Serializer.TypeOfFile(name) : type, itsName);
			if (o && !type.IsInstanceOfType(o)) o = null;
			if (o) m_Assets[key] = o;
			return o;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object o in m_Assets.Values) o.m_Destroyed = true;
			m_Destroyed = true;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	// Nothing is downloaded into a cache here.
	public static class Caching
	{
		public static bool ClearCache() { return true; }
		public static bool IsVersionCached(string url, int version) { return false; }
	}
}
