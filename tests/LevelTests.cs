using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The level's play, through the example's level scene: loaded, driven by frames, keys and the
/// LevelHandler calls its buttons make.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Plays the level scene through the Host loop and checks its rules. Each test loads a level by
	/// saving SelectedLevel, then steps frames or seconds, presses keys or calls the LevelHandler's
	/// button methods. It then asserts on which objects are shown, on saved PlayerPrefs and on
	/// static state. The constructor resets prefs, time scale, volume, the nitro flag and the
	/// platform, because these are static and would otherwise carry from one test into the next.
	/// Scene objects are looked up again after every load, because references taken earlier point
	/// at the old scene.
	/// </summary>
	public LevelTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		CanvasHandlerr.isNitroBtnClicked = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	/// <summary>
	/// SelectedLevel is saved before Level.Load so the loaded scene sees the chosen number, and one
	/// frame is stepped before the handler is looked up.
	/// </summary>
	static LevelHandler Load(int selectedLevel = 1)
	{
		PlayerPrefs.SetInt("SelectedLevel", selectedLevel);
		Level.Load();
		Host.Step();
		return Handler;
	}

	/// <summary>
	/// The handler is found by name on each use and never cached, so after Next or Replay it gives
	/// the new scene's handler; the NotSame checks rely on this.
	/// </summary>
	static LevelHandler Handler => GameObject.Find("LevelHandler").GetComponent<LevelHandler>();
	static ScoreScript Score => Handler.GetComponent<ScoreScript>();
	static GameObject Car => Level.objects["Car"];
	/// <summary>
	/// This uses activeInHierarchy, so an object under a hidden parent counts as hidden even when
	/// its own active flag is on.
	/// </summary>
	static bool Shown(string name) => Level.objects[name].activeInHierarchy;
	static string Msg => GameObject.Find("msg").GetComponent<Text>().text;

	static void StepUntil(System.Func<bool> done, float seconds)
	{
		// The loop runs at most seconds divided by the frame length and stops as soon as done
		// holds. The assert afterwards makes a timeout fail the test instead of returning quietly.
		for (int i = 0; i < seconds / Host.frame && !done(); i++) Host.Step();
		Assert.True(done());
	}

	static GameObject AttachFlyingZombie()
	{
		GameObject zombie = null;
		// The lambda stores each lookup in zombie. The && uses Unity's object-to-bool test, so a
		// missing zombie counts as not done. The zombie is returned once its FlyingZombie
		// component has turned off, which the tests treat as riding the car, and it must happen
		// within 40 seconds.
		StepUntil(() => (zombie = GameObject.Find("FlyingZombie")) && !zombie.GetComponent<FlyingZombie>().enabled, 40);
		return zombie;
	}

	[Fact]
	public void LevelSetUpShowsGunAndNitroFromLevelAndSavedFlags()
	{
		Load(1);
		Assert.True(Shown("Nitro") && Shown("Fire") && Shown("Gun"));

		// With no saved unlock, level 3 hides the gun, fire and nitro buttons that level 1 shows.
		// A saved unlock string and the static nitro flag bring them back.
		Load(3);
		Assert.False(Shown("Nitro") || Shown("Fire") || Shown("Gun"));

		PlayerPrefs.SetString("isGunUnlocked", "True");
		PlayerPrefs.SetFloat("SoundValue", 0.5f);
		PlayerPrefs.SetFloat("MusicValue", 0.25f);
		CanvasHandlerr.isNitroBtnClicked = true;
		Load(3);
		Assert.True(Shown("Fire") && Shown("Gun") && Shown("Nitro"));
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.Equal(0.25f, Level.objects["Music"].GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void PauseFreezesAfterASecondAndResumeCancelsIt()
	{
		var level = Load();
		level.Pause();
		Assert.True(Shown("Pause") && Shown("Background") && !Shown("HUD"));
		// Resuming half a second after Pause must cancel the pending freeze, so time still runs a
		// full second later.
		Host.Run(0.5f);
		level.Resume();
		Host.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("HUD") && !Shown("Pause") && !Shown("Background"));

		level.Pause();
		// Time is still running 0.9 s after Pause and frozen by 1.1 s, so the delay lies between
		// the two.
		Host.Run(0.9f);
		Assert.Equal(1, Time.timeScale);
		Host.Run(0.2f);
		Assert.Equal(0, Time.timeScale);
		level.Resume();
		Assert.Equal(1, Time.timeScale);

		// The Escape key shows the pause panel and freezes time within one frame, without the
		// one-second wait of the Pause button.
		Host.Press(KeyCode.Escape);
		Host.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Pause") && !Shown("HUD"));
	}

	[Fact]
	public void HomeReplayNextAndMoreLoadTheirScenes()
	{
		var level = Load();
		level.Next();
		Host.Step();
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel", 1));
		Assert.NotSame(level, Handler);
		Assert.False(CanvasHandlerr.isNitroBtnClicked);

		// Next clears the nitro flag, but Replay keeps it, so the replayed level shows the nitro
		// button.
		CanvasHandlerr.isNitroBtnClicked = true;
		level = Handler;
		level.Replay();
		Assert.Equal(Level.buildIndex, Application.loadedLevel);
		Assert.NotSame(level, Handler);
		Host.Step();
		Assert.True(Shown("Nitro"));

		// Console output is captured to count the OpenURL lines that More prints, and the old
		// writer is put back afterwards. Split gives one more piece than there are matches. So the
		// three calls on three platforms must print exactly two.
		var output = new StringWriter();
		var stdout = System.Console.Out;
		System.Console.SetOut(output);
		Handler.More();
		Application.platform = RuntimePlatform.Android;
		Handler.More();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Handler.More();
		System.Console.SetOut(stdout);
		Assert.Equal(2, output.ToString().Split("OpenURL https://").Length - 1);
		Assert.Contains("play.google.com", output.ToString());

		// Pausing and then waiting 1.1 s freezes time first, so Home must itself set time scale
		// and volume back to 1 when it loads scene 1.
		Handler.Pause();
		Host.Run(1.1f);
		AudioListener.volume = 0.3f;
		Handler.Home();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.Null(GameObject.Find("LevelHandler"));
	}

	[Fact]
	public void MachineGunDrainsTheMagazineAndTheRefillBlocksFiring()
	{
		var level = Load();
		var gun = level.carGun;
		level.FireButtonDown();
		Host.Step();
		Assert.True(gun.GetComponent<GunMy>().enabled && gun.GetComponent<lineHandler>().enabled);
		Assert.NotNull(GameObject.Find("Bullet"));
		Host.Run(1);
		level.FireButtonUp();
		Assert.False(gun.GetComponent<lineHandler>().enabled);
		float fill = level.bulletImage.fillAmount;
		// One second of firing leaves 0.7 of the magazine, a drain of about 0.3 per second. The
		// idle second that follows must not change it.
		Assert.Equal(0.7, fill, 0.01);
		Host.Run(1);
		Assert.Equal(fill, level.bulletImage.fillAmount);

		// Another 2.5 s of firing would use 0.75, but only 0.7 is left, so the magazine empties
		// and the refill turns on.
		level.FireButtonDown();
		Host.Run(2.5f);
		level.FireButtonUp();
		Assert.True(level.GetComponent<Refill_BulletsMagzine>().enabled);
		Host.Run(5);
		// Precision 1 rounds both values to one decimal, so after 5 s of refill the bar reads
		// about half. Firing is still refused at that point.
		Assert.Equal(0.5, level.bulletImage.fillAmount, 1);
		level.FireButtonDown();
		Assert.False(gun.GetComponent<GunMy>().enabled);
		// By 10.1 s the refill has finished and turned itself off, and firing works again.
		Host.Run(5.1f);
		Assert.False(level.GetComponent<Refill_BulletsMagzine>().enabled);
		level.FireButtonDown();
		Assert.True(gun.GetComponent<GunMy>().enabled);
	}

	[Fact]
	public void BulletsKillAZombieOnceAndAHeadshotKillsWithItsSound()
	{
		var level = Load();
		// A zombie is placed ahead of the car, and firing must bring its hp to zero within one
		// second.
		var zombie = Object.Instantiate(Level.objects["FlyingZombie"], new Vector3(0, 1.5f, 30), Quaternion.identity);
		var status = GameObject.Find("FlyingZombieBody").GetComponent<Status_FlyingZombie>();
		Host.Step();
		level.FireButtonDown();
		StepUntil(() => status.hp <= 0, 1);
		Assert.Equal(1, Score.noOfZombiesKilled);
		Assert.Equal("Untagged", zombie.tag);
		// Damage after death must not count a second kill, and the zombie is gone within 0.6 s.
		status.ApplyDamage(25, new Vector3(), 0);
		Assert.Equal(1, Score.noOfZombiesKilled);
		Host.Run(0.6f);
		Assert.False(zombie);

		level.FireButtonUp();
		zombie = Object.Instantiate(Level.objects["FlyingZombie"], new Vector3(10, 1.5f, 30), Quaternion.identity);
		status = GameObject.Find("FlyingZombieBody").GetComponent<Status_FlyingZombie>();
		Host.Step();
		// A headshot kills at once and counts as the second kill, but the object lasts between 3.9
		// and 4.1 s before it is removed.
		status.ApplyDamageWithHeadShot(100, new Vector3(), 0);
		Assert.Equal("Untagged", zombie.tag);
		Assert.Equal(2, Score.noOfZombiesKilled);
		Host.Run(3.9f);
		Assert.True(zombie);
		Host.Run(0.2f);
		Assert.False(zombie);

		// A headshot on a zombie riding the car kills the zombie, not the car it is parented to.
		zombie = AttachFlyingZombie();
		GameObject.Find("FlyingZombieBody").GetComponent<Status_FlyingZombie>().ApplyDamageWithHeadShot(100, new Vector3(), 0);
		Host.Run(4.1f);
		Assert.False(zombie);
		Assert.True(Car && Car.tag == "Car");
	}

	[Fact]
	public void NitroSpeedsTheCarUntilTheFillerRunsOut()
	{
		var level = Load();
		var control = Car.GetComponent<VehicleControl>();
		var blur = Camera.main.GetComponent<MotionBlur>();
		// Nitro sets carSpeed to 1. VehicleControl moves accel × carSpeed × topSpeed per second,
		// so 100 units in one second means 1 × 1 × 100 with accel at 1.
		level.nitro(level.btnNitro);
		Assert.True(Shown("NitroFiller") && !Shown("Nitro") && CanvasHandlerr.isNitroBtnClicked);
		Assert.Equal(1, control.carSpeed);
		Assert.True(blur.enabled);
		float z = Car.transform.position.z;
		Host.Run(1);
		Assert.Equal(100, Car.transform.position.z - z, 0);
		// Precision 2 is used here. The filler drops 0.05 per second, so it runs out after 20 s.
		// The total of 1 + 19.1 s passes that point, so carSpeed falls to 0.05 and the blur and
		// the filler are off.
		Assert.Equal(0.95, level.nitrofiller.GetComponent<Image>().fillAmount, 2);
		Host.Run(19.1f);
		Assert.Equal(0.05f, control.carSpeed);
		Assert.False(blur.enabled || Shown("NitroFiller"));
	}

	[Fact]
	public void OnlyAFinishedRewardedVideoGrantsTheGunOrNitro()
	{
		// With no offer panel open, WatchVideo grants nothing and leaves the message empty.
		var level = Load(3);
		level.WatchVideo();
		Assert.False(Shown("Gun"));
		Assert.Equal("", Msg);

		Level.objects["GunOffer"].SetActive(true);
		Advertisement.Ready(ShowResult.Skipped);
		level.WatchVideo();
		Assert.Equal("Ad skipped. Son, I am dissapointed in you", Msg);
		// A skipped or failed video shows its own message and grants nothing, and the gun offer
		// panel ends hidden.
		Advertisement.Ready(ShowResult.Failed);
		level.WatchVideo();
		Assert.Equal("I swear this has never happened to me before", Msg);
		Assert.False(Shown("Gun") || Shown("Fire"));
		Assert.False(Shown("GunOffer"));

		// Only a finished video with the gun offer open shows the gun and fire buttons and saves
		// the unlock as the string True.
		Advertisement.Ready(ShowResult.Finished);
		level.WatchVideo();
		Assert.True(Shown("Gun") && Shown("Fire"));
		Assert.Equal("True", PlayerPrefs.GetString("isGunUnlocked", "False"));

		Level.objects["NitroOffer"].SetActive(true);
		Advertisement.Ready(ShowResult.Finished);
		level.WatchVideo();
		Assert.True(Shown("Nitro") && !Shown("NitroOffer"));

		// Cross closes whichever offer panel is open.
		Level.objects["NitroOffer"].SetActive(true);
		level.Cross();
		Level.objects["GunOffer"].SetActive(true);
		level.Cross();
		Assert.False(Shown("NitroOffer") || Shown("GunOffer"));
	}

	[Fact]
	public void MissionEndShowsTheScoreAndNeverLowersLevelsCleared()
	{
		// Level 5 starts with 500 saved and 3 kills. The bonus of 300 is 100 per kill, the total
		// of 800 is saved, and 5 levels are recorded as cleared.
		Load(5);
		PlayerPrefs.SetInt("MyTotalScore", 500);
		Score.noOfZombiesKilled = 3;
		Score.isMissionCompleted = true;
		Host.Run(1.4f);
		Assert.True(Shown("Background") && Shown("Score") && Shown("Complete") && Shown("Next") && !Shown("HUD"));
		Assert.Equal("3/300/800", $"{Score.totalZombiesKilledLabel.text}/{Score.bonusesLabel.text}/{Score.totalPointsLabel.text}");
		Assert.Equal(800, PlayerPrefs.GetInt("MyTotalScore", 0));
		Assert.Equal(5, PlayerPrefs.GetInt("NoOfLevelsCleared", 0));

		// Completing level 4 afterwards leaves the count at 5, so the count is never lowered.
		Load(4);
		Score.isMissionCompleted = true;
		Host.Run(1.4f);
		Assert.Equal(5, PlayerPrefs.GetInt("NoOfLevelsCleared", 0));

		// Level 12 completes without a Next button and raises the count to 12. Failing level 13
		// keeps it at 12.
		Load(12);
		Score.isMissionCompleted = true;
		Host.Run(1.4f);
		Assert.True(Shown("Complete") && !Shown("Next"));

		Load(13);
		Score.isMissionFailed = true;
		Host.Run(1.4f);
		Assert.True(Shown("Failed") && Shown("Score") && !Shown("Complete"));
		Assert.Equal(12, PlayerPrefs.GetInt("NoOfLevelsCleared", 0));
	}

	[Fact]
	public void FinishingLineCompletesTheMissionAndStopsTheCar()
	{
		Load();
		// From z 385 the car must cross the finishing line within a second. After that, accel is 0
		// and the controller is off, so the car no longer moves.
		Car.transform.position = new Vector3(0, 0, 385);
		Host.Run(1);
		Assert.True(Score.isMissionCompleted);
		Assert.Equal(0, Car.GetComponent<VehicleControl>().accel);
		Assert.False(Car.GetComponent<VehicleControl>().enabled);
		float z = Car.transform.position.z;
		Host.Run(1);
		Assert.Equal(z, Car.transform.position.z);
		Assert.True(Shown("Complete"));
	}

	[Fact]
	public void PlayerHealthFailsTheMissionOnceAtZeroOrWhenRolled()
	{
		Load();
		var health = Car.GetComponent<PlayerHealth>();
		// Half damage halves the bar. A medikit refills it to full within 1.1 s and then clears
		// its flag.
		health.DecreasePlayerHealth(0.5f);
		Assert.Equal(0.5f, health.healthBar.fillAmount);
		health.isMediKitGet = true;
		Host.Run(1.1f);
		Assert.Equal(1, health.healthBar.fillAmount, 0.011);
		Assert.False(health.isMediKitGet);

		Score.noOfZombiesKilled = 1;
		// Damage past zero fails the mission and turns the controller off. Damage after that must
		// not add the score again, so one kill leaves 100, not 200.
		health.DecreasePlayerHealth(1.2f);
		Assert.True(Score.isMissionFailed);
		Assert.False(Car.GetComponent<VehicleControl>().enabled);
		Host.Run(1.2f);
		health.DecreasePlayerHealth(0.5f);
		Host.Run(1.2f);
		Assert.Equal(100, PlayerPrefs.GetInt("MyTotalScore", 0));

		Load();
		// A roll of 72° about Z is allowed, but 71° fails the mission and zeroes accel, so the
		// limit lies between them.
		Car.transform.rotation = AboutZ(72);
		Host.Step();
		Assert.False(Score.isMissionFailed);
		Car.transform.rotation = AboutZ(71);
		Host.Step();
		Assert.True(Score.isMissionFailed);
		Assert.Equal(0, Car.GetComponent<VehicleControl>().accel);
	}

	/// <summary>
	/// This builds the unit quaternion (0, 0, sin θ/2, cos θ/2) for a turn of θ degrees about Z.
	/// Dividing by 360 instead of 180 gives the half angle; for example, 72° uses sin 36° and cos
	/// 36°.
	/// </summary>
	static Quaternion AboutZ(double degrees) => new Quaternion(0, 0, (float)System.Math.Sin(degrees * System.Math.PI / 360), (float)System.Math.Cos(degrees * System.Math.PI / 360));

	[Fact]
	public void FlyingZombieCreatorSpawnsOnceWithinFlyingDistance()
	{
		Load();
		// There is no flying zombie by 17.5 s but one by 18.5 s. The creator then turns itself
		// off, and two objects carry the Zombie tag.
		Host.Run(17.5f);
		Assert.Null(GameObject.Find("FlyingZombie"));
		Host.Run(1);
		Assert.NotNull(GameObject.Find("FlyingZombie"));
		Assert.False(GameObject.Find("FlyingZombieCreator").GetComponent<FlyingZombieCreator>().enabled);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Zombie").Length);
	}

	[Fact]
	public void FlyingZombieClimbsOnWithinRangeAndRidesWithTheCar()
	{
		Load();
		Host.Run(20);
		// After 20 s the flying zombie sits at (0, 3, 150). The values are compared as text, so
		// the check goes by the printed digits and not by exact floats.
		Assert.Equal(new Vector3(0, 3, 150).ToString(), GameObject.Find("FlyingZombie").transform.position.ToString());
		var zombie = AttachFlyingZombie();
		Assert.Same(Car.transform, zombie.transform.parent);
		Assert.True(zombie.GetComponent<AddTorqueToCar>().enabled);
		Assert.Equal(1, zombie.GetComponent<AddTorqueToCar>().val);
		Assert.True(Vector3.Distance(zombie.transform.position, Car.transform.position) < 3);
		// Once parented to the car, the zombie keeps the same offset over another second of
		// driving.
		var offset = zombie.transform.position - Car.transform.position;
		Host.Run(1);
		Assert.Equal(offset.ToString(), (zombie.transform.position - Car.transform.position).ToString());
	}

	[Fact]
	public void AttachedZombieRocksTheCarAboutZAfterItsCountdown()
	{
		Load();
		AttachFlyingZombie();
		// The car has no roll 3.9 s after the zombie attaches, some roll by 5.1 s, and the roll is
		// only about Z.
		Host.Run(3.9f);
		Assert.Equal(0, Car.transform.rotation.eulerAngles.z);
		Host.Run(1.2f);
		var angles = Car.transform.rotation.eulerAngles;
		Assert.NotEqual(0, angles.z);
		Assert.Equal(0, angles.x);
		Assert.Equal(0, angles.y);
	}

	[Fact]
	public void WalkingZombiesChaseOrWander()
	{
		Load();
		var walker = GameObject.Find("WalkingZombie");
		// With the car at z 225, within a second the walker is below z 260 and its chase script is
		// on. Three seconds later the script is off and the walker is parented to the car.
		Car.transform.position = new Vector3(0, 0, 225);
		Host.Run(1);
		Assert.True(walker.transform.position.z < 260);
		Assert.True(walker.GetComponent<ZombieWalkAII>().enabled);
		Host.Run(3);
		Assert.False(walker.GetComponent<ZombieWalkAII>().enabled);
		Assert.Same(Car.transform, walker.transform.parent);

		// The wanderer's target lies within x from -20 to 50 and z from -10 to 40, and it no
		// longer stands at (-15, 0, 30).
		var wanderer = GameObject.Find("WanderingZombie").GetComponent<WalkEnemyAI>();
		var target = wanderer.targetPosition;
		Assert.True(target.x >= -20 && target.x < 50 && target.z >= -10 && target.z < 40);
		Assert.NotEqual(new Vector3(-15, 0, 30).ToString(), wanderer.transform.position.ToString());
		// A sampled navmesh point stays within walkRadius and has y 0, because the stub navmesh is
		// flat ground.
		var point = wanderer.GetRandomPointFromNavmesh();
		Assert.True(Vector3.Distance(point, wanderer.transform.position) <= wanderer.walkRadius);
		Assert.Equal(0, point.y);
	}

	[Fact]
	public void PanelsAndLabelsFadeIn()
	{
		var level = Load();
		// The complete panel's image starts at alpha 0 and is above 0.85 0.8 s later. DisableMee
		// hides it.
		level.MissionCompletePanel.SetActive(true);
		var image = level.MissionCompletePanel.GetComponent<Image>();
		Assert.Equal(0, image.color.a);
		Host.Run(0.8f);
		Assert.True(image.color.a > 0.85f);
		level.MissionCompletePanel.GetComponent<FadoutScript>().DisableMee();
		Assert.False(Shown("Complete"));

		// The score labels wait before fading. They are still transparent after 0.9 s and above
		// 0.85 alpha 0.8 s later.
		level.ScorePanel.SetActive(true);
		var label = Score.bonusesLabel;
		Host.Run(0.9f);
		Assert.Equal(0, label.color.a);
		Host.Run(0.8f);
		Assert.True(label.color.a > 0.85f);
	}
}
