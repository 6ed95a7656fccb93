// Stand-in for Unity UI Extensions' UIFlippable (in UnityEngine.UI, where the game names it): keeps its flip flags; nothing is drawn.
namespace UnityEngine.UI
{
	public class UIFlippable : MonoBehaviour
	{
		[SerializeField] bool m_Horizontal;
		[SerializeField] bool m_Vertical;

		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
	}
}

// The game names this namespace in a using line.
namespace UnityEngine.UI.Extensions
{
	static class ExtensionsNamespace { }
}
