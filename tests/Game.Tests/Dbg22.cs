using System;
using Xunit;
namespace Game.Tests
{
	[Collection("Engine")]
	public class Dbg22
	{
		static void Dump(UnityEngine.Transform t, string ind) { Console.Error.WriteLine(ind + t.name + " " + string.Join(",", Array.ConvertAll(t.gameObject.GetComponents<UnityEngine.Component>(), c => c.GetType().Name))); for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), ind + "  "); }
		[Fact]
		public void Dbg()
		{
			var go = UnityEngine.Resources.Load<UnityEngine.GameObject>(Environment.GetEnvironmentVariable("DBG_PREFAB"));
			Dump(go.transform, "");
		}
	}
}
