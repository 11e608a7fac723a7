// A stand-in for the Unity engine: the plainest physics step that the game's scripts need. Every
// collider is a unit box at its object's position.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Physics {
		// Pairs that overlap or rest together: a contact is told once, until the two part.
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Step() {
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				if (body.useGravity) {
					body.velocity.y -= 9.81f * 0.02f;
				}
				body.transform.position += body.velocity * 0.02f;
			}
			// Solid colliders without a Rigidbody come first, so that a body is pushed out of them before
			// it meets the others: one that rests on a block is not inside a trigger in the same cell.
			Collider[] colliders = Object.FindObjectsOfType<Collider>().OrderBy(c => c.isTrigger || c.rigidbody != null).ToArray();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				Collider a = colliders[i];
				Rigidbody body = a.rigidbody;
				if (body == null) {
					continue;
				}
				for (int j = 0; j < colliders.Length; j++) {
					Collider b = colliders[j];
					if (j == i || (b.rigidbody != null && j < i)) {
						continue;
					}
					int axis = 0;
					float least = 2;
					for (int k = 0; k < 3; k++) {
						float overlap = 1 - System.Math.Abs(b.transform.position[k] - a.transform.position[k]);
						if (overlap < least) {
							least = overlap;
							axis = k;
						}
					}
					// Faces that are only flush are no contact; a pair already resting together stays one.
					if (least < -0.001f || (least <= 0.001f && !contacts.Contains((a, b)))) {
						continue;
					}
					// A body is pushed out of a solid collider that has no Rigidbody, along the axis of least overlap.
					if (least > 0 && b.rigidbody == null && !a.isTrigger && !b.isTrigger) {
						a.transform.position[axis] += b.transform.position[axis] > a.transform.position[axis] ? -least : least;
						body.velocity[axis] = 0;
					}
					touching.Add((a, b));
					if (!contacts.Contains((a, b))) {
						Tell(a, b);
						Tell(b, a);
					}
				}
			}
			contacts = touching;
		}

		static void Tell(Collider to, Collider other) {
			bool trigger = to.isTrigger || other.isTrigger;
			foreach (MonoBehaviour s in to.gameObject.components.OfType<MonoBehaviour>()) {
				Engine.Send(s, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { gameObject = other.gameObject });
			}
		}
	}
}
