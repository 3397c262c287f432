// The engine's part: builds the scene that the editor would hold and runs its frames; nothing else.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The invariant culture keeps a dot as the decimal sign in the numbers Report writes, such as
// Health with F2, so the log reads the same on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Resets the generator, so every Random.Range the scripts call gives the same sequence on each run
// and the log repeats.
Random.seed = 7;
Screen.width = 1280;
Screen.height = 720;
// The level must be registered before it is loaded, or the lookup of its builder fails. Loaded
// outside a frame, Build runs at once and every behaviour it made gets Awake and then Main; Start
// waits for the first frame.
Engine.RegisterLevel("city", Build);
Application.LoadLevel("city");
for (int s = 1; s <= 30 && Engine.running; s++)
{
	// Input is set before the frames run, so the whole second runs with it.
	Controls(s);
	Engine.Run(1);
	Report(s);
}
// Counts every Debug.LogError, including the exceptions that Engine caught in the scripts' methods
// and coroutines.
Console.WriteLine("errors: " + Engine.errors.Count);

// The user: keys for a while, then the on-screen buttons, Escape at the end.
void Controls(int s)
{
	// Axes keep their value until they are set again, so there is full throttle from second 3 on,
	// which CarSS turns into motor 1 and brake 0.
	if (s == 3) Input.SetAxis("Vertical", 1);
	if (s == 6) Input.SetAxis("Horizontal", 0.5f);
	if (s == 9) Input.SetAxis("Horizontal", 0);
	if (s == 12)
	{
		Input.SetAxis("Vertical", 0);
		// The pointer stays held from second 12 to 15, but pointerDown lasts only for the first
		// frame, so a Button at this spot fires once and a RepeatButton fires on every frame.
		Input.SetPointer(new Vector2(540, 390), true);
	}
	if (s == 16)
	{
		Input.SetPointer(new Vector2(540, 390), false);
		// Jump held gives CarSS a handbrake of 1 until second 19.
		Input.SetButton("Jump", true);
	}
	if (s == 19)
	{
		Input.SetButton("Jump", false);
		// A one-second press at a second spot, released at second 20.
		Input.SetPointer(new Vector2(540, 190), true);
	}
	if (s == 20)
	{
		Input.SetPointer(new Vector2(540, 190), false);
		Input.SetAxis("Vertical", 1);
		// Throttle again with a steer of -0.4, kept to the end.
		Input.SetAxis("Horizontal", -0.4f);
	}
	// A key counts as down for one frame only, the first frame of second 30; after that it stays
	// held.
	if (s == 30) Input.SetKey("escape", true);
}

void Report(int s)
{
	// Found by the "Player" tag that Build gives the player's car.
	var player = GameObject.FindWithTag("Player").transform.position;
	var enemy = GameObject.Find("Enemy Car").transform.position;
	// Prefabs stay out of the scene, so the zombie prefab made in Build is not counted.
	int zombies = Object.FindObjectsOfType(typeof(Zombie)).Length;
	// Engine.gui holds only what the last frame's OnGUI drew; textures carry no text and are
	// dropped, so this lists labels only.
	var radar = string.Join(" | ", Engine.gui.Where(d => d.text != null).Select(d => d.text));
	// Health is static: one value shared by every CarSS.
	Console.WriteLine($"{s,2}s player {player} health {CarSS.Health:F2} enemy car {enemy} zombies {zombies}"
		+ $" friends {Tagged("Peaple")} missions {Tagged("Mission")} radar: {radar}");
}

int Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

// Puts an object on the ground plane, y = 0, at the given x and z.
GameObject Obj(string name, float x, float z, string tag = "Untagged") => Level.Object(name, new Vector3(x, 0, z), tag);

GameObject Child(GameObject parent, string name)
{
	var go = new GameObject(name);
	go.transform.parent = parent.transform;
	go.transform.localPosition = Vector3.zero;
	return go;
}

// MissionTrigger1 knows the player's car by the name of this trigger, "Main Trigger", so that name
// must stay.
GameObject Trigger(GameObject parent, string name)
{
	var go = Child(parent, name);
	go.AddComponent<Collider>();
	return go;
}

