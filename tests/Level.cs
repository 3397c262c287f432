using System;
using UnityEngine;
using Xunit;

// The engine's scene is one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the tests' levels through the engine's stand-in; Object and Car are in example/Level.cs.
static partial class Level
{
	public static void Load(Action build)
	{
		Engine.Reset();
		Engine.RegisterLevel("test", build);
		Application.LoadLevel("test");
	}

	static AnimationClip[] Clips(string name, int count)
	{
		var clips = new AnimationClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AnimationClip(name + i, 1);
		return clips;
	}

	// A zombie prefab as Spawn copies one, with its sounds, blood and a clip a state, each named after
	// its state and a second long; look is the prefab of its look, with an Animation and a skin.
	public static Zombie ZombiePrefab(out Transform look)
	{
		var prefab = Engine.Prefab("Zombie");
		prefab.tag = "Enemy";
		prefab.AddComponent<Rigidbody>();
		var audio = prefab.AddComponent<ZombieAudioPlay>();
		audio.hitClip = audio.blowClip = new AudioClip("zombie sound", 1);
		var z = prefab.AddComponent<Zombie>();
		z.BloodPrefab = Engine.Prefab("Blood");
		z.idlesAnimation = Clips("idle", 1);
		z.attacksAnimation = Clips("attack", 1);
		z.attackPoints = new[] { 0.5f, 0.5f };
		z.hitReactionsAnimation = Clips("hit", 1);
		z.deathsAnimation = Clips("death", 1);
		z.rotatesAnimation = Clips("rotate", 1);
		z.eatAnimations = Clips("eat", 3);
		z.crawlAnimations = Clips("crawl", 4);
		z.fallAnimation = new AnimationClip("fall", 1);
		z.walksAnimation = Clips("walk", 1);
		z.widthSteps = new[] { 1f, 0.5f };
		var looks = Engine.Prefab("look");
		looks.AddComponent<Animation>();
		looks.AddComponent<SkinnedMeshRenderer>();
		look = looks.transform;
		return z;
	}

	// A zombie made as Spawn makes one: the prefab copied in, a look as its child, then Init.
	public static Zombie Zombie(Vector3 position, Transform spawnPoint)
	{
		var zombie = (Zombie)UnityEngine.Object.Instantiate(ZombiePrefab(out var look), position, Quaternion.identity);
		((Transform)UnityEngine.Object.Instantiate(look)).parent = zombie.transform;
		zombie.Init(spawnPoint, 5);
		return zombie;
	}

	// Food tagged Eat, with its child "Eat Trigger" that counts the eaters.
	public static GameObject Food(Vector3 position)
	{
		var food = Object("Food", position, "Eat");
		food.AddComponent<Eat>();
		var trigger = Object("Eat Trigger", position);
		trigger.AddComponent<Collider>();
		trigger.AddComponent<CountObjectsScript>();
		trigger.transform.parent = food.transform;
		return food;
	}
}
