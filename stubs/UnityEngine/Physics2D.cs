// Stand-in for the Unity engine: 2D point queries against box colliders (no physics simulation).
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public abstract class Collider2D : Behaviour
	{
		public abstract bool OverlapPoint(Vector2 point);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 center = transform.position, scale = transform.lossyScale;
			return System.Math.Abs(point.x - center.x) <= System.Math.Abs(size.x * scale.x) / 2
				&& System.Math.Abs(point.y - center.y) <= System.Math.Abs(size.y * scale.y) / 2;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }

		/** The enabled collider holding the point on a layer of the mask; of several, the one with the lowest z. */
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			Collider2D found = null;
			foreach (GameObject o in Engine.Objects)
			{
				if ((layerMask & (1 << o.layer)) == 0)
					continue;
				foreach (Collider2D collider in o.GetComponents<Collider2D>())
				{
					if (collider.enabled && collider.OverlapPoint(point) && (found == null || o.transform.position.z < found.transform.position.z))
						found = collider;
				}
			}
			return found;
		}
	}
}
