// The scenes "index" and "index 1" as Unity would load them: their objects with the scripts of src/
// on them, wired as the scenes wire them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public static class Scenes
{
	// The menu's animators: each object and the bool MainMenu sets on it.
	public static readonly (string name, string flag)[] animators = { ("Screen", "scshow3"), ("LeftButton", "Showbn"), ("Page1", "Show1"), ("Page2", "Show2"), ("Page3", "Show3") };

	public static void Make(string scene)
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
}
