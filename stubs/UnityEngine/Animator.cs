// Stand-in for UnityEngine's Animator and RuntimeAnimatorController: parameters and the played state are kept; nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;
		int stateHash;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;

		public void Play(string stateName) { state = stateName; }
		public void Play(int stateNameHash) { state = null; stateHash = stateNameHash; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
	}
}
