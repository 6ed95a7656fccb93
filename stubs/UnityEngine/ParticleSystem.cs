// Stand-in for UnityEngine.ParticleSystem and the modules the game touches: settings are kept; no particles are simulated.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		/// <summary>
		/// A system starts stopped and is playing only after Play, until Stop is called. In Unity,
		/// a system with playOnAwake (on by default) starts by itself, and a non-looping one stops
		/// playing once it has finished.
		/// </summary>
		bool playing;
		/// <summary>
		/// startColor reads back only what was last set through it. After main.startColor changes,
		/// it still gives the old colour, while Unity's old startColor property reads
		/// main.startColor.
		/// </summary>
		Color legacyStartColor = Color.white;

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}

		public struct MinMaxGradient
		{
			public Color color;
			public Gradient gradient;
			public MinMaxGradient(Color color) { this.color = color; gradient = null; }
			public MinMaxGradient(Gradient gradient) { color = Color.white; this.gradient = gradient; }
			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
			public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
		}

		// The modules are views on their system, as in Unity: setting a copy's property changes the system.
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxGradient startColor { get => ps.mainStartColor; set => ps.mainStartColor = value; }
			public MinMaxCurve startSize { get => ps.mainStartSize; set => ps.mainStartSize = value; }
			public MinMaxCurve startLifetime { get => ps.mainStartLifetime; set => ps.mainStartLifetime = value; }
		}

		public struct ShapeModule
		{
			readonly ParticleSystem ps;
			internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get => ps.shapeEnabled; set => ps.shapeEnabled = value; }
			public Vector3 scale { get => ps.shapeScale; set => ps.shapeScale = value; }
		}

		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem ps;
			internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get => ps.colorEnabled; set => ps.colorEnabled = value; }
			public MinMaxGradient color { get => ps.colorOverLife; set => ps.colorOverLife = value; }
		}

		MinMaxGradient mainStartColor = new MinMaxGradient(Color.white), colorOverLife = new MinMaxGradient(Color.white);
		MinMaxCurve mainStartSize = 1f, mainStartLifetime = 5f;
		bool shapeEnabled = true, colorEnabled;
		Vector3 shapeScale = Vector3.one;

		public MainModule main => new MainModule(this);
		public ShapeModule shape => new ShapeModule(this);
		public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

		// The old direct setting that Unity kept beside main.startColor.
		public Color startColor { get => legacyStartColor; set { legacyStartColor = value; mainStartColor = value; } }

		public bool isPlaying => playing;

		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; ForChildren(withChildren, p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; ForChildren(withChildren, p => p.Stop(false)); }
		public void Clear() { }

		void ForChildren(bool withChildren, System.Action<ParticleSystem> act)
		{
			if (!withChildren) return;
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
				if (p != this) act(p);
		}
	}
}
