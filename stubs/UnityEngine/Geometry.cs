// Stand-in for UnityEngine's Rect and Ray: plain geometry values.
namespace UnityEngine
{
	/// <summary>
	/// Unity's xMin, center and Contains are missing here.
	/// </summary>
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 position => new Vector2(x, y);
		public Vector2 size => new Vector2(width, height);
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}
}
