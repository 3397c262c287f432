// Part of a plain stand-in for the Unity engine, written for this project from what its scripts call;
// not the engine's code. Engine is the host's side: it keeps the scene, loads the levels that the host
// registers, and runs the frames; Time, Input, Screen, Application, Debug and Random are what the
// scripts read of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine;

public static class Engine
{
	// What one OnGUI call drew: a texture or a label's text, at its screen rect.
	public class Drawn
	{
		public Rect rect;
		public Texture texture;
		public string text;
	}

	private class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public double wakeAt;
		public int frame;
	}

	public const float fixedStep = 0.02f;

	// False once Application.Quit has been called.
	public static bool running = true;
	public static int frameCount;
	public static readonly List<string> errors = new List<string>();
	public static readonly List<Drawn> gui = new List<Drawn>();

	internal static double now;
	internal static bool loading;
	internal static readonly List<GameObject> objects = new List<GameObject>();

	private static bool inFrame;
	private static string pendingLevel;
	private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
	private static readonly List<Routine> routines = new List<Routine>();
	private static readonly List<(Object target, double time)> destroys = new List<(Object, double)>();
	private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	// Clears the scene, the levels, the clock, the input and the log.
	public static void Reset()
	{
		ClearScene();
		levels.Clear();
		errors.Clear();
		gui.Clear();
		now = 0;
		frameCount = 0;
		running = true;
		inFrame = false;
		pendingLevel = null;
		Input.Clear();
		Random.seed = 0;
		Application.loadedLevelName = "";
	}

	public static void RegisterLevel(string name, Action build) => levels[name] = build;

	// An object kept out of the scene: not found, not updated, never woken; Instantiate copies it in.
	public static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		go.prefab = true;
		return go;
	}

	internal static void LoadLevel(string name)
	{
		if (inFrame)
		{
			pendingLevel = name;
			return;
		}
		ClearScene();
		Application.loadedLevelName = name;
		loading = true;
		try { levels[name](); }
		finally { loading = false; }
		foreach (var b in Behaviours())
			if (!b.awoken) Wake(b);
	}

	private static void ClearScene()
	{
		foreach (var o in objects) o.destroyed = true;
		objects.Clear();
		routines.Clear();
		destroys.Clear();
	}

	// Runs frames until that much simulated time has passed or Application.Quit ends the run.
	public static void Run(float seconds)
	{
		var end = now + seconds - 1e-6;
		while (running && now < end) Frame();
	}

	public static void Frame()
	{
		inFrame = true;
		frameCount++;
		// Unlike Unity, each frame is exactly one fixed step of 0.02 s: FixedUpdate and Update run
		// once each per frame, and frame 50 ends at time 1.00.
		now = frameCount * (double)fixedStep;
		foreach (var b in Behaviours())
			if (b.awoken && !b.started && !b.Dead)
			{
				b.started = true;
				Call(b, "Start", null);
			}
		Each("FixedUpdate");
		foreach (var body in SceneComponents().OfType<Rigidbody>().ToList())
		{
			if (!body.isKinematic)
			{
				// Only the added forces, divided by mass, move a body. Unlike Unity there is no
				// gravity, drag or collision here, and the rotation never changes.
				body.velocity += body.force / body.mass * fixedStep;
				body.transform.position += body.velocity * fixedStep;
			}
			body.force = Vector3.zero;
		}
		Each("Update");
		foreach (var r in routines.ToList())
			if (!r.owner.Dead && r.frame < frameCount && now + 1e-6 >= r.wakeAt) Step(r);
		gui.Clear();
		GUI.Begin();
		Each("OnGUI");
		foreach (var d in destroys.Where(d => d.time <= now + 1e-6).ToList())
		{
			destroys.Remove(d);
			Remove(d.target);
		}
		routines.RemoveAll(r => r.owner.Dead);
		Input.EndFrame();
		inFrame = false;
		if (pendingLevel != null)
		{
			var level = pendingLevel;
			pendingLevel = null;
			LoadLevel(level);
		}
	}

	private static void Each(string method)
	{
		foreach (var b in Behaviours())
			if (b.started && !b.Dead) Call(b, method, null);
	}

	internal static IEnumerable<GameObject> Scene() => objects.Where(o => o.InScene).ToList();

	internal static List<Component> SceneComponents() => Scene().SelectMany(o => o.components.Where(c => !c.destroyed)).ToList();

	private static List<MonoBehaviour> Behaviours() => SceneComponents().OfType<MonoBehaviour>().ToList();

	internal static void Wake(Component c)
	{
		if (c is not MonoBehaviour b) return;
		b.awoken = true;
		Call(b, "Awake", null);
		Call(b, "Main", null);
	}

	// Calls a script's own method by name, public or private, as the engine does.
	internal static void Call(MonoBehaviour b, string name, object value)
	{
		var type = b.GetType();
		if (!methods.TryGetValue((type, name), out var method))
		{
			for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = method;
		}
		if (method == null) return;
		try
		{
			method.Invoke(b, method.GetParameters().Length == 1 ? new[] { value } : null);
		}
		catch (TargetInvocationException e)
		{
			Debug.LogError(type.Name + "." + name + ": " + e.InnerException);
		}
	}

	internal static Type FindType(string name) =>
		AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
			.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
			.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

	internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
	{
		var r = new Routine { owner = owner, body = body };
		routines.Add(r);
		Step(r);
		return new Coroutine();
	}

	private static void Step(Routine r)
	{
		bool more;
		try { more = r.body.MoveNext(); }
		catch (Exception e)
		{
			Debug.LogError(r.owner.GetType().Name + " coroutine: " + e);
			more = false;
		}
		if (!more)
		{
			routines.Remove(r);
			return;
		}
		r.frame = frameCount;
		r.wakeAt = now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
	}

	internal static void Destroy(Object target, float delay)
	{
		if ((object)target != null) destroys.Add((target, now + delay));
	}

	private static void Remove(Object target)
	{
		if (target is Component c)
		{
			c.destroyed = true;
			c.owner.components.Remove(c);
		}
		else if (target is GameObject go && !go.destroyed)
		{
			go.transform.parentTransform?.children.Remove(go.transform);
			RemoveTree(go);
		}
	}

	private static void RemoveTree(GameObject go)
	{
		go.destroyed = true;
		objects.Remove(go);
		foreach (var child in go.transform.children) RemoveTree(child.gameObject);
	}

	// Copies the whole hierarchy of the original's GameObject: each component made anew, its serialized
	// fields copied, references into the hierarchy pointed at the copies.
	internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
	{
		var source = original as GameObject ?? ((Component)original).gameObject;
		var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		var copy = Clone(source, map);
		copy.name = source.name + "(Clone)";
		foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform))
			foreach (var field in SerializedFields(pair.Key.GetType()))
				field.SetValue(pair.Value, MapValue(field.GetValue(pair.Key), map));
		if (position.HasValue)
		{
			copy.transform.position = position.Value;
			copy.transform.rotation = rotation.Value;
		}
		if (!loading)
			foreach (var c in map.Values.OfType<Component>().ToList())
				if (!c.Dead && c.owner.InScene) Wake(c);
		return map[original];
	}

	private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
	{
		var copy = new GameObject(source.name) { tag = source.tag };
		map[source] = copy;
		map[source.transform] = copy.transform;
		copy.transform.localPosition = source.transform.localPosition;
		copy.transform.localRotation = source.transform.localRotation;
		copy.transform.localScale = source.transform.localScale;
		foreach (var c in source.components.Where(c => c is not Transform && !c.destroyed))
		{
			var made = (Component)Activator.CreateInstance(c.GetType(), true);
			copy.Attach(made);
			map[c] = made;
		}
		foreach (var child in source.transform.children)
		{
			var t = Clone(child.gameObject, map).transform;
			t.parentTransform = copy.transform;
			copy.transform.children.Add(t);
		}
		return copy;
	}

	private static object MapValue(object value, Dictionary<Object, Object> map)
	{
		if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
		if (value is Array array)
		{
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
			return copy;
		}
		return value;
	}

	private static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.IsPublic && !f.IsNotSerialized) yield return f;
	}

	// As the engine's serializer leaves them: no null arrays, strings or serializable class fields.
	internal static void FillSerialized(Component c)
	{
		foreach (var f in SerializedFields(c.GetType()))
		{
			if (f.GetValue(c) != null) continue;
			var t = f.FieldType;
			if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			else if (t == typeof(string)) f.SetValue(c, "");
			else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				f.SetValue(c, Activator.CreateInstance(t));
		}
	}
}

