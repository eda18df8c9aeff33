// The level scene, built in code as its scene file would hold it, with the scripts' inspector
// values filled in. Art is a blank placeholder: images and labels with nothing drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	/// <summary>
	/// The key under which Load registers Build in Host.scenes and the index LoadLevel then loads,
	/// so Application.loadedLevel reads 2 while this level runs.
	/// </summary>
	public const int buildIndex = 2;

	/// <summary>The loaded level's objects by name, inactive ones too.</summary>
	public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	/// <summary>Registers the level's builder with LoadLevel and loads it; index 1, the menu, stays empty.</summary>
	public static void Load()
	{
		// Registration comes first because LoadLevel destroys every object and then runs the
		// builder stored for the index at once; in the other order the level would load empty.
		Host.scenes[buildIndex] = Build;
		Application.LoadLevel(buildIndex);
	}

	/// <summary>
	/// Sets the parent before the active flag, so activeInHierarchy also counts the parent's state.
	/// The object is recorded under its name in objects.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		// A later object with the same name would replace the earlier entry. Every name Build
		// passes here is distinct.
		objects[name] = g;
		return g;
	}

	/// <summary>
	/// Builds a tagged root that holds the Animator and movement scripts, with AddTorqueToCar off,
	/// and a child body that takes hits. The body's status script points back at the root and at
	/// the blood prefab.
	/// </summary>
	static GameObject Zombie(string name, GameObject parent, Vector3 position, GameObject blood)
	{
		var root = Make(name, parent);
		root.tag = "Zombie";
		root.transform.position = position;
		root.AddComponent<Animator>();
		root.AddComponent<FlyingZombie>();
		root.AddComponent<AddTorqueToCar>().enabled = false;
		var body = Make(name + "Body", root);
		body.AddComponent<Collider>();
		body.AddComponent<hitBody_FlyingZombie>();
		var status = body.AddComponent<Status_FlyingZombie>();
		status.type = Status_FlyingZombie.Navmeshh.Detach;
		status.rootObject = root.transform;
		status.blood = blood;
		return root;
	}

	static void Build()
	{
		// LoadLevel has already destroyed the previous scene's objects, so their entries are
		// dropped before the new ones are recorded.
		objects.Clear();

		// Prefabs lie under an inactive holder, so that only their copies run.
		var prefabs = Make("Prefabs", null, false);
		var blood = Make("Blood", prefabs);
		var bullet = Make("Bullet", prefabs).AddComponent<AS_Bullet>();
		bullet.Damage = 25;
		bullet.HitForce = 10;
		// The template handed to the creator below. It sits at the origin inside the inactive
		// holder.
		var flyingZombie = Zombie("FlyingZombie", prefabs, new Vector3(), blood);

		var canvas = Make("Canvas");
		// Panels built inactive start hidden. LevelHandler receives them through its fields
		// further down.
		var background = Make("Background", canvas, false);
		var hud = Make("HUD", canvas);
		var btnNitro = Make("Nitro", hud, false);
		var btnFire = Make("Fire", hud, false);
		var bulletImage = Make("Bullets", hud).AddComponent<Image>();
		var healthBar = Make("Health", hud).AddComponent<Image>();
		var filler = Make("NitroFiller", canvas, false);
		var nitroSpeed = filler.AddComponent<NitroSpeed>();
		// The filler object serves as both the background and, through its Image, the fill bar.
		nitroSpeed.nitroBg = filler;
		nitroSpeed.nitroFiller = filler.AddComponent<Image>();
		var pause = Make("Pause", canvas, false);
		var complete = Make("Complete", canvas, false);
		complete.AddComponent<Image>();
		complete.AddComponent<FadoutScript>().myTexture = complete;
		var next = Make("Next", complete);
		var failed = Make("Failed", canvas, false);
		var score = Make("Score", canvas, false);
		var gunOffer = Make("GunOffer", canvas, false);
		var nitroOffer = Make("NitroOffer", canvas, false);
		Make("msg", canvas).AddComponent<Text>();
		var camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MotionBlur>().enabled = false;
		var music = Make("Music");
		music.AddComponent<AudioSource>();

		var car = Make("Car");
		car.tag = "Car";
		var body = car.AddComponent<Rigidbody>();
		body.mass = 100000;
		body.angularDrag = 1;
		car.AddComponent<Collider>().radius = 2.5f;
		var control = car.AddComponent<VehicleControl>();
		control.accel = 1;
		control.carSpeed = 0.05f;
		car.AddComponent<PlayerHealth>().healthBar = healthBar;
		// Climb points 1 to 4 on the left, 5 to 8 on the right, inside the car's collider.
		for (int i = 1; i <= 8; i++)
		{
			var point = Make(i.ToString(), car);
			point.tag = "climbPoint";
			// x is -1.2 for points 1 to 4 and 1.2 for points 5 to 8, and z runs -1.5, -0.5, 0.5,
			// 1.5 along each side. A corner such as (1.2, 1, 1.5) lies about 2.17 from the car's
			// centre, inside the 2.5 radius.
			point.transform.position = new Vector3(i <= 4 ? -1.2f : 1.2f, 1, (i - 1) % 4 - 1.5f);
		}
		// The gun starts inactive with both firing scripts disabled, so nothing fires until they
		// are switched on.
		var gun = Make("Gun", car, false);
		gun.transform.position = new Vector3(0, 1.5f, 1);
		gun.AddComponent<GunMy>().enabled = false;
		var line = gun.AddComponent<lineHandler>();
		line.enabled = false;
		// A copy made from this template has no parent, so it runs while the template stays asleep
		// under the inactive holder.
		line.bullet = bullet.gameObject;

		var creator = Make("FlyingZombieCreator");
		creator.transform.position = new Vector3(0, 3, 150);
		var spawner = creator.AddComponent<FlyingZombieCreator>();
		spawner.zombie = flyingZombie;
		spawner.flyingDistance = 60;
		// Built live, outside the holder, at z 260, with its FlyingZombie script off from the
		// start.
		var walker = Zombie("WalkingZombie", null, new Vector3(6, 0, 260), blood);
		walker.GetComponent<FlyingZombie>().enabled = false;
		var walk = walker.AddComponent<ZombieWalkAII>();
		walk.classNameToEnabled = "FlyingZombie";
		walk.classNameToDisable = "ZombieWalkAII";
		var wanderer = Make("WanderingZombie");
		wanderer.transform.position = new Vector3(-15, 0, 30);
		wanderer.AddComponent<Animator>();
		wanderer.AddComponent<WalkEnemyAI>().myAnimator = wanderer;

		var finish = Make("FinishingLine");
		finish.transform.position = new Vector3(0, 0, 400);
		// A trigger sphere of radius 10 around z 400, beyond the walker at 260 and the creator at
		// 150.
		var trigger = finish.AddComponent<Collider>();
		trigger.radius = 10;
		trigger.isTrigger = true;
		finish.AddComponent<FinishingLine>();

		var handler = Make("LevelHandler");
		var level = handler.AddComponent<LevelHandler>();
		level.myCar = car;
		level.carGun = gun;
		level.backGround = background;
		level.HudPanel = hud;
		level.PausePanel = pause;
		level.MissionCompletePanel = complete;
		level.FailedPanel = failed;
		level.ScorePanel = score;
		level.MachineGunPanel = gunOffer;
		level.nitroPanel = nitroOffer;
		level.nitrofiller = filler;
		level.btnNitro = btnNitro;
		level.btnFire = btnFire;
		level.bulletImage = bulletImage;
		level.myAudioSource = music;
		var scoreScript = handler.AddComponent<ScoreScript>();
		scoreScript.totalZombiesKilledLabel = Label("Kills", score);
		scoreScript.bonusesLabel = Label("Bonus", score);
		scoreScript.totalPointsLabel = Label("Total", score);
		scoreScript.nextButton = next;
		handler.AddComponent<AudioSource>();
		var sound = handler.AddComponent<SoundPlayerScript>();
		sound.buttonClickSound = new AudioClip();
		sound.enemyDeathSound = new AudioClip();
		handler.AddComponent<Refill_BulletsMagzine>().enabled = false;
	}

	/// <summary>
	/// Each score label is its own child of the panel, with a TextFadeIn beside its Text. The Text
	/// is returned for ScoreScript's fields.
	/// </summary>
	static Text Label(string name, GameObject panel)
	{
		var label = Make(name, panel);
		label.AddComponent<TextFadeIn>();
		return label.AddComponent<Text>();
	}
}
