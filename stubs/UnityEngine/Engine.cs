// A stand-in for the Unity engine: the host's loop. The start builds the scene, sets the keys held
// and the button clicked, and runs frames; every frame takes 0.02 s.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> screen = new List<string>();
		public static string click;
		internal static List<Object> doomed = new List<Object>();

		// Empties the scene, for a fresh start.
		public static void Reset() {
			scene.Clear();
			doomed.Clear();
			screen.Clear();
			Input.held.Clear();
			Physics.contacts.Clear();
			click = null;
			Time.time = 0;
		}

		public static void Frame() {
			Time.time += 0.02f;
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started)) {
				s.started = true;
				Send(s, "Start");
			}
			Send(scripts, "FixedUpdate");
			Physics.Step();
			Send(scripts, "Update");
			screen.Clear();
			Send(scripts, "OnGUI");
			click = null;
			foreach (Object o in doomed) {
				o.destroyed = true;
				scene.Remove(o as GameObject);
			}
			doomed.Clear();
		}

		static void Send(MonoBehaviour[] scripts, string method) {
			foreach (MonoBehaviour s in scripts) {
				Send(s, method);
			}
		}

		// Calls a script's method by name, as the engine does, if it has one.
		internal static void Send(MonoBehaviour script, string method, params object[] args) {
			System.Reflection.MethodInfo m = script.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			m?.Invoke(script, args);
		}
	}
}
