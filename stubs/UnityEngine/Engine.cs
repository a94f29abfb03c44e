// Stand-in for the engine's player loop: the host's Engine class (frames of 1/30 s, levels, load
// mode, prefabs, reset), the life cycle found by reflection (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable), SendMessage delivery, coroutines over game time, and the
// static services Time, Screen, Input, Application, Debug and Random. Exceptions thrown by script
// calls are printed ("Exception: <Type>: message") and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The host builds the level that LoadLevel names ("0".."4" or a scene name).
		public static Action<string> BuildLevel;
		public static bool QuitRequested;

		internal const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static string levelName = "";
		internal static double gameTime;
		internal static double realTime;
		internal static int frameCount;
		internal static float deltaTime = FrameTime;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly Assembly engine = typeof(Engine).Assembly;
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> callCache = new Dictionary<(Type, string), MethodInfo>();

		// Scene root objects in creation order.
		public static IEnumerable<GameObject> Roots
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in scene)
				{
					if (!go.destroyed && go.transform.parentTransform == null)
					{
						roots.Add(go);
					}
				}
				return roots;
			}
		}

		// One frame: Start (for scripts not started yet), Update, coroutines, animations, LateUpdate,
		// end-of-frame coroutines, destroys, then a level asked for by LoadLevel.
		public static void Frame()
		{
			frameCount++;
			deltaTime = FrameTime * Time.timeScale;
			gameTime += deltaTime;
			realTime += FrameTime;
			down = pressed;
			pressed = new HashSet<KeyCode>();

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in scene)
			{
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						behaviours.Add(mb);
					}
				}
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.live && !mb.started)
				{
					mb.started = true;
					IEnumerator routine = Call(mb, "Start") as IEnumerator;
					if (routine != null)
					{
						mb.StartCoroutine(routine);
					}
				}
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.live && mb.started)
				{
					Call(mb, "Update");
				}
			}
			RunCoroutines(false);
			foreach (GameObject go in scene.ToArray())
			{
				if (!go.destroyed && go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						Animation a = c as Animation;
						if (a != null && a.enabled)
						{
							a.Advance(deltaTime);
						}
					}
				}
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.live && mb.started)
				{
					Call(mb, "LateUpdate");
				}
			}
			RunCoroutines(true);
			ProcessDestroys();
			if (pendingLevel != null)
			{
				LoadPendingLevel();
			}
			down.Clear();
		}

		// Frames until that much game time has passed (or Quit was asked for).
		public static void Run(float seconds)
		{
			double elapsed = 0;
			while (elapsed + 1e-6 < seconds && !QuitRequested)
			{
				Frame();
				elapsed += Time.timeScale > 0f ? deltaTime : FrameTime;
			}
		}

		// GetKeyDown(key) is true during the next frame.
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		internal static bool IsDown(KeyCode key)
		{
			return down.Contains(key);
		}

		// While loading, Awake and OnEnable of new scripts wait (the host sets fields first, as a
		// scene file would); EndLoad runs them for all scene objects in creation order.
		public static void BeginLoad()
		{
			loading = true;
		}

		public static void EndLoad()
		{
			loading = false;
			foreach (GameObject go in scene.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!go.live || !go.activeInHierarchy)
					{
						break;
					}
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && !mb.awoken)
					{
						Awaken(mb);
					}
				}
			}
		}

		// A prefab: out of the scene, no life cycle, not found; Instantiate of it makes scene objects.
		public static void MakeAsset(GameObject go)
		{
			if (Object.IsNull(go))
			{
				return;
			}
			Transform t = go.transform;
			if (t.parentTransform != null)
			{
				t.parentTransform.children.Remove(t);
				t.parentTransform = null;
			}
			MarkAsset(go);
		}

		internal static void MarkAsset(GameObject go)
		{
			foreach (GameObject o in Tree(go))
			{
				o.asset = true;
				Stop(o);
			}
			scene.RemoveAll(o => o.asset);
		}

		// The object's scripts stop: no more calls, no coroutines.
		static void Stop(GameObject go)
		{
			foreach (Component c in go.components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					mb.live = false;
					StopCoroutines(mb);
				}
			}
		}

		// Clears the scene (without script calls), time, keys, the quit flag and a pending level;
		// also screen size, time scale, the random seed (0) and the caches
		// of resources and player prefs (read again at next use).
		public static void Reset()
		{
			foreach (GameObject go in scene)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						mb.live = false;
					}
				}
			}
			foreach (Coroutine co in coroutines)
			{
				co.finished = true;
			}
			scene.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			loading = false;
			pendingLevel = null;
			levelName = "";
			QuitRequested = false;
			pressed.Clear();
			down.Clear();
			gameTime = 0;
			realTime = 0;
			frameCount = 0;
			deltaTime = FrameTime;
			Time.timeScale = 1f;
			Screen.SetResolution(1024, 768, true);
			Random.InitState(0);
			Resources.Forget();
			PlayerPrefs.Forget();
		}

		// ---- life cycle ----

		internal static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			Enable(mb);
		}

		internal static void Enable(MonoBehaviour mb)
		{
			if (!mb.live && mb.enabledFlag && !mb.destroyed && mb.owner.live && mb.owner.activeInHierarchy)
			{
				mb.live = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (mb.live)
			{
				mb.live = false;
				Call(mb, "OnDisable");
			}
		}

		// root (and the children that follow it) became active or inactive in the hierarchy.
		internal static void ActivationChanged(GameObject root, bool nowActive)
		{
			if (!root.live)
			{
				return;
			}
			List<GameObject> flipped = new List<GameObject>();
			CollectFlipped(root, flipped);
			foreach (GameObject go in flipped)
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed)
					{
						continue;
					}
					if (nowActive)
					{
						if (!go.live || !go.activeInHierarchy)
						{
							break;
						}
						if (!mb.awoken)
						{
							if (!loading)
							{
								Awaken(mb);
							}
						}
						else
						{
							Enable(mb);
						}
					}
					else
					{
						Disable(mb);
						StopCoroutines(mb);
					}
				}
			}
		}

		static void CollectFlipped(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
			{
				if (child.owner.active)
				{
					CollectFlipped(child.owner, list);
				}
			}
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(root);
			for (int i = 0; i < list.Count; i++)
			{
				foreach (Transform child in list[i].transform.children)
				{
					list.Add(child.owner);
				}
			}
			return list;
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] items = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in items)
				{
					DestroyNow(o);
				}
			}
			scene.RemoveAll(go => go.destroyed);
			coroutines.RemoveAll(co => co.finished);
		}

		// The scripts destroy game objects only.
		static void DestroyNow(Object o)
		{
			if (!o.destroyed)
			{
				DestroyTree((GameObject)o);
			}
		}

		// OnDisable for the tree's scripts; then the tree is gone.
		static void DestroyTree(GameObject root)
		{
			List<GameObject> tree = Tree(root);
			if (root.live)
			{
				foreach (GameObject go in tree)
				{
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null)
						{
							Disable(mb);
						}
					}
				}
			}
			Transform t = root.transform;
			if (t.parentTransform != null)
			{
				t.parentTransform.children.Remove(t);
				t.parentTransform = null;
			}
			foreach (GameObject go in tree)
			{
				Stop(go);
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
				go.destroyed = true;
			}
		}

		// The scene is cleared (OnDisable runs), then the host builds the level in load
		// mode, then Awake/OnEnable run.
		static void LoadPendingLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			for (int pass = 0; pass < 3 && scene.Exists(go => !go.destroyed); pass++)
			{
				foreach (GameObject go in scene.ToArray())
				{
					if (!go.destroyed && go.transform.parentTransform == null)
					{
						DestroyTree(go);
					}
				}
				ProcessDestroys();
			}
			levelName = name;
			BeginLoad();
			try
			{
				if (BuildLevel != null)
				{
					BuildLevel(name);
				}
				else
				{
					Debug.LogError("Level '" + name + "' cannot be built: Engine.BuildLevel is not set");
				}
			}
			catch (Exception e)
			{
				PrintException(e);
			}
			EndLoad();
		}

		// ---- script calls ----

		// Methods of that name with at most one parameter, declared by the script's classes (private
		// ones too), the most derived first.
		internal static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] methods;
			if (methodCache.TryGetValue((type, name), out methods))
			{
				return methods;
			}
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
					{
						list.Add(m);
					}
				}
			}
			methods = list.ToArray();
			methodCache[(type, name)] = methods;
			return methods;
		}

		// A life-cycle call: the parameterless method of that name, if the script has one.
		internal static object Call(MonoBehaviour mb, string name)
		{
			Type type = mb.GetType();
			MethodInfo method;
			if (!callCache.TryGetValue((type, name), out method))
			{
				foreach (MethodInfo m in Methods(type, name))
				{
					if (m.GetParameters().Length == 0)
					{
						method = m;
						break;
					}
				}
				callCache[(type, name)] = method;
			}
			return method == null ? null : Invoke(mb, method, null);
		}

		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				PrintException(e);
				return null;
			}
		}

		internal static void PrintException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
		}

		// SendMessage to one component: with the value when the method takes one parameter, without
		// it when it takes none; a method returning IEnumerator runs as a coroutine.
		internal static bool Deliver(Component c, string name, object value)
		{
			MethodInfo[] methods = Methods(c.GetType(), name);
			if (methods.Length == 0)
			{
				return false;
			}
			MethodInfo pick = null;
			object[] args = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (value != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
				{
					pick = m;
					args = new object[] { value };
					break;
				}
			}
			for (int i = 0; pick == null && i < methods.Length; i++)
			{
				if (methods[i].GetParameters().Length == 0)
				{
					pick = methods[i];
				}
			}
			for (int i = 0; pick == null && value == null && i < methods.Length; i++)
			{
				if (!methods[i].GetParameters()[0].ParameterType.IsValueType)
				{
					pick = methods[i];
					args = new object[] { null };
				}
			}
			if (pick == null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": the argument does not fit its parameter");
				return true;
			}
			IEnumerator routine = Invoke(c, pick, args) as IEnumerator;
			MonoBehaviour mb = c as MonoBehaviour;
			if (routine != null && mb != null)
			{
				mb.StartCoroutine(routine);
			}
			return true;
		}

		// ---- coroutines ----

		internal static void Step(Coroutine co)
		{
			bool more;
			co.running = true;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				PrintException(e);
				more = false;
			}
			co.running = false;
			if (co.finished)
			{
				Dispose(co);
				return;
			}
			if (!more)
			{
				co.finished = true;
				return;
			}
			co.wait = co.routine.Current;
			co.frame = frameCount;
			WaitForSeconds w = co.wait as WaitForSeconds;
			if (w != null)
			{
				co.until = gameTime + w.seconds;
			}
		}

		static bool Ready(Coroutine co)
		{
			object wait = co.wait;
			if (wait is WaitForEndOfFrame)
			{
				return true;
			}
			if (wait is WaitForSeconds)
			{
				return frameCount > co.frame && gameTime + 1e-6 >= co.until;
			}
			return frameCount > co.frame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.finished && (co.wait is WaitForEndOfFrame) == endOfFrame && Ready(co))
				{
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.finished);
		}

		// Stopping runs the routine's finally blocks.
		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (ReferenceEquals(co.owner, mb) && !co.finished)
				{
					co.finished = true;
					if (!co.running)
					{
						Dispose(co);
					}
				}
			}
		}

		static void Dispose(Coroutine co)
		{
			IDisposable d = co.routine as IDisposable;
			if (d != null)
			{
				try
				{
					d.Dispose();
				}
				catch (Exception e)
				{
					PrintException(e);
				}
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator routine;
		internal readonly MonoBehaviour owner;
		internal bool finished;
		internal bool running;
		internal object wait;
		internal int frame;
		internal double until;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner)
		{
			this.routine = routine;
			this.owner = owner;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public static class Screen
	{
		static int screenWidth = 1024;
		static int screenHeight = 768;

		public static int width { get { return screenWidth; } }
		public static int height { get { return screenHeight; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			screenWidth = width;
			screenHeight = height;
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.IsDown(key);
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index.ToString(CultureInfo.InvariantCulture);
		}

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		// The number of the level loaded; -1 for a level opened by a name that is not a number.
		public static int loadedLevel
		{
			get
			{
				int index;
				if (Engine.levelName == "")
				{
					return 0;
				}
				return int.TryParse(Engine.levelName, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) ? index : -1;
			}
		}


		public static void Quit()
		{
			Console.WriteLine("Application.Quit()");
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static RuntimePlatform platform
		{
			get
			{
				RuntimePlatform p;
				return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), true, out p) ? p : RuntimePlatform.Android;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage l;
				return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_SYSTEM_LANGUAGE"), true, out l) ? l : SystemLanguage.English;
			}
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}

	// Seeded (0 at start and after Engine.Reset), so runs repeat.
	public static class Random
	{
		static System.Random generator = new System.Random(0);

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}

	}
}