public class Time
{
	/// <summary>
	/// Unlike Unity, deltaTime never varies; it equals fixedDeltaTime, 0.02.
	/// </summary>
	public static float deltaTime => Engine.fixedStep;
	public static float fixedDeltaTime => Engine.fixedStep;
	/// <summary>
	/// Simulated time here, not wall-clock time as in Unity.
	/// </summary>
	public static float realtimeSinceStartup => (float)Engine.now;
}

// The host sets the keys, axes, buttons and the pointer; a key or the pointer goes down for one frame.
public static class Input
{
	private static readonly HashSet<string> held = new HashSet<string>();
	private static readonly HashSet<string> down = new HashSet<string>();
	private static readonly HashSet<string> buttons = new HashSet<string>();
	private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	public static Vector2 pointer;
	public static bool pointerHeld { get; private set; }
	public static bool pointerDown { get; private set; }

	public static bool GetKeyDown(string name) => down.Contains(name);

	/// <summary>
	/// Unity smooths keyboard axes; here the value the host set comes back at once, and an axis
	/// that was never set gives 0.
	/// </summary>
	public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;

	public static bool GetButton(string name) => buttons.Contains(name);

	public static void SetKey(string name, bool pressed)
	{
		if (!pressed) held.Remove(name);
		else if (held.Add(name)) down.Add(name);
	}

