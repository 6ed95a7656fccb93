// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI): there is no Android device here, so a call asking for an object gets a blank one, whose calls answer the same way, and every other call the default of the asked type.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => Blank<T>();
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => Blank<T>();
		public T GetStatic<T>(string fieldName) => Blank<T>();
		public void Dispose() { }

		static T Blank<T>() =>
			typeof(T) == typeof(AndroidJavaClass) ? (T)(object)new AndroidJavaClass(null)
			: typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null) : default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() => 0;
	}
}
