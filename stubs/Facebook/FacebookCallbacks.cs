// Stand-in for the Facebook SDK's callback object: holds the SDK's answers and hands them to the game on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	internal class FacebookCallbacks : MonoBehaviour
	{
		static FacebookCallbacks instance;
		readonly Queue<Action> pending = new Queue<Action>();

		internal static void Later(Action answer)
		{
			if (instance == null)
			{
				GameObject host = new GameObject("UnityFacebookSDKPlugin");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<FacebookCallbacks>();
			}
			instance.pending.Enqueue(answer);
		}

		void Update()
		{
			// Answers queued while these run wait for the next frame.
			for (int n = pending.Count; n > 0; n--)
				pending.Dequeue()();
		}
	}
}
