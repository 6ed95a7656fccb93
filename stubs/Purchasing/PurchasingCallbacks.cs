// Stand-in for Unity IAP's store callbacks: the store's answers reach the game's listener on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	internal class PurchasingCallbacks : MonoBehaviour
	{
		static PurchasingCallbacks instance;
		readonly Queue<Action> pending = new Queue<Action>();

		internal static void Later(Action answer)
		{
			if (instance == null)
			{
				GameObject host = new GameObject("IAPUtil");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<PurchasingCallbacks>();
			}
			instance.pending.Enqueue(answer);
		}

		void Update()
		{
			for (int n = pending.Count; n > 0; n--)
				pending.Dequeue()();
		}
	}
}
