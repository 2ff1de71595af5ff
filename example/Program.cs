// The example start, in the engine's place: builds the scene as the editor would and runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scene;
using static UnityEngine.Engine;

/// <summary>
/// Each GameObject registers itself in Engine.objects when constructed, and AddComponent runs Awake
/// at once, so fields set after AddComponent are still unset during Awake.
/// </summary>
public static class Scene {
	public static GameObject Make (string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

	// An inactive object: a prefab, or UI not shown yet.
	public static GameObject Hidden (string name) {
		var go = Make(name);
		// Frame skips inactive objects, so their Start and Update never run and tag or type
		// lookups miss them; clones made from them start active.
		go.SetActive(false);
		return go;
	}

	// The player's bike, its buttons and the game's UI.
	public static BikeInput Bike () {
		var bike = Make("Bike", "Player");
		bike.AddComponent<playerBIKEControl>();
		// With HP 750, the tests expect a 375 hit to leave the health bar at 375/750 = 0.5.
		bike.AddComponent<DamageManager>().HP = 750;
		var input = Make("BikeInput").AddComponent<BikeInput>();
		// This is added after BikeInput, so BikeInput's Awake cannot find this AudioSource, but
		// its Start on the first Frame can.
		input.gameObject.AddComponent<AudioSource>();
		input._RaceButton = Make("Race");
		input._BrakeButton = Make("Brake");
		input._N2OButton = Make("N2O");
		var nitrous = Make("Nitrous").AddComponent<NitrousIndicator>();
		nitrous.NitrousText = nitrous.gameObject.AddComponent<Text>();
		Make("UI").AddComponent<UIControl>().CoinAwardMessage = Hidden("CoinAward");
		Make("Game", "GameController").AddComponent<GamePlayController>().GameEndMenu = Hidden("EndMenu");
		Make("Healthbar", "Healthbar").AddComponent<UIProgressBar>();
		return input;
	}

	public static ExplosionObject Explosion (GameObject go) {
		var explosion = go.AddComponent<ExplosionObject>();
		explosion.Prefab = Hidden("Debris");
		explosion.Prefab.AddComponent<Rigidbody>();
		// Num 5: the tests count five Debris(Clone) objects a frame after the explosion runs.
		explosion.Num = 5;
		explosion.RandomScale = true;
		explosion.Force = new Vector3(300, 500, 300);
		return explosion;
	}

	public static DamageManager Enemy () {
		var car = Make("Car", "Enemy");
		var damage = car.AddComponent<DamageManager>();
		damage.HitSound = new[] { new AudioClip { name = "Hit" } };
		damage.Effect = Explosion(Hidden("Explosion")).gameObject;
		damage.FireObject = Hidden("Fire");
		damage.SoldierEnemy = new[] { Make("Soldier") };
		car.AddComponent<Rigidbody>().isKinematic = true;
		car.AddComponent<trafficCar>().speed = 20;
		return damage;
	}

	public static TankMover Tank () {
		var tank = Make("Tank").AddComponent<TankMover>();
		tank.WeaponHead = Make("Head");
		// Parenting the head lets the stub's GetComponentInChildren on the tank reach the
		// WeaponController, and it searches only active children.
		tank.WeaponHead.transform.parent = tank.transform;
		tank.WeaponHead.AddComponent<WeaponController>().Projectile = Hidden("Shell");
		tank.Shooter = Make("Shooter");
		tank.Shooter.AddComponent<Animator>();
		return tank;
	}

	// The touch screen's part: NGUI calls onPress as a button goes down and up.
	public static void Press (GameObject button, bool pressed) => UIEventListener.Get(button).onPress(button, pressed);

	// Runs frames for some seconds and gives each speed that the bike passes through.
	public static string Track (playerBIKEControl bike, float seconds) {
		var speeds = new List<float> { bike.carSpeed };
		// end is fixed before the loop, and each Frame adds deltaTime times timeScale, so at
		// timeScale 0 this never ends; a second is about 50 frames, each adding one speed.
		for (float end = Time.time + seconds; Time.time < end; speeds.Add(bike.carSpeed))
			Frame();
		// Distinct keeps first appearances in order, so a drop through 20, 17 and 14 reads "20 17
		// 14" however many frames each value lasts.
		return string.Join(" ", speeds.Distinct());
	}

	/// <summary>
	/// Matches the suffix that Instantiate adds; destroyed clones are removed from objects and drop
	/// out, but inactive ones stay.
	/// </summary>
	public static GameObject[] Clones (string name) => objects.Where(o => o.name == name + "(Clone)").ToArray();
}

public static class Program {
	static void Say (string line) => Console.WriteLine(line);

