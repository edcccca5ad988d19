using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Host;
using UnityEngine;
using Xunit;

// The scripts keep state in statics, so tests run one at a time, each from a fresh boot.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the host in this process: its own save folder, its own output.
public sealed class Run : IDisposable
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "candy-tests", Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();

	public Run(string scene, int seed = 1, params (string key, int value)[] saved)
	{
		Directory.CreateDirectory(Data);
		if (saved.Length > 0)
			File.WriteAllText(Path.Combine(Data, "save.xml"), "<save>" + string.Concat(saved.Select(s => $"<{s.key}>{s.value}</{s.key}>")) + "</save>");
		Session.Boot(scene, Data, seed, output);
	}

	// A run that stages its own objects in a scene of their own, as no scene holds them.
	public static Run Bench(Action build)
	{
		Run run = new Run("credits");
		Engine.RegisterScene("Bench", build);
		Engine.LoadNow("Bench");
		Session.Frames(1);
		return run;
	}

	// Starts the program again on the same saved data.
	public void Reboot(string scene)
	{
		Session.Boot(scene, Data, 1, output);
	}

	public string Output { get { return output.ToString(); } }
	public string[] Lines { get { return Output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); } }
	public string Scene { get { return Engine.LoadedScene; } }

	public Run Do(params string[] commands)
	{
		foreach (string command in commands) Session.Run(command);
		return this;
	}

	// Lines printed from here on.
	public string[] After(Action action)
	{
		int mark = Lines.Length - 1;
		action();
		return Lines.Skip(mark).ToArray();
	}

	public string[] Screen()
	{
		return After(() => Session.Run("screen"));
	}

	public int Saved(string key)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Data, "save.xml"));
		return int.Parse(doc.DocumentElement[key].InnerText);
	}

	public void NoErrors()
	{
		Assert.DoesNotContain(Lines, l => l.StartsWith("error"));
	}

	public static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static GameObject Named(string name)
	{
		return Engine.ActiveObjects.FirstOrDefault(go => go.name == name);
	}

	public static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	public void Dispose()
	{
		try { Directory.Delete(Data, true); } catch (IOException) { }
	}
}

// Helpers for the Game scene; the run itself is the scene's own code.
public static class Play
{
	public static PlayerController Runner { get { return Run.Find<PlayerController>(); } }

	public static void Frames(int count) { Session.Frames(count); }

	public static bool Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !condition(); i++) Session.Frames(1);
		return condition();
	}

	// A prefab that the scene holds: an obstacle of any world, or a power-up pickup.
	public static GameObject Prefab(string name)
	{
		ObstacleManager manager = ObstacleManager.SharedInstance;
		PowerupManager powerups = PowerupManager.SharedInstance;
		return manager.obstacleCountrySide.Concat(manager.obstacleDeepForest).Concat(manager.obstacleDesert).Concat(manager.obstacleSnow)
			.Select(o => o.gameObject)
			.Concat(new[] { powerups.RunnerPrefab, powerups.ShieldPrefab, powerups.MagnetPrefab, powerups.X2Prefab })
			.First(go => go.name == name);
	}

	public static GameObject CandyRow()
	{
		RoadSpawnner spawner = Run.Find<RoadSpawnner>();
		return spawner.WM.countrySideRoadsPrefab[0].GetComponentInChildren<CandyGeneration>().slidingCandies;
	}

	// Puts a copy in the runner's way, distance ahead and side to the right.
	public static GameObject Ahead(GameObject prefab, float distance, float side = 0f, float height = -1f)
	{
		Transform runner = Runner.transform;
		Vector3 at = runner.position + runner.forward * distance + runner.right * side;
		Obstacle obstacle = prefab.GetComponent<Obstacle>();
		at.y = height >= 0 ? height : obstacle ? obstacle.customHeightValue : 0f;
		return (GameObject)UnityEngine.Object.Instantiate(prefab, at, runner.rotation);
	}

	// Starts a run and lets it settle on the home road. It stays quiet: no power-up pickups, no
	// obstacles placed, and only straight roads (this world's and another's, in turn).
	public static Run Start(int seed = 1, params (string key, int value)[] saved)
	{
		Run run = new Run("Game", seed, saved);
		PowerupManager.SharedInstance.hasSpawned = true;
		RoadSpawnner spawner = Run.Find<RoadSpawnner>();
		spawner.obstacleManagerGO = null;
		spawner.currentRoadArray = new[] { Straight("countrySideRoadsClone"), Straight("deepForestRoadsClone") };
		run.Do("wait 0.4");
		return run;
	}

	static GameObject Straight(string world)
	{
		return ((GameObject[])Run.Field(Run.Find<WorldManager>(), world))[0];
	}

	// The next road the spawner hands out is of this kind (from this world), then a straight one.
	public static void NextRoads(string kind)
	{
		RoadSpawnner spawner = Run.Find<RoadSpawnner>();
		GameObject[] roads = (GameObject[])Run.Field(spawner.WM, "roadArray");
		spawner.currentRoadArray = new[] { roads[0], roads.First(r => r.name.Contains(kind)) };
	}

	public static bool Dying { get { return PlayerController.isSaveMeActive; } }
}
