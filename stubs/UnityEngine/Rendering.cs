// A stand-in for the Unity engine: renderers, materials, textures, lights, the orthographic camera and raycasts.
using System;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture2D mainTexture;
		public Vector2 mainTextureOffset;
		public Color color = Color.white;

		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>One material per renderer.</summary>
		public Material material = new Material();
	}

	public class Light : Component
	{
		public Color color = Color.white;
	}

	/// <summary>Orthographic, looking along +Z from its position; screen origin bottom left.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		float pixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = pixelsPerUnit;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * k, Screen.height / 2f + (p.y - c.y) * k, p.z - c.z);
		}

		/// <summary>From the screen point on the camera's plane, along +Z.</summary>
		public Ray ScreenPointToRay(Vector2 s)
		{
			Vector3 c = transform.position;
			float k = pixelsPerUnit;
			return new Ray(new Vector3(c.x + (s.x - Screen.width / 2f) / k, c.y + (s.y - Screen.height / 2f) / k, c.z), Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest object, active in the hierarchy and on a layer in the mask, whose box (centre its position,
		/// size its localScale) the ray meets within distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject obj in Engine.objects)
			{
				if (obj.destroyed || (layerMask & (1 << obj.layer)) == 0 || !obj.activeInHierarchy) continue;
				float t;
				if (HitsBox(ray, obj.transform.position, obj.transform.localScale, out t) && t <= distance && t < nearest)
				{
					nearest = t;
					hit.transform = obj.transform;
				}
			}
			return !(hit.transform is null);
		}

		static bool HitsBox(Ray ray, Vector3 centre, Vector3 size, out float enter)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { centre.x, centre.y, centre.z };
			float[] h = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
			float tMin = 0, tMax = float.MaxValue;
			enter = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < c[i] - h[i] || o[i] > c[i] + h[i]) return false;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return false;
			}
			enter = tMin;
			return true;
		}
	}
}
