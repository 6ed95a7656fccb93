// Stand-in for UnityEngine.Object: the base of every engine object (to be completed by the engine stand-in).
namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}
}
