// The start: Unity's part for the scenes "index" and "index 1". It makes each scene as Scenes.cs
// says when it is loaded, then reads one command a line from standard input:
//   click OBJECT METHOD   a UI button on OBJECT calls that public method of a script on it
//   tap OBJECT            a touch on OBJECT
//   track TARGET STATUS   the AR camera reports TARGET's status (NOT_FOUND, DETECTED, TRACKED, ...)
// After each it runs frames until no coroutine runs and prints what a person would see.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

Engine.sceneLoaded = Scenes.Make;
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
	var flags = Scenes.animators.Select(x => (x.flag, animator: GameObject.Find(x.name)?.GetComponent<Animator>())).Where(x => x.animator).Select(x => x.flag + (x.animator.GetBool(x.flag) ? " on" : " off"));
	if (flags.Any())
		Console.WriteLine("menu: " + string.Join(", ", flags));
	var quads = Enumerable.Range(1, 13).Select(n => GameObject.Find($"Quad{n:00}")).Where(q => q);
	if (quads.Any())
		Console.WriteLine("quads shown: " + string.Join(" ", quads.Where(q => q.GetComponent<Renderer>().enabled).Select(q => q.name).DefaultIfEmpty("none")));
	Console.WriteLine("movies played: " + string.Join(" ", Engine.movies.DefaultIfEmpty("none")));
}
