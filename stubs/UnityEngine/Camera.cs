// Stand-in for UnityEngine's Camera and Screen: a headless screen of fixed size and cameras that do the projection math (orthographic and perspective) from their transform.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		// A portrait phone screen; SetResolution changes it as on a device.
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static float dpi => 440f;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();
		float? fixedAspect;

		public Camera() { all.Add(this); }

		// The enabled camera, on an active object, tagged "MainCamera"; null when there is none, as in Unity.
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c == null);
				return all.Find(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
			}
		}

		// The game's scenes use an orthographic camera; Unity's scene camera default size is 5.
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float aspect { get => fixedAspect ?? (float)Screen.width / Screen.height; set => fixedAspect = value; }
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		// Half the view's height at a distance z in front of the camera.
		float HalfHeight(float z) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x * 2f - 1f) * hh * aspect, (v.y * 2f - 1f) * hh, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfHeight(local.z);
			if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / (hh * aspect) * 0.5f + 0.5f, local.y / hh * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.rotation * Vector3.forward : near - transform.position;
			return new Ray(near, dir);
		}
	}
}
