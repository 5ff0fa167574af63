// Stands in for the Unity engine: renderers, sprites, text, the camera's orthographic math and colliders. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material = new Material();

		// A unit quad at the object's place, scaled
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Color color = Color.white;

		public override Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.Scale(sprite ? sprite.bounds.size : Vector3.zero, transform.lossyScale)); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Texture : Object
	{
		public TextureWrapMode wrapMode;
	}

	// A blank placeholder of the given size in world units
	public class Sprite : Object
	{
		public Bounds bounds { get; }

		public Sprite(float width, float height)
		{
			bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		}
	}

	public class TextMesh : Component
	{
		public string text;

		public Font font;

		public int fontSize;

		public Color color = Color.white;
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;

		public float orthographicSize = 5;

		public float nearClipPlane = 0.3f;

		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public int cullingMask = -1;

		// The first enabled camera tagged MainCamera
		public static Camera main
		{
			get { return GameObject.all.Where(go => go.activeInHierarchy && go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera && camera.enabled); }
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			// Always uses orthographic math, even when orthographic is false, unlike Unity, which
			// uses a perspective projection for a perspective camera.
			float height = orthographicSize * 2;
			Vector3 offset = new Vector3((position.x - 0.5f) * height * Screen.width / Screen.height, (position.y - 0.5f) * height, position.z);
			return transform.position + transform.rotation * offset;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public Vector2 offset;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;

		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin;

		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;

		public float distance;
	}

	public static class Physics
	{
		// Hits the nearest active box collider that the ray passes through
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (BoxCollider box in GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<BoxCollider>().Where(box => box.enabled))
			{
				// The box is treated as aligned with the world axes and the object's rotation is
				// ignored, unlike Unity, which tests the collider in its rotated frame.
				Vector3 center = box.transform.position + Vector3.Scale(box.center, box.transform.lossyScale);
				Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
				// Because near starts at zero, a ray starting inside a box hits it at distance
				// zero, unlike Unity, which does not detect colliders that contain the ray's
				// origin.
				float near = 0, far = maxDistance;
				float[] origin = { ray.origin.x - center.x, ray.origin.y - center.y, ray.origin.z - center.z };
				float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] extent = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
				for (int axis = 0; axis < 3; axis++)
				{
					float enter = (-extent[axis] - origin[axis]) / direction[axis], exit = (extent[axis] - origin[axis]) / direction[axis];
					near = Math.Max(near, float.IsNaN(Math.Min(enter, exit)) ? 0 : Math.Min(enter, exit));
					far = Math.Min(far, float.IsNaN(Math.Max(enter, exit)) ? 0 : Math.Max(enter, exit));
				}
				if (near <= far && near < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = box, distance = near };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
