using UnityEngine;

namespace RensaVo
{
	/// <summary>
	/// Base of RensaVo's managers: Instance finds the one in the scene or builds it on a new
	/// GameObject named after T, kept across scene loads, and runs InitManager once it is created.
	/// </summary>
	public class STEAutoSingletonManager<T> : MonoBehaviour where T : STEAutoSingletonManager<T>
	{
		private static T mInstance;

		public static T Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = FindObjectOfType<T>();
					if (mInstance == null)
					{
						GameObject managerObject = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(managerObject);
						mInstance = managerObject.AddComponent<T>();
					}
					mInstance.InitManager();
				}
				return mInstance;
			}
		}

		public virtual void InitManager()
		{
		}
	}
}
