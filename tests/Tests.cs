/*
 * Drives the game scripts through the stub engine with button presses, held Fire1 input and
 * frames, then asserts speeds, UI flags, clone counts and health. The constructor clears objects,
 * timers and time and resets the end flag and nitrous count, because statics outlive the scene. It
 * then builds the bike and runs one frame, so every Start has run before a test begins.
 */
using UnityEngine;
using Xunit;
using static Scene;
using static UnityEngine.Engine;

// One class: the tests share the scene and the game's statics, so they run one at a time.
public class Tests {
	BikeInput input;
	playerBIKEControl bike;

	public Tests () {
		Clear();
		GamePlayController.isGameEnded = false;
		NitrousIndicator.NitrousCount = 0;
		input = Bike();
		Frame();
		bike = input._bikescript;
	}

	[Fact]
	public void RaceAddsOneSpeedAndNitrousACycleUpTo25 () {
		Press(input._RaceButton, true);
		// 0.52 s rounds to 26 frames.
		Run(0.52f);
		Assert.Equal((1f, "0.3", true), (bike.carSpeed, NitrousIndicator.Static.NitrousText.text, input.CarEnginSound.isPlaying));
		// 20 s is 1000 frames, and the speed is expected to stop at 25.
		Run(20);
		Assert.Equal(25, bike.carSpeed);
	}

	[Fact]
	public void NitroNeedsMoreThanOneStoredAndEndsOnRelease () {
		NitrousIndicator.NitrousCount = 1;
		Press(input._N2OButton, true);
		Assert.False(NitrousIndicator.Static.isNitrousOn);
		// A count of 1 was refused and 1.5 is accepted, so nitro needs a count above 1.
		NitrousIndicator.NitrousCount = 1.5f;
		Press(input._N2OButton, true);
		Assert.True(NitrousIndicator.Static.isNitrousOn);
		// Setting 2 first shows that the release puts the factor back to 1.
		playerBIKEControl.isDoubleSpeed = 2;
		Press(input._N2OButton, false);
		Assert.Equal((false, 1f), (NitrousIndicator.Static.isNitrousOn, playerBIKEControl.isDoubleSpeed));
	}

	[Fact]
	public void CoastingTakesSixACycleAndBrakingTwo () {
		bike.carSpeed = 20;
		// Each expected string lists every distinct speed once, in order, over 150 frames.
		Assert.Equal("20 17 14 11 8", Track(bike, 3));
		bike.carSpeed = 20;
		Press(input._BrakeButton, true);
		Assert.True(UIControl.isBrakesOn);
		Assert.Equal("20 19 18 17 16 15 14 13 12 11 10", Track(bike, 3));
	}

	[Fact]
	public void PauseMutesTheEngineAndResumeRestoresIt () {
		Time.timeScale = 0;
		Frame();
		Assert.Equal(0, input.CarEnginSound.volume);
		Time.timeScale = 1;
		Frame();
		Assert.Equal(0.5f, input.CarEnginSound.volume);
	}

	[Fact]
	public void EnemyDiesPastItsHPAndBurnsBeforeItGoes () {
		var car = Enemy();
		// The soldier array holds one null entry, so the death runs with a missing soldier.
		car.SoldierEnemy = new GameObject[1];
		var body = car.GetComponent<Rigidbody>();
		Frame();
		car.ApplyDamage(60);
		Assert.False(UIControl.Static.CoinAwardMessage.activeSelf);
		car.ApplyDamage(60);
		Assert.Equal((true, 250f, 100f, true, false, 0f), (UIControl.Static.CoinAwardMessage.activeSelf, Physics.gravity.y, car.GetComponent<trafficCar>().speed, body.useGravity, body.isKinematic, body.mass));
		// One more frame, and the five pieces set by Num in Explosion are expected.
		Frame();
		Assert.Equal(5, Clones("Debris").Length);
		Run(0.7f);
		Assert.Single(Clones("Fire"));
		Assert.False(car);
	}

	[Fact]
	public void ExplosionThrowsDebrisOfRandomOrFixedScaleForItsLifetime () {
		var explosion = Explosion(Make("Explosion"));
		Frame();
		Assert.Equal(5, Clones("Debris").Length);
		Assert.All(Clones("Debris"), p => Assert.True(p.transform.localScale.x < explosion.Scale && p.GetComponent<Rigidbody>().force.y != 0));
		// Destroy removes each piece from objects, so none remain after its lifetime.
		Run(explosion.LifeTimeObject);
		Assert.Empty(Clones("Debris"));
		explosion = Explosion(Make("Explosion"));
		explosion.RandomScale = false;
		explosion.Scale = 3;
		Frame();
		Assert.All(Clones("Debris"), p => Assert.Equal(3, p.transform.localScale.z));
	}

	[Fact]
	public void TankFiresWhileFire1IsHeldAndAnimatesEvenWithoutAWeapon () {
		var shooter = Tank().Shooter.GetComponent<Animator>();
		var bare = Tank();
		// The head is inactive, so the shared child lookup skips it and its own Update never runs:
		// this tank shoots nothing but still animates.
		bare.WeaponHead.SetActive(false);
		var bareShooter = bare.Shooter.GetComponent<Animator>();
		CFInput.held.Add("Fire1");
		// 0.06 s is 3 frames, and all three shells come from the first tank.
		Run(0.06f);
		Assert.Equal(3, Clones("Shell").Length);
		Assert.True(shooter.GetBool("Fire") && !shooter.GetBool("Idle") && bareShooter.GetBool("Fire"));
		CFInput.held.Clear();
		Frame();
		Assert.True(!shooter.GetBool("Fire") && shooter.GetBool("Idle") && bareShooter.GetBool("Idle"));
	}

	[Fact]
	public void PlayerDeathEndsTheGameOnceAndMutesTheEngine () {
		var player = bike.GetComponent<DamageManager>();
		player.ApplyDamage(375);
		// 375 of 750 HP leaves 0.5.
		Assert.Equal(0.5f, player.PlayerHealthBar.value);
		player.ApplyDamage(400);
		Assert.Equal((true, true, 0f), (GamePlayController.isGameEnded, player._GameController.GameEndMenu.activeSelf, bike.carSpeed));
		Run(0.5f);
		// Volume is set to 1 before a frame, so the assertion shows it forced back to 0.
		input.CarEnginSound.volume = 1;
		Frame();
		Assert.Equal((false, 0f), ((bool)bike, input.CarEnginSound.volume));
		player.ApplyDamage(100);
		// 750 - 775 = -25, and a hit after death leaves it there.
		Assert.Equal(-25, player.HP);
	}
}
