// Stands in for the Unity engine: the player loop, scenes, time and the hosting calls the start program and tests make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Plays Unity's part for runs off-device. Scenes and prefabs are registered as SceneObject
	/// trees, then built into GameObjects and woken in scene order. Each RunFrame call is one
	/// frame: it steps Start, Update, Invoke calls, coroutines, delayed destroys and scene loads
	/// over shared static lists. Tap, Lift and the key sets feed Input, and Reset clears everything
	/// between runs.
	/// </summary>
	public static class EngineHost
	{
		public sealed class SceneObject
		{
			public readonly string Name;
			public readonly string Tag;
			public readonly Type[] Scripts;
			public SceneObject[] Children = new SceneObject[0];
			public bool Active = true;
			/// <summary>
			/// The object's scripts wake before its parent's, as the scene orders them.
			/// </summary>
			public bool WakesFirst;
			public string[] UnsetFields = new string[0];
			/// <summary>
			/// Field values the scene sets; an object field's value names the object itself or one above it.
			/// </summary>
			public Dictionary<string, string> Values = new Dictionary<string, string>();

			public SceneObject(string name, string tag, params Type[] scripts)
			{
				Name = name;
				Tag = tag;
				Scripts = scripts;
			}
		}

		sealed class Invocation
		{
			public MonoBehaviour Owner;
			public string MethodName;
			public float Time;
			public float RepeatRate;
		}

		public const int BlankArrayLength = 5;
		const int WireDepth = 3;
		const int SerializationDepth = 7;
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, SceneObject[]> scenes = new Dictionary<string, SceneObject[]>();
		static readonly Dictionary<string, SceneObject> prefabs = new Dictionary<string, SceneObject>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static readonly List<string> layers = new List<string>();
		static readonly Dictionary<string, List<KeyValuePair<string, object>>> animationEvents = new Dictionary<string, List<KeyValuePair<string, object>>>();
		static string pendingScene;
		static DateTime? pausedAt;
		static float pausedAtRealtime;
		static bool quitMessageSent;
		static string persistentDataPath;
		static string dataRoot;

		public static float FrameStep = 1f / 30f;
		public static bool IsQuitting { get; set; }
		public static int LoadedLevel { get; private set; } = -1;
		public static string LoadedLevelName { get; private set; } = "";
		public static List<Touch> Touches { get; } = new List<Touch>();
		/// <summary>
		/// The object a tap is on, for the frame the tap lasts.
		/// </summary>
		public static GameObject TappedObject { get; private set; }
		static bool touchEnds;
		public static HashSet<KeyCode> KeysDown { get; } = new HashSet<KeyCode>();
		public static HashSet<KeyCode> KeysUp { get; } = new HashSet<KeyCode>();
		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static string BundleIdentifier { get; set; } = "com.example.game";
		public static List<string> OpenedUrls { get; } = new List<string>();
		public static TouchScreenKeyboard Keyboard { get; internal set; }

		/// <summary>
		/// A finger taps the object: the touch begins on it and lifts at the end of the next frame.
		/// </summary>
		public static void Tap(GameObject gameObject)
		{
			Touches.Clear();
			Touches.Add(new Touch { phase = TouchPhase.Began });
			TappedObject = gameObject;
			touchEnds = true;
		}

		/// <summary>
		/// The finger lifts: its touch ends in the next frame and is gone after it.
		/// </summary>
		public static void Lift()
		{
			for (int i = 0; i < Touches.Count; i++)
				Touches[i] = new Touch { position = Touches[i].position, phase = TouchPhase.Ended };
			touchEnds = true;
		}

		public static void FinishKeyboard(string text)
		{
			Keyboard.text = text;
			Keyboard.done = true;
			Keyboard.active = false;
		}

		public static string PersistentDataPath
		{
			get { return persistentDataPath ?? (persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game", "persistent")); }
			set { persistentDataPath = value; PlayerPrefs.Reload(); }
		}

		public static string DataRoot
		{
			get { return dataRoot ?? (dataRoot = FindDataRoot()); }
			set { dataRoot = value; }
		}

		static string FindDataRoot()
		{
			string fromEnvironment = Environment.GetEnvironmentVariable("GAME_DATA");
			if (!string.IsNullOrEmpty(fromEnvironment))
				return fromEnvironment;
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo directory = new DirectoryInfo(start); directory != null; directory = directory.Parent)
				{
					string candidate = Path.Combine(directory.FullName, "data");
					if (Directory.Exists(Path.Combine(candidate, "Resources")) || Directory.Exists(Path.Combine(candidate, "tables")))
						return candidate;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "data");
		}

		public static void RegisterScene(string sceneName, params SceneObject[] roots)
		{
			if (!sceneNames.Contains(sceneName))
				sceneNames.Add(sceneName);
			scenes[sceneName] = roots;
		}

		public static void RegisterPrefab(string resourcePath, SceneObject root) { prefabs[resourcePath] = root; }

		public static void RegisterAnimationEvent(string clipName, string functionName, object argument)
		{
			if (!animationEvents.ContainsKey(clipName))
				animationEvents[clipName] = new List<KeyValuePair<string, object>>();
			animationEvents[clipName].Add(new KeyValuePair<string, object>(functionName, argument));
		}

		internal static IEnumerable<KeyValuePair<string, object>> AnimationEvents(string clipName)
		{
			List<KeyValuePair<string, object>> found;
			return animationEvents.TryGetValue(clipName, out found) ? found : Enumerable.Empty<KeyValuePair<string, object>>();
		}

		public static void Reset()
		{
			foreach (GameObject gameObject in objects.Where(g => g.transform.parent == null).ToList())
				DestroyNow(gameObject);
			foreach (GameObject gameObject in objects)
			{
				gameObject.destroyed = true;
				foreach (Component component in gameObject.components)
					component.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			invocations.Clear();
			pendingDestroys.Clear();
			sceneNames.Clear();
			scenes.Clear();
			prefabs.Clear();
			animationEvents.Clear();
			Touches.Clear();
			TappedObject = null;
			touchEnds = false;
			KeysDown.Clear();
			KeysUp.Clear();
			OpenedUrls.Clear();
			Keyboard = null;
			PlayerPrefs.Reload();
			pendingScene = null;
			PendingLoad = null;
			quitMessageSent = false;
			IsQuitting = false;
			LoadedLevel = -1;
			LoadedLevelName = "";
			Time.Reset();
			pausedAt = null;
		}

		public static void LoadFirstScene(string sceneName) { LoadScene(sceneName); }

		/// <summary>
		/// Update, LateUpdate and OnGUI each run once per frame, and FixedUpdate never runs. Unity
		/// calls FixedUpdate on its own fixed timestep and may call OnGUI several times a frame.
		/// </summary>
		public static bool RunFrame()
		{
			Time.Advance(FrameStep);
			foreach (MonoBehaviour behaviour in LiveBehaviours())
				if (behaviour.awoken && !behaviour.started && behaviour.isActiveAndEnabled && !behaviour.destroyed)
				{
					behaviour.started = true;
					IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
					if (routine != null)
						StartCoroutine(behaviour, routine, "Start");
				}
			CallOnLive("Update");
			foreach (Animation animation in LiveObjects().ToList().SelectMany(g => g.components.OfType<Animation>()).Where(a => a.isActiveAndEnabled).ToList())
				animation.SendEvents();
			foreach (Animator animator in LiveObjects().ToList().SelectMany(g => g.components.OfType<Animator>()).Where(a => a.isActiveAndEnabled).ToList())
				animator.SendEvents();
			RunInvocations();
			StepCoroutines(false);
			CallOnLive("LateUpdate");
			CallOnLive("OnGUI");
			StepCoroutines(true);
			foreach (KeyValuePair<Object, float> pending in pendingDestroys.Where(p => p.Value <= Time.time).ToList())
			{
				pendingDestroys.Remove(pending);
				DestroyNow(pending.Key);
			}
			KeysDown.Clear();
			KeysUp.Clear();
			if (touchEnds)
			{
				Touches.Clear();
				TappedObject = null;
				touchEnds = false;
			}
			if (pendingScene != null)
			{
				string sceneName = pendingScene;
				pendingScene = null;
				LoadScene(sceneName);
				if (PendingLoad != null)
					PendingLoad.isDone = true;
				PendingLoad = null;
			}
			if (IsQuitting && !quitMessageSent)
			{
				quitMessageSent = true;
				SendToAll("OnApplicationQuit", null);
			}
			return !IsQuitting;
		}

		/// <summary>
		/// The app goes to the background and back. Real time passes while it is away, so on its return the real-time clock
		/// (Time.realtimeSinceStartup) has moved on by at least the wall-clock time spent in the background.
		/// </summary>
		public static void SetPaused(bool paused)
		{
			if (paused)
			{
				pausedAt = DateTime.UtcNow;
				pausedAtRealtime = Time.realtimeSinceStartup;
			}
			else if (pausedAt != null)
			{
				Time.PassRealtime(pausedAtRealtime + (float)(DateTime.UtcNow - pausedAt.Value).TotalSeconds);
				pausedAt = null;
			}
			SendToAll(paused ? "OnApplicationFocus" : "OnApplicationPause", false);
			SendToAll(paused ? "OnApplicationPause" : "OnApplicationFocus", true);
		}

		public static void SendToAll(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in LiveBehaviours())
				if (!behaviour.destroyed && FindMethod(behaviour.GetType(), methodName).Length > 0)
					CallMethod(behaviour, methodName, value, false);
		}

		static void CallOnLive(string methodName)
		{
			foreach (MonoBehaviour behaviour in LiveBehaviours())
				if (behaviour.started && !behaviour.destroyed && behaviour.isActiveAndEnabled)
					Call(behaviour, methodName);
		}

		static List<MonoBehaviour> LiveBehaviours() { return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed); }

		internal static void Register(GameObject gameObject) { objects.Add(gameObject); }

		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null; }

		internal static AsyncOperation PendingLoad;

		internal static void RequestScene(string sceneName) { pendingScene = sceneName; }

		static void LoadScene(string sceneName)
		{
			SceneObject[] roots;
			if (!scenes.TryGetValue(sceneName, out roots))
			{
				Debug.LogError("Level '" + sceneName + "' couldn't be loaded because it has not been registered");
				return;
			}
			foreach (GameObject gameObject in objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.destroyed).ToList())
				DestroyNow(gameObject);
			LoadedLevel = sceneNames.IndexOf(sceneName);
			LoadedLevelName = sceneName;
			List<GameObject> created = Build(roots, false);
			foreach (GameObject root in created)
				Activate(root);
			SendToAll("OnLevelWasLoaded", LoadedLevel);
		}

		/// <summary>
		/// The prefab registered under the path, or under a "PREFIX*" key the path starts with (e.g. every prefab of the bundles so named).
		/// </summary>
		internal static GameObject BuildPrefab(string resourcePath)
		{
			SceneObject root;
			if (!prefabs.TryGetValue(resourcePath, out root))
				root = prefabs.FirstOrDefault(prefab => prefab.Key.EndsWith("*") && resourcePath.StartsWith(prefab.Key.TrimEnd('*'))).Value;
			return root != null ? Build(new[] { root }, true)[0] : null;
		}

		static List<GameObject> Build(SceneObject[] roots, bool asset)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			List<KeyValuePair<Component, SceneObject>> referring = new List<KeyValuePair<Component, SceneObject>>();
			List<GameObject> created = roots.Select(root => BuildObject(root, null, asset, scripts, referring)).ToList();
			foreach (KeyValuePair<Component, SceneObject> component in referring)
				SetValues(component.Key, component.Value, created);
			foreach (MonoBehaviour script in scripts.ToList())
				WireFields(script, 0, scripts);
			return created;
		}

		static GameObject BuildObject(SceneObject description, Transform parent, bool asset, List<MonoBehaviour> scripts, List<KeyValuePair<Component, SceneObject>> referring)
		{
			GameObject gameObject = new GameObject(description.Name, true);
			gameObject.isAsset = asset && parent == null;
			if (!asset)
				Register(gameObject);
			gameObject.tag = description.Tag ?? "Untagged";
			gameObject.unsetFields = description.UnsetFields;
			gameObject.wakesFirst = description.WakesFirst;
			gameObject.SetActiveQuietly(false);
			gameObject.transform.SetParent(parent, false);
			foreach (Type type in description.Scripts)
			{
				Component component = gameObject.AddComponent(type);
				if (component is Animation)
					((Animation)component).clip = new AnimationClip { name = description.Name };
				SetValues(component, description, null);
				scripts.AddRange(new[] { component }.OfType<MonoBehaviour>());
			}
			foreach (Component component in gameObject.components.ToList())
				foreach (FieldInfo field in description.Values.Where(value => value.Value == "self").Select(value => component.GetType().GetField(value.Key)).Where(field => field != null))
					field.SetValue(component, gameObject.GetComponent(field.FieldType));
			foreach (SceneObject child in description.Children)
				BuildObject(child, gameObject.transform, asset, scripts, referring);
			referring.AddRange(gameObject.components.Where(component => description.Scripts.Contains(component.GetType())).Select(component => new KeyValuePair<Component, SceneObject>(component, description)));
			gameObject.SetActiveQuietly(description.Active);
			return gameObject;
		}

		/// <summary>
		/// The values the scene sets on the component's fields: the plain ones, or (given the roots, once the whole scene or
		/// prefab is built) the references to objects.
		/// </summary>
		static void SetValues(Component component, SceneObject description, List<GameObject> roots)
		{
			bool references = roots != null;
			foreach (KeyValuePair<string, string> value in description.Values.Where(value => value.Value != "self"))
			{
				string[] names = value.Key.Split('.');
				object target = names.Length > 1 ? Entry(component, names[0]) : component;
				Type type = target != null ? target.GetType() : typeof(object);
				FieldInfo field = type.GetField(names[names.Length - 1]);
				PropertyInfo property = field == null ? type.GetProperty(names[names.Length - 1]) : null;
				Type valueType = field != null ? field.FieldType : property != null ? property.PropertyType : null;
				if (valueType == null || typeof(Object).IsAssignableFrom(valueType) != references)
					continue;
				object converted = references ? Reference(component.transform, value.Value, valueType, roots) : valueType.IsEnum ? Enum.Parse(valueType, value.Value) : valueType == typeof(string[]) ? value.Value.Split(' ') : valueType.IsArray ? Array.CreateInstance(valueType.GetElementType(), int.Parse(value.Value)) : valueType == typeof(Vector4) ? Vector(value.Value) : Convert.ChangeType(value.Value, valueType, System.Globalization.CultureInfo.InvariantCulture);
				if (field != null)
					field.SetValue(target, converted);
				else
					property.SetValue(target, converted);
			}
		}

		/// <summary>
		/// The entry a value's "FIELDn." names: the n-th of the component's array of a serializable class (the array grown to hold
		/// it), or null.
		/// </summary>
		static object Entry(Component component, string name)
		{
			string fieldName = name.TrimEnd("0123456789".ToCharArray());
			FieldInfo field = component.GetType().GetField(fieldName);
			if (field == null || !field.FieldType.IsArray || fieldName == name)
				return null;
			int index = int.Parse(name.Substring(fieldName.Length));
			Type entryType = field.FieldType.GetElementType();
			Array entries = (Array)field.GetValue(component) ?? Array.CreateInstance(entryType, 0);
			if (entries.Length <= index)
			{
				Array grown = Array.CreateInstance(entryType, index + 1);
				Array.Copy(entries, grown, entries.Length);
				field.SetValue(component, entries = grown);
			}
			if (entries.GetValue(index) == null)
				entries.SetValue(SerializedDefault(entryType, 0), index);
			return entries.GetValue(index);
		}

		/// <summary>
		/// An object the scene sets a reference field to: a registered prefab (an asset) of that path, else the nearest object
		/// above (or the object itself) of that name, else the object's child of that name (a list's blank row bears the name its
		/// rows are called by), else the first of that name under the scene's other roots; as the field's type. A clip the scene
		/// names is one of the object's animation clips, a frame long, so that it plays and sends its events (the clips the scene
		/// leaves unnamed are blank and over at once).
		/// </summary>
		static object Reference(Transform transform, string name, Type type, List<GameObject> roots)
		{
			if (type == typeof(AnimationClip))
			{
				AnimationClip clip = new AnimationClip { name = name, length = FrameStep };
				transform.GetComponent<Animation>().AddClip(clip, name);
				return clip;
			}
			if (prefabs.ContainsKey(name))
				transform = BuildPrefab(name).transform;
			else
			{
				Transform start = transform;
				for (; transform != null && transform.name != name; transform = transform.parent)
				{
				}
				transform = transform ?? start.SelfAndDescendants().FirstOrDefault(descendant => descendant.name == name)
					?? roots.SelectMany(root => root.transform.SelfAndDescendants()).FirstOrDefault(descendant => descendant.name == name);
			}
			return transform == null ? null : type == typeof(GameObject) ? (object)transform.gameObject : type == typeof(Transform) ? transform : transform.GetComponent(type);
		}

		/// <summary>
		/// A described Vector4 value: its four numbers separated by spaces.
		/// </summary>
		static Vector4 Vector(string value)
		{
			float[] numbers = value.Split(' ').Select(number => float.Parse(number, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			return new Vector4(numbers[0], numbers[1], numbers[2], numbers[3]);
		}

		/// <summary>
		/// Unity leaves an unassigned reference field null, but here each unset serialized object
		/// field is filled. It takes a scene script of its type, a child named after the field, or
		/// a new blank child. An array with nothing described gets BlankArrayLength blanks, and
		/// blanks are themselves wired only while below WireDepth.
		/// </summary>
		static void WireFields(MonoBehaviour script, int depth, List<MonoBehaviour> sceneScripts)
		{
			for (Type type = script.GetType(); type != null && type.Assembly != typeof(EngineHost).Assembly; type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(InstanceMembers))
				{
					if (!Cloning.IsSerialized(field) || script.gameObject.unsetFields.Contains(field.Name))
						continue;
					Type fieldType = field.FieldType;
					Type elementType = fieldType.IsArray ? fieldType.GetElementType() : fieldType;
					object current = field.GetValue(script);
					if (!typeof(Object).IsAssignableFrom(elementType))
					{
						if (current == null)
							field.SetValue(script, SerializedDefault(fieldType, 0));
						continue;
					}
					if (elementType == typeof(Object) || elementType.IsAbstract && elementType != typeof(Collider))
						continue;
					int described = 0;
					while (Described(script, field.Name + described) != null)
						described++;
					// An array the script starts with room in but no objects takes the objects the scene describes for it.
					bool emptyRoom = current is Array && ((Array)current).Cast<object>().All(element => element == null) && (((Array)current).Length == 0 || described > 0);
					if (current != null && !emptyRoom)
						continue;
					MonoBehaviour[] existing = sceneScripts.Where(s => s.GetType() == elementType && elementType.Assembly == script.GetType().Assembly).ToArray();
					if (fieldType.IsArray && described == 0 && existing.Length > 0)
					{
						Array found = Array.CreateInstance(elementType, existing.Length);
						Array.Copy(existing, found, existing.Length);
						field.SetValue(script, found);
					}
					else if (fieldType.IsArray)
					{
						Array blanks = Array.CreateInstance(elementType, described > 0 ? described : BlankArrayLength);
						for (int i = 0; i < blanks.Length; i++)
							blanks.SetValue(Blank(script, field.Name + i, elementType, depth, sceneScripts), i);
						field.SetValue(script, blanks);
					}
					else
						field.SetValue(script, Blank(script, field.Name, fieldType, depth, sceneScripts));
				}
		}

		/// <summary>
		/// What a scene holds in a serialized field it leaves unset: an empty string, array or list, or a serializable class's
		/// instance with the same in its own fields.
		/// </summary>
		static object SerializedDefault(Type type, int depth)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly || depth >= SerializationDepth || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			object instance = Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Cloning.IsSerialized(field) && field.GetValue(instance) == null && !typeof(Object).IsAssignableFrom(field.FieldType))
					field.SetValue(instance, SerializedDefault(field.FieldType, depth + 1));
			return instance;
		}

		static Transform Described(MonoBehaviour script, string name)
		{
			return script.transform.SelfAndDescendants().Skip(1).FirstOrDefault(t => t.name == name && !t.gameObject.isBlank);
		}

		static object Blank(MonoBehaviour script, string name, Type type, int depth, List<MonoBehaviour> sceneScripts)
		{
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
				return Resources.Placeholder(name, type);
			Transform described = Described(script, name);
			if (described != null)
				return type == typeof(GameObject) ? (object)described.gameObject : described.GetComponent(type);
			MonoBehaviour existing = type.Assembly == script.GetType().Assembly ? sceneScripts.FirstOrDefault(s => s.GetType() == type) : null;
			if (existing != null)
				return existing;
			GameObject blank = new GameObject(name, true);
			blank.isAsset = false;
			blank.isBlank = true;
			if (!script.transform.root.gameObject.isAsset)
				Register(blank);
			blank.SetActiveQuietly(false);
			blank.transform.SetParent(script.transform, false);
			Component component = blank.transform;
			if (type != typeof(GameObject) && type != typeof(Transform) && type != typeof(Component))
				component = blank.AddComponent(type == typeof(Collider) ? typeof(BoxCollider) : type);
			if (component is MonoBehaviour && depth + 1 < WireDepth)
				WireFields((MonoBehaviour)component, depth + 1, sceneScripts);
			blank.SetActiveQuietly(true);
			return type == typeof(GameObject) ? blank : type.IsInstanceOfType(component) ? component : null;
		}

		internal static void Activate(GameObject gameObject)
		{
			foreach (Animation animation in gameObject.components.OfType<Animation>().Where(a => a.enabled && a.playAutomatically && gameObject.activeInHierarchy))
				animation.Play();
			foreach (Transform child in gameObject.transform.children.Where(child => child.gameObject.wakesFirst && child.gameObject.activeSelf).ToList())
				Activate(child.gameObject);
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (!gameObject.activeInHierarchy || behaviour.destroyed)
					return;
				if (!behaviour.awoken)
					Wake(behaviour);
				else if (behaviour.enabled)
					Call(behaviour, "OnEnable");
			}
			foreach (Transform child in gameObject.transform.children.ToList())
				if (child.gameObject.activeSelf && !child.gameObject.wakesFirst)
					Activate(child.gameObject);
		}

		static void Deactivate(GameObject gameObject)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				StopCoroutines(behaviour, c => true);
				if (behaviour.awoken && behaviour.enabled)
					Call(behaviour, "OnDisable");
			}
			foreach (Transform child in gameObject.transform.children.ToList())
				if (child.gameObject.activeSelf)
					Deactivate(child.gameObject);
		}

		internal static void ActivationChanged(GameObject gameObject, bool active)
		{
			if (active)
				Activate(gameObject);
			else
				Deactivate(gameObject);
		}

		internal static void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.awoken)
				return;
			behaviour.awoken = true;
			Call(behaviour, "Awake");
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
				Call(behaviour, "OnEnable");
		}

		internal static void EnabledChanged(Behaviour component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || !behaviour.gameObject.activeInHierarchy)
				return;
			if (!behaviour.awoken)
				Wake(behaviour);
			else
				Call(behaviour, behaviour.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object target, float delay)
		{
			if (target != null)
				pendingDestroys.Add(new KeyValuePair<Object, float>(target, Time.time + delay));
		}

		internal static void DestroyNow(Object target)
		{
			if (ReferenceEquals(target, null) || target.destroyed)
				return;
			GameObject gameObject = target as GameObject;
			Component component = target as Component;
			if (gameObject == null && component == null)
			{
				target.destroyed = true;
				return;
			}
			if (component is Transform)
				gameObject = component.gameObject;
			List<GameObject> doomed = gameObject != null ? gameObject.transform.SelfAndDescendants().Select(t => t.gameObject).ToList() : new List<GameObject>();
			List<Component> components = gameObject != null ? doomed.SelectMany(g => g.components).ToList() : new List<Component> { component };
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
			{
				StopCoroutines(behaviour, c => true);
				CancelInvokes(behaviour, null);
				if (behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "OnDisable");
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
				if (behaviour.awoken)
					Call(behaviour, "OnDestroy");
			foreach (Component doomedComponent in components)
				doomedComponent.destroyed = true;
			if (gameObject == null)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			foreach (GameObject doomedObject in doomed)
			{
				doomedObject.destroyed = true;
				objects.Remove(doomedObject);
			}
			if (gameObject.transform.parent != null)
				gameObject.transform.parent.children.Remove(gameObject.transform);
		}

		internal static object Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), methodName).FirstOrDefault(m => m.GetParameters().Length == 0);
			return method == null ? null : Invoke(behaviour, method, new object[0]);
		}

		internal static object CallMethod(MonoBehaviour behaviour, string methodName, object value, bool logMissing)
		{
			MethodInfo[] methods = FindMethod(behaviour.GetType(), methodName);
			MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && Parameter(m).IsInstanceOfType(value))
				?? methods.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? methods.FirstOrDefault(m => m.GetParameters().Length == 1);
			if (method == null)
			{
				if (logMissing)
					Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] arguments = method.GetParameters().Length == 0 ? new object[0] : new[] { Argument(Parameter(method), value) };
			return Invoke(behaviour, method, arguments);
		}

		/// <summary>
		/// A message method's one parameter type; a ref parameter takes the value of its element type.
		/// </summary>
		static Type Parameter(MethodInfo method)
		{
			Type type = method.GetParameters()[0].ParameterType;
			return type.IsByRef ? type.GetElementType() : type;
		}

		static object Argument(Type parameterType, object value)
		{
			if (value == null || parameterType.IsInstanceOfType(value))
				return value ?? (parameterType.IsValueType ? Activator.CreateInstance(parameterType) : null);
			return Convert.ChangeType(value, parameterType);
		}

		static object Invoke(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
		{
			try
			{
				return method.Invoke(behaviour, arguments);
			}
			catch (TargetInvocationException exception)
			{
				Debug.LogException(exception.InnerException ?? exception);
				return null;
			}
		}

		static MethodInfo[] FindMethod(Type type, string methodName)
		{
			string key = type.AssemblyQualifiedName + ":" + methodName;
			MethodInfo[] found;
			if (!methodCache.TryGetValue(key, out found))
			{
				List<MethodInfo> methods = new List<MethodInfo>();
				for (Type current = type; current != null && current != typeof(MonoBehaviour); current = current.BaseType)
					methods.AddRange(current.GetMethods(InstanceMembers).Where(m => m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
				methodCache[key] = found = methods.ToArray();
			}
			return found;
		}

		internal static bool Message(GameObject gameObject, string methodName, object value)
		{
			bool received = false;
			if (!gameObject.activeInHierarchy)
				return false;
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (behaviour.destroyed || FindMethod(behaviour.GetType(), methodName).Length == 0)
					continue;
				received = true;
				IEnumerator routine = CallMethod(behaviour, methodName, value, false) as IEnumerator;
				if (routine != null)
					StartCoroutine(behaviour, routine, methodName);
			}
			return received;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				coroutine.done = true;
				return coroutine;
			}
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		static void Step(Coroutine coroutine)
		{
			coroutine.lastStepFrame = Time.frameCount;
			bool moved;
			try
			{
				moved = coroutine.routine.MoveNext();
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
				moved = false;
			}
			if (!moved || coroutine.done)
			{
				coroutine.done = true;
				coroutines.Remove(coroutine);
				return;
			}
			object yielded = coroutine.routine.Current;
			coroutine.waitingFor = yielded;
			if (yielded is WaitForSeconds)
				coroutine.resumeTime = Time.time + ((WaitForSeconds)yielded).seconds;
			else if (yielded is IEnumerator)
				coroutine.waitingFor = StartCoroutine(coroutine.owner, (IEnumerator)yielded, null);
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (coroutine.done || !coroutines.Contains(coroutine))
					continue;
				object waitingFor = coroutine.waitingFor;
				bool ready;
				if (waitingFor is WaitForEndOfFrame)
					ready = endOfFrame;
				else if (endOfFrame || coroutine.lastStepFrame == Time.frameCount)
					ready = false;
				else if (waitingFor is WaitForSeconds)
					ready = Time.time >= coroutine.resumeTime;
				else if (waitingFor is Coroutine)
					ready = ((Coroutine)waitingFor).done;
				else if (waitingFor is WWW)
					ready = ((WWW)waitingFor).isDone;
				else if (waitingFor is AsyncOperation)
					ready = ((AsyncOperation)waitingFor).isDone;
				else
					ready = true;
				if (ready)
					Step(coroutine);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine coroutine in coroutines.Where(c => c.owner == (object)owner && match(c)).ToList())
			{
				coroutine.done = true;
				coroutines.Remove(coroutine);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay, float repeatRate)
		{
			invocations.Add(new Invocation { Owner = owner, MethodName = methodName, Time = Time.time + delay, RepeatRate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			invocations.RemoveAll(i => i.Owner == (object)owner && (methodName == null || i.MethodName == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return invocations.Any(i => i.Owner == (object)owner && (methodName == null || i.MethodName == methodName));
		}

		static void RunInvocations()
		{
			foreach (Invocation invocation in invocations.Where(i => i.Time <= Time.time).ToList())
			{
				if (!invocations.Contains(invocation))
					continue;
				if (invocation.RepeatRate > 0f)
					invocation.Time += invocation.RepeatRate;
				else
					invocations.Remove(invocation);
				if (!invocation.Owner.destroyed)
					CallMethod(invocation.Owner, invocation.MethodName, null, false);
			}
		}

		/// <summary>
		/// Any new non-empty name gets the next index from 8 upward, in order of first use. In
		/// Unity, layer names and indices come from the project's settings instead.
		/// </summary>
		internal static int LayerIndex(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			if (!layers.Contains(layerName))
				layers.Add(layerName);
			return 8 + layers.IndexOf(layerName);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// No smoothing is done, unlike Unity.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		/// <summary>
		/// Both clocks advance by the given fixed step, not by measured wall-clock time as in
		/// Unity. With FrameStep 1/30 and timeScale 0.5, realtimeSinceStartup gains 1/30 and time
		/// gains 1/60.
		/// </summary>
		internal static void Advance(float step)
		{
			frameCount++;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		/// <summary>
		/// Moves the real-time clock on to the given time (never back).
		/// </summary>
		internal static void PassRealtime(float realtime)
		{
			realtimeSinceStartup = Math.Max(realtimeSinceStartup, realtime);
		}

		internal static void Reset()
		{
			time = deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
