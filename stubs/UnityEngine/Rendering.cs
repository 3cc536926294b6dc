// Stand-in for the Unity engine: render-side data only (no renderer), the orthographic camera and the screen.
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Font : Object
	{
		public Material material { get; set; } = new Material();
		public Font(string name) { this.name = name; }
	}

	/** A blank placeholder image of a given size in world units. */
	public class Sprite : Object
	{
		public Bounds bounds { get; }
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds = new Bounds(new Vector3(width, height, 0));
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		public string sortingLayerName { get; set; } = "Default";
		/// <summary>
		/// The bounds are always zero-sized here, and MeshRenderer inherits this, unlike Unity,
		/// which measures the rendered mesh.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public override Bounds bounds
		{
			get { return new Bounds(sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale)); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;

		public static Camera main
		{
			get
			{
				GameObject camera = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null && o.GetComponent<Camera>().enabled);
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 camera = transform.position;
			// Camera rotation is ignored and the view is always orthographic, unlike Unity, which
			// applies the camera's rotation and its projection mode.
			return new Vector3(camera.x + (point.x - Screen.width / 2f) * unitsPerPixel, camera.y + (point.y - Screen.height / 2f) * unitsPerPixel, camera.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 camera = transform.position;
			return new Vector3((point.x - camera.x) / unitsPerPixel + Screen.width / 2f, (point.y - camera.y) / unitsPerPixel + Screen.height / 2f, point.z - camera.z);
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 600;
	}
}
