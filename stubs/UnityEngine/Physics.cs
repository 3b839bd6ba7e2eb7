// Stand-in for the Unity engine's physics: sphere colliders, velocities, trigger enters and rays.
using System;
using System.Collections.Generic;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		/// <summary>
		/// Gives the collider's transform, where Unity gives the attached Rigidbody's transform
		/// when there is one.
		/// </summary>
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The nearest collider that the ray enters; colliders the ray starts inside are skipped.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Num.Vector3 d = direction.normalized;
			foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>())
			{
				Num.Vector3 offset = origin - sphere.transform.position;
				float along = Num.Vector3.Dot(offset, d);
				float outside = offset.LengthSquared() - sphere.radius * sphere.radius;
				if (outside <= 0 || along * along < outside)
					continue;
				float distance = -along - MathF.Sqrt(along * along - outside);
				if (distance < 0 || (hitInfo.collider != null && distance >= hitInfo.distance))
					continue;
				hitInfo = new RaycastHit { point = origin + (Vector3)d * distance, distance = distance, collider = sphere };
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Moves bodies by their velocity, then sends OnTriggerEnter to both objects of each pair,
		/// one of them a trigger, that has just begun to overlap.
		/// </summary>
		internal static void Step()
		{
			// Bodies move by velocity alone, with no gravity and constraints ignored, where Unity
			// applies gravity and FreezePosition holds a body still.
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			SphereCollider[] spheres = Object.FindObjectsOfType<SphereCollider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < spheres.Length; i++)
			{
				for (int j = i + 1; j < spheres.Length; j++)
				{
					SphereCollider a = spheres[i];
					SphereCollider b = spheres[j];
					// No Rigidbody is needed on either object here, unlike Unity, which sends
					// trigger enters only when one of the pair has one.
					if ((!a.isTrigger && !b.isTrigger) || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a)))
						continue;
					Enter(a.gameObject, b);
					Enter(b.gameObject, a);
				}
			}
			touching = now;
		}

		private static void Enter(GameObject gameObject, Collider other)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
				EngineLoop.Send(behaviour, "OnTriggerEnter", other);
		}
	}
}
