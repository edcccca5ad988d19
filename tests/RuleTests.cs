using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, and the mends of the scripts' own slips.
public class RuleTests
{
	// A touch swipe is read by its angle: up 45-135, left 135-225, down 225-315, right otherwise.
	[Theory]
	[InlineData(60f, "jump")]
	[InlineData(222f, "left")]
	[InlineData(300f, "slide")]
	[InlineData(330f, "right")]
	public void SwipeAnglesFallIntoTheirBands(float degrees, string move)
	{
		using (Run run = Play.Start())
		{
			Vector2 start = new Vector2(384, 512);
			Engine.SetTouch(start, TouchPhase.Began);
			Play.Frames(1);
			Engine.SetTouch(start + new Vector2((float)System.Math.Cos(degrees * Mathf.Deg2Rad), (float)System.Math.Sin(degrees * Mathf.Deg2Rad)) * 150f, TouchPhase.Ended);
			Play.Frames(1);
			PlayerController runner = Play.Runner;
			Assert.Equal(move == "jump", runner.isJumpInProgress);
			Assert.Equal(move == "slide", (bool)Run.Field(runner, "isSlideInProgress"));
			Assert.Equal(move == "left", (bool)Run.Field(runner, "turnLeftAtNextCollider"));
			Assert.Equal(move == "right", (bool)Run.Field(runner, "turnRightAtNextCollider"));
		}
	}

	[Fact]
	public void ASlideTooSoonAfterTheLastDoesNothing()
	{
		using (Run run = Play.Start())
		{
			run.Do("swipe down");
			Assert.True(Play.Until(() => !(bool)Run.Field(Play.Runner, "isSlideInProgress"), 1f));
			string[] lines = run.After(() => run.Do("swipe down"));
			Assert.DoesNotContain("sound: slide", lines);
			Assert.DoesNotContain(Play.Runner.slideEffectList, effect => effect.activeSelf);
		}
	}

	// Locked worlds never come, and every unlocked world comes once before any repeats.
	[Fact]
	public void WorldsAreDrawnFromTheUnlockedOnesWithoutRepeats()
	{
		using (Run run = Play.Start(7, ("SeanUnlocked", 1)))
		{
			WorldManager worlds = Run.Find<WorldManager>();
			MethodInfo draw = typeof(WorldManager).GetMethod("GetNewWorldType", BindingFlags.Instance | BindingFlags.NonPublic);
			int[] drawn = new[] { (int)worlds.CurrentWorldType }
				.Concat(Enumerable.Range(0, 29).Select(i => (int)draw.Invoke(worlds, null))).ToArray();
			for (int cycle = 0; cycle < 10; cycle++)
				Assert.Equal(new[] { 0, 1, 2 }, drawn.Skip(cycle * 3).Take(3).OrderBy(w => w));
		}
	}

	// After a run the score counts up by 100 a frame to score + candies x their value, and no further.
	[Fact]
	public void GameoverCountsUpToTheRunsTotalAndSavesTheBest()
	{
		using (Run run = Play.Start())
		{
			Play.Ahead(Play.CandyRow(), 5f, 0f, 1.25f);
			run.Do("wait 1");
			Play.Ahead(Play.Prefab("Hurdle"), 6f);
			Assert.True(Play.Until(() => Play.Dying, 3f));
			PlayerInfo.SharedInstance().score = 1234;
			run.Do("tap 513 460");
			Assert.Equal("Gameover", run.Scene);
			// A candy worth 150, so the count-up steps of 100 do not land on the total.
			Run.Find<Gameover>().lollyValue = 150;
			int total = 1234 + 5 * 150;
			Play.Frames(1);
			Assert.Contains(run.Screen(), l => l.StartsWith("text \"Candies 5\""));
			Assert.Equal(total, run.Saved("bestScore"));
			Assert.Equal(5, run.Saved("mostLollies"));
			run.Do("wait 1");
			Assert.Equal(total, PlayerInfo.SharedInstance().score);
			Assert.Contains(run.Screen(), l => l == "text \"Score " + total + "\" at (384.0, 870.4)");
			Assert.Contains(run.After(() => run.Do("tap 189 524", "tap 189 524")), l => l.StartsWith("twitter: I just scored " + total + " "));
			run.NoErrors();
		}
	}

	[Theory]
	[InlineData(95, "MainMenu")]
	[InlineData(215, "Game")]
	public void GameoverGoesHomeOrRestarts(int x, string scene)
	{
		using (Run run = new Run("Gameover"))
		{
			run.Do($"tap {x} 890", "wait 0.1");
			Assert.Equal(scene, run.Scene);
			run.NoErrors();
		}
	}

	[Fact]
	public void TheMonsterFallsBackBehindTheRunner()
	{
		using (Run run = Play.Start())
		{
			run.Do("wait 4");
			Play.Ahead(Play.Prefab("Puddle"), 6f);
			run.Do("wait 1");
			Monster monster = Play.Runner.monster;
			monster.isMonsterActive = false;
			Play.Frames(1);
			Assert.False(monster.gameObject.activeSelf);
			Assert.InRange(Play.Runner.transform.position.z - monster.transform.position.z, 3f, 7f);
		}
	}

	// A world's list with an entry that has lost its object: the others are still pooled and
	// placed, and the next world change finds no empty slot.
	[Fact]
	public void AnObstacleEntryWithoutItsObjectLeavesTheOthersInPlay()
	{
		using (Run run = Play.Start())
		{
			ObstacleManager obstacles = ObstacleManager.SharedInstance;
			Object.Destroy(obstacles.obstacleCountrySide[0].gameObject);
			Play.Frames(1);
			obstacles.UpdateObstacleStack(Constants.WorldType.COUNTRY_SIDE);
			run.Do("wait 0.1");
			Assert.Equal(5, Engine.ActiveObjects.Count(go => go.name.EndsWith("(Clone)") && go.GetComponent<Obstacle>() != null));
			obstacles.UpdateObstacleStack(Constants.WorldType.COUNTRY_SIDE);
			run.NoErrors();
		}
	}

	// Each path node is turned to the yaw of the node after it.
	[Fact]
	public void ARoadTurnsItsPathNodesToTheYawOfTheLast()
	{
		Transform[] nodes = new Transform[3];
		using (Run run = Run.Bench(() =>
		{
			RoadScript road = new GameObject("Road").AddComponent<RoadScript>();
			for (int i = 0; i < 3; i++) nodes[i] = new GameObject("Node").transform;
			nodes[1].rotation = Quaternion.Euler(0, 30, 0);
			nodes[2].rotation = Quaternion.Euler(0, 90, 0);
			road.Path = nodes;
		}))
		{
			Assert.All(nodes, node => Assert.Equal(90f, node.eulerAngles.y, 2));
		}
	}
}
