// Stand-in for UnityEngine's ScriptableObject and TextAsset: data assets; CreateInstance runs Awake and OnEnable.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return Create(type, null); }

		// fill sets the asset's fields (as Unity's loading does) before Awake.
		internal static ScriptableObject Create(Type type, Action<ScriptableObject> fill)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			fill?.Invoke(so);
			HeadlessEngine.Message(so, "Awake");
			HeadlessEngine.Message(so, "OnEnable");
			return so;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public byte[] bytes => m_Bytes;
		public string text => new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd();
		public override string ToString() { return text; }
	}
}
