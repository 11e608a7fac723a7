// A stand-in for the Unity engine: its objects and components, with only the members that the
// game's scripts and its start call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool Gone => destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aGone = (object)a == null || a.Gone, bGone = (object)b == null || b.Gone;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		// Copies the original's whole GameObject into the scene and returns the copy's part of the
		// original's type; each copy's renderer gets a material of its own.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = ((Component)original).gameObject;
			GameObject copy = new GameObject { tag = from.tag };
			copy.components.Clear();
			foreach (Component c in from.components) {
				Component part = (Component)c.MemberwiseClone();
				part.gameObject = copy;
				if (part is Renderer r) {
					r.material = new Material { color = r.material.color };
				}
				copy.components.Add(part);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.components[from.components.IndexOf((Component)original)];
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	// A GameObject made with prefab true is left out of the scene: only its copies run.
	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(bool prefab = false) {
			AddComponent(typeof(Transform));
			if (!prefab) {
				Engine.scene.Add(this);
			}
		}

		public Transform transform => GetComponent<Transform>();

		public Component AddComponent(System.Type type) {
			Component c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) {
			activeSelf = value;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool Gone => destroyed || gameObject.destroyed;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			System.Console.Error.WriteLine(message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class ParticleSystem : Component {
	}

	// Keeps the name of the clip that it played last and how many it started; a clip plays for its length.
	public class AudioSource : Component {
		public string played;
		public int plays;
		float end;

		public bool isPlaying => Time.time < end;

		public void PlayOneShot(AudioClip clip) {
			played = clip.name;
			plays++;
			end = System.Math.Max(end, Time.time + clip.length);
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class Texture2D : Object {
	}
}
