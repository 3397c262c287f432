// Part of a plain stand-in for the Unity engine, written for this project from what its scripts call;
// not the engine's code. Objects, GameObjects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	internal string objectName = "";
	internal bool destroyed;

	public virtual string name { get => objectName; set => objectName = value; }

	internal virtual bool Dead => destroyed;

	public static bool operator ==(Object a, Object b)
	{
		bool aNull = (object)a == null || a.Dead;
		bool bNull = (object)b == null || b.Dead;
		if (aNull || bNull) return aNull && bNull;
		return ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) => !(a == b);

	public static implicit operator bool(Object o) => o != null;

	public override bool Equals(object other) => ReferenceEquals(this, other);

	public override int GetHashCode() => base.GetHashCode();

	public override string ToString() => name;

	public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);

	public static void Destroy(Object obj) => Engine.Destroy(obj, 0);

	public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

	public static Object FindObjectOfType(Type type) => Engine.SceneComponents().FirstOrDefault(type.IsInstanceOfType);

	public static Object[] FindObjectsOfType(Type type) => Engine.SceneComponents().Where(type.IsInstanceOfType).ToArray();
}

public sealed class GameObject : Object
{
	internal readonly List<Component> components = new List<Component>();
	internal bool prefab;
	private readonly Transform ownTransform;

	/// <summary>
	/// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
	/// project's tag list is set, or is searched for with FindWithTag.
	/// </summary>
	public string tag { get; set; } = "Untagged";

	public Transform transform => ownTransform;

	public GameObject(string name)
	{
		objectName = name;
		ownTransform = new Transform();
		Attach(ownTransform);
		Engine.objects.Add(this);
	}

	// In the scene: not destroyed and not part of a prefab.
	internal bool InScene
	{
		get
		{
			if (destroyed) return false;
			var t = ownTransform;
			while (t.parentTransform is not null) t = t.parentTransform;
			return !t.gameObject.prefab;
		}
	}

	internal void Attach(Component c)
	{
		c.owner = this;
		components.Add(c);
	}

	public Component AddComponent(Type type)
	{
		foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			foreach (var needed in new[] { require.m_Type0, require.m_Type1 })
				if (needed != null && GetComponent(needed) == null) AddComponent(needed);
		var c = (Component)Activator.CreateInstance(type, true);
		Engine.FillSerialized(c);
		Attach(c);
		if (InScene && !Engine.loading) Engine.Wake(c);
		return c;
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(string className)
	{
		var type = Engine.FindType(className);
		if (type == null)
		{
			Debug.LogError("AddComponent: no script named " + className);
			return null;
		}
		return AddComponent(type);
	}

	public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

	public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

	public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

	public T GetComponentInChildren<T>() where T : Component
	{
		var own = GetComponent<T>();
		if (own != null) return own;
		foreach (var child in ownTransform.children)
		{
			var found = child.gameObject.GetComponentInChildren<T>();
			if (found != null) return found;
		}
		return null;
	}

	public void SendMessage(string methodName, object value)
	{
		foreach (var c in components.OfType<MonoBehaviour>().ToList())
			if (!c.Dead) Engine.Call(c, methodName, value);
	}

	/// <summary>
	/// Only a whole name matches here; Unity's GameObject.Find reads a name containing '/' as a
	/// path through the hierarchy.
	/// </summary>
	public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(o => o.name == name);

	public static GameObject FindWithTag(string tag) => Engine.Scene().FirstOrDefault(o => o.tag == tag);

	public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene().Where(o => o.tag == tag).ToArray();

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
}

public class Component : Object
{
	internal GameObject owner;

	public GameObject gameObject => owner;

	public Transform transform => owner.transform;

	public override string name { get => owner.name; set => owner.name = value; }

	public string tag { get => owner.tag; set => owner.tag = value; }

	internal override bool Dead => destroyed || owner is null || owner.destroyed;

	public Component GetComponent(Type type) => owner.GetComponent(type);

	public T GetComponent<T>() where T : Component => owner.GetComponent<T>();

	public Component GetComponent(string type) => owner.GetComponent(type);

	public T GetComponentInChildren<T>() where T : Component => owner.GetComponentInChildren<T>();

	public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
	public Renderer renderer => GetComponent<Renderer>();
	public Animation animation => GetComponent<Animation>();
	public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	public Collider collider => GetComponent<Collider>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
	internal bool awoken;
	internal bool started;

	public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

	public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
	internal Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform>();
	private Vector3 ownPosition;
	private Quaternion ownRotation = Quaternion.identity;

	public Vector3 localScale = Vector3.one;

	public Vector3 localPosition { get => ownPosition; set => ownPosition = value; }

	public Quaternion localRotation { get => ownRotation; set => ownRotation = value; }

	// A new parent keeps the world position and rotation.
	public Transform parent
	{
		get => parentTransform;
		set
		{
			var p = position;
			var r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = p;
			rotation = r;
		}
	}

	private Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

	public Vector3 position
	{
		get => parentTransform == null ? ownPosition : parentTransform.TransformPoint(ownPosition);
		set => ownPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
	}

	public Quaternion rotation
	{
		get => parentTransform == null ? ownRotation : parentTransform.rotation * ownRotation;
		set => ownRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
	}

	public Vector3 eulerAngles => rotation.eulerAngles;

	public Vector3 forward
	{
		get => rotation * Vector3.forward;
		set => rotation = Quaternion.LookRotation(value);
	}

	public Vector3 right => rotation * Vector3.right;

	public Vector3 up => rotation * Vector3.up;

	public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

	public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

	public Vector3 InverseTransformPoint(Vector3 point)
	{
		var local = Quaternion.Inverse(rotation) * (point - position);
		var s = lossyScale;
		return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
	}

	// Rotates in local space by Euler angles in degrees.
	public void Rotate(Vector3 eulerAngles) => ownRotation = ownRotation * Quaternion.Euler(eulerAngles);

	public bool IsChildOf(Transform parent)
	{
		for (var t = this; t is not null; t = t.parentTransform)
			if (ReferenceEquals(t, parent)) return true;
		return false;
	}

	public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
}
