// Stands in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		static int nextInstanceId = 1;
		readonly int instanceId = nextInstanceId++;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }

		public override int GetHashCode() { return instanceId; }

		public static bool operator ==(Object left, Object right)
		{
			bool leftNull = ReferenceEquals(left, null) || left.destroyed;
			bool rightNull = ReferenceEquals(right, null) || right.destroyed;
			if (leftNull || rightNull)
				return leftNull && rightNull;
			return ReferenceEquals(left, right);
		}

		public static bool operator !=(Object left, Object right) { return !(left == right); }

		public static implicit operator bool(Object target) { return target != null; }

		internal virtual Object CopyAsset() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Cloning.Instantiate(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Cloning.Instantiate(original);
			Transform transform = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (transform != null)
			{
				transform.position = position;
				transform.rotation = rotation;
			}
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloning.Instantiate(original); }

		public static void Destroy(Object target) { EngineHost.Destroy(target, 0f); }

		public static void Destroy(Object target, float delay) { EngineHost.Destroy(target, delay); }

		public static void DestroyImmediate(Object target) { EngineHost.DestroyNow(target); }

		/// <summary>
		/// allowDestroyingAssets is ignored here, unlike Unity, which refuses to destroy an asset
		/// unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object target, bool allowDestroyingAssets) { EngineHost.DestroyNow(target); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (gameObject != null)
				gameObject.transform.root.gameObject.keptOnLoad = true;
		}

		/// <summary>
		/// The newest live object of the type: a popup opened over a screen is found before the screen's own (the hire lesson
		/// looks up the confirm popup's card over the shop's).
		/// </summary>
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).LastOrDefault(); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject gameObject in EngineHost.LiveObjects())
			{
				if (!gameObject.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(gameObject))
					found.Add(gameObject);
				foreach (Component component in gameObject.components)
					if (type.IsInstanceOfType(component))
						found.Add(component);
			}
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isAsset;
		internal bool isBlank;
		internal bool wakesFirst;
		internal string[] unsetFields = new string[0];
		bool activeFlag = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			AddComponent(typeof(Transform));
			if (!asset)
				EngineHost.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Animation animation { get { return (Animation)Shortcut(typeof(Animation), typeof(Animation)); } }
		public Collider collider { get { return (Collider)Shortcut(typeof(Collider), typeof(BoxCollider)); } }
		public ParticleSystem particleSystem { get { return (ParticleSystem)Shortcut(typeof(ParticleSystem), typeof(ParticleSystem)); } }
		public Camera camera { get { return (Camera)Shortcut(typeof(Camera), typeof(Camera)); } }

		/// <summary>
		/// A missing component is added only on a blank game object, and for collider the added one
		/// is a BoxCollider, unlike Unity, whose shortcut properties never add a component.
		/// </summary>
		Component Shortcut(Type type, Type added)
		{
			Component found = GetComponent(type);
			return found != null || !isBlank ? found : AddComponent(added);
		}

		public void SetActive(bool value)
		{
			if (value == activeFlag)
				return;
			bool before = activeInHierarchy;
			activeFlag = value;
			if (before != activeInHierarchy)
				EngineHost.ActivationChanged(this, !before);
		}

		public bool CompareTag(string otherTag) { return tag == otherTag; }

		internal void SetActiveQuietly(bool value) { activeFlag = value; }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			if (activeInHierarchy)
				EngineHost.Wake(component);
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			CollectComponents(type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		void CollectComponents(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy && !isAsset)
				return;
			found.AddRange(components.Where(c => type.IsInstanceOfType(c)));
			foreach (Transform child in transform.children)
				child.gameObject.CollectComponents(type, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject gameObject in transform.SelfAndDescendants().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList())
				received |= EngineHost.Message(gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The body is empty here, unlike Unity, which poses the object as the clip stands at the
		/// given time.
		/// </summary>
		public void SampleAnimation(AnimationClip clip, float time) { }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				// As Unity's: every object whose hierarchy matches the path (not only the first of a name), the first active one.
				string[] parts = name.TrimStart('/').Split('/');
				IEnumerable<Transform> matches = EngineHost.LiveObjects().Where(g => g.transform.parent == null && g.name == parts[0]).Select(g => g.transform);
				foreach (string part in parts.Skip(1))
					matches = matches.SelectMany(t => t.children.Where(c => c.name == part));
				return matches.Select(t => t.gameObject).FirstOrDefault(g => g.activeInHierarchy);
			}
			return EngineHost.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A tag that no live object carries gives null here, and no tag is ever checked as
		/// defined, unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Animation animation { get { return owner.animation; } }
		public Collider collider { get { return owner.collider; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Camera camera { get { return owner.camera; } }

		public bool CompareTag(string otherTag) { return owner.tag == otherTag; }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { owner.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { owner.BroadcastMessage(methodName, value, options); }
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform)
				return;
			bool before = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			// Only world position and rotation are kept here and localScale is left as it was,
			// unlike Unity, which also adjusts the scale to keep the world scale.
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
			if (before != gameObject.activeInHierarchy)
				EngineHost.ActivationChanged(gameObject, !before);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.FirstOrDefault(c => c.name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in children.ToList())
				foreach (Transform descendant in child.SelfAndDescendants())
					yield return descendant;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 inParent = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
		}

		static float Divide(float value, float by) { return by == 0f ? 0f : value / by; }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
	}
}
