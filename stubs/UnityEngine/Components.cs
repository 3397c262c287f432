// Part of a plain stand-in for the Unity engine, written for this project from what its scripts call;
// not the engine's code. The built-in components and assets keep their state for the host to read;
// nothing is drawn or played. Physics is plain: the ground is the plane y = 0.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class RequireComponent : Attribute
{
	public Type m_Type0;
	public Type m_Type1;

	public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;

	public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) => m_Type1 = requiredComponent2;
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }

public class Texture : Object
{
	public Texture(string name) => objectName = name;
}

public class Material : Object
{
	public Material(string name) => objectName = name;
}

public class AudioClip : Object
{
	public float length;

	public AudioClip(string name, float length)
	{
		objectName = name;
		this.length = length;
	}
}

public class AnimationClip : Object
{
	public float length;

	public AnimationClip(string name, float length)
	{
		objectName = name;
		this.length = length;
	}
}

public enum AudioRolloffMode
{
	Logarithmic,
	Linear,
	Custom
}

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public float volume = 1;
	public float pitch = 1;
	public bool loop;
	public AudioRolloffMode rolloffMode;

	public bool isPlaying { get; private set; }

	public void Play() => isPlaying = true;
}

public class Animation : Behaviour
{
	public AnimationClip clip;

	// The clip that the last CrossFade asked for.
	public string playing { get; private set; }

	public void CrossFade(string animation) => playing = animation;
}

public class ParticleEmitter : Component
{
	public Vector3 worldVelocity;
	public float minEmission;
	public float maxEmission;

	public int emitted { get; private set; }

	public void Emit() => emitted++;
}

public class Renderer : Component
{
	public Material material;
	public bool enabled = true;
}

public class SkinnedMeshRenderer : Renderer { }

public class GUIText : Behaviour
{
	public string text = "";
}

// Each fixed step a body that isn't kinematic takes the forces added to it and moves by its velocity.
public class Rigidbody : Component
{
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public Vector3 centerOfMass;
	public float mass = 1;
	public bool isKinematic;
	internal Vector3 force;

	public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;

	public void Sleep()
	{
		velocity = Vector3.zero;
		angularVelocity = Vector3.zero;
	}
}

public class Collider : Component { }

public struct JointSpring
{
	public float spring;
	public float damper;
}

public struct WheelFrictionCurve
{
	public float stiffness;
}

public struct WheelHit
{
	public Vector3 point;
	public Vector3 normal;
}

// Grounded while the ground plane lies within its radius and suspension below its centre.
public class WheelCollider : Collider
{
	public float suspensionDistance = 0.3f;
	public float radius = 0.5f;
	public JointSpring suspensionSpring;
	public WheelFrictionCurve forwardFriction;
	public WheelFrictionCurve sidewaysFriction;

	public bool isGrounded => transform.position.y <= radius + suspensionDistance;

	public bool GetGroundHit(out WheelHit hit)
	{
		var p = transform.position;
		hit = new WheelHit { point = new Vector3(p.x, 0, p.z), normal = Vector3.up };
		return isGrounded;
	}
}

// What the host hands to OnCollisionEnter and OnCollisionExit.
public class Collision
{
	public Vector3 relativeVelocity;
	public GameObject gameObject;
	public Collider collider;
}

public struct RaycastHit
{
	public float distance;
}

public static class Physics
{
	// Only the ground plane y = 0 is hit.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
	{
		hitInfo = default;
		var d = direction.normalized;
		if (d.y == 0 || origin.y * d.y > 0) return false;
		float distance = -origin.y / d.y;
		hitInfo = new RaycastHit { distance = distance };
		return true;
	}
}