// The tag is set here so that the copies Instantiate makes carry it too.
GameObject Pre(string name, string tag = "Untagged")
{
	var go = Engine.Prefab(name);
	go.tag = tag;
	return go;
}

AudioClip A(string name) => new AudioClip(name, 1);

Texture T(string name) => new Texture(name);

// Numbered from 1: Clips("crawl", 4, 1.5f) gives crawl1 to crawl4, each 1.5 s long.
AnimationClip[] Clips(string name, int n, float length = 1) => Enumerable.Range(1, n).Select(i => new AnimationClip(name + i, length)).ToArray();

// A look to hang under a walker, zombie or food: its Animation, and its skin where asked.
Transform[] Looks(string name, int n, bool skin) => Enumerable.Range(1, n).Select(i =>
{
	// The names run walker1, walker2 and so on.
	var look = Pre(name + i);
	look.AddComponent<Animation>();
	if (skin) look.AddComponent<SkinnedMeshRenderer>();
	return look.transform;
}).ToArray();

void Build()
{
	var player = Level.Car<CarSS>("Player", Vector3.zero, "Player").gameObject;
	Trigger(player, "Main Trigger");
	// 0.5 m up and 2.2 m ahead of the car's centre.
	Trigger(player, "Bumper Trigger").transform.localPosition = new Vector3(0, 0.5f, 2.2f);
	var camera = Obj("Main Camera", 0, 0).AddComponent<FollowTransform>();
	(camera.targetTransform, camera.faceForward) = (player.transform, true);
	Obj("Quit", 0, 0).AddComponent<Quit>();
	var knopka = Obj("Buttons", 0, 0).AddComponent<KnopkaResetPoint>();
	(knopka.texR, knopka.texT, knopka.texV, knopka.texN) = (T("R"), T("T"), T("V"), T("N"));
	foreach (var (x, z) in new[] { (0, 60), (-40, 120), (60, 200) }) Obj("ResetPoint", x, z, "ResetPoint");
	var radar = Obj("Radar", 0, 0).AddComponent<Radar>();
	radar.centerObject = player.transform;
	(radar.blipEnemy, radar.blipMission, radar.radarBG) = (T("blip enemy"), T("blip mission"), T("radar"));
	(radar.jobtexture1, radar.jobtexture2, radar.jobtexture3) = (T("job out"), T("job"), T("job in"));

	// The enemy car, far off, on a ring of waypoints linked both ways.
	var wp = new[] { (150, 150), (150, 250), (250, 250), (250, 150) }.Select(p => Obj("Waypoint", p.Item1, p.Item2).AddComponent<AutoWayPoint>()).ToArray();
	// Links each waypoint to the next and the previous on the ring: wp[0] to wp[1] and wp[3],
	// wp[3] to wp[0] and wp[2].
	for (int i = 0; i < 4; i++) wp[i].connected = new[] { wp[(i + 1) % 4], wp[(i + 3) % 4] };
	Obj("Skidmarks", 0, 0).AddComponent<Skidmarks>();
	// 10 m from the waypoint at (150, 150) and 90 m from the one at (150, 250), so FindClosest
	// gives the first.
	var enemy = Level.Car<CarSSAI>("Enemy Car", new Vector3(150, 0, 160), "Enemy");
	enemy.smokePrefab = Pre("smoke");
	enemy.gameObject.AddComponent<EnemyAI>();

	// Missions: Mission1's points at ReMission1_1..3 (the first under the car), its drop point at ReMission1_4
	// by the building; MissionStart's "Mission PointN" are untagged trigger zones at the same three points.
	var mission = Obj("Missions", 0, 0).AddComponent<Mission>();
	mission.MaxnumberMiss = 1;
	mission.PeaplePrefab = Pre("friend", "Peaple");
	mission.PeaplePrefab.AddComponent<Rigidbody>();
	mission.animationPrefabs = Looks("walker", 4, false);
	mission.MissionPoint = Pre("Mission Point", "Mission");
	var points = new[] { (0, 1), (-60, 120), (80, -40), (20, 150) };
	// ReMission1_1 to ReMission1_4 take all four points, ReMission1 to ReMission3 the first three;
	// (0, 1) lies 1 m from the player's start.
	for (int i = 0; i < 4; i++) Obj("ReMission1_" + (i + 1), points[i].Item1, points[i].Item2, "ReMission");
	for (int i = 0; i < 3; i++) Obj("ReMission" + (i + 1), points[i].Item1, points[i].Item2, "ReMission");
	var zone = Pre("Mission Zone");
	zone.AddComponent<Collider>();
	Obj("MissionStart", 0, 0).AddComponent<MissionStart>().MissionPoint = zone;
	Obj("building-scyscrapers_47", 40, 160).AddComponent<Collider>();

	// Zombies and food at the spawn points, out of the mission's 50 m at the start.
	var spawn = Obj("Spawn", 0, 0).AddComponent<Spawn>();
	(spawn.botsNumber, spawn.minDistance, spawn.maxDistance, spawn.createPerSecond) = (6, 55, 95, 2);
	// From the car's start at the origin, the first three points lie about 72, 76 and 81 m off and
	// the fourth 200 m off.
	foreach (var (x, z) in new[] { (60, 40), (-70, 30), (10, 80), (0, -200) }) Obj("Spawnpoint", x, z, "Spawnpoint").transform.localScale = new Vector3(10, 1, 10);
	var zombie = Pre("zombie", "Enemy");
	zombie.AddComponent<Rigidbody>();
	var audio = zombie.AddComponent<ZombieAudioPlay>();
	(audio.hitClip, audio.hitVolume, audio.blowClip, audio.blowVolume) = (A("zombie hit"), 1, A("zombie blow"), 1);
	audio.brainEventsAudio = new[] { new ZombieAudioPlay.BrainAudio { onEvent = ZombieBrain.EOutput.RELOCATION_TO_PLAYER, clip = A("growl"), volume = 1 } };
	var zc = zombie.AddComponent<Zombie>();
	zc.BloodPrefab = Pre("blood");
	(zc.idlesAnimation, zc.attacksAnimation, zc.attackPoints) = (Clips("idle", 2), Clips("attack", 2), new[] { 0.4f, 0.6f });
	(zc.hitReactionsAnimation, zc.deathsAnimation, zc.rotatesAnimation) = (Clips("hit", 2), Clips("death", 2), Clips("rotate", 1));
	(zc.eatAnimations, zc.crawlAnimations, zc.fallAnimation) = (Clips("eat", 3), Clips("crawl", 4, 1.5f), new AnimationClip("fall", 1));
	(zc.walksAnimation, zc.widthSteps) = (Clips("walk", 2, 1.2f), new[] { 1.6f, 2f });
	spawn.zombiePrefab = zombie.transform;
	spawn.zombiePrefabs = Looks("zombie look", 3, true);
	var food = Pre("food", "Eat");
	food.AddComponent<Eat>();
	// Instantiate copies the whole hierarchy, so each copy of the food gets its own trigger child.
	Trigger(food, "Eat Trigger").AddComponent<CountObjectsScript>();
	spawn.eatPrefab = food.transform;
	spawn.eatPrefabs = Looks("food look", 2, false);
	spawn.eatAnimationClips = Clips("food", 2);

	// A missile, the roads, a prop to knock over and a house of random look.
	var missile = Obj("HomingMissile", 30, 40).AddComponent<HomingMissile>();
	(missile.aExplode, missile.explosionPrefab) = (A("explode"), Pre("explosion"));
	Obj("Roads", 0, 0).AddComponent<Roads>().roads = new[] { Pre("road straight").transform, Pre("road cross").transform };
	var barrel = Obj("barrel", 4, 30);
	barrel.AddComponent<Rigidbody>();
	barrel.AddComponent<CollisionObj>().ahit = A("barrel hit");
	var house = Obj("house", -20, 40);
	house.AddComponent<Renderer>();
	house.AddComponent<RandomMaterial>().alternateMaterials = new[] { new Material("brick"), new Material("plaster"), new Material("glass") };
}

