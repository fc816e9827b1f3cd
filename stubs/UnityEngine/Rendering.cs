// A stand-in for Unity (the host engine, not rebuilt here): cameras, renderers, meshes, colliders and
// physics as data. Nothing is drawn; a ray hits colliders by their bounds.
using System;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along +z; its rotation is not used.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Cameras, meshes, renderers, colliders and physics are kept as plain data over the object
		/// list; a camera here starts orthographic, whereas a new Unity camera is perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5;
		public int cullingMask = -1;

		public bool isOrthoGraphic
		{
			get { return orthographic; }
			set { orthographic = value; }
		}

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			p.z = 0;
			return new Ray(ScreenToWorldPoint(p), Vector3.forward);
		}
	}

	public class AudioListener : Behaviour { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Mesh : Object
	{
		Color[] meshColors = new Color[0];
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds;

		/// <summary>A copy, as Unity gives.</summary>
		public Color[] colors
		{
			get { return (Color[])meshColors.Clone(); }
			set { meshColors = (Color[])value.Clone(); }
		}

		/// <summary>
		/// Empty here: Unity computes the mesh's normals, but this mesh keeps none.
		/// </summary>
		public void RecalculateNormals() { }

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;

		public Mesh sharedMesh
		{
			get { return mesh; }
			set { mesh = value; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		/// <summary>The mesh's bounds, moved to the object's position.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds b = filter != null && filter.mesh != null ? filter.mesh.bounds : new Bounds();
				b.center += transform.position;
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + center, size); }
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The front-most (smallest z) enabled collider whose bounds hold the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float front = float.MaxValue;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				Bounds b = c.bounds;
				if (!c.enabled || ray.origin.x < b.min.x || ray.origin.x > b.max.x || ray.origin.y < b.min.y || ray.origin.y > b.max.y) continue;
				// The ray's direction is never read: a collider counts when its far z edge is at
				// or beyond the origin, while Unity casts along the direction.
				if (b.max.z < ray.origin.z || b.min.z >= front) continue;
				front = b.min.z;
				hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	/// <summary>Moves only when the scripts move it.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}
	}

	/// <summary>The legacy particle emitter: logs when it starts emitting.</summary>
	public class ParticleEmitter : Component
	{
		bool emitting;

		public bool emit
		{
			get { return emitting; }
			set
			{
				if (value && !emitting) Host.Output("[particles] " + name);
				emitting = value;
			}
		}
	}
}
