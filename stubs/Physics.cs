// Stand-in for the Unity engine: colliders, bodies, joints and the sphere cast the beam uses. There
// is no physics simulation; the host delivers trigger messages itself.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public enum ForceMode
	{
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			velocity += transform.rotation * force;
		}
	}

	public class FixedJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public struct LayerMask
	{
		private int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>
		/// Reads the layer names of ProjectSettings/TagManager.asset, one "- name" line a layer in order.
		/// </summary>
		public static int GetMask(params string[] layerNames)
		{
			string[] layers = File.ReadLines(Engine.FindProjectFile("TagManager.asset"))
				.SkipWhile(line => line.Trim() != "layers:").Skip(1)
				.TakeWhile(line => line.TrimStart().StartsWith("-"))
				.Select(line => line.Trim().TrimStart('-').Trim()).ToArray();
			return layerNames.Select(name => Array.IndexOf(layers, name)).Where(i => i >= 0).Sum(i => 1 << i);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest sphere collider on a layer in the mask that the moving sphere touches within
		/// maxDistance; colliders it overlaps at the start are not hit.
		/// </summary>
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (SphereCollider collider in Object.FindObjectsOfType<SphereCollider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector3 center = collider.transform.position;
				Vector3 offset = ray.origin - center;
				float reach = collider.radius + radius;
				float along = Vector3.Dot(offset, ray.direction);
				float discriminant = along * along - (Vector3.Dot(offset, offset) - reach * reach);
				if (offset.magnitude < reach || discriminant < 0)
				{
					continue;
				}
				float distance = -along - (float)Math.Sqrt(discriminant);
				if (distance >= 0 && distance <= maxDistance && distance < hitInfo.distance)
				{
					Vector3 sphereCenter = ray.origin + ray.direction * distance;
					hitInfo = new RaycastHit { collider = collider, distance = distance, point = center + (sphereCenter - center) * (collider.radius / reach) };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
