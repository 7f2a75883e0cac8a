// Stand-in for the Unity player's own loop, which has no public Unity name: the open scene,
// frames, taps, scene loading and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class Engine
	{
		public static string scene;
		// Called with the scene's name once the open scene has ended; it makes the named scene.
		public static Action<string> sceneLoaded;
		public static bool quit;
		public static readonly List<string> movies = new List<string>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public static bool coroutinesRunning { get { return coroutines.Count > 0; } }

		public static void LoadScene(string name)
		{
			roots.ForEach(g => g.End());
			roots.Clear();
			coroutines.Clear();
			scene = name;
			sceneLoaded?.Invoke(name);
		}

		// Start once for each new behaviour, then Update, then one step of each running coroutine.
		public static void Frame()
		{
			Time.frameCount++;
			var behaviours = roots.ToList().SelectMany(g => g.GetComponentsInChildren<MonoBehaviour>(true)).ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (var behaviour in behaviours.Where(b => b))
				Send(behaviour, "Update");
			foreach (var routine in coroutines.ToList())
				if (!routine.MoveNext())
					coroutines.Remove(routine);
		}

		// A touch reaches OnMouseDown only where the object has an enabled Collider.
		public static void Tap(GameObject target)
		{
			if (target.GetComponents<Collider>().Any(c => c.enabled))
				foreach (var behaviour in target.GetComponents<MonoBehaviour>())
					Send(behaviour, "OnMouseDown");
		}

		// Calls a message method of the script, private ones and those of its bases too.
		internal static void Send(MonoBehaviour behaviour, string message)
		{
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (method != null)
				{
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