	public static void SetAxis(string name, float value) => axes[name] = value;

	public static void SetButton(string name, bool pressed)
	{
		if (pressed) buttons.Add(name);
		else buttons.Remove(name);
	}

	// The pointer in GUI coordinates (from the top left).
	public static void SetPointer(Vector2 position, bool pressed)
	{
		pointer = position;
		pointerDown |= pressed && !pointerHeld;
		pointerHeld = pressed;
	}

	internal static void EndFrame()
	{
		down.Clear();
		pointerDown = false;
	}

	internal static void Clear()
	{
		held.Clear();
		down.Clear();
		buttons.Clear();
		axes.Clear();
		pointerHeld = pointerDown = false;
	}
}

public static class Screen
{
	/// <summary>
	/// The host can set these here; in Unity they are read-only.
	/// </summary>
	public static int width { get; set; } = 1280;
	public static int height { get; set; } = 720;
}

public static class Application
{
	public static string loadedLevelName { get; internal set; } = "";

	public static void Quit() => Engine.running = false;

	// Clears the scene and runs the builder that the host registered under that name (at the end
	// of the frame when a script calls it).
	public static void LoadLevel(string name) => Engine.LoadLevel(name);
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);

	public static void LogError(object message)
	{
		Console.WriteLine("Error: " + message);
		Engine.errors.Add(message?.ToString());
	}
}

public static class Random
{
	/// <summary>
	/// Built on System.Random, so a given seed yields other numbers than Unity's generator would.
	/// </summary>
	private static System.Random generator = new System.Random(0);
	private static int currentSeed;

	public static int seed
	{
		get => currentSeed;
		set
		{
			currentSeed = value;
			generator = new System.Random(value);
		}
	}

	// The int form leaves max out; the float form may give max itself.
	public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

	public static float Range(float min, float max) => min + (max - min) * (generator.Next(0, (1 << 24) + 1) / (float)(1 << 24));
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
	internal readonly float seconds;

	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public sealed class Coroutine : YieldInstruction { }
