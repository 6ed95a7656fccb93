// Stand-in for the UnityEngine.Rendering namespace, which game files import: the one enum its renderers would name.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
