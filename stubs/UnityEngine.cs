// Stand-in for the Unity engine (UnityEngine): a plain version of the members the scripts call,
// so they build and run without Unity. Frames, taps and scene loading are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, an ended object counts as false.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<GameObject> children = new List<GameObject>();

		// Without a parent the object is a root of the open scene.
		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			(parent == null ? Engine.roots : parent.children).Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.roots.SelectMany(Tree).FirstOrDefault(g => g.name == name);
		}

		static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.children.SelectMany(Tree));
		}

		// Adds a missing [RequireComponent] type first, then calls Awake at once.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.Send(behaviour, "Awake");
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// Inactive objects are not modelled, so every object below counts.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Tree(this).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal void End()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			children.ForEach(c => c.End());
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }

		// Runs the coroutine to its first yield; Engine.Frame steps it from then on.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add(routine);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material() };
		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
		public Material material { get { return sharedMaterial; } }
		public Material[] materials { get { return (Material[])sharedMaterials.Clone(); } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public struct Color
	{
		public static Color black { get { return new Color(); } }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static int frameCount;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		// A folder of the user's data, made when missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "MovieSteps");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit() { Engine.quit = true; }

		public static void LoadLevel(string name) { Engine.LoadScene(name); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public enum FullScreenMovieControlMode { Minimal }

	public enum FullScreenMovieScalingMode { AspectFit }

	// The phone's movie player: it prints and records each path it is asked to play.
	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("Playing " + path);
			Engine.movies.Add(path);
		}
	}

	// A real HTTP GET, through the proxy that http_proxy names. As in Unity, it is seen done on a
	// later frame than the one that started it.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly Task<byte[]> download;
		readonly int startFrame = Time.frameCount;

		public WWW(string url) { download = client.GetByteArrayAsync(url, cancel.Token); }

		// Stops a download still running and lets go of its request.
		public void Dispose() { cancel.Cancel(); cancel.Dispose(); }

		public bool isDone { get { return download.IsCompleted && Time.frameCount > startFrame; } }

		// Empty when the download failed.
		public byte[] bytes { get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; } }

		// Null unless the download failed: an error status, no connection or a timeout.
		public string error { get { return download.IsFaulted || download.IsCanceled ? download.Exception?.InnerException.Message ?? "Request timed out" : null; } }
	}
}
