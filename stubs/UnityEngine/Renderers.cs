// Stand-in for UnityEngine's renderers and canvas components: they keep their state and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared, instance;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }

		// The scene's material is not here: a renderer that was given none has a blank one.
		public Material sharedMaterial { get => shared ??= new Material(); set { shared = value; instance = null; } }
		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (instance == null) shared = instance = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
				return instance;
			}
			set { shared = instance = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];

		public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }
		public void SetPositions(Vector3[] positions)
		{
			for (int i = 0; i < positions.Length && i < points.Length; i++) points[i] = positions[i];
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public void Clear() { }
	}

	public class ParticleSystemRenderer : Renderer
	{
		public float maxParticleSize { get; set; } = 0.5f;
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
	}

	public class CanvasRenderer : Component { }

	public static class StaticBatchingUtility
	{
		// Batching is a drawing optimisation; with nothing drawn there is nothing to combine.
		public static void Combine(GameObject staticBatchRoot) { }
	}
}