	static void Main () {
		var input = Bike();
		// The first Frame runs each active behaviour's Start, and _bikescript and CarEnginSound
		// are read only after it.
		Frame();
		var bike = input._bikescript;
		var engine = input.CarEnginSound;
		var nitrous = NitrousIndicator.Static;
		// Nothing is stored yet, and the tests expect nitro to need a count above 1.
		Press(input._N2OButton, true);
		Say($"1. N2O, none stored: nitro {nitrous.isNitrousOn}");
		Press(input._RaceButton, true);
		// 14 s is 700 frames of 0.02 s.
		Run(14);
		Say($"   Race 14 s: speed {bike.carSpeed}, nitrous {nitrous.NitrousText.text}, pitch {engine.pitch:F2}, playing {engine.isPlaying}");
		Press(input._N2OButton, true);
		Say($"2. N2O: nitro {nitrous.isNitrousOn}");
		Press(input._N2OButton, false);
		Say($"   up: nitro {nitrous.isNitrousOn}, isDoubleSpeed {playerBIKEControl.isDoubleSpeed}");

		Press(input._RaceButton, false);
		Say($"3. Coast: speed {Track(bike, 4)}");
		Press(input._RaceButton, true);
		Run(3.12f);
		Press(input._RaceButton, false);
		Press(input._BrakeButton, true);
		Say($"   Brake, isBrakesOn {UIControl.isBrakesOn}: speed {Track(bike, 1)}");
		Press(input._BrakeButton, false);

		// At timeScale 0, Frame adds no time, so timers due later wait while Update still runs;
		// the tests expect volume 0 here and 0.5 on resume.
		Time.timeScale = 0;
		Frame();
		Say($"4. Paused: volume {engine.volume}");
		Time.timeScale = 1;
		Frame();
		Say($"   resumed: volume {engine.volume}");

		var car = Enemy();
		var body = car.GetComponent<Rigidbody>();
		Frame();
		car.ApplyDamage(60);
		car.ApplyDamage(60);
		Say($"5. Car hit twice: coin award {UIControl.Static.CoinAwardMessage.activeSelf}, gravity {Physics.gravity}, speed {car.GetComponent<trafficCar>().speed}, useGravity {body.useGravity}, isKinematic {body.isKinematic}, mass {body.mass}");
		// 0.7 s is 35 frames, after which the tests expect one fire clone and the car destroyed.
		Run(0.7f);
		Say($"   0.7 s later: debris {Clones("Debris").Length}, fire {Clones("Fire").Length}, car gone {!car}");
		// These 2 s let the death's pending timers fire before the next part counts Debris clones.
		Run(2);

		var explosion = Explosion(Make("Explosion"));
		Frame();
		foreach (var piece in Clones("Debris"))
			Say($"6. Piece: scale {piece.transform.localScale.x}, force {piece.GetComponent<Rigidbody>().force}");
		Run(explosion.LifeTimeObject);
		Say($"   {explosion.LifeTimeObject} s later: {Clones("Debris").Length} pieces");

		var shooter = Tank().Shooter.GetComponent<Animator>();
		// The button stays held until cleared; 0.1 s is 5 frames.
		CFInput.held.Add("Fire1");
		Run(0.1f);
		Say($"7. Fire1 5 frames: {Clones("Shell").Length} shells, Fire {shooter.GetBool("Fire")}, Idle {shooter.GetBool("Idle")}");
		CFInput.held.Clear();
		Frame();
		Say($"   up: Fire {shooter.GetBool("Fire")}, Idle {shooter.GetBool("Idle")}");

		var player = bike.GetComponent<DamageManager>();
		player.ApplyDamage(375);
		Say($"8. Player hit for 375: bar {player.PlayerHealthBar.value}");
		// 375 + 400 = 775 exceeds the 750 HP set in Bike.
		player.ApplyDamage(400);
		Say($"   for 400: end menu {player._GameController.GameEndMenu.activeSelf}, isGameEnded {GamePlayController.isGameEnded}, speed {bike.carSpeed}");
		Run(0.5f);
		// This is a hit after death, and the tests expect HP to stay at 750 - 775 = -25.
		player.ApplyDamage(100);
		Say($"   0.5 s later: bike gone {!bike}, volume {engine.volume}; hit again: HP {player.HP}");
	}
}
