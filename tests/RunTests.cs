/*
 * Tests the running game in the Game scene. Most tests start through Play.Start, place prefabs a
 * set distance ahead of the runner, and send swipes, keys, tilts, taps and waits. They then read
 * the runner's position and flags, the Dying static, PlayerInfo counters, output lines and
 * save.xml. Waits are in seconds of game time, and Play.Until steps one frame at a time, at most
 * 60 frames per second it is given.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The run, in the Game scene the host builds, driven by the host's commands.
public class RunTests
{
	[Fact]
	public void TheRunnerFollowsTheRoadsAndTheSpawnerRecyclesThem()
	{
		// Seed 2. After 4 s the runner is expected at z 120 to 130 on x 0, with the HUD at
		// 23,870.4 showing the same score PlayerInfo holds.
		using (Run run = Play.Start(2))
		{
			run.Do("wait 4");
			PlayerController runner = Play.Runner;
			Assert.InRange(runner.transform.position.z, 120f, 130f);
			Assert.Equal(0f, runner.transform.position.x, 2);
			Assert.Contains(run.Screen(), l => l == "text \"" + PlayerInfo.SharedInstance().score + "\" at (23.0, 870.4)");
			Assert.True(PlayerInfo.SharedInstance().score > 1000);
			RoadSpawnner spawner = Run.Find<RoadSpawnner>();
			Assert.Equal(140f, spawner.NextRoad.transform.position.z, 2);
			Assert.Null(Run.Named("HomeRoad"));
			Assert.Null(Run.Named("Tunnel(Clone)"));
			// After 4.3 s more, this same road object is current again at z 200, which shows the
			// spawner moves old roads ahead rather than making new ones.
			GameObject first = spawner.CurrentRoad;
			run.Do("wait 4.3");
			Assert.Same(first, spawner.CurrentRoad);
			Assert.Equal(200f, first.transform.position.z, 2);
			run.NoErrors();
		}
	}

	[Fact]
	public void SwipeUpJumpsAHurdleAndSwipeDownSlidesUnderABar()
	{
		using (Run run = Play.Start())
		{
			// The hurdle is jumped and the bar slid under. After 3.5 s in all, the runner is alive
			// and past z 90.
			Play.Ahead(Play.Prefab("Hurdle"), 10f);
			run.Do("swipe up", "wait 1");
			Play.Ahead(Play.Prefab("Bar"), 10f);
			run.Do("swipe down", "wait 1");
			Assert.Contains("sound: jump", run.Lines);
			Assert.Contains("sound: slide", run.Lines);
			run.Do("wait 1.5");
			Assert.False(Play.Dying);
			Assert.True(Play.Runner.transform.position.z > 90f);
			run.NoErrors();
		}
	}

	[Fact]
	public void SwipeLeftInTheTurnZoneTakesTheBranch()
	{
		using (Run run = Play.Start())
		{
			// Until returns false once 6 s pass without the turn zone being reached. An x below
			// -15 after the swipe means the runner went down the left branch.
			Play.NextRoads("LeftTurn");
			Assert.True(Play.Until(() => Play.Runner.canTurnLeftNow, 6f));
			run.Do("swipe left", "wait 1.5");
			Assert.True(Play.Runner.transform.position.x < -15f);
			Assert.False(Play.Dying);
		}
	}

	// A swipe the wrong way is stored and never honoured; the respawn takes the open turn.
	[Fact]
	public void ASaveMeAtADeadEndTakesTheOpenTurnWhateverSwipeIsStored()
	{
		// 3000 candies cover the 500 respawn price. The right swipe is made inside a left-turn
		// zone, the runner dies at the dead end, and Yes at 216,460 brings it back onto the left
		// branch.
		using (Run run = Play.Start(1, ("totalLollies", 3000)))
		{
			Play.NextRoads("LeftTurn");
			Assert.True(Play.Until(() => Play.Runner.canTurnLeftNow, 6f));
			run.Do("swipe right");
			Assert.True(Play.Until(() => Play.Dying, 3f));
			run.Do("tap 216 460", "wait 1.5");
			Assert.False(Play.Dying);
			Assert.True(Play.Runner.transform.position.x < -15f);
			run.NoErrors();
		}
	}

	[Fact]
	public void SlidingUnderAVultureLeavesItBehindForTheCornerAfter()
	{
		using (Run run = Play.Start())
		{
			Play.NextRoads("LeftTurn");
			// Waiting until z 70 puts the vulture, placed 10 ahead, just before the corner, so the
			// slide and the turn come close together.
			Assert.True(Play.Until(() => Play.Runner.transform.position.z > 70f, 4f));
			Play.Ahead(Play.Prefab("Vulture"), 10f);
			run.Do("swipe down");
			Assert.True(Play.Until(() => Play.Runner.canTurnLeftNow, 4f));
			run.Do("swipe left", "wait 1.5");
			Assert.False(Play.Dying);
			Assert.True(Play.Runner.transform.position.x < -15f);
			run.NoErrors();
		}
	}

	// Touch swipes and the I and K keys make the drag handler's check: no jump or slide starts
	// while one is in progress.
	[Fact]
	public void ASecondJumpOrSlideWaitsForTheFirstToEnd()
	{
		using (Run run = Play.Start())
		{
			// A slide shrinks the capsule. A second swipe and K during the slide must not extend
			// it, so after 2 s the height is back to where it started.
			CapsuleCollider body = Play.Runner.GetComponent<CapsuleCollider>();
			float height = body.height;
			run.Do("swipe down", "wait 0.2", "swipe down", "key K", "wait 2");
			Assert.Equal(height, body.height);
			run.Do("swipe up", "wait 0.3");
			float y = Play.Runner.transform.position.y;
			// These inputs come 0.3 s into a jump. The height is read straight after them and must
			// not be more than 0.1 below where it was.
			run.Do("swipe up", "key I");
			Assert.True(Play.Runner.transform.position.y > y - 0.1f);
			run.NoErrors();
		}
	}

	[Fact]
	public void AMissedTurnDiesAtTheDeadEnd()
	{
		using (Run run = Play.Start())
		{
			// The left swipe is stored at a right-turn corner. The runner dies there with a
			// collide sound and stays on x 0.
			Play.NextRoads("RightTurn");
			run.Do("swipe left", "wait 6");
			Assert.True(Play.Dying);
			Assert.Contains("sound: collide", run.Lines);
			Assert.Equal(0f, Play.Runner.transform.position.x, 2);
		}
	}

	[Fact]
	public void KeysAndMouseDragsMoveThroughMoveEvent()
	{
		using (Run run = Play.Start())
		{
			PlayerController runner = Play.Runner;
			// Key L sets turnLeftAtNextCollider and key J sets turnRightAtNextCollider. A drag of
			// 150 up or down jumps or slides, while a drag of 5,60 starts no jump.
			run.Do("key I");
			Assert.True(runner.isJumpInProgress);
			run.Do("wait 1", "key K");
			Assert.True((bool)Run.Field(runner, "isSlideInProgress"));
			run.Do("wait 1", "key L");
			Assert.True((bool)Run.Field(runner, "turnLeftAtNextCollider"));
			run.Do("key J");
			Assert.True((bool)Run.Field(runner, "turnRightAtNextCollider"));
			run.Do("wait 1", "drag 0 150");
			Assert.True(runner.isJumpInProgress);
			run.Do("wait 1", "drag 0 -150");
			Assert.True((bool)Run.Field(runner, "isSlideInProgress"));
			run.Do("wait 1", "drag 5 60");
			Assert.False(runner.isJumpInProgress);
			run.NoErrors();
		}
	}

	[Theory]
	[InlineData(1f, 2.5f)]
	[InlineData(-1f, -2.5f)]
	public void TiltSteersAcrossTheLaneWithinItsBounds(float tilt, float x)
	{
		using (Run run = Play.Start())
		{
			// Tilting ±1 for 1 s, then level, leaves the runner at x ±2.5 to one decimal, the
			// lane's bound.
			run.Do("tilt " + tilt, "wait 1", "tilt 0", "wait 0.2");
			Assert.Equal(x, Play.Runner.transform.position.x, 1);
		}
	}

	[Fact]
	public void CandiesCountOneEachAndTwoUnderX2()
	{
		using (Run run = Play.Start())
		{
			// A row at height 1.25 straight ahead gives 5 candies, shown at 752.6,870.4. With x2
			// on, the second row adds 10, so the total is 15.
			Play.Ahead(Play.CandyRow(), 5f, 0f, 1.25f);
			run.Do("wait 1");
			Assert.Equal(5, PlayerInfo.SharedInstance().lolliesCount);
			Assert.Contains("text \"5\" at (752.6, 870.4)", run.Screen());
			Play.Runner.is2XPowerActivated = true;
			Play.Ahead(Play.CandyRow(), 5f, 0f, 1.25f);
			run.Do("wait 1");
			Assert.Equal(15, PlayerInfo.SharedInstance().lolliesCount);
			Assert.Contains("sound: candy", run.Lines);
		}
	}

	[Fact]
	public void TheMagnetPullsInCandiesOffTheLane()
	{
		using (Run run = Play.Start())
		{
			// A row 2 units to the side is missed (0 candies) until the magnet is on, which then
			// gathers at least the row's 5.
			Play.Ahead(Play.CandyRow(), 5f, 2f, 1.25f);
			run.Do("wait 1");
			Assert.Equal(0, PlayerInfo.SharedInstance().lolliesCount);
			Play.Runner.isMagnetPowerActivated = true;
			Play.Ahead(Play.CandyRow(), 5f, 2f, 1.25f);
			run.Do("wait 1");
			Assert.True(PlayerInfo.SharedInstance().lolliesCount >= 5);
		}
	}

	// Every hazard of every world, met without jumping, sliding or a shield.
	[Theory]
	[InlineData("Hurdle", true)]
	[InlineData("Bar", true)]
	[InlineData("Puddle", false)]
	[InlineData("WaterStream", false)]
	[InlineData("River", true)]
	[InlineData("FallenTree", true)]
	[InlineData("Cactus", true)]
	[InlineData("Vulture", true)]
	[InlineData("Penguins", true)]
	[InlineData("Icicle", true)]
	public void EachHazardEndsTheRunOrSlipsTheRunner(string hazard, bool fatal)
	{
		using (Run run = Play.Start())
		{
			// A height of -1 makes Ahead use the obstacle's customHeightValue; only Icicle is
			// lifted to 1. River and Penguins end the run without waking the monster.
			Play.Ahead(Play.Prefab(hazard), 8f, 0f, hazard == "Icicle" ? 1f : -1f);
			run.Do("wait 3");
			Assert.Equal(fatal, Play.Dying);
			Assert.True(Play.Runner.monster.isMonsterActive || hazard == "River" || hazard == "Penguins");
			run.NoErrors();
		}
	}

	[Fact]
	public void AShieldCarriesTheRunnerThroughAnObstacle()
	{
		using (Run run = Play.Start())
		{
			// The shield is switched on directly, so the hurdle is met without a jump and the run
			// goes on.
			Play.Runner.isShieldActivated = true;
			Play.Ahead(Play.Prefab("Hurdle"), 8f);
			run.Do("wait 3");
			Assert.False(Play.Dying);
		}
	}

	[Fact]
	public void ABrokenRoadIsFatalUnlessJumpedOrUnderTheRunnerPower()
	{
		using (Run run = Play.Start())
		{
			// With no input, the broken road ends the run on its own, with a fall sound and
			// Gameover.
			Play.NextRoads("Broken");
			run.Do("wait 5");
			Assert.Contains("sound: fall", run.Lines);
			Assert.Equal("Gameover", run.Scene);
		}
		using (Run run = Play.Start())
		{
			// With the RUNNER power-up, an InvisiblePath object appears over the gap and the scene
			// stays Game.
			Play.NextRoads("Broken");
			Play.Runner.powerupType = Constants.PowerUps.RUNNER;
			Assert.True(Play.Until(() => Run.Named("InvisiblePath") != null, 4f));
			run.Do("wait 3");
			Assert.Equal("Game", run.Scene);
		}
	}

	[Fact]
	public void ASlipWakesTheMonsterAndASecondSlipWhileItChasesIsFatal()
	{
		using (Run run = Play.Start())
		{
			// From 0.5 s to 1 s after the puddle, the runner covers only 2 to 4 units. The monster
			// wakes and roars twice, and a second puddle within 2 s is fatal.
			Play.Ahead(Play.Prefab("Puddle"), 6f);
			run.Do("wait 0.5");
			float z = Play.Runner.transform.position.z;
			run.Do("wait 0.5");
			Assert.InRange(Play.Runner.transform.position.z - z, 2f, 4f);
			Assert.True(Play.Runner.monster.isMonsterActive);
			Assert.True(Play.Runner.monster.gameObject.activeSelf);
			Assert.Equal(2, run.Lines.Count(l => l == "sound: monster_roar"));
			Play.Ahead(Play.Prefab("Puddle"), 6f);
			run.Do("wait 2");
			Assert.True(Play.Dying);
		}
	}

	// In a run on seed 401, turning at each corner and nothing else, the runner slips on mud (a
	// slowing environment obstacle), later on a puddle, and on mud again while the monster still
	// chases, which ends the run.
	[Fact]
	public void ASlowingEnvironmentObstacleAndASecondSlipAreMetInPlay()
	{
		// Seed 401 on the full scene, without Play.Start's quiet settings. Auto-turn is re-set
		// every frame, and the nearest obstacle's name is recorded each time hasSlowedDown turns
		// on or the runner dies. The loop stops at death or at 30 s of game time.
		using (Run run = new Run("Game", 401))
		{
			string met = "";
			bool slowed = false;
			while (!Play.Dying && Time.time < 30f)
			{
				Play.Runner.canAutoTurn = true;
				Play.Frames(1);
				bool slowedNow = (bool)Run.Field(Play.Runner, "hasSlowedDown");
				if ((slowedNow && !slowed) || Play.Dying)
				{
					Vector3 at = Play.Runner.transform.position;
					met += " " + Engine.ActiveObjects.Where(go => go.GetComponent<Obstacle>() != null).OrderBy(go => Vector3.Distance(go.transform.position, at)).First().name;
				}
				slowed = slowedNow;
			}
			Assert.Equal(" Mud(Clone) Puddle(Clone) Mud(Clone)", met);
			Assert.True(Play.Dying);
			run.NoErrors();
		}
	}

	[Fact]
	public void SaveMeCostsDoubleEachTimeAndTheFourthDeathEndsTheRun()
	{
		// Respawns cost 500 << death, that is 500, 1000 and 2000, so 4000 drops to 500 after
		// three. Each respawn switches on the shield, and 4 s of waiting follow. The fourth hurdle
		// leads straight to Gameover with no tap.
		using (Run run = Play.Start(1, ("totalLollies", 4000)))
		{
			for (int death = 0; death < 3; death++)
			{
				Play.Ahead(Play.Prefab("Hurdle"), 6f);
				Assert.True(Play.Until(() => Play.Dying, 3f));
				Play.Frames(1);
				Assert.Contains(run.Screen(), l => l.Contains("\"Use " + (500 << death) + " Candies to respawn\""));
				int held = run.Saved("totalLollies");
				run.Do("tap 216 460");
				Assert.Equal(held - (500 << death), run.Saved("totalLollies"));
				Assert.True(Play.Runner.isShieldActivated);
				run.Do("wait 4");
			}
			Play.Ahead(Play.Prefab("Hurdle"), 6f);
			run.Do("wait 3");
			Assert.Equal("Gameover", run.Scene);
			run.NoErrors();
		}
	}

	[Theory]
	[InlineData(0, "tap 513 460", "Gameover")]
	[InlineData(0, "tap 216 460", "CandyShop")]
	public void SaveMeNoOrTooFewCandiesEndTheRun(int candies, string tap, string scene)
	{
		// Both rows start with 0 saved candies, so No at 513,460 leads to Gameover and Yes at
		// 216,460 to CandyShop; either way timeScale is back to 1. The candy row makes
		// existingCandies positive, so a run score of S with 5 candies gives a best score of S +
		// 500.
		using (Run run = Play.Start(1, ("totalLollies", candies)))
		{
			Play.Ahead(Play.CandyRow(), 5f, 0f, 1.25f);
			Play.Ahead(Play.Prefab("Hurdle"), 12f);
			Assert.True(Play.Until(() => Play.Dying, 3f));
			int score = PlayerInfo.SharedInstance().score, held = PlayerInfo.SharedInstance().existingCandies;
			Assert.True(held > 0);
			run.Do(tap, "wait 0.1");
			Assert.Equal(scene, run.Scene);
			Assert.Equal(1f, Time.timeScale);
			// Too few candies for Yes: each candy of the run adds 100 to the best score.
			if (scene == "CandyShop") Assert.Equal(score + held * 100, PlayerInfo.SharedInstance().bestScore);
		}
	}

	[Fact]
	public void ThePauseMenuHoldsTheRunAndResumesRestartsOrLeaves()
	{
		using (Run run = Play.Start())
		{
			// 630,975 pauses the run, and z stays put for 1 s. Resume at 384,388, Restart at
			// 384,508 (a second "scene: Game" line) and Home at 384,628 are then tried in turn.
			run.Do("tap 630 975");
			float z = Play.Runner.transform.position.z;
			run.Do("wait 1");
			Assert.Equal(z, Play.Runner.transform.position.z);
			Assert.Contains(run.Screen(), l => l.Contains("\"Resume\""));
			run.Do("tap 384 388", "wait 0.5");
			Assert.True(Play.Runner.transform.position.z > z + 10);
			run.Do("tap 630 975", "tap 384 508", "wait 0.1");
			Assert.Equal(2, run.Lines.Count(l => l == "scene: Game"));
			Assert.Equal(1f, Time.timeScale);
			run.Do("wait 0.5", "tap 630 975", "tap 384 628", "wait 0.1");
			Assert.Equal("MainMenu", run.Scene);
			run.NoErrors();
		}
	}

	[Fact]
	public void LeavingTheAppPausesTheRunAndComingBackWaitsForResume()
	{
		using (Run run = Play.Start())
		{
			// Going to the background and back leaves the run paused on the Resume menu until it
			// is tapped.
			run.Do("background", "foreground");
			float z = Play.Runner.transform.position.z;
			run.Do("wait 1");
			Assert.Equal(z, Play.Runner.transform.position.z);
			Assert.Contains(run.Screen(), l => l.Contains("\"Resume\""));
			run.Do("tap 384 388", "wait 0.5");
			Assert.True(Play.Runner.transform.position.z > z + 10);
			run.NoErrors();
		}
	}

	// A pickup lasts (level + 1) x 4 seconds.
	[Theory]
	[InlineData(0, "magnetLevel", "Magnet Powerup", Constants.PowerUps.MAGNET)]
	[InlineData(2, "x2Level", "X2 Powerup", Constants.PowerUps.X2)]
	public void APowerUpLastsByItsUpgradeLevel(int level, string key, string pickup, Constants.PowerUps type)
	{
		using (Run run = Play.Start(1, (key, level)))
		{
			// The kind is set on the manager before the pickup is placed at height 3.5. Magnet at
			// level 0 should last 4 s, and X2 at level 2 should last 12 s. Each is checked 0.2 s
			// before its end and 0.1 s after it.
			PowerupManager.SharedInstance.powerupType = type;
			Play.Ahead(Play.Prefab(pickup), 5f, 0f, 3.5f);
			Assert.True(Play.Until(() => PowerupManager.SharedInstance.HasActivated, 1f));
			System.Func<bool> on = () => type == Constants.PowerUps.MAGNET ? Play.Runner.isMagnetPowerActivated : Play.Runner.is2XPowerActivated;
			Assert.True(on());
			run.Do("wait " + ((level + 1) * 4 - 0.2f));
			Assert.True(on());
			run.Do("wait 0.3");
			Assert.False(on());
		}
	}

	[Fact]
	public void AfterNinetySecondsTheTunnelLeadsIntoAnotherUnlockedWorld()
	{
		string[] names = { "CountrySide", "DeepForest", "Desert", "Snow" };
		// Seed 4 and no saves. Up to 400 steps of 0.25 s (100 s) are taken, each re-setting RUNNER
		// and auto-turn to keep the runner alive. The world is expected to change between 90 and
		// 95 s, to CountrySide or DeepForest only. names is indexed by the world type's value, for
		// the music, tunnel material and object-name checks.
		using (Run run = Play.Start(4))
		{
			WorldManager worlds = Run.Find<WorldManager>();
			Constants.WorldType first = worlds.CurrentWorldType;
			for (int i = 0; i < 400 && worlds.CurrentWorldType == first; i++)
			{
				Play.Runner.powerupType = Constants.PowerUps.RUNNER;
				Play.Runner.canAutoTurn = true;
				run.Do("wait 0.25");
			}
			Constants.WorldType next = worlds.CurrentWorldType;
			Assert.NotEqual(first, next);
			Assert.True(next == Constants.WorldType.COUNTRY_SIDE || next == Constants.WorldType.DEEP_FOREST);
			Assert.True(Time.time >= 90f && Time.time < 95f);
			string name = names[(int)next];
			int mark = run.Lines.Length;
			Assert.True(Play.Until(() => run.Lines.Skip(mark).Contains("music: bgm_" + name), 8f));
			Assert.Contains("music stopped: bgm_" + names[(int)first], run.Lines);
			Assert.Equal("tunnel_" + name, Run.Named("TunnelBody").GetComponent<Renderer>().material.name);
			Assert.True(Play.Until(() => Engine.ActiveObjects.Any(go => go.name.StartsWith(name + " ")), 6f));
			Assert.Contains(Engine.ActiveObjects, go => go.name == (next == Constants.WorldType.DEEP_FOREST ? "WaterStream(Clone)" : "Puddle(Clone)"));
			run.NoErrors();
		}
	}

	[Fact]
	public void TheCameraFollowsBehindAndWidensOnEffects()
	{
		using (Run run = Play.Start())
		{
			// The camera sits 10 behind the runner at height 8 with a field of view of 60. A
			// puddle slip widens the view past 65, and the last music line is the current world's
			// theme.
			Transform eye = Camera.main.transform;
			Transform runner = Play.Runner.transform;
			Assert.Equal(runner.position.z - 10f, eye.position.z, 1);
			Assert.Equal(8f, eye.position.y, 2);
			Assert.Equal(60f, Camera.main.fov, 1);
			Play.Ahead(Play.Prefab("Puddle"), 5f);
			run.Do("wait 1");
			Assert.True(Camera.main.fov > 65f);
			string[] names = { "CountrySide", "DeepForest", "Desert", "Snow" };
			Assert.Equal("music: bgm_" + names[(int)Run.Find<WorldManager>().CurrentWorldType], run.Lines.Last(l => l.StartsWith("music: bgm_")));
		}
	}
}
