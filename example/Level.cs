// The host's part in building a scene: the objects and cars that the editor would hold. The example
// builds its scene with it; the tests build their levels with it too (tests/Tests.csproj compiles it).
using UnityEngine;

static partial class Level
{
	public static GameObject Object(string name, Vector3 position, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		return go;
	}

	// A car on the ground with four wheel children, a dust effect and its sounds; its component is
	// added last, as the scene holds it.
	public static T Car<T>(string name, Vector3 position, string tag) where T : CarSSAI
	{
		var car = Object(name, position, tag);
		car.AddComponent<Rigidbody>().mass = 1500;
		var wheels = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			wheels[i] = new GameObject("wheel" + i).transform;
			wheels[i].parent = car.transform;
			wheels[i].localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.45f, i < 2 ? 1.3f : -1.3f);
		}
		var dust = Object(name + " dust", position);
		dust.AddComponent<ParticleEmitter>();
		var c = car.AddComponent<T>();
		c.wheelFL = wheels[0];
		c.wheelFR = wheels[1];
		c.wheelBL = wheels[2];
		c.wheelBR = wheels[3];
		c.groundDustEffect = dust.transform;
		c.acol1 = new AudioClip("bump", 1);
		c.acol2 = new AudioClip("crash", 1);
		c.askid = new AudioClip("skid", 1);
		return c;
	}
}
