/*
 * Builds the Game scene's object graph in one pass. It makes three runners first, then the camera,
 * input, monster and power-up pickups, then the world manager with five road prefabs for each of
 * four worlds plus a tunnel, and last the road spawner with its home road and obstacle manager.
 * The single runners array goes to every component that needs the players, so indexes 0, 1 and 2
 * mean Swar, Sean and Sarah throughout. Road and Paths lay out each road as a grid of waypoints,
 * and Straight, Turn, Broken, Tunnel and HomeRoad then add trigger zones and exits at fixed z
 * positions.
 */
using System.Linq;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
	// The Game scene: three runners, the camera, input, the monster, power-ups, the world manager
	// with the roads of the four worlds and the tunnel, the road spawner with the home road, and
	// the obstacles of each world. Roads run along their local z; every path has a waypoint each
	// 10 units, with a lane 3 either side of the centre line.
	public static class GameScene
	{
		/// <summary>
		/// Sideways distance from a path's centre line to each lane; the left and right lanes sit
		/// at -Lane and +Lane along the path's right-hand vector.
		/// </summary>
		const float Lane = 3f;
		/// <summary>
		/// Spacing between waypoints, so a path of n points spans Step * (n - 1): a 7-point road
		/// runs from z 0 to 60, which is where its Exit sits.
		/// </summary>
		const float Step = 10f;
		/// <summary>
		/// Order for every per-world array built here (music, particles, tunnel materials, slide
		/// effects, road prefabs), so index 0 is the country side and 3 the snow.
		/// </summary>
		static readonly string[] Worlds = { "CountrySide", "DeepForest", "Desert", "Snow" };

		public static void Build()
		{
			// The selector gets the runners' GameObjects in the same order as the PlayerController
			// array.
			CharacterSelector selector = new GameObject("CharacterSelector").AddComponent<CharacterSelector>();
			// Swar, Sean, Sarah is the same order as the Me page's portraits and unlock costs in
			// Scenes.
			PlayerController[] runners = { Runner("Swar"), Runner("Sean"), Runner("Sarah") };
			selector.charList = runners.Select(r => r.gameObject).ToArray();

			// Tagged MainCamera so Camera.main finds it, and Session.PrintScreen sorts drawn
			// objects by their distance from this position.
			GameObject eye = new GameObject("Main Camera") { tag = "MainCamera" };
			eye.transform.position = new Vector3(0, 8, -15);
			eye.AddComponent<Camera>();
			eye.AddComponent<AudioSource>().loop = true;
			CameraController cameraController = eye.AddComponent<CameraController>();
			cameraController.distance = 10f;
			cameraController.playerControlList = runners;
			// One looping-source music clip of 120 seconds per world, named bgm_ plus the world.
			cameraController.bgm = Worlds.Select(w => Clip("bgm_" + w, 120f)).ToArray();
			// Each particle object is a hidden child at the camera's origin, so it moves with the
			// camera; the loop below gives each one a ParticleSystem.
			cameraController.environmentParticles = Worlds.Select(w => Hidden(Child(eye, w + " Particles", Vector3.zero))).ToArray();
			foreach (GameObject particles in cameraController.environmentParticles) particles.AddComponent<ParticleSystem>();

			InputManager inputManager = new GameObject("InputManager").AddComponent<InputManager>();
			inputManager.playerControlList = runners;
			new GameObject("FrontCamera").AddComponent<FrontCamera>().playerControlList = runners;

			// The monster gets a renderer and a one-second lift clip on its Animation component.
			GameObject monsterObject = Visible(new GameObject("Monster"));
			monsterObject.AddComponent<Animator>();
			monsterObject.AddComponent<Animation>().clip = new AnimationClip { name = "MonsterLiftAnim", length = 1f };
			Monster monster = monsterObject.AddComponent<Monster>();
			monster.playerControlList = runners;
			monster.clip = Clip("monster_roar");

			PowerupManager powerups = new GameObject("PowerupManager").AddComponent<PowerupManager>();
			// Each pickup carries a Powerup of its type, the Powerup tag and a trigger sphere of
			// radius 2.
			powerups.RunnerPrefab = Pickup("Runner Powerup", Constants.PowerUps.RUNNER);
			powerups.ShieldPrefab = Pickup("Shield Powerup", Constants.PowerUps.SHIELD);
			powerups.MagnetPrefab = Pickup("Magnet Powerup", Constants.PowerUps.MAGNET);
			powerups.X2Prefab = Pickup("X2 Powerup", Constants.PowerUps.X2);

			// The world manager wakes before the spawner, which reads its roads in Awake.
			GameObject spawnerObject = new GameObject("RoadSpawner") { tag = "RoadSpawner" };
			WorldManager worlds = new GameObject("WorldManager").AddComponent<WorldManager>();
			// This one candy row is shared by the straight roads of all four worlds.
			GameObject candyRow = CandyRow();
			worlds.countrySideRoadsPrefab = Roads(Worlds[0], candyRow);
			worlds.deepForestRoadsPrefab = Roads(Worlds[1], candyRow);
			worlds.desertRoadsPrefab = Roads(Worlds[2], candyRow);
			worlds.snowRoadsPrefab = Roads(Worlds[3], candyRow);
			worlds.skyboxPrefab = new GameObject[0];
			// One tunnel material per world in Worlds order; Tunnel makes its own separate set
			// with the same names.
			worlds.tunnelMaterial = Worlds.Select(w => new Material("tunnel_" + w)).ToArray();
			worlds.tunnel = Tunnel();
			worlds.playerControlList = runners;
			// The world manager is handed the spawner's transform before the spawner component is
			// added.
			worlds.RoadSpawnner = spawnerObject.transform;

			RoadSpawnner spawner = spawnerObject.AddComponent<RoadSpawnner>();
			spawner.HomeRoad = HomeRoad();
			// WM is the same WorldManager instance filled in above.
			spawner.WM = worlds;
			// Receives the ObstacleManager component that Obstacles returns, not a plain
			// GameObject.
			spawner.obstacleManagerGO = Obstacles();
			spawner.playerControlList = runners;

			// Closes the loop: every other component already holds the runners, and each runner is
			// now linked back to the single spawner, camera controller, monster and input manager.
			foreach (PlayerController runner in runners)
			{
				runner.RoadSpawnner = spawner;
				runner.cameraController = cameraController;
				runner.monster = monster;
				runner.inputManager = inputManager;
			}
		}

		/// <summary>
		/// Parents the new object, then sets its local position and a yaw about y; a yaw of -90
		/// turns its forward to -x and +90 to +x.
		/// </summary>
		static GameObject Child(GameObject parent, string name, Vector3 localPosition, float yaw = 0f)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			child.transform.localPosition = localPosition;
			child.transform.localRotation = Quaternion.Euler(0, yaw, 0);
			return child;
		}

		/// <summary>
		/// Adds a Renderer with a new Material built from the object's name, which makes
		/// PrintScreen list the object while it is active.
		/// </summary>
		static GameObject Visible(GameObject go)
		{
			go.AddComponent<Renderer>().material = new Material(go.name);
			return go;
		}

		/// <summary>
		/// Deactivating after Visible gives an object that has a renderer but stays out of the
		/// screen print until something activates it.
		/// </summary>
		static GameObject Hidden(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Passes the object to Engine.MakeAsset and returns it so calls can be chained.
		/// </summary>
		static GameObject Asset(GameObject go)
		{
			Engine.MakeAsset(go);
			return go;
		}

		/// <summary>
		/// The centre is raised by half the height so the box grows upward from bottom: size (8, 4,
		/// 1) with bottom -1 gives centre y 1 and covers y -1 to 3. Every box made here is a
		/// trigger.
		/// </summary>
		static BoxCollider Box(GameObject go, Vector3 size, float bottom)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.center = new Vector3(0, bottom + size.y / 2, 0);
			box.isTrigger = true;
			return box;
		}

		/// <summary>
		/// The zone's name and tag are both the given string, and its box starts 1 unit below the
		/// road's surface.
		/// </summary>
		static void Trigger(GameObject road, string tag, Vector3 position, Vector3 size)
		{
			GameObject zone = Child(road, tag, position);
			zone.tag = tag;
			Box(zone, size, -1f);
		}

		/// <summary>
		/// A runner has the Player tag, a capsule centred 1 unit up, a rigidbody, drawn effect
		/// children and one hidden slide effect per world.
		/// </summary>
		static PlayerController Runner(string name)
		{
			GameObject go = new GameObject(name) { tag = "Player" };
			go.AddComponent<Animator>();
			go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
			go.AddComponent<Rigidbody>();
			PlayerController runner = go.AddComponent<PlayerController>();
			runner.rendererObject = Visible(Child(go, name + " Body", Vector3.zero));
			runner.alphaImage = Child(go, "AlphaImage", Vector3.zero);
			runner.shieldEffect = Visible(Child(go, "ShieldEffect", Vector3.zero));
			runner.magnetEffect = Visible(Child(go, "MagnetEffect", Vector3.zero));
			runner.SpeedEffect = Visible(Child(go, "SpeedEffect", Vector3.zero));
			runner.slideEffectList = Worlds.Select(w => Hidden(Visible(Child(go, w + " SlideEffect", Vector3.zero)))).ToArray();
			// Two disabled tweens: Fall with offset (0, -3, 0) and time 1, SweptAway with offset
			// (4, 0, 0) and time 2.
			Tween(go, "Fall", new Vector3(0, -3, 0), 1f);
			Tween(go, "SweptAway", new Vector3(4, 0, 0), 2f);
			runner.FontSize = Fonts();
			// Pair returns the off texture first and the on texture second.
			runner.saveMeButtons = Pair("saveme_button", 150, 90);
			runner.panelBG = Tex("saveme_panel", 550, 300);
			runner.pauseTexture = Tex("pause", 75, 75);
			runner.candyTexture = Tex("candy_icon", 50, 50);
			runner.sfxFall = Clip("fall");
			runner.sfxMonsterLaugh = Clip("monster_laugh");
			runner.sfxSlide = Clip("slide");
			runner.sfxPower = Clip("power");
			runner.sfxJump = Clip("jump");
			// Footsteps is a 1-second clip; the other sounds use Clip's half-second default.
			runner.sfxFootsteps = Clip("footsteps", 1f);
			runner.sfxCollide = Clip("collide");
			runner.sfxButtonClick = Clip("click");
			runner.JumpHeight = 3f;
			runner.JumpDistance = 20f;
			runner.jumpSpeed = 28f;
			runner.slideDuration = 0.8f;
			runner.buttonSize = new Vector2(150, 90);
			return runner;
		}

		/// <summary>
		/// Each call adds another iTweenEvent, told apart by tweenName, and leaves it disabled.
		/// </summary>
		static void Tween(GameObject go, string name, Vector3 offset, float time)
		{
			iTweenEvent tween = go.AddComponent<iTweenEvent>();
			tween.tweenName = name;
			tween.offset = offset;
			tween.time = time;
			tween.enabled = false;
		}

		static GameObject Pickup(string name, Constants.PowerUps type)
		{
			GameObject go = Visible(new GameObject(name) { tag = "Powerup" });
			go.AddComponent<Powerup>().powerupType = type;
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.radius = 2f;
			sphere.isTrigger = true;
			return Asset(go);
		}

		/// <summary>
		/// Five candies 2.5 apart along local z, from 0 to 10, each tagged Lolly with a 0.6 trigger
		/// sphere and its own candy clip.
		/// </summary>
		static GameObject CandyRow()
		{
			GameObject row = new GameObject("CandyRow");
			for (int i = 0; i < 5; i++)
			{
				GameObject candy = Visible(Child(row, "Candy", new Vector3(0, 0, i * 2.5f)));
				candy.tag = "Lolly";
				SphereCollider sphere = candy.AddComponent<SphereCollider>();
				sphere.radius = 0.6f;
				sphere.isTrigger = true;
				candy.AddComponent<Lolly>().sfxCandy = Clip("candy");
			}
			return Asset(row);
		}

		// The centre path and its two lanes, each a parent with one waypoint child a step.
		static Transform[][] Paths(GameObject road, string name, Vector3 start, Vector3 direction, int points, out GameObject[] parents)
		{
			// The direction's right-hand vector in the xz plane: forward gives (1, 0, 0) and left
			// gives (0, 0, 1). Waypoint i of lane k sits at start + direction * 10i + right *
			// offset, so on a turn's left branch, waypoint 2 of the left lane is (0,0,30) +
			// (-20,0,0) + (0,0,-3) = (-20, 0, 27).
			Vector3 right = new Vector3(direction.z, 0, -direction.x);
			// Index 0 is the centre path, 1 the left lane and 2 the right lane; the names, parents
			// and returned arrays follow that order.
			float[] offsets = { 0f, -Lane, Lane };
			string[] names = { name, name + "LeftLane", name + "RightLane" };
			parents = new GameObject[3];
			Transform[][] paths = new Transform[3][];
			for (int k = 0; k < 3; k++)
			{
				// All three parents sit at the road's origin, so each waypoint's local position is
				// relative to the road.
				GameObject parent = parents[k] = Child(road, names[k], Vector3.zero);
				paths[k] = Enumerable.Range(0, points)
					.Select(i => Child(parent, "Waypoint" + i, start + direction * (Step * i) + right * offsets[k]).transform).ToArray();
			}
			return paths;
		}

		/// <summary>
		/// Every road gets a centre path along local +z from its origin, with the given number of
		/// waypoints in each of its three lanes, and keeps the three parent objects.
		/// </summary>
		static RoadScript Road(string name, Constants.RoadType type, int points)
		{
			GameObject go = Visible(new GameObject(name));
			RoadScript road = go.AddComponent<RoadScript>();
			road.roadType = type;
			GameObject[] parents;
			Transform[][] paths = Paths(go, "Path", Vector3.zero, Vector3.forward, points, out parents);
			road.Path = paths[0];
			road.PathLeftLane = paths[1];
			road.PathRightLane = paths[2];
			road.PathParent = parents[0];
			road.PathLeftParent = parents[1];
			road.PathRightParent = parents[2];
			return road;
		}

		/// <summary>
		/// Five prefabs per world in a fixed order: straight, left turn, right turn, T junction,
		/// broken road.
		/// </summary>
		static GameObject[] Roads(string world, GameObject candyRow)
		{
			return new[]
			{
				Straight(world, candyRow),
				Turn(world + " LeftTurn", "LeftTurn", Constants.RoadType.LEFT, true, false),
				Turn(world + " RightTurn", "RightTurn", Constants.RoadType.RIGHT, false, true),
				Turn(world + " TJunction", "TJunction", Constants.RoadType.T_JUNTION, true, true),
				Broken(world),
			};
		}

		static GameObject Straight(string world, GameObject candyRow)
		{
			// Seven waypoints reach z 60, where the Exit is placed.
			RoadScript road = Road(world + " Straight", Constants.RoadType.STRAIGHT, 7);
			GameObject go = road.gameObject;
			go.tag = "StraightRoad";
			// A thin 8-wide wall across the road at z 20.
			Trigger(go, "SpawnRoad", new Vector3(0, 0, 20), new Vector3(8, 4, 1));
			road.Exit = Child(go, "Exit", new Vector3(0, 0, 60));
			// The candy row and the obstacle nodes: left lane, centre, right lane, further on.
			GameObject candies = Child(go, "Candies", new Vector3(0, 0, 30));
			candies.AddComponent<CandyGeneration>().slidingCandies = candyRow;
			// Node positions are local to Candies at z 30, so on the road they are x -2 at z 20, x
			// 0 at z 35 and x 2 at z 50.
			go.AddComponent<ObstacleNodesManager>().obstacleNode = new[] { new Vector3(-2, 0, -10), new Vector3(0, 0, 5), new Vector3(2, 0, 20) }
				.Select(p => Child(candies, "Node", p).AddComponent<ObstacleNode>()).ToArray();
			return Asset(go);
		}

		// A corner at z 30: the turn zone before it, a dead end past it, and each branch with its
		// spawn trigger and exit.
		static GameObject Turn(string name, string zone, Constants.RoadType type, bool left, bool right)
		{
			// Five waypoints take the centre path from z 0 to 40, 10 past the corner.
			RoadScript road = Road(name, type, 5);
			GameObject go = road.gameObject;
			// The turn zone is 6 wide and 18 long around z 31, so it covers z 22 to 40; the
			// DeadEnd wall crosses the road at z 36.
			Trigger(go, zone, new Vector3(0, 0, 31), new Vector3(2 * Lane, 4, 18));
			Trigger(go, "DeadEnd", new Vector3(0, 0, 36), new Vector3(2 * Lane, 4, 1));
			GameObject[] parents;
			if (left)
			{
				// Each branch starts at the corner (0, 0, 30) and its five waypoints reach x -40
				// or +40, where its exit is placed facing along the branch.
				Transform[][] paths = Paths(go, "LeftPath", new Vector3(0, 0, 30), Vector3.left, 5, out parents);
				road.LeftPath = paths[0];
				road.LeftPathLeftLane = paths[1];
				road.LeftPathRightLane = paths[2];
				// The branch's spawn trigger is a thin wall across the branch, 15 units from the
				// corner.
				Trigger(go, "SpawnRoadLeft", new Vector3(-15, 0, 30), new Vector3(1, 4, 8));
				road.ExitLeft = Child(go, "Exit_L", new Vector3(-40, 0, 30), -90f);
			}
			if (right)
			{
				Transform[][] paths = Paths(go, "RightPath", new Vector3(0, 0, 30), Vector3.right, 5, out parents);
				road.RightPath = paths[0];
				road.RightPathLeftLane = paths[1];
				road.RightPathRightLane = paths[2];
				Trigger(go, "SpawnRoadRight", new Vector3(15, 0, 30), new Vector3(1, 4, 8));
				road.ExitRight = Child(go, "Exit_R", new Vector3(40, 0, 30), 90f);
			}
			return Asset(go);
		}

		// A gap to jump at z 30, with the path that the runner power-up shows over it.
		static GameObject Broken(string world)
		{
			RoadScript road = Road(world + " BrokenRoad", Constants.RoadType.BROKEN, 7);
			GameObject go = road.gameObject;
			// The wall is 8 wide and 2 deep, spanning y 0 to 0.5 at z 30.
			GameObject wall = Child(go, "BrokenRoadWall", new Vector3(0, 0, 30));
			wall.tag = "BrokenRoadWall";
			Box(wall, new Vector3(8, 0.5f, 2), 0f);
			road.InvisiblePath = Hidden(Visible(Child(go, "InvisiblePath", new Vector3(0, 0, 30))));
			// The spawn trigger on this road sits at z 40, past the wall.
			Trigger(go, "SpawnRoad", new Vector3(0, 0, 40), new Vector3(8, 4, 1));
			road.Exit = Child(go, "Exit", new Vector3(0, 0, 60));
			return Asset(go);
		}

		static GameObject Tunnel()
		{
			RoadScript road = Road("Tunnel", Constants.RoadType.NONE, 7);
			GameObject go = road.gameObject;
			// The zones in z order are SpawnNewWorld at 8, SpawnRoad at 30 and OutOfTunnel at 52,
			// with the Exit after them at 60.
			Trigger(go, "SpawnNewWorld", new Vector3(0, 0, 8), new Vector3(8, 4, 1));
			Trigger(go, "SpawnRoad", new Vector3(0, 0, 30), new Vector3(8, 4, 1));
			Trigger(go, "OutOfTunnel", new Vector3(0, 0, 52), new Vector3(8, 4, 1));
			road.Exit = Child(go, "Exit", new Vector3(0, 0, 60));
			TunnelTexture texture = go.AddComponent<TunnelTexture>();
			texture.tunnelTextureBody = Visible(Child(go, "TunnelBody", Vector3.zero));
			texture.countrySide = new Material("tunnel_" + Worlds[0]);
			texture.deepForest = new Material("tunnel_" + Worlds[1]);
			texture.desert = new Material("tunnel_" + Worlds[2]);
			texture.snow = new Material("tunnel_" + Worlds[3]);
			return Asset(go);
		}

		// The road the run starts on, in the scene, with its paths filled in.
		static GameObject HomeRoad()
		{
			// Nine waypoints reach z 80, the exit; unlike the other roads it is not passed through
			// Asset.
			GameObject go = Road("HomeRoad", Constants.RoadType.NONE, 9).gameObject;
			// The start zones in z order: EnterStartTunnel 1, SwitchCamera 4, Home 6,
			// OutOfStartTunnel 12, SpawnRoad 50.
			Trigger(go, "EnterStartTunnel", new Vector3(0, 0, 1), new Vector3(8, 4, 2));
			Trigger(go, "SwitchCamera", new Vector3(0, 0, 4), new Vector3(8, 4, 1));
			Trigger(go, "Home", new Vector3(0, 0, 6), new Vector3(8, 4, 1));
			Trigger(go, "OutOfStartTunnel", new Vector3(0, 0, 12), new Vector3(8, 4, 1));
			Trigger(go, "SpawnRoad", new Vector3(0, 0, 50), new Vector3(8, 4, 1));
			go.GetComponent<RoadScript>().Exit = Child(go, "Exit", new Vector3(0, 0, 80));
			return go;
		}

		/// <summary>
		/// Makes a tagged, drawn obstacle with no collider; its clip is the lowercased name, so
		/// "Hurdle" plays "hurdle".
		/// </summary>
		static T Hazard<T>(string name, string tag, Constants.ObstacleFunction function, bool canSlowDown, float height = 0f) where T : Obstacle
		{
			GameObject go = Visible(new GameObject(name) { tag = tag });
			T obstacle = go.AddComponent<T>();
			obstacle.funciton = function;
			obstacle.canSlowDown = canSlowDown;
			obstacle.customHeightValue = height;
			obstacle.clip = Clip(name.ToLowerInvariant());
			return obstacle;
		}

		/// <summary>
		/// Same as Hazard plus a trigger box resting on the object's origin.
		/// </summary>
		static T Solid<T>(string name, string tag, Constants.ObstacleFunction function, bool canSlowDown, Vector3 size, float height = 0f) where T : Obstacle
		{
			T obstacle = Hazard<T>(name, tag, function, canSlowDown, height);
			Box(obstacle.gameObject, size, 0f);
			return obstacle;
		}

		static T Pooled<T>(T obstacle) where T : Obstacle
		{
			Asset(obstacle.gameObject);
			return obstacle;
		}

		/// <summary>
		/// Each call makes a new object, so the country side, deep forest and snow lists each hold
		/// their own Hurdle, and the two Bars are separate too; the Bar has a custom height of 1.3.
		/// </summary>
		static Obstacle Hurdle() { return Pooled(Solid<Obstacle>("Hurdle", "Obstacle", Constants.ObstacleFunction.JUMP, false, new Vector3(2.5f, 1, 1))); }
		static Obstacle Bar() { return Pooled(Solid<Obstacle>("Bar", "Obstacle", Constants.ObstacleFunction.SLIDE, false, new Vector3(2.5f, 1.2f, 1), 1.3f)); }
		static Obstacle Puddle() { return Pooled(Solid<Obstacle>("Puddle", "Obstacle", Constants.ObstacleFunction.NONE, true, new Vector3(2.5f, 0.5f, 2))); }

		// The obstacle manager prefab, with the obstacles of each world.
		static ObstacleManager Obstacles()
		{
			WaterStream stream = Solid<WaterStream>("WaterStream", "Obstacle", Constants.ObstacleFunction.NONE, true, new Vector3(2.5f, 0.5f, 3));
			stream.gameObject.AddComponent<Animator>();
			GameObject monkey = Visible(new GameObject("TreeMonkey"));
			monkey.AddComponent<Animator>();
			stream.treeMonkeyGO = Asset(monkey);

			Obstacle river = Solid<Obstacle>("River", "River", Constants.ObstacleFunction.NONE, false, new Vector3(2.5f, 0.3f, 3));
			// The fallen tree and the mud are tagged EnvironmentObstacle and carry an
			// EnvironmentObstacles component; only the tree's has canSlowDown set, to false.
			Obstacle tree = Solid<Obstacle>("FallenTree", "EnvironmentObstacle", Constants.ObstacleFunction.NONE, false, new Vector3(2.5f, 1, 1));
			tree.gameObject.AddComponent<EnvironmentObstacles>().canSlowDown = false;
			Obstacle mud = Solid<Obstacle>("Mud", "EnvironmentObstacle", Constants.ObstacleFunction.NONE, false, new Vector3(2.5f, 0.5f, 2));
			mud.gameObject.AddComponent<EnvironmentObstacles>();

			// The cactus has no box of its own; its collider is on the child arm tagged
			// ObstacleChild.
			Obstacle cactus = Hazard<Obstacle>("Cactus", "Obstacle", Constants.ObstacleFunction.JUMP, false);
			GameObject arm = Child(cactus.gameObject, "CactusArm", Vector3.zero);
			arm.tag = "ObstacleChild";
			Box(arm, new Vector3(2.5f, 1, 1), 0f);

			Vulture vulture = Solid<Vulture>("Vulture", "Obstacle", Constants.ObstacleFunction.SLIDE, false, new Vector3(1.5f, 1, 1.5f));
			vulture.gameObject.AddComponent<Animator>();

			Penguins penguins = Solid<Penguins>("Penguins", "Obstacle", Constants.ObstacleFunction.JUMP, false, new Vector3(1, 1, 1));
			penguins.type = Constants.ObstacleType.MOVEABLE;
			// Both entries of otherPenguinsGO are the same penguin object.
			GameObject penguin = Asset(Visible(new GameObject("Penguin")));
			penguins.otherPenguinsGO = new[] { penguin, penguin };

			Icicle icicle = Solid<Icicle>("Icicle", "Obstacle", Constants.ObstacleFunction.SLIDE, false, new Vector3(1, 1, 1), 2.2f);
			icicle.poleGO = Asset(Visible(new GameObject("IciclePole")));

			// The obstacles above go through Asset here, once each; the puddle, hurdles and bars
			// go through Pooled as they are built.
			foreach (Obstacle o in new Obstacle[] { stream, river, tree, mud, cactus, vulture, penguins, icicle }) Pooled(o);

			ObstacleManager manager = new GameObject("ObstacleManager").AddComponent<ObstacleManager>();
			// The slowing obstacles are listed twice, so a second slip can come while the monster
			// chases.
			Obstacle puddle = Puddle();
			manager.obstacleCountrySide = new[] { Hurdle(), Bar(), puddle, puddle, mud, mud };
			manager.obstacleDeepForest = new[] { stream, stream, river, tree, Hurdle() };
			manager.obstacleDesert = new[] { vulture, cactus, Bar() };
			manager.obstacleSnow = new[] { penguins, icicle, Hurdle() };
			Asset(manager.gameObject);
			return manager;
		}
	}
}
