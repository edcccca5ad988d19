// Stand-in for Unity's player loop, which the real engine runs and this project does not have:
// scene loading, wake order, Start/Update/LateUpdate/OnGUI, coroutines, delayed destruction,
// Instantiate with references remapped to the copies, trigger messages from world-space bounds,
// renderer visibility and GUI clicks. The host drives it one frame at a time. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class GuiItem
		{
			public string kind;
			public Rect rect;
			public string text;
			public string texture;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
			public bool done;
		}

		public static TextWriter Out = Console.Out;
		/// <summary>
		/// Every frame advances time by this fixed step times timeScale, whereas Unity's deltaTime
		/// is the measured frame time.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Renderer> renderers = new List<Renderer>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> delayed = new List<KeyValuePair<Object, double>>();
		static readonly List<Object> pending = new List<Object>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();
		static bool building;
		static bool suspendWake;
		static int frame;
		static double clock;
		internal static float time;
		internal static float deltaTime;
		internal static float timeScale = 1f;
		internal static List<GuiItem> gui = new List<GuiItem>();
		static Vector2? click;
		static bool clickUsed;

		public static List<GuiItem> LastGui { get; private set; } = new List<GuiItem>();
		public static string LoadedScene { get { return Application.loadedLevel; } }
		public static bool QuitRequested { get { return Application.quitRequested; } }

		public static IEnumerable<GameObject> ActiveObjects
		{
			get { return objects.Where(go => !go.destroyed && !go.isAsset && go.activeInHierarchy).ToArray(); }
		}

		public static void Print(string line) { Out.WriteLine(line); }

		// Forgets every object, scene, timer and input, as a new start of the player does.
		public static void Reset(int seed, string dataPath)
		{
			objects.Clear(); behaviours.Clear(); colliders.Clear(); renderers.Clear(); routines.Clear();
			delayed.Clear(); pending.Clear(); deferred.Clear(); scenes.Clear(); contacts.Clear();
			Resources.registered.Clear();
			building = suspendWake = false;
			frame = 0; clock = 0; time = 0; deltaTime = 0; timeScale = 1f;
			gui = new List<GuiItem>(); LastGui = new List<GuiItem>(); click = null;
			Input.touchList = new Touch[0]; Input.keysDown.Clear(); Input.accelerationValue = Vector3.zero;
			Input.mouseButton = false; Input.mousePositionValue = Vector3.zero; Input.compensateSensors = false;
			Application.pendingLevel = null; Application.loadedLevel = string.Empty; Application.quitRequested = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.persistentDataPath = dataPath;
			AudioListener.volumeValue = 1f;
			Screen.SetResolution(768, 1024, true);
			Random.seed = seed;
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static void RegisterResource(string name, Object asset) { Resources.registered[name] = asset; }

		// Marks a prefab: it never wakes, updates or is found; Instantiate makes live copies.
		public static void MakeAsset(GameObject prefab)
		{
			foreach (GameObject go in prefab.Walk(true)) go.isAsset = true;
		}

		// Input for the next frame.
		public static void Click(float x, float y) { click = new Vector2(x, y); }
		public static void SetTouch(Vector2 position, TouchPhase phase) { Input.touchList = new[] { new Touch { position = position, phase = phase } }; }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void SetMouse(bool pressed, Vector3 position) { Input.mouseButton = pressed; Input.mousePositionValue = position; }
		public static void SetTilt(float x) { Input.accelerationValue = new Vector3(x, 0, 0); }

		public static void SetOnline(bool online)
		{
			Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}

		// Unloads every object not kept by DontDestroyOnLoad, then builds the named scene; its
		// objects wake in the order made once the builder has set all their fields.
		public static void LoadNow(string name, Action before = null)
		{
			Application.pendingLevel = null;
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Print("error: Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.transform.root.gameObject.persistent) DestroyNow(go);
			Compact();
			Resources.registered.Clear();
			Application.loadedLevel = name;
			Print("scene: " + name);
			building = true;
			try
			{
				if (before != null) before();
				builder();
			}
			catch (Exception e) { Report(e); }
			building = false;
			MonoBehaviour[] toWake = deferred.ToArray();
			deferred.Clear();
			foreach (MonoBehaviour mb in toWake)
				if (!mb.destroyed && !mb.go.isAsset && !mb.awoken && mb.go.activeInHierarchy) Wake(mb);
			RunDestroys();
		}

		public static void Frame()
		{
			frame++;
			deltaTime = FrameTime * timeScale;
			clock += deltaTime;
			time = (float)clock;
			RunStarts();
			ForEach("Update");
			RunCoroutines();
			ForEach("LateUpdate");
			// Triggers are tested once per frame after LateUpdate, whereas Unity sends them from
			// the physics step, which runs before Update.
			RunTriggers();
			RunDestroys();
			// What this frame made starts before it is first seen.
			RunStarts();
			RunVisibility();
			gui = new List<GuiItem>();
			clickUsed = false;
			// OnGUI runs once per frame here, while Unity calls it several times per frame, once
			// for each GUI event such as layout, repaint and input.
			ForEach("OnGUI");
			LastGui = gui;
			click = null;
			RunDestroys();
			Input.keysDown.Clear();
			Input.touchList = new Touch[0];
			if (Application.pendingLevel != null) LoadNow(Application.pendingLevel);
		}

		static bool Live(Component c)
		{
			return !c.destroyed && !c.go.destroyed && !c.go.isAsset && c.go.activeInHierarchy;
		}

		static void RunStarts()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.started || !b.awoken || !b.enabledState || !Live(b)) continue;
				b.started = true;
				Call(b, "Start");
			}
		}

		// The app going to the background (true) or coming back (false).
		public static void ApplicationPause(bool pause) { ForEach("OnApplicationPause", pause); }

		static void ForEach(string message, object arg = null)
		{
			int count = behaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.started && b.enabledState && Live(b)) Call(b, message, arg);
			}
		}

		// A message reaches the most-derived method of that name, private and inherited ones too.
		static MethodInfo FindMethod(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			methods[key] = found;
			return found;
		}

		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static bool SendToAll(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Call(mb, name, arg)) received = true;
			return received;
		}

		// An exception in one callback is printed and the frame goes on, as Unity does.
		static void Report(Exception e)
		{
			MethodBase site = e.TargetSite;
			Print("error: " + e.GetType().Name + ": " + e.Message + (site == null ? "" : " (at " + site.DeclaringType?.Name + "." + site.Name + ")"));
		}

		internal static void Added(Component c, bool wake)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c is Collider col) colliders.Add(col);
			if (c is Renderer r) renderers.Add(r);
			if (!wake || suspendWake || !(c is MonoBehaviour)) return;
			if (building) deferred.Add((MonoBehaviour)c);
			else if (!c.go.isAsset && c.go.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabledState && Live(mb)) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject root, bool active)
		{
			if (root.isAsset) return;
			foreach (GameObject go in root.Walk(!active))
			{
				if (active ? !go.activeInHierarchy : !go.activeState) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					// Deactivation ends the behaviour's coroutines but sends no OnDisable, unlike
					// Unity.
					if (!active) routines.ForEach(r => { if (r.owner == mb) r.done = true; });
					else if (building) continue;
					else if (!mb.awoken) Wake(mb);
					else if (mb.enabledState) Call(mb, "OnEnable");
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.enabledState && mb.awoken && Live(mb)) Call(mb, "OnEnable");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.go.activeInHierarchy)
			{
				Print("error: Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		// WaitForSeconds counts scaled time, so a time scale of 0 holds the routine.
		static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { r.done = true; return; }
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				r.frame = frame + 1;
				// Any yield other than WaitForSeconds resumes on the next frame; yielding a
				// Coroutine from StartCoroutine therefore waits one frame and not until that
				// routine ends, as it would in Unity.
				r.until = wait == null ? 0 : clock + wait.seconds - 1e-6;
			}
			catch (Exception e)
			{
				r.done = true;
				Report(e);
			}
		}

		static void RunCoroutines()
		{
			int count = routines.Count;
			for (int i = 0; i < count; i++)
			{
				Routine r = routines[i];
				if (r.done) continue;
				if (r.owner.destroyed || r.owner.go.destroyed || !r.owner.go.activeInHierarchy) r.done = true;
				else if (frame >= r.frame && clock >= r.until) Step(r);
			}
			routines.RemoveAll(r => r.done);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t > 0) delayed.Add(new KeyValuePair<Object, double>(obj, clock + t));
			else pending.Add(obj);
		}

		static void RunDestroys()
		{
			for (int i = delayed.Count - 1; i >= 0; i--)
				if (delayed[i].Value <= clock)
				{
					pending.Add(delayed[i].Key);
					delayed.RemoveAt(i);
				}
			while (pending.Count > 0)
			{
				Object[] now = pending.ToArray();
				pending.Clear();
				foreach (Object obj in now) DestroyNow(obj);
			}
			Compact();
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
				foreach (Component c in go.components)
				{
					if (c is AudioSource) ((AudioSource)c).Stop();
					if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
					c.destroyed = true;
				}
				Transform parent = go.transform.parentTransform;
				if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
			}
			else if (component != null && !(component is Transform))
			{
				if (component is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
				component.go.components.Remove(component);
			}
			obj.destroyed = true;
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			renderers.RemoveAll(r => r.destroyed);
		}

		// Each active collider of an object with a Rigidbody is tested against every other active
		// collider; where either is a trigger, Enter and Exit go to the behaviours of both objects.
		static void RunTriggers()
		{
			List<Collider> active = colliders.Where(c => c.enabled && Live(c)).ToList();
			Vector3[] min = new Vector3[active.Count], max = new Vector3[active.Count];
			bool[] body = new bool[active.Count];
			for (int i = 0; i < active.Count; i++)
			{
				active[i].WorldBounds(out min[i], out max[i]);
				body[i] = active[i].go.GetComponent<Rigidbody>() != null;
			}
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < active.Count; i++)
			{
				if (!body[i]) continue;
				for (int j = 0; j < active.Count; j++)
				{
					Collider a = active[i], b = active[j];
					if (ReferenceEquals(a.go, b.go) || (!a.isTrigger && !b.isTrigger) || (body[j] && j < i)) continue;
					// The overlap test compares world-space boxes, so spheres, capsules and
					// rotated boxes meet sooner than with Unity's exact shapes.
					if (min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y
						&& min[i].z < max[j].z && min[j].z < max[i].z)
						now[((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id)] = new[] { a, b };
				}
			}
			List<Collider[]> enters = now.Where(p => !contacts.ContainsKey(p.Key)).Select(p => p.Value).ToList();
			List<Collider[]> exits = contacts.Where(p => !now.ContainsKey(p.Key)).Select(p => p.Value)
				.Where(p => p.All(c => c.enabled && Live(c))).ToList();
			contacts = now;
			foreach (Collider[] p in enters) Notify(p, "OnTriggerEnter");
			foreach (Collider[] p in exits) Notify(p, "OnTriggerExit");
		}

		static void Notify(Collider[] pair, string message)
		{
			if (Live(pair[0])) SendToAll(pair[0].go, message, pair[1]);
			if (Live(pair[1])) SendToAll(pair[1].go, message, pair[0]);
		}

		// An active object with a Renderer counts as visible.
		static void RunVisibility()
		{
			foreach (Renderer r in renderers.ToArray())
			{
				if (r.destroyed || r.go.isAsset) continue;
				bool visible = r.enabled && r.go.activeInHierarchy;
				if (visible == r.wasVisible) continue;
				r.wasVisible = visible;
				SendToAll(r.go, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}

		internal static bool GuiButton(Rect rect, string text, Texture texture)
		{
			gui.Add(new GuiItem { kind = "button", rect = rect, text = text, texture = texture ? texture.name : "none" });
			if (!click.HasValue || clickUsed || !rect.Contains(click.Value)) return false;
			clickUsed = true;
			return true;
		}

		// Instantiate copies the whole hierarchy; a field of the copy that pointed into the original
		// hierarchy points at its twin in the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			suspendWake = true;
			GameObject copy;
			try { copy = CopyHierarchy(source.transform, map); }
			finally { suspendWake = false; }
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (GameObject go in copy.Walk(true))
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (building) deferred.Add(mb);
					else if (!mb.destroyed && !mb.awoken && go.activeInHierarchy) Wake(mb);
				}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(Transform source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.go.name) { tag = source.go.tag };
			go.activeState = source.go.activeState;
			go.transform.localPosition = source.localPosition;
			go.transform.localRotation = source.localRotation;
			map[source.go] = go;
			map[source] = go.transform;
			foreach (Component c in source.go.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				if (c is Behaviour) ((Behaviour)copy).enabledState = ((Behaviour)c).enabledState;
				go.components.Add(copy);
				Added(copy, false);
				map[c] = copy;
			}
			foreach (Transform child in source.children)
			{
				Transform t = CopyHierarchy(child, map).transform;
				t.parentTransform = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		// Copies what Unity serializes: public fields and those marked SerializeField.
		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value = f.GetValue(source);
					// Unity's serializer never leaves an array or a list null.
					if (value == null && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType)))
						value = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType);
					f.SetValue(target, Remap(value, map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object twin;
				return map.TryGetValue(o, out twin) ? twin : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain serializable class, is shared by
			// original and copy, whereas Unity gives the copy its own instance.
			return value;
		}
	}
}
