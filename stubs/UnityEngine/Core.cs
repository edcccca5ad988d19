// Stand-in for Unity's object model: Object with Unity's null rule, GameObject, Component,
// Transform (a real hierarchy with local and world pose), Behaviour and MonoBehaviour.
// Only the members the game's scripts call. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		private string objectName = string.Empty;

		public string name
		{
			get { return this is Component c && !ReferenceEquals(c.go, null) ? c.go.name : objectName; }
			set { if (this is Component c && !ReferenceEquals(c.go, null)) c.go.name = value; else objectName = value; }
		}

		// A destroyed object is false and compares equal to null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			// This marks the root of the given object, so passing a child keeps the whole
			// hierarchy; Unity only accepts root objects and warns for any other.
			if (!ReferenceEquals(go, null)) go.transform.root.gameObject.persistent = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.isAsset || go.destroyed || !go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeState = true;
		internal bool isAsset;
		internal bool persistent;
		private readonly Transform transformComponent;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transformComponent = new Transform();
			transformComponent.go = this;
			components.Add(transformComponent);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeState; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformComponent; t != null; t = t.parentTransform)
					if (!t.go.activeState) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeState == value) return;
			bool before = activeInHierarchy;
			activeState = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, value);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			Engine.Added(c, true);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		// The object itself first, then its children depth first.
		internal IEnumerable<GameObject> Walk(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transformComponent.children.ToArray())
				foreach (GameObject go in child.go.Walk(includeInactive))
					yield return go;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return Walk(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			if (!Engine.SendToAll(this, methodName, value))
				Engine.Print("error: SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		/// <summary>
		/// The body is empty and the object's pose does not change, while Unity poses the object
		/// from the clip at that time.
		/// </summary>
		public void SampleAnimation(AnimationClip clip, float time) { }

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.isAsset && !go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag(string tag) { return go.tag == tag; }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 localPositionValue;
		private Quaternion localRotationValue = Quaternion.identity;

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }

		public Vector3 position
		{
			// World pose uses only the parents' positions and rotations; Unity also applies each
			// parent's scale, which this Transform lacks.
			get { return parentTransform == null ? localPositionValue : parentTransform.position + parentTransform.rotation * localPositionValue; }
			set { localPositionValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Like Unity's parent setter, this keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledState = true;

		public bool enabled
		{
			get { return enabledState; }
			set
			{
				if (enabledState == value) return;
				enabledState = value;
				OnEnabledChanged();
				// Only enabling sends a message here (OnEnable); disabling sends no OnDisable,
				// unlike Unity.
				Engine.EnabledChanged(this);
			}
		}

		internal virtual void OnEnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			// The instance is made with no Awake or OnEnable call, unlike Unity, which calls both
			// on CreateInstance.
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The scripts import this namespace; in Unity it holds the social platform types.
	public interface ILocalUser { }
}
