// The start: Unity's part for the scenes "index" and "index 1". It makes each scene's objects with
// the scripts of src/ on them, then reads one command a line from standard input:
//   click OBJECT METHOD   a UI button on OBJECT calls that public method of a script on it
//   tap OBJECT            a touch on OBJECT
//   track TARGET STATUS   the AR camera reports TARGET's status (NOT_FOUND, DETECTED, TRACKED, ...)
// After each it runs frames until no coroutine runs and prints what a person would see.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

// The menu's animators: each object and the bool MainMenu sets on it.
var animators = new (string name, string flag)[] { ("Screen", "scshow3"), ("LeftButton", "Showbn"), ("Page1", "Show1"), ("Page2", "Show2"), ("Page3", "Show3") };

Engine.sceneLoaded = MakeScene;
Application.LoadLevel("index");
RunFrames();
Show();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string verb = words.FirstOrDefault();
	if (verb == null)
		continue;
	GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
	MonoBehaviour script = words.Length == 3 && target ? target.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(words[2], Type.EmptyTypes) != null) : null;
	TrackableBehaviour trackable = target ? target.GetComponent<TrackableBehaviour>() : null;
	if (verb == "click" && script)
		script.GetType().GetMethod(words[2], Type.EmptyTypes).Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
	else if (verb == "tap" && target)
		Engine.Tap(target);
	else if (verb == "track" && trackable && Enum.TryParse(words.ElementAtOrDefault(2), out TrackableBehaviour.Status status))
		trackable.ReportStatus(status);
	else
	{
		Console.WriteLine("Unknown object or command: " + line);
		continue;
	}
	RunFrames();
	Show();
}
if (Engine.quit)
	Console.WriteLine("Application quit");

void MakeScene(string scene)
{
	if (scene == "index")
	{
		Animator[] a = animators.Select(x => new GameObject(x.name).AddComponent<Animator>()).ToArray();
		MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
		(menu.screena, menu.lefta, menu.oneanim, menu.twoanim, menu.threanim) = (a[0], a[1], a[2], a[3], a[4]);
		new GameObject("Navigation").AddComponent<NavigationButtons>();
	}
	if (scene == "index 1")
	{
		var camera = new GameObject("ARCamera");
		camera.AddComponent<VuforiaBehaviour>();
		camera.AddComponent<KeepAliveBehaviour>();
		camera.AddComponent<ComponentFactoryStarterBehaviour>();
		new GameObject("Navigation").AddComponent<NavigationButtons>();
		var pause = new GameObject("Pause");
		pause.AddComponent<Collider>();
		pause.AddComponent<pauseinterface>();
		var targets = new List<TrackableBehaviour>();
		for (int n = 1; n <= 13; n++)
		{
			var target = BehaviourComponentFactory.Instance.AddImageTargetBehaviour(new GameObject($"Step{n:00}"));
			target.gameObject.AddComponent<DefaultTrackableEventHandler>();
			var quad = new GameObject($"Quad{n:00}", target.gameObject);
			quad.AddComponent<Renderer>();
			quad.AddComponent<Collider>();
			dynamic step = quad.AddComponent(typeof(MainMenu).Assembly.GetType($"MovieStep{n:00}"));
			step.textures = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
			targets.Add(target);
		}
		// The camera sees no target at first: once the handlers have registered, each is not found.
		Engine.Frame();
		targets.ForEach(t => t.ReportStatus(TrackableBehaviour.Status.NOT_FOUND));
	}
}

void RunFrames()
{
	var clock = Stopwatch.StartNew();
	do
	{
		Engine.Frame();
		Thread.Sleep(10);
	} while (Engine.coroutinesRunning && clock.Elapsed.TotalSeconds < 60);
}

void Show()
{
	Console.WriteLine($"scene {Engine.scene}, time scale {Time.timeScale}");
	var flags = animators.Where(x => GameObject.Find(x.name)).Select(x => x.flag + (GameObject.Find(x.name).GetComponent<Animator>().GetBool(x.flag) ? " on" : " off"));
	if (flags.Any())
		Console.WriteLine("menu: " + string.Join(", ", flags));
	var quads = Enumerable.Range(1, 13).Select(n => GameObject.Find($"Quad{n:00}")).Where(q => q);
	if (quads.Any())
		Console.WriteLine("quads shown: " + string.Join(" ", quads.Where(q => q.GetComponent<Renderer>().enabled).Select(q => q.name).DefaultIfEmpty("none")));
	Console.WriteLine("movies played: " + string.Join(" ", Engine.movies.DefaultIfEmpty("none")));
}
