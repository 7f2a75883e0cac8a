/*
 * Drives the project's scripts through the frame loop in Engine.cs and the scenes built by
 * Scenes.cs. Each test loads a scene, then works it by calling script methods, tapping objects or
 * reporting tracking statuses, and steps frames. It then asserts on animator bools, time scale,
 * renderer and collider state, saved files and the list of played movies. The Videos class points
 * every download at a local server over a temporary folder, and the test constructor resets the
 * shared static state before each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;
using Status = Vuforia.TrackableBehaviour.Status;

// The stand-ins' state is static, so tests run one at a time, each in a new empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The videos replacement serves NN.mp4 holding "video NN"; saved videos go to a temporary folder.
static class Videos
{
	/// <summary>
	/// Holds 01.mp4 to 13.mp4, which the local server answers requests from; moving a file away
	/// makes its request fail with 404.
	/// </summary>
	public static readonly string folder = Directory.CreateTempSubdirectory().FullName;

	static Videos()
	{
		for (int n = 1; n <= 13; n++)
			File.WriteAllText(Path.Combine(folder, $"{n:00}.mp4"), $"video {n:00}");
		// Port 0 lets the OS pick a free port, and LocalEndpoint then gives the real one.
		// HttpClient on .NET reads http_proxy for its default proxy, so this must happen before
		// the first WWW is made.
		Environment.SetEnvironmentVariable("http_proxy", "http://" + VideosServer.Start(folder, 0).LocalEndpoint);
		// On Unix-like systems .NET resolves LocalApplicationData from XDG_DATA_HOME, so
		// persistentDataPath lands in a fresh temporary folder.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
	}

	/// <summary>
	/// For example, Saved(7) is persistentDataPath + "/07.mp4". Any call also runs the static
	/// constructor first.
	/// </summary>
	public static string Saved(int n) { return Application.persistentDataPath + $"/{n:00}.mp4"; }
}

public class ScriptsTests
{
	/// <summary>
	/// xUnit builds a new instance per test. Loading "test" ends every object of the last test and
	/// drops its coroutines, and Scenes.Make builds nothing for that name, so the scene starts
	/// empty.
	/// </summary>
	public ScriptsTests()
	{
		Engine.sceneLoaded = Scenes.Make;
		Application.LoadLevel("test");
		Engine.movies.Clear();
		Engine.quit = false;
		Time.timeScale = 1;
	}

	/// <summary>
	/// The finally restores Console.Out even when the action throws, so a failed assertion does not
	/// swallow later output.
	/// </summary>
	static string Output(Action action)
	{
		TextWriter standard = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(standard); }
		return output.ToString();
	}

	/// <summary>
	/// Bounded by frame count rather than a clock: 3000 frames with 10 ms sleeps is at least 30
	/// seconds before the test fails. It runs no frame when no coroutine is running.
	/// </summary>
	static void RunFrames()
	{
		for (int i = 0; Engine.coroutinesRunning; i++)
		{
			Assert.True(i < 3000, "the download did not end");
			Engine.Frame();
			Thread.Sleep(10);
		}
	}

	// The menu of scene "index", wired to its five animators.
	static MainMenu Menu()
	{
		// Scene "index" builds the five animators and wires them into the menu's fields.
		Application.LoadLevel("index");
		return GameObject.Find("Menu").GetComponent<MainMenu>();
	}

	// Screen, left button, pages 1 to 3: 1 where shown.
	static string Shown(MainMenu m)
	{
		// Same order as Scenes.animators, so "10000" means only the screen is shown.
		bool[] shown = { m.screena.GetBool("scshow3"), m.lefta.GetBool("Showbn"), m.oneanim.GetBool("Show1"), m.twoanim.GetBool("Show2"), m.threanim.GetBool("Show3") };
		return string.Concat(shown.Select(b => b ? 1 : 0));
	}

	[Fact]
	public void MenuPagesThroughTheHelp()
	{
		MainMenu menu = Menu();
		Time.timeScale = 0;
		// The first frame runs the menu's Start, which this test expects to reset the time scale
		// and show only the screen.
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("10000", Shown(menu));
		menu.right();
		Engine.Frame();
		Assert.Equal("10100", Shown(menu));
		menu.right();
		Engine.Frame();
		Assert.Equal("11010", Shown(menu));
		menu.right();
		Engine.Frame();
		Assert.Equal("11001", Shown(menu));
		menu.PreviousPage();
		Engine.Frame();
		Assert.Equal("11010", Shown(menu));
		// No frame follows skipa and showmenu, so the test expects each to set its bool at once.
		menu.skipa();
		Assert.Equal("01010", Shown(menu));
		menu.showmenu();
		Assert.Equal("11010", Shown(menu));
		Time.timeScale = 0;
		menu.livemaker();
		Assert.Equal(1, Time.timeScale);
		menu.overs();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PagesOutsideOneToFourAreLeftAndFourWrapsToOne()
	{
		MainMenu menu = Menu();
		menu.PageIndex = 2;
		Engine.Frame();
		// Each of these values must leave PageIndex and every bool exactly as page 2 left them.
		foreach (int page in new[] { 0, 5, -1 })
		{
			menu.PageIndex = page;
			Engine.Frame();
			Assert.Equal(page, menu.PageIndex);
			Assert.Equal("11010", Shown(menu));
		}
		menu.PageIndex = 3;
		Engine.Frame();
		// From page 3, right goes to 1, as the asserts show: one frame gives "01001", and the next
		// gives "00100".
		menu.right();
		Engine.Frame();
		Assert.Equal(1, menu.PageIndex);
		Assert.Equal("01001", Shown(menu));
		Engine.Frame();
		Assert.Equal("00100", Shown(menu));
	}

	[Fact]
	public void NavigationOpensTheNamedScenes()
	{
		Application.LoadLevel("index");
		// Loading "index 1" ends every object of "index", so Find locates only the new scene's
		// objects.
		GameObject.Find("Navigation").GetComponent<NavigationButtons>().LoadIndexOneScene();
		Assert.Equal("index 1", Engine.scene);
		Assert.NotNull(GameObject.Find("Pause"));
		GameObject.Find("Navigation").GetComponent<NavigationButtons>().LoadIndexScene();
		Assert.Equal("index", Engine.scene);
		Assert.NotNull(GameObject.Find("Menu"));
	}

	[Fact]
	public void TappingThePauseObjectFlipsTheTimeScale()
	{
		Application.LoadLevel("index 1");
		GameObject button = GameObject.Find("Pause");
		pauseinterface pause = button.GetComponent<pauseinterface>();
		// print ends with a newline, hence the Trim; this first tap pauses.
		Assert.Equal("Pause", Output(() => Engine.Tap(button)).Trim());
		Assert.True(pause.paused);
		Assert.Equal(0, Time.timeScale);
		Engine.Tap(button);
		Assert.False(pause.paused);
		Assert.Equal(1, Time.timeScale);
	}

	// Step NN of scene "index 1", its target found: the quad and its MovieStepNN.
	static (GameObject quad, dynamic step) Step(int n)
	{
		// Tracking enables the quad's collider, which the first NOT_FOUND from Scenes.Make turned
		// off; without it Tap would reach no script.
		GameObject.Find($"Step{n:00}").GetComponent<TrackableBehaviour>().ReportStatus(Status.TRACKED);
		GameObject quad = GameObject.Find($"Quad{n:00}");
		// Renderer and Collider are plain Components, so the only MonoBehaviour on the quad is its
		// MovieStepNN; dynamic reads its fields without naming the type.
		return (quad, quad.GetComponent<MonoBehaviour>());
	}

	/// <summary>
	/// material returns sharedMaterials[0], so this is the first slot's texture.
	/// </summary>
	static Texture Showing(GameObject quad) { return quad.GetComponent<Renderer>().material.mainTexture; }

	[Fact]
	public void EachStepDownloadsSavesAndPlaysItsVideo()
	{
		Application.LoadLevel("index 1");
		for (int n = 1; n <= 13; n++)
		{
			string saved = Videos.Saved(n);
			Engine.movies.Clear();
			Screen.orientation = ScreenOrientation.Portrait;
			var (quad, step) = Step(n);
			Assert.Same(step.textures[0], Showing(quad));
			Engine.Tap(quad);
			// MovieStep05 stops at 2, the others at 3; each plays only once the video is saved.
			int tapped = n == 5 ? 2 : 3;
			Assert.Equal(tapped, step.currenttexture);
			Assert.Same(step.textures[1], Showing(quad));
			Assert.Empty(Engine.movies);
			// Runs frames until the download coroutine ends: saved, texture advanced, movie
			// played.
			RunFrames();
			Assert.Equal($"video {n:00}", File.ReadAllText(saved));
			Assert.Equal(tapped + 1, step.currenttexture);
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
			Assert.Equal(new[] { "file://" + saved }, Engine.movies);
		}
	}

	[Fact]
	public void AFailedDownloadKeepsTheSavedVideoAndPlaysNothing()
	{
		Application.LoadLevel("index 1");
		for (int n = 1; n <= 13; n++)
		{
			string served = Path.Combine(Videos.folder, $"{n:00}.mp4"), saved = Videos.Saved(n);
			// Moving the file away makes the server answer 404, so the WWW reports an error.
			File.Move(served, served + ".away");
			File.WriteAllText(saved, "saved before");
			Engine.movies.Clear();
			var (quad, step) = Step(n);
			Engine.Tap(quad);
			RunFrames();
			// Put back before the asserts, so a failure here leaves the file served for later
			// tests.
			File.Move(served + ".away", served);
			Assert.Equal("saved before", File.ReadAllText(saved));
			Assert.Empty(Engine.movies);
			// The texture still advances by one after a failed download.
			Assert.Equal(n == 5 ? 3 : 4, step.currenttexture);
		}
	}

	[Fact]
	public void TheTapAfterTheSaveWrapsTheTextures()
	{
		Videos.Saved(1); // starts the videos replacement before the first download
		Application.LoadLevel("index 1");
		var (quad01, step01) = Step(1);
		var (quad05, step05) = Step(5);
		Engine.Tap(quad01);
		Engine.Tap(quad05);
		// Both downloads run in the same frames.
		RunFrames();
		Engine.movies.Clear();
		// MovieStep01 goes from 4 to 1, which downloads and plays again once saved.
		Engine.Tap(quad01);
		Assert.Equal(3, step01.currenttexture);
		Assert.Empty(Engine.movies);
		RunFrames();
		Assert.Single(Engine.movies);
		// MovieStep05 goes from 3 to 4 % 4 = 0: its first texture, no download and no movie.
		Engine.movies.Clear();
		Engine.Tap(quad05);
		Assert.Equal(0, step05.currenttexture);
		Assert.Same(step05.textures[0], Showing(quad05));
		// No coroutine was started by this tap.
		Assert.False(Engine.coroutinesRunning);
		Assert.Empty(Engine.movies);
	}

	[Fact]
	public void TrackingShowsAndHidesTheTargetsContent()
	{
		Application.LoadLevel("index 1");
		var target = GameObject.Find("Step01").GetComponent<TrackableBehaviour>();
		var renderer = GameObject.Find("Quad01").GetComponent<Renderer>();
		var collider = GameObject.Find("Quad01").GetComponent<Collider>();
		string output = Output(() =>
		{
			foreach (Status found in new[] { Status.DETECTED, Status.TRACKED, Status.EXTENDED_TRACKED })
			{
				// Zeroed before each report, so the assert shows that the handler itself set the
				// scale to 1.
				Time.timeScale = 0;
				target.ReportStatus(Status.NOT_FOUND);
				Assert.False(renderer.enabled || collider.enabled);
				Assert.Equal(1, Time.timeScale);
				Time.timeScale = 0;
				target.ReportStatus(found);
				Assert.True(renderer.enabled && collider.enabled);
				Assert.Equal(1, Time.timeScale);
			}
		});
		Assert.Contains("Trackable Step01 lost", output);
		Assert.Contains("Trackable Step01 found", output);
	}

	[Fact]
	public void TrackingWithoutATrackableOrContent()
	{
		// No TrackableBehaviour on the object: Start registers nothing.
		var bare = new GameObject("Bare");
		bare.AddComponent<DefaultTrackableEventHandler>();
		// Time scale is reset once per collider when found and once per renderer when lost.
		var target = new GameObject("Empty").AddComponent<ImageTargetBehaviour>();
		target.gameObject.AddComponent<DefaultTrackableEventHandler>();
		new GameObject("Quad", target.gameObject).AddComponent<Renderer>();
		// Runs both handlers' Start, which registers the second one with its trackable.
		Engine.Frame();
		Time.timeScale = 0;
		target.ReportStatus(Status.TRACKED);
		Assert.Equal(0, Time.timeScale);
		target.ReportStatus(Status.NOT_FOUND);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// A quad with the given number of material slots and a MaskOutBehaviour holding the mask.
	/// </summary>
	static Renderer Masked(int slots, Material mask)
	{
		var quad = new GameObject("Quad");
		var renderer = quad.AddComponent<Renderer>();
		renderer.sharedMaterials = Enumerable.Range(0, slots).Select(_ => new Material()).ToArray();
		quad.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
		return renderer;
	}

	[Fact]
	public void MaskReplacesTheMaterialOnceVuforiaIsEnabled()
	{
		var mask = new Material();
		// An earlier test may leave the static awake field set, but LoadLevel ended that object
		// and ended objects count as false, so Vuforia reads as disabled here.
		Renderer off = Masked(1, mask);
		Engine.Frame();
		Assert.NotSame(mask, off.sharedMaterial);
		// Awake runs inside AddComponent, so Vuforia counts as enabled before the next frame runs
		// the quads' Start.
		new GameObject("ARCamera").AddComponent<VuforiaBehaviour>();
		Renderer single = Masked(1, mask), three = Masked(3, mask);
		Engine.Frame();
		Assert.Same(mask, single.sharedMaterial);
		Assert.All(three.sharedMaterials, m => Assert.Same(mask, m));
		// Every slot is replaced, and none is added or dropped.
		Assert.Equal(3, three.sharedMaterials.Length);
	}

	[Fact]
	public void FactoryStarterInstallsTheProjectsFactory()
	{
		// Cleared so that the assert proves the starter set the factory, not a scene from an
		// earlier test.
		BehaviourComponentFactory.Instance = null;
		new GameObject("ARCamera").AddComponent<ComponentFactoryStarterBehaviour>();
		var target = new GameObject("Step01");
		Assert.IsType<ImageTargetBehaviour>(BehaviourComponentFactory.Instance.AddImageTargetBehaviour(target));
		Assert.NotNull(target.GetComponent<ImageTargetBehaviour>());
	}

	[Fact]
	public void VuforiaComponentsGoOnGameObjects()
	{
		var camera = new GameObject("ARCamera");
		Assert.False(VuforiaRuntimeUtilities.IsVuforiaEnabled());
		// The test expects KeepAliveBehaviour to require VuforiaBehaviour, which AddComponent adds
		// first.
		camera.AddComponent<KeepAliveBehaviour>();
		Assert.NotNull(camera.GetComponent<VuforiaBehaviour>());
		Assert.True(VuforiaRuntimeUtilities.IsVuforiaEnabled());
		foreach (Type type in new[] { typeof(BackgroundPlaneBehaviour), typeof(CloudRecoBehaviour), typeof(HideExcessAreaBehaviour), typeof(ReconstructionBehaviour), typeof(ReconstructionFromTargetBehaviour), typeof(SmartTerrainTrackerBehaviour) })
			Assert.IsAssignableFrom<MonoBehaviour>(camera.AddComponent(type));
		// Each target kind is a trackable that the handler hides when not found.
		foreach (Type kind in new[] { typeof(CylinderTargetBehaviour), typeof(ImageTargetBehaviour), typeof(MarkerBehaviour), typeof(MultiTargetBehaviour), typeof(ObjectTargetBehaviour), typeof(PropBehaviour) })
		{
			var target = new GameObject(kind.Name);
			var trackable = (TrackableBehaviour)target.AddComponent(kind);
			target.AddComponent<DefaultTrackableEventHandler>();
			var renderer = new GameObject("Content", target).AddComponent<Renderer>();
			// Start registers the handler before the status is reported.
			Engine.Frame();
			trackable.ReportStatus(Status.NOT_FOUND);
			Assert.False(renderer.enabled);
		}
	}

	[Fact]
	public void TheStartRunsASession()
	{
		string saved = Videos.Saved(1);
		// Deleted so that the final assert proves this session's download saved it.
		File.Delete(saved);
		// "click Menu overs" quits, so the loop stops before the last command, and the output must
		// end with the quit line.
		string[] session = { "click Menu right", "click Navigation LoadIndexOneScene", "track Step01 TRACKED", "tap Quad01", "tap Pause", "track Step01 NOT_FOUND", "fly away", "click Navigation LoadIndexScene", "click Menu overs", "click Menu right" };
		Console.SetIn(new StringReader(string.Join("\n", session)));
		// Runs the example program's top-level statements, which read the session above from
		// Console.In.
		string output = Output(() => Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new string[0] }));
		Assert.Contains("menu: scshow3 on, Showbn off, Show1 on", output);
		// Right after "index 1" loads, the initial NOT_FOUND reports hide every quad.
		Assert.Contains("scene index 1, time scale 1\nquads shown: none", output);
		Assert.Contains("quads shown: Quad01", output);
		Assert.Contains("movies played: file://" + saved + "\n", output);
		// Printed after "tap Pause"; the NOT_FOUND that follows sets the scale back to 1.
		Assert.Contains("scene index 1, time scale 0", output);
		Assert.Contains("Unknown object or command: fly away", output);
		Assert.EndsWith("Application quit\n", output);
		Assert.Equal("video 01", File.ReadAllText(saved));
	}
}
