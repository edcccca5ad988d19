/*
 * Runs one game session. Boot puts every static back to its first value, points Engine at the data
 * folder and seed, registers the scenes, loads the start scene and runs one frame. Run then turns
 * each text command into Engine state (touches, mouse, tilt, keys, network, pause) and mostly
 * steps frames so the game's Update and OnGUI see it. PrintScreen reports the loaded scene, the
 * last GUI pass, enabled GUITexts and drawn objects, nearest the camera first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Host
{
	// Unity's part of a run: a fresh start of the player, the scene builders, the command language
	// and the screen print.
	public static class Session
	{
		/// <summary>
		/// Touches and drags start at (384, 512); a swipe travels 200 pixels from there.
		/// </summary>
		const float CentreX = 384, CentreY = 512, SwipeLength = 200;

		public static bool Quit { get { return Engine.QuitRequested; } }

		// Starts as a fresh process would: every static of the game and the plug-ins back to its
		// initial value, saved data in dataDir, UnityEngine.Random seeded.
		public static void Boot(string scene, string dataDir, int seed, TextWriter output = null)
		{
			Engine.Out = output ?? Console.Out;
			ResetStatics(typeof(PlayerInfo).Assembly, typeof(Twitter).Assembly);
			Directory.CreateDirectory(dataDir);
			Engine.Reset(seed, Path.GetFullPath(dataDir));
			Scenes.Register();
			// Whatever scene comes first, the objects that First_Screen leaves behind exist.
			Engine.LoadNow(scene, scene == "First_Screen" ? null : (Action)Scenes.LeftByFirstScreen);
			// One frame so the loaded scene's objects have started before the first command
			// arrives.
			Frames(1);
		}

		/// <summary>
		/// The value of each writable static, taken at the first reset; later resets restore from
		/// it.
		/// </summary>
		static Dictionary<FieldInfo, object> initialStatics;

		static void ResetStatics(params Assembly[] assemblies)
		{
			// Generic type definitions are skipped because their statics cannot be read without
			// type arguments.
			Type[] types = assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")).ToArray();
			FieldInfo[] fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
			if (initialStatics == null)
			{
				// Every class constructor runs before the snapshot, so the stored values are the
				// initializers' results.
				foreach (Type type in types) RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
			}
			foreach (FieldInfo f in fields)
			{
				// Strings and value types are restored as stored; any other object is replaced by
				// a new one of its type from its parameterless constructor, public or not.
				object value = initialStatics[f];
				// An object made by a static initializer (Twitter.instance) starts afresh.
				if (value != null && !(value is string) && !value.GetType().IsValueType) value = Activator.CreateInstance(value.GetType(), true);
				f.SetValue(null, value);
			}
		}

		public static void Frames(int count)
		{
			// Stops early once the game has asked to quit.
			for (int i = 0; i < count && !Quit; i++) Engine.Frame();
		}

		// One command; false ends the run.
		public static bool Run(string line)
		{
			// Splits on any whitespace and drops empty pieces, so repeated spaces are harmless.
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			try
			{
				switch (w[0])
				{
					case "tap":
						Engine.Click(Num(w[1]), Num(w[2]));
						Frames(1);
						break;
					case "swipe":
						// "swipe up" begins at (384, 512) and ends at (384, 712), one frame each.
						Vector2 dir = w[1] == "up" ? new Vector2(0, 1) : w[1] == "down" ? new Vector2(0, -1)
							: w[1] == "left" ? new Vector2(-1, 0) : w[1] == "right" ? new Vector2(1, 0) : throw new ArgumentException(w[1]);
						Vector2 start = new Vector2(CentreX, CentreY);
						Engine.SetTouch(start, TouchPhase.Began);
						Frames(1);
						Engine.SetTouch(start + dir * SwipeLength, TouchPhase.Ended);
						Frames(1);
						break;
					case "drag":
						Engine.SetMouse(true, new Vector3(CentreX, CentreY, 0));
						Frames(1);
						// "drag 50 -20" presses at the centre and releases at (434, 492).
						Engine.SetMouse(false, new Vector3(CentreX + Num(w[1]), CentreY + Num(w[2]), 0));
						Frames(1);
						break;
					case "tilt":
						// Tilt only sets state; no frame runs until a later command.
						Engine.SetTilt(Num(w[1]));
						break;
					case "key":
						Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
						Frames(1);
						break;
					case "wait":
						// Seconds become frames: "wait 1" with a frame time of 0.02 runs 50
						// frames.
						Frames((int)Math.Round(Num(w[1]) / Engine.FrameTime));
						break;
					case "offline":
					case "online":
						Engine.SetOnline(w[0] == "online");
						break;
					case "background":
					case "foreground":
						Engine.ApplicationPause(w[0] == "background");
						Frames(1);
						break;
					case "screen":
						PrintScreen();
						break;
					case "quit":
						return false;
					default:
						Engine.Print("error: unknown command '" + line.Trim() + "'");
						break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				// A missing argument, a bad number or an unknown direction or key prints this line
				// and the session goes on.
				Engine.Print("error: cannot read command '" + line.Trim() + "'");
			}
			// False once the game has quit, which ends Main's loop.
			return !Quit;
		}

		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Newlines are escaped so each printed item stays on one line.
		/// </summary>
		static string Quote(string s) { return "\"" + (s ?? string.Empty).Replace("\n", "\\n") + "\""; }

		// The scene, the last GUI pass, the active GUITexts, and the rendered objects nearest the
		// camera first.
		public static void PrintScreen()
		{
			Engine.Print("screen: " + Engine.LoadedScene);
			// Texture items print their texture; the rest print quoted text, and buttons also
			// their texture.
			foreach (Engine.GuiItem item in Engine.LastGui)
				Engine.Print(item.kind + " " + item.rect + (item.kind == "texture" ? " " + item.texture : " " + Quote(item.text) + (item.kind == "button" ? " " + item.texture : "")));
			GameObject[] live = Engine.ActiveObjects.ToArray();
			foreach (GUIText text in live.SelectMany(go => go.GetComponents<GUIText>()).Where(t => t.enabled))
				Engine.Print("text " + Quote(text.text) + " at " + text.pixelOffset);
			Camera camera = Camera.main;
			// With no main camera, distances are measured from the origin.
			Vector3 eye = camera ? camera.transform.position : Vector3.zero;
			foreach (GameObject go in live.Where(go => go.GetComponent<Renderer>() && go.GetComponent<Renderer>().enabled)
				.OrderBy(go => Vector3.Distance(go.transform.position, eye)))
				Engine.Print("object " + go.name + " at " + go.transform.position);
		}
	}
}
