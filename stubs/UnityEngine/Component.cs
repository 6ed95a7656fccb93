// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: components on a GameObject; a MonoBehaviour's callbacks, coroutines and invokes run in HeadlessEngine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				HeadlessEngine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => m_Enabled && m_GameObject is not null && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnableCalled;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return HeadlessEngine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		// Starts the coroutine method of that name (with its one argument, if given), so that it can be stopped by name.
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = HeadlessEngine.FindMethod(GetType(), methodName, value is null ? 0 : 1);
			if (m is null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)HeadlessEngine.Call(this, m, value is null ? null : new[] { value });
			return HeadlessEngine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { HeadlessEngine.StopCoroutines(this, c => c.m_Routine == routine); }
		public void StopCoroutine(Coroutine routine) { HeadlessEngine.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { HeadlessEngine.StopCoroutines(this, c => c.m_MethodName == methodName); }
		public void StopAllCoroutines() { HeadlessEngine.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { HeadlessEngine.Invoke(this, methodName, time, -1f); }
		/// <summary>
		/// Here a repeat rate of zero runs the method every frame, and a negative one runs it once;
		/// Unity throws for any rate not above 0.00001.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { HeadlessEngine.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { HeadlessEngine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { HeadlessEngine.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
