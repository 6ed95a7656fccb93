// Stand-in for Unity's player loop: the headless engine that runs the game's scripts frame by frame.
// HeadlessEngine's public members are the stand-in's driver for the start program and the tests, not Unity API:
// RegisterScene, AddRoot and SetFields describe the scenes, Step and RunFrames run frames, QuitRequested tells whether the
// game called Application.Quit, Quit ends the run as a player does, Reset clears the world between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class HeadlessEngine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static int s_Suspended, s_CreatingAsset;
		internal static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
		internal static int s_ActiveScene = -1;
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<(Object obj, double at)> s_Destroys = new List<(Object, double)>();
		static readonly List<Action> s_NextFrame = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<GameObject> s_BuildRoots;

		sealed class Invocation { public MonoBehaviour owner; public string name; public double at; public float repeat; }

		/// <summary>True once the game has called Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Adds a scene under the next build index (0 first); build creates its root objects with AddRoot. A scene of the same name is replaced.</summary>
		public static void RegisterScene(string name, Action build)
		{
			int i = s_Scenes.FindIndex(s => s.name == name);
			if (i >= 0) s_Scenes[i] = (name, build);
			else s_Scenes.Add((name, build));
		}

		/// <summary>
		/// Creates a root object with these components (a null type, a class not in the build, is left out with a warning).
		/// Their null serialized fields get placeholders; Awake and OnEnable run once the scene's roots all exist,
		/// or at once outside a scene load.
		/// </summary>
		public static GameObject AddRoot(string name, string tag, params Type[] components)
		{
			GameObject go;
			int from = s_Objects.Count;
			using (Suspend())
			{
				go = new GameObject(name);
				if (tag is not null) go.tag = tag;
				foreach (Type t in components)
					go.AddComponent(t);
			}
			if (s_BuildRoots is not null) s_BuildRoots.Add(go);
			else
			{
				using (Suspend()) Serializer.FillPlaceholders(go.m_Components, true);
				ActivateNew(from);
			}
			return go;
		}

		/// <summary>Sets serialized fields of a scene root's component from JSON, as a prefab description's line does.</summary>
		public static void SetFields(Component component, string json)
		{
			using (Suspend()) Serializer.Describe(component, json);
		}

		/// <summary>Runs one frame: pending scene loads, Start, Update, invokes, coroutines, LateUpdate, end-of-frame coroutines, destroys.</summary>
		public static void Step()
		{
			Time.Advance();
			Action[] actions = s_NextFrame.ToArray();
			s_NextFrame.Clear();
			foreach (Action a in actions) Guard(a);
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);

			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (!mb.m_Started && mb.m_Awoken && !mb.m_Destroyed && mb.isActiveAndEnabled)
					{
						mb.m_Started = any = true;
						if (Message(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, null);
					}
			}
			EachStarted("Update");
			RunInvokes();
			RunCoroutines(false);
			EachStarted("LateUpdate");
			RunCoroutines(true);
			foreach (var d in s_Destroys.ToArray())
				if (d.at <= Time.s_Time) { s_Destroys.Remove(d); DestroyNow(d.obj); }
		}

		/// <summary>Runs up to count frames, fewer if the game quits; returns the number run.</summary>
		public static int RunFrames(int count)
		{
			int n = 0;
			while (n < count && !QuitRequested) { Step(); n++; }
			return n;
		}

		/// <summary>Sends OnApplicationPause(paused) to the active behaviours, as a device does when the game goes to the background or comes back.</summary>
		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnApplicationPause", paused);
		}

		/// <summary>Ends the run as a player does on quit: OnApplicationPause(true), OnApplicationQuit, PlayerPrefs saved, every object destroyed.</summary>
		public static void Quit()
		{
			SendApplicationPause(true);
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.m_Parent is null) DestroyNow(go);
		}

		/// <summary>Forgets every object (they then equal null, without callbacks), time, pending work and loaded data; registered scenes stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_NextFrame.Clear();
			s_ActiveScene = -1;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.s_Store = null;
			Resources.s_Cache.Clear();
		}

		// ---- Inside the stand-in ----

		// While suspended (building a scene, a clone or a root), added components wait for Activate.
		internal static IDisposable Suspend() { s_Suspended++; return new Resume(); }
		sealed class Resume : IDisposable { public void Dispose() { s_Suspended--; } }

		internal static void NextFrame(Action action) { s_NextFrame.Add(action); }

		internal static AsyncOperation LoadScene(int index, bool additive)
		{
			if (index < 0 || index >= s_Scenes.Count)
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation();
			NextFrame(() => { BuildScene(index, additive); op.Complete(); });
			return op;
		}

		// Destroys the old scene's objects (not the DontDestroyOnLoad ones), then creates the new scene's roots,
		// fills the placeholders of their components and those below them, and runs Awake and OnEnable once they all exist.
		static void BuildScene(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in s_Objects.ToArray())
					if (go.transform.m_Parent is null && !go.m_DontDestroyOnLoad) DestroyNow(go);
				s_ActiveScene = index;
			}
			var roots = s_BuildRoots = new List<GameObject>();
			int from = s_Objects.Count;
			try
			{
				using (Suspend())
				{
					s_Scenes[index].build();
					Serializer.FillPlaceholders(roots.SelectMany(g => g.GetComponentsInChildren<Component>(true)), true);
				}
			}
			finally { s_BuildRoots = null; }
			ActivateNew(from);
		}

		// Activates the root objects made since then (a scene's, a clone and its placeholders).
		internal static void ActivateNew(int from)
		{
			foreach (GameObject go in s_Objects.Skip(from).ToArray())
				if (go.transform.m_Parent is null) Activate(go);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			if (now) Activate(go);
			else Deactivate(go);
		}

		// Awake (once) and OnEnable for the behaviours of an object that is active in the hierarchy, and below it.
		internal static void Activate(GameObject go)
		{
			if (s_Suspended > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb) Enable(mb);
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			if (!mb.m_Awoken) { mb.m_Awoken = true; Message(mb, "Awake"); }
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				Message(mb, "OnEnable");
			}
		}

		// OnDisable for the behaviours of an object that went inactive, and below it; their coroutines stop.
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb, k => true); }
			foreach (Transform child in go.transform.m_Children.ToArray())
				Deactivate(child.gameObject);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			Message(mb, "OnDisable");
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && s_Suspended == 0 && c.gameObject.activeInHierarchy) Enable(mb);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is not MonoBehaviour mb || s_Suspended > 0 || !mb.m_Awoken || !mb.gameObject.activeInHierarchy) return;
			if (mb.m_Enabled) Enable(mb);
			else Disable(mb);
		}

		internal static void ScheduleDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.s_Time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject owner = obj as GameObject ?? (obj as Component)?.gameObject;
			if (owner is not null && owner.m_IsAsset)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
			}
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) { Disable(mb); DestroyBehaviour(mb); }
				c.gameObject?.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb) DestroyBehaviour(mb);
				c.m_Destroyed = true;
			}
			go.m_Destroyed = true;
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
		}

		static void DestroyBehaviour(MonoBehaviour mb)
		{
			StopCoroutines(mb, k => true);
			CancelInvoke(mb, null);
			if (mb.m_Awoken) Message(mb, "OnDestroy");
			mb.m_Destroyed = true;
		}

		// ---- Messages: the game's callbacks are often private, so they are found by reflection. ----

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t is not null && found is null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition);
			return s_Methods[key] = found;
		}

		// Calls a method; an exception from the game is logged and the frame goes on, as in Unity.
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		internal static object Message(object target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			return m is null ? null : Call(target, m, args.Length == 0 ? null : args);
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static void EachStarted(string name)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled && FindMethod(mb.GetType(), name, 0) is MethodInfo m)
					Call(mb, m, null);
		}

		// ---- Invoke ----

		internal static void Invoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			s_Invokes.Add(new Invocation { owner = mb, name = name, at = Time.s_Time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			s_Invokes.RemoveAll(i => i.owner == (object)mb && (name is null || i.name == name));
		}

		// A due invoke runs once a frame at most; a repeating one is due again repeat seconds later.
		static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (Time.s_Time < i.at || !s_Invokes.Contains(i)) continue;
				if (i.repeat >= 0) i.at = Math.Max(i.at + i.repeat, Time.s_Time);
				else s_Invokes.Remove(i);
				MethodInfo m = FindMethod(i.owner.GetType(), i.name, 0);
				if (m is null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
				else Call(i.owner, m, null);
			}
		}

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine is null) { Debug.LogError("Coroutine couldn't be started: the routine is null."); return null; }
			if (owner.m_GameObject is null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine, name);
			Begin(c);
			return c;
		}

		// Registers a coroutine with the runner and its owner and runs it up to its first wait.
		static void Begin(Coroutine c)
		{
			s_Coroutines.Add(c);
			c.m_Owner.m_Coroutines.Add(c);
			Advance(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in owner.m_Coroutines.ToArray())
				if (which(c)) { c.m_Done = true; c.m_Waiter = null; owner.m_Coroutines.Remove(c); }
		}

		// Runs a coroutine up to its next wait; when it ends, the coroutine waiting for it goes on.
		static void Advance(Coroutine c)
		{
			if (c.m_Running || c.m_Done) return;
			c.m_Running = true;
			try
			{
				while (!c.m_Done)
				{
					bool more;
					try { more = c.m_Routine.MoveNext(); }
					catch (Exception e) { Debug.LogException(e); more = false; }
					if (c.m_Done) break;
					if (!more)
					{
						c.m_Done = true;
						c.m_Owner.m_Coroutines.Remove(c);
						break;
					}
					if (Waits(c, c.m_Routine.Current)) break;
				}
			}
			finally { c.m_Running = false; }
			Coroutine w = c.m_Waiter;
			if (c.m_Done && w is not null)
			{
				c.m_Waiter = null;
				w.m_WaitingOn = null;
				Advance(w);
			}
		}

		// Sets what a coroutine waits for; false if it goes on at once.
		static bool Waits(Coroutine c, object y)
		{
			c.m_ReadyFrame = Time.frameCount + 1;
			c.m_ResumeAt = 0;
			c.m_Custom = null;
			c.m_Operation = null;
			switch (y)
			{
				case WaitForSeconds w: c.m_ResumeAt = Time.s_Time + w.m_Seconds; return true;
				case WaitForEndOfFrame: c.m_EndOfFrame = true; return true;
				case CustomYieldInstruction ci:
					if (!ci.keepWaiting) return false;
					c.m_Custom = ci;
					return true;
				case AsyncOperation op: c.m_Operation = op; return true;
				case Coroutine other:
					if (!other.m_Done) { other.m_Waiter = c; c.m_WaitingOn = other; }
					return true;
				case IEnumerator e:
					var child = new Coroutine(c.m_Owner, e, null) { m_Waiter = c };
					c.m_WaitingOn = child;
					Begin(child);
					if (!child.m_Done) return true;
					c.m_WaitingOn = null;
					return false;
				default: return true;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_Running || c.m_WaitingOn is not null) continue;
				if (endOfFrame) { if (c.m_EndOfFrame) { c.m_EndOfFrame = false; Advance(c); } continue; }
				if (c.m_EndOfFrame || Time.frameCount < c.m_ReadyFrame || Time.s_Time < c.m_ResumeAt) continue;
				if (c.m_Operation is not null && !c.m_Operation.isDone) continue;
				if (c.m_Custom is not null)
				{
					bool keep;
					try { keep = c.m_Custom.keepWaiting; }
					catch (Exception e) { Debug.LogException(e); StopCoroutines(c.m_Owner, k => k == c); continue; }
					if (keep) continue;
				}
				Advance(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}
	}
}
