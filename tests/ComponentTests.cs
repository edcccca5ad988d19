/*
 * Each test opens a Run in a using block, either on a named scene (optionally with saved values
 * such as totalLollies or characterIndex) or through Run.Bench. Bench's setup lambda builds the
 * objects and fills the locals that the test body then checks. Frames advance through Do with wait
 * steps, and After returns the lines printed while an action runs, so tests can look for sound,
 * log and social messages. Make and Trigger build the hierarchies and colliders that the
 * components look for. Assertions such as Assert.False(candy) rely on the engine Object's bool
 * conversion, which is false once the object is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The components and services that no scene of the host holds, staged on the stand-in engine.
public class ComponentTests
{
	/// <summary>
	/// The position is assigned after parenting, so the value given is where the object ends up
	/// rather than something the parenting step could alter.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// With body unset the collider is a trigger and gets no Rigidbody. With body set it is solid
	/// and gets a Rigidbody, which makes it the moving side of a contact in the candy, power-up and
	/// jump tests.
	/// </summary>
	static T Trigger<T>(GameObject go, bool body = false) where T : Collider
	{
		T collider = go.AddComponent<T>();
		collider.isTrigger = !body;
		if (body) go.AddComponent<Rigidbody>();
		return collider;
	}

	/// <summary>
	/// Before anything is played the save holds Sfx 1, Music 1 and totalLollies 0. The test then
	/// expects the best score to keep 900 over the later 400, and the total to reach 14 because the
	/// same 7 candies are counted by both UpdateGameInfo calls.
	/// </summary>
	[Fact]
	public void SavedProgressSurvivesARestartAndStartsFromDefaults()
	{
		using (Run run = new Run("GameStats"))
		{
			Assert.Equal(1, run.Saved("Sfx"));
			Assert.Equal(1, run.Saved("Music"));
			Assert.Equal(0, run.Saved("totalLollies"));
			PlayerInfo.SharedInstance().lolliesCount = 7;
			PlayerInfo.SharedInstance().UpdateGameInfo(900);
			PlayerInfo.SharedInstance().UpdateGameInfo(400);
			// Only what was saved before the reboot can reach the GameStats screen, so these lines
			// check persistence rather than memory.
			run.Reboot("GameStats");
			string[] screen = run.Screen();
			Assert.Contains(screen, l => l.StartsWith("text \"Best Score 900\""));
			Assert.Contains(screen, l => l.StartsWith("text \"Most Candies 7\""));
			Assert.Contains(screen, l => l.StartsWith("text \"Total Candies 14\""));
		}
	}

	[Fact]
	public void CandiesAreSpentOnlyWhenThereAreEnough()
	{
		// The Run starts with totalLollies saved as 100, as the first Saved check shows.
		using (Run run = new Run("credits", 1, ("totalLollies", 100)))
		{
			PlayerInfo info = PlayerInfo.SharedInstance();
			Assert.False(info.hasEnoughLolly(101));
			// The prompt variant only answers the question: the saved total stays 100 until the
			// plain hasEnoughLolly call, which deducts and leaves 0.
			Assert.True(info.hasEnoughLollyWithPrompt(100));
			Assert.Equal(100, run.Saved("totalLollies"));
			Assert.True(info.hasEnoughLolly(100));
			Assert.Equal(0, run.Saved("totalLollies"));
			// Starting from an empty total, freeing 30 and deducting 50 are expected to leave 0
			// both in memory and in the save.
			info.FreeLollies(30);
			info.DeductCandies(50);
			Assert.Equal(0, info.totalLollies);
			Assert.Equal(0, run.Saved("totalLollies"));
		}
	}

	[Fact]
	public void AudioManagerPlaysStopsAndHonoursTheSoundSetting()
	{
		using (Run run = new Run("credits"))
		{
			AudioClip click = new AudioClip("beep", 0.5f), loop = new AudioClip("engine", 2f);
			AudioManager audio = AudioManager.GetInstance();
			// The clip of the one-shot sound lasts 0.5 s, so after the 1 s wait no AudioSource
			// should still hold it, while the looping object must still exist.
			string[] lines = run.After(() => audio.PlaySoundOnce(click));
			Assert.Contains("sound: beep", lines);
			GameObject looping = audio.PlaySoundRepeat(loop);
			run.Do("wait 1");
			Assert.True(looping);
			Assert.DoesNotContain(Engine.ActiveObjects, go => go.GetComponent<AudioSource>() && go.GetComponent<AudioSource>().clip == click);
			// StopSound takes effect over the following frame, so the wait sits inside the
			// captured action, and the stopped message names the clip.
			Assert.Contains("music stopped: engine", run.After(() => { audio.StopSound(looping); run.Do("wait 0.1"); }));
			Assert.False(looping);
			// With the sound setting at 0, PlaySoundRepeat returns null instead of an object, and
			// PlaySoundOnce prints nothing.
			PlayerInfo.SharedInstance().UpdateSFX(0);
			Assert.Null(audio.PlaySoundRepeat(loop));
			Assert.DoesNotContain("sound: beep", run.After(() => audio.PlaySoundOnce(click)));
		}
	}

	[Fact]
	public void SocialIntegrationSignsInPostsAndSignsOut()
	{
		using (Run run = new Run("credits"))
		{
			SocialIntegration social = SocialIntegration.SharedInstance();
			// Posting before any login is expected to go through authorization first, so the
			// captured lines show the authorized message instead of a score.
			Assert.Contains("twitter: authorized", run.After(() => social.PostToTwitter(10)));
			social.LoginToTwitter();
			Assert.Equal(1, run.Saved("TwitterAuthorize"));
			// The score line is matched by prefix only, because text follows the number.
			Assert.Contains(run.After(() => social.PostToTwitter(120)), l => l.StartsWith("twitter: I just scored 120 "));
			social.LogoutOfTwitter();
			Assert.Equal(0, run.Saved("TwitterAuthorize"));
			social.LoginToFB();
			Assert.Equal(1, run.Saved("FBAuthorize"));
		}
	}

	[Fact]
	public void USSettingsUsesTheRegisteredAssetOrMakesOne()
	{
		using (Run run = new Run("credits"))
		{
			// With no UnishareSettings asset registered, the setter and getters still work on an
			// instance made on demand, and an unset app id reads as an empty string.
			USSettings.TwitterConsumerKey = "made";
			Assert.Equal("made", USSettings.TwitterConsumerKey);
			Assert.Equal(string.Empty, USSettings.FacebookAppID);
		}
		using (Run run = new Run("credits"))
		{
			USSettings asset = ScriptableObject.CreateInstance<USSettings>();
			// The asset's non-public instance field is written through reflection. Registering the
			// asset under UnishareSettings then makes the static getter return that value.
			typeof(USSettings).GetField("facebookAppID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(asset, "from-asset");
			Engine.RegisterResource("UnishareSettings", asset);
			Assert.Equal("from-asset", USSettings.FacebookAppID);
		}
	}

	[Fact]
	public void MainGameLoadsAScene()
	{
		using (Run run = new Run("credits"))
		{
			MainGame.SharedInstance().LoadScene("Help");
			// The wait lets a frame end before the scene name is read.
			run.Do("wait 0.1");
			Assert.Equal("Help", run.Scene);
		}
	}

	[Fact]
	public void MainGameScriptSetsUpCameraPlayerRoadsAndPowerupManager()
	{
		MainGameScript host = null;
		using (Run run = Run.Bench(() =>
		{
			GameObject cameraPrefab = new GameObject("CameraPrefab");
			cameraPrefab.AddComponent<SmoothFollow>();
			GameObject home = new GameObject("Home");
			home.AddComponent<Road>().nextRoad = Make("NextRoad", new Vector3(0, 0, 60), home).transform;
			home.transform.Find("NextRoad").gameObject.SetActive(false);
			GameObject powerups = new GameObject("PowerupManager");
			powerups.AddComponent<PowerupManager>();
			// Turning the prefabs into assets keeps them out of the live scene. That is why no
			// Piece object should be found active afterwards, even though the host holds all six.
			foreach (GameObject prefab in new[] { cameraPrefab, home, powerups }) Engine.MakeAsset(prefab);
			Engine.RegisterResource("PowerupManager", powerups);
			host = new GameObject("MainGameScript").AddComponent<MainGameScript>();
			host.MainCameraPrefab = cameraPrefab;
			host.PlayerPrefab = new GameObject("PlayerPrefab");
			host.RoadPiecesPrefabs = Enumerable.Range(0, 6).Select(i => new GameObject("Piece" + i)).ToArray();
			host.HomePrefab = home;
			host.CandyCollectedClip = new AudioClip("candy", 0.5f);
			foreach (GameObject prefab in host.RoadPiecesPrefabs.Append(host.PlayerPrefab)) Engine.MakeAsset(prefab);
		}))
		{
			run.Do("wait 0.1");
			run.NoErrors();
			Assert.Same(Run.Named("PlayerPrefab(Clone)").transform, Run.Find<SmoothFollow>().target);
			// The Home prefab's NextRoad was made inactive during setup, so finding it active on
			// the clone shows the script switched it on.
			Assert.True(Run.Named("Home(Clone)").transform.Find("NextRoad").gameObject.activeSelf);
			Assert.NotNull(Run.Find<PowerupManager>());
			Assert.DoesNotContain(Engine.ActiveObjects, go => go.name.StartsWith("Piece"));
			Assert.Contains("sound: candy", run.After(() => host.OnCandyCollected()));
		}
	}

	[Fact]
	public void TheStaticEventDemoUpdatesItsListeners()
	{
		TextMesh[] texts = new TextMesh[3];
		using (Run run = Run.Bench(() =>
		{
			texts[0] = new GameObject("One").AddComponent<TextMesh>();
			texts[0].gameObject.AddComponent<EventListner1>();
			texts[1] = new GameObject("Two").AddComponent<TextMesh>();
			texts[1].gameObject.AddComponent<EventListner2>();
			texts[2] = new GameObject("Three").AddComponent<TextMesh>();
			texts[2].gameObject.AddComponent<EventListner3>();
			new GameObject("Handler").AddComponent<EventHandler>();
		}))
		{
			// The three listeners start with different texts, and the third uses a lower-case
			// label, so the expected strings must match exactly.
			Assert.Equal(new[] { "Count : -1", "Count : 0", "count : 0" }, texts.Select(t => t.text));
			Assert.Contains("log: OnStart Called", run.Lines);
			// After about four seconds every listener has changed. The first shows a fractional
			// value, which is compared as printed text.
			run.Do("wait 4.05");
			Assert.Equal(new[] { "Count : 2.677", "Count : 1", "Count : 1" }, texts.Select(t => t.text));
			// Each listener leaves the static events with its object.
			foreach (TextMesh text in texts) Object.Destroy(text.gameObject);
			run.Do("wait 0.1");
			// Reflection reads the non-public static fields of EventHandler, and null means no
			// handler is left on that event.
			Assert.All(new[] { "Started", "Updated", "Stopped" }, name => Assert.Null(typeof(EventHandler).GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)));
		}
	}

	[Fact]
	public void CandyAddsToTheRunThroughThePlayer()
	{
		GameObject candy = null;
		using (Run run = Run.Bench(() =>
		{
			// The Player component sits on the parent while the tag and solid collider sit on the
			// child Body, so the candy has to get from the tagged collider to its parent to find
			// the player.
			GameObject player = Make("Player", Vector3.zero);
			player.AddComponent<Player>();
			GameObject body = Make("Body", Vector3.zero, player);
			body.tag = "Player";
			Trigger<CapsuleCollider>(body, true);
			candy = Make("Candy", new Vector3(0, 1, 0));
			candy.AddComponent<Candy>();
			Trigger<SphereCollider>(candy);
		}))
		{
			run.Do("wait 0.1");
			// One pickup is expected to add exactly 1 to lolliesCount and to destroy the candy.
			Assert.Equal(1, PlayerInfo.SharedInstance().lolliesCount);
			Assert.False(candy);
			run.NoErrors();
		}
	}

	[Fact]
	public void PowerUpsSwitchTheirEffectOnForEightSeconds()
	{
		GameObject slurp = null, pickup = null;
		using (Run run = Run.Bench(() =>
		{
			GameObject root = Make("Root", Vector3.zero);
			GameObject boy = Make("Boy 1.1", Vector3.zero, root);
			// The CandySlurpPosition marker under Boy 1.1 sits at y 2, which is the height the
			// activated slurp effect is expected to take.
			Make("CandySlurpPosition", new Vector3(0, 2, 0), boy);
			GameObject collector = Make("Collector", Vector3.zero, root);
			Trigger<BoxCollider>(collector, true);
			PowerUps powers = collector.AddComponent<PowerUps>();
			powers.candySlurp = slurp = Make("Slurp", Vector3.zero);
			powers.elixir = Make("Elixir", Vector3.zero);
			powers.zoomer = Make("Zoomer", Vector3.zero);
			// The effect starts inactive, so finding it active shows the pickup switched it on. It
			// is expected to switch off again once the 8 s wait has passed.
			slurp.SetActive(false);
			pickup = Make("CandySlurpTrigger", Vector3.zero);
			Trigger<BoxCollider>(pickup);
		}))
		{
			run.Do("wait 0.1");
			Assert.True(slurp.activeSelf);
			Assert.False(pickup);
			Assert.Equal(2f, slurp.transform.position.y);
			run.Do("wait 8");
			Assert.False(slurp.activeSelf);
		}
	}

	[Fact]
	public void JumpTriggerMakesThePlayerJump()
	{
		PlayerController runner = null;
		using (Run run = Run.Bench(() =>
		{
			GameObject player = Make("Runner", Vector3.zero);
			player.tag = "Player";
			Trigger<CapsuleCollider>(player, true);
			runner = player.AddComponent<PlayerController>();
			runner.Animator = player.AddComponent<Animator>();
			// The controller is disabled so that its own per-frame logic does not start a jump
			// during the first wait.
			runner.enabled = false;
			// The pad starts 50 units away, so no jump happens until it is moved onto the runner
			// at the origin.
			Make("JumpPad", new Vector3(0, 0, 50)).AddComponent<JumpTrigger>().gameObject.AddComponent<BoxCollider>().isTrigger = true;
		}))
		{
			run.Do("wait 0.3");
			Assert.False(runner.isJumpInProgress);
			Run.Named("JumpPad").transform.position = Vector3.zero;
			run.Do("wait 0.1");
			Assert.True(runner.isJumpInProgress);
		}
	}

	[Fact]
	public void RoadFindsThePathsAndExitsOfItsKind()
	{
		Road left = null, junction = null;
		using (Run run = Run.Bench(() =>
		{
			foreach (string tag in new[] { "L_Road", "T_Road" })
			{
				GameObject road = Make(tag, Vector3.zero);
				road.tag = tag;
				GameObject splines = Make("Splines", Vector3.zero, road), triggers = Make("triggers", Vector3.zero, road);
				foreach (string path in new[] { "Path", "Path1", "Path2" }) Make(path, Vector3.zero, splines);
				foreach (string exit in new[] { "Exit", "Exit_L", "Exit_R" }) Make(exit, Vector3.zero, triggers);
				Make("DistanceChecker", Vector3.zero, road);
				Road component = road.AddComponent<Road>();
				if (tag == "L_Road") left = component; else junction = component;
			}
		}))
		{
			left.GetObjects();
			junction.GetObjects();
			// The t ? t.name : null form uses the Object bool conversion, so fields left
			// unassigned appear as null. The L_Road is expected to fill path, path1,
			// distanceChecker and exit, and to leave path2 empty.
			Assert.Equal(new[] { "Path", "Path1", null, "DistanceChecker", "Exit" }, new[] { left.path, left.path1, left.path2, left.distanceChecker, left.exit }.Select(t => t ? t.name : null));
			// The T_Road is expected to fill path1, path2 and both side exits, but to leave the
			// plain exit empty even though a child named Exit exists.
			Assert.Equal(new[] { "Path1", "Path2", null, "Exit_L", "Exit_R" }, new[] { junction.path1, junction.path2, junction.exit, junction.exitL, junction.exitR }.Select(t => t ? t.name : null));
		}
	}

	[Fact]
	public void RoadSplineCollectsItsSplineTriggersButTheLastChild()
	{
		RoadSpline spline = null;
		using (Run run = Run.Bench(() =>
		{
			GameObject road = Make("Road", Vector3.zero);
			// Other is left out by its Untagged tag. C is left out although it has the right tag,
			// because it is the last child.
			foreach (string name in new[] { "A", "B", "Other", "C" })
				Make(name, Vector3.zero, road).tag = name == "Other" ? "Untagged" : "SplineTrigger";
			spline = road.AddComponent<RoadSpline>();
		}))
			Assert.Equal(new[] { "A", "B" }, spline.GetSplines().Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void CircularPathPlacesItsPointOnTheCircle()
	{
		using (Run run = Run.Bench(() => Make("Point", Vector3.zero).AddComponent<CircularPath>().z = 1.44f))
		{
			GameObject point = Run.Named("Point");
			// OnDrawGizmos is sent by hand, because nothing else calls it here. The expected x is
			// compared to three decimal places.
			point.SendMessage("OnDrawGizmos");
			Assert.Equal(-1.92f, point.transform.localPosition.x, 3);
			Assert.Equal(1.44f, point.transform.localPosition.z, 3);
		}
	}

	[Fact]
	public void SmoothFollowKeepsBehindTheTargetAtItsHeight()
	{
		using (Run run = Run.Bench(() =>
		{
			SmoothFollow follow = Make("Camera", Vector3.zero).AddComponent<SmoothFollow>();
			follow.target = Make("Target", new Vector3(5, 0, 20)).transform;
			follow.cameraX = 1f;
		}))
		{
			run.Do("wait 0.1");
			// The expected x comes from cameraX (1), not from the target's x of 5. The height is
			// 8, and z is 10, behind the target's z of 20.
			Assert.Equal(new Vector3(1, 8, 10), Run.Named("Camera").transform.position);
		}
	}

	[Fact]
	public void CandyStoresHideAboutHalfTheTime()
	{
		using (Run run = Run.Bench(() =>
		{
			for (int i = 0; i < 40; i++) Make("Store", Vector3.zero).AddComponent<CandyStore>();
		}))
			Assert.InRange(Engine.ActiveObjects.Count(go => go.name == "Store"), 10, 30);
	}

	[Fact]
	public void KillGameObjectRemovesItAfterItsLifetime()
	{
		using (Run run = Run.Bench(() => Make("Spark", Vector3.zero).AddComponent<KillGameObject>().lifeTime = 1f))
		{
			// With a lifetime of 1 s the object is still there at 0.9 s and gone by 1.1 s.
			run.Do("wait 0.9");
			Assert.NotNull(Run.Named("Spark"));
			run.Do("wait 0.2");
			Assert.Null(Run.Named("Spark"));
		}
	}

	[Fact]
	public void CharacterSelectorShowsOnlyTheChosenCharacter()
	{
		using (Run run = new Run("credits", 1, ("characterIndex", 2)))
		{
			// The scene is registered and loaded by hand, so that it runs inside a Run started
			// with characterIndex saved as 2. Index 2 picks Sarah, and the other two are expected
			// to be gone by name.
			Engine.RegisterScene("Bench", () =>
			{
				CharacterSelector selector = new GameObject("Selector").AddComponent<CharacterSelector>();
				selector.charList = new[] { "Swar", "Sean", "Sarah" }.Select(n => new GameObject(n)).ToArray();
			});
			Engine.LoadNow("Bench");
			Assert.Equal(new[] { "Sarah" }, new[] { "Swar", "Sean", "Sarah" }.Where(n => Run.Named(n) != null));
		}
	}

	[Fact]
	public void NodeFixerShiftsANodeTwoSideways()
	{
		using (Run run = Run.Bench(() =>
		{
			NodeFixer left = Make("Left", new Vector3(0, 0, 5)).AddComponent<NodeFixer>();
			left.offset = 7f;
			left.transform.rotation = Quaternion.Euler(0, 90, 0);
			Make("Right", Vector3.zero).AddComponent<NodeFixer>().allignment = NodeFixer.Allignment.Right;
		}))
		{
			// Left starts at z 5, turned 90 degrees about y with offset 7, and is expected to end
			// at z 7. Right uses the default offset and is expected to move 2 along x.
			Assert.Equal(new Vector3(0, 0, 7), Run.Named("Left").transform.position);
			Assert.Equal(new Vector3(2, 0, 0), Run.Named("Right").transform.position);
		}
	}

	[Fact]
	public void RandomizeColorChangesItsColourEveryTenthOfASecond()
	{
		GUITexture texture = null;
		using (Run run = Run.Bench(() =>
		{
			texture = new GameObject("Glow").AddComponent<GUITexture>();
			texture.gameObject.AddComponent<RandomizeColor>();
		}))
		{
			Color first = texture.color;
			run.Do("wait 0.2");
			// Two tenths of a second allow at least one colour change, and the green channel is
			// expected to stay between 0.1 and 0.9.
			Assert.NotEqual(first.r, texture.color.r);
			Assert.InRange(texture.color.g, 0.1f, 0.9f);
		}
	}

	[Fact]
	public void FreezeRotationHoldsTheCameraRotationWhileItsParentTurns()
	{
		using (Run run = Run.Bench(() =>
		{
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.rotation = Quaternion.Euler(0, 20, 0);
			Make("Frozen", Vector3.zero, Make("Parent", Vector3.zero)).AddComponent<FreezeRotation>();
		}))
		{
			// Only the parent turns. The frozen child is expected to keep the camera's yaw of 20
			// degrees in world space, compared to three decimals.
			Run.Named("Parent").transform.rotation = Quaternion.Euler(0, 90, 0);
			run.Do("wait 0.1");
			Assert.Equal(20f, Run.Named("Frozen").transform.eulerAngles.y, 3);
			run.NoErrors();
		}
	}

	[Fact]
	public void TunnelTextureDressesTheTunnelForAWorld()
	{
		using (Run run = Run.Bench(() => { }))
		{
			TunnelTexture tunnel = new GameObject("Tunnel").AddComponent<TunnelTexture>();
			tunnel.tunnelTextureBody = new GameObject("Body");
			Renderer body = tunnel.tunnelTextureBody.AddComponent<Renderer>();
			tunnel.desert = new Material("desert");
			// Only desert is assigned, and the body is expected to end with that material after
			// the calls for 2 and then 7.
			tunnel.SetTunnelTexture(2);
			tunnel.SetTunnelTexture(7);
			Assert.Same(tunnel.desert, body.material);
		}
	}

	[Fact]
	public void EagleFlightPlaysTheTweenWhileTheBodySleeps()
	{
		EagleFlightController eagle = null;
		using (Run run = Run.Bench(() =>
		{
			GameObject player = Make("Runner", Vector3.zero);
			player.AddComponent<Rigidbody>();
			player.AddComponent<PlayerController>().enabled = false;
			iTweenEvent flight = player.AddComponent<iTweenEvent>();
			flight.tweenName = "Fly";
			flight.offset = new Vector3(0, 6, 0);
			flight.time = 1f;
			// The tween is disabled so it waits for the eagle to play it by its name Fly, instead
			// of running on its own.
			flight.enabled = false;
			eagle = new GameObject("Eagle").AddComponent<EagleFlightController>();
			eagle.tweenName = "Fly";
		}))
		{
			eagle.Play();
			Assert.True(Run.Named("Runner").rigidbody.isSleeping);
			run.Do("wait 1.2");
			// The tween's offset of 6 on y and its 1 s time mean the runner is at y 6 after 1.2 s,
			// compared to two decimals.
			Assert.Equal(6f, Run.Named("Runner").transform.position.y, 2);
			eagle.ReenableRigidbody();
			Assert.False(Run.Named("Runner").rigidbody.isSleeping);
		}
	}

	[Fact]
	public void CandyCollectGoesHalfASecondAfterItsParticles()
	{
		using (Run run = Run.Bench(() =>
		{
			GameObject burst = Make("Burst", Vector3.zero);
			burst.AddComponent<ParticleSystem>().duration = 1f;
			burst.AddComponent<CandyCollect>();
		}))
		{
			// With a particle duration of 1 s the object is still there at 1.4 s and gone by 1.6
			// s, half a second after the particles end.
			run.Do("wait 1.4");
			Assert.NotNull(Run.Named("Burst"));
			run.Do("wait 0.2");
			Assert.Null(Run.Named("Burst"));
		}
	}

	[Fact]
	public void TheTextLabelKeepsTheFirstSceneName()
	{
		using (Run run = new Run("First_Screen"))
		{
			run.Do("tap 115 900", "wait 0.1");
			Assert.Equal("Help", run.Scene);
			// After the scene change to Help, the label still holds the name of the scene it was
			// set up in.
			Assert.Equal("First_Screen", text.gui.text);
		}
	}

	[Fact]
	public void TmpScriptLoadsTheFirstScreenOnMouseUp()
	{
		using (Run run = Run.Bench(() => Make("Button", Vector3.zero).AddComponent<tmpScript>()))
		{
			// OnMouseUp is sent directly in place of a real click, and the wait lets the scene
			// change at the end of the frame.
			Run.Named("Button").SendMessage("OnMouseUp");
			run.Do("wait 0.1");
			Assert.Equal("First_Screen", run.Scene);
		}
	}

	[Fact]
	public void GetComponentsInChildrenSkipsTheGivenLevels()
	{
		using (Run run = Run.Bench(() =>
		{
			GameObject root = Make("Root", Vector3.zero), a = Make("A", Vector3.zero, root);
			Make("B", Vector3.zero, a);
			Make("C", Vector3.zero, root);
		}))
		{
			Transform root = Run.Named("Root").transform;
			// Level 0 includes the root itself, so every transform in the tree gets a Renderer.
			foreach (Transform t in root.GetComponentsInChildren<Transform>(0)) t.gameObject.AddComponent<Renderer>();
			// Results come depth first: Root, then A and its child B, then C. Each level number
			// skips that many levels from the top, so 1 drops Root and 2 keeps only the grandchild
			// B.
			Assert.Equal(new[] { "Root", "A", "B", "C" }, root.GetComponentsInChildren<Renderer>(0).Select(r => r.name));
			Assert.Equal(new[] { "A", "B", "C" }, root.GetComponentsInChildren<Renderer>(1).Select(r => r.name));
			Assert.Equal(new[] { "B" }, root.GetComponentsInChildren<Renderer>(2).Select(r => r.name));
		}
	}
}
