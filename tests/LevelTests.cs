/*
 * Tests that play the level scenes through the Game helper. Each test starts with Game.Load, which
 * resets prefs, time scale, input and the shared singletons. It then places objects, sends
 * messages, fakes contacts and steps frames. Results are read from the Score and GameStatus
 * singletons, from PlayerPrefs flags, from which objects are still active and from console output
 * captured around an action. Tests that go on to a second level call Engine.LoadScene directly, so
 * prefs and score survive the scene change and only the level's own setup can reset them. Paired
 * step counts before and after a check bracket the frame at which a delayed action fires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelSetUpResetsCountsTotalsAndJoinsTheReferences()
	{
		Game.Load("level_1");
		// Values the next level's setup has to clear; checked again at 115.
		Game.Score.levelGold = 500;
		Game.Status.isLevelDone = true;
		GameObject firstCar = Game.Find("Car");
		Assert.True(Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.PLAYER) == firstCar);

		// Engine.LoadScene rather than Game.Load, so nothing is reset by the helper before the new
		// level starts.
		Engine.LoadScene("level_2");
		Game.Step(1);
		Assert.Equal(0, Game.Score.levelGold);
		Assert.False(Game.Status.isLevelDone);
		// level_2 has one patient of each kind, so every per-level total comes out as 1.
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { Game.Status.total_level_monkeys, Game.Status.total_level_ninjas, Game.Status.total_level_astronautas, Game.Status.total_level_mimos, Game.Status.total_level_pirates });
		ManagerReferencias referencias = Singleton<ManagerReferencias>.Instance;
		Assert.True(referencias.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.PLAYER) == Game.Find("Car"));
		// The car in level_2 is a new object, so a PLAYER reference that still pointed at the
		// first car would fail the check at 119.
		Assert.False(firstCar == Game.Find("Car"));
		Assert.True(referencias.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.CAMARA_JUEGO) == Game.Find("Camera"));
		Assert.Equal(10f, Camera.main.orthographicSize);
		Assert.Equal(Game.Find("Camera").transform.position.x * 0.005f, Game.Find("Background").transform.position.x, 4);
	}

	/// <summary>
	/// Holds an input for exactly one frame and returns how much the car's angular velocity
	/// changed. The input is released before returning so it cannot carry into the next call. In
	/// Unity 2D a positive result means a counter-clockwise turn.
	/// </summary>
	static float Spin(Action press, Action release)
	{
		float before = Game.Get<Rigidbody2D>("Car").angularVelocity;
		press();
		Game.Step(1);
		release();
		return Game.Get<Rigidbody2D>("Car").angularVelocity - before;
	}

	/// <summary>
	/// Applies the input, runs one frame, and returns the car's second wheel joint (index 1), whose
	/// motor the tests read.
	/// </summary>
	static WheelJoint2D Motor(Action press)
	{
		press();
		Game.Step(1);
		return Game.Get<CarController>("Car").GetComponents<WheelJoint2D>()[1];
	}

	[Fact]
	public void DriveSetsTheRearMotorAndTurnsTheSameWayFromButtonsAndKeys()
	{
		string output = Game.Output(() => Game.Load("level_1"));
		// The expected engine volumes fit 0.35 times the sound volume: 0.35 × 1 here with the
		// defaults, and 0.35 × 0.4 = 0.14 in MenuTests.
		Assert.Contains("sound engine at 0.35", output);
		// Gas runs the motor at -1500, brake at +1500, and releasing either turns the motor off.
		// The keys must give the same speeds as the buttons.
		Assert.Equal(-1500f, Motor(() => Game.Send("HUD", "gas_peddal_pushed")).motor.motorSpeed);
		Assert.True(Motor(() => Game.Send("HUD", "gas_peddal_released")).useMotor == false);
		Assert.Equal(1500f, Motor(() => Game.Send("HUD", "brake_peddal_pushed")).motor.motorSpeed);
		Game.Send("HUD", "brake_peddal_released");
		Assert.Equal(-1500f, Motor(() => Engine.SetKey("up", true)).motor.motorSpeed);
		Engine.SetKey("up", false);
		Assert.Equal(1500f, Motor(() => Engine.SetKey("down", true)).motor.motorSpeed);
		Engine.SetKey("down", false);
		// With no input held the motor has to be off.
		Assert.False(Motor(() => { }).useMotor);

		Assert.True(Spin(() => Game.Send("HUD", "left_button_pushed"), () => Game.Send("HUD", "left_button_released")) > 0);
		Assert.True(Spin(() => Engine.SetKey("left", true), () => Engine.SetKey("left", false)) > 0);
		Assert.True(Spin(() => Game.Send("HUD", "right_button_pushed"), () => Game.Send("HUD", "right_button_released")) < 0);
		Assert.True(Spin(() => Engine.SetKey("right", true), () => Engine.SetKey("right", false)) < 0);
	}

	/// <summary>
	/// Puts the car and camera at the given points, runs 20 frames and returns where the camera
	/// ended up.
	/// </summary>
	static Vector3 CameraAfter(float carX, float carY, float cameraX, float cameraY)
	{
		Game.Find("Car").transform.position = new Vector3(carX, carY, 0);
		Game.Find("Camera").transform.position = new Vector3(cameraX, cameraY, 0);
		Game.Step(20);
		return Game.Find("Camera").transform.position;
	}

	[Fact]
	public void CameraFollowsTheCarAndTheBackgroundFollowsTheCamera()
	{
		Game.Load("level_1");
		Vector3 camera = CameraAfter(100, 30, 99, 29);
		// The camera starts 1 unit left of and below the car and moves 0.4 along that diagonal in
		// 20 frames, so x gains 0.4/√2 ≈ 0.283.
		Assert.Equal(99 + 0.4f / (float)Math.Sqrt(2), camera.x, 3);
		Vector3 background = Game.Find("Background").transform.position;
		Assert.Equal(camera.x * 0.005f, background.x, 4);
		// Background offset is 0.005 of the camera position, with y measured from 30: a camera at
		// y 30 leaves the background at y 0.
		Assert.Equal((camera.y - 30) * 0.005f, background.y, 4);
	}

	[Fact]
	public void CameraStaysInsideTheMapEdgesAndStopsWhenTheCarIsDead()
	{
		Game.Load("level_1");
		// The screen is 30 by 20 units and the map 200 wide.
		Assert.Equal("(15, 20, 0)", CameraAfter(5, 20, 15, 19.9f).ToString());
		// y stops at 10, half the screen height, even with the car at y 2.
		Assert.Equal("(100, 10, 0)", CameraAfter(100, 2, 100, 10.1f).ToString());
		Assert.Equal("(184, 30, 0)", CameraAfter(195, 30, 183.9f, 30).ToString());
		// Both clamps hold together at the bottom-right corner.
		Assert.Equal("(184, 10, 0)", CameraAfter(195, 2, 183.9f, 10.1f).ToString());
		// Once the head touches ground the car is dead, and the camera stays at 90, 10 even though
		// the car is far away.
		Game.Touch("Head", "Ground");
		Assert.Equal("(90, 10, 0)", CameraAfter(100, 30, 90, 10).ToString());
	}

	[Fact]
	public void CoinAddsItsGoldLeavesASparkPlaysItsSoundAndIsRemoved()
	{
		Game.Load("level_1");
		string output = Game.Output(() => Game.Touch("Car", "Coin1"));
		Assert.Equal(100, Game.Score.levelGold);
		Assert.Contains("sound coin at 1", output);
		Assert.False(Game.Active("Coin1"));
		// The spark is a clone that has to remove itself within 20 frames.
		Assert.True(Game.Active("StarDust(Clone)"));
		Assert.True(Game.StepUntil(() => !Game.Active("StarDust(Clone)"), 20));
		// 100 gold with no saved gold is far below the first threshold.
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_5000_of_gold"));
	}

	[Fact]
	public void GoldAchievementsUnlockOnSavedPlusLevelGold()
	{
		Game.Load("level_1");
		// 9900 saved plus 100 from the coin is exactly 10000. That unlocks the 5000, 7500 and
		// 10000 badges, so the comparison must include equality, and it leaves 20000 locked.
		Game.Score.totalGold = 9900;
		Game.Touch("Car", "Coin1");
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_5000_of_gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_7500_of_gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_10000_of_gold"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_20000_of_gold"));
	}

	[Fact]
	public void EachPatientKindCountsAsRescuedPlaysItsClipAndIsRemovedAfterItsAnimation()
	{
		Game.Load("level_1");
		string[] kinds = { "Orangutan", "Ninja", "Astronauta", "Mimo", "Pirata" };
		// Parallel to kinds: clips[i] is the clip the animator of kinds[i] should play once
		// collected.
		string[] clips = { "MonoCollected", "NijaCollected", "AstronautaCollected", "MimoCollected", "PirataCollected" };
		for (int i = 0; i < kinds.Length; i++)
		{
			// The animator is fetched before the touch because the patient object is removed
			// later.
			tk2dSpriteAnimator renderer = Game.Find(kinds[i]).GetComponentInChildren<tk2dSpriteAnimator>();
			string output = Game.Output(() => Game.Touch("Car", kinds[i]));
			Assert.Contains("sound " + kinds[i] + "Sound at 1", output);
			Assert.Equal(clips[i], renderer.CurrentClip.name);
			Game.Step(10);
			// The patient stays for the length of its animation: still active after 10 frames,
			// gone by 30.
			Assert.True(Game.Active(kinds[i]));
			Game.Step(20);
			Assert.False(Game.Active(kinds[i]));
		}
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { Game.Score.level_monkeys, Game.Score.level_ninjas, Game.Score.level_astronauts, Game.Score.level_mimos, Game.Score.level_pirates });
	}

	[Fact]
	public void MissionSlowsTimeForAMomentAndUnlocksItsMedicine()
	{
		Game.Load("level_6");
		// Medicines 1 to 4 are already flagged. With 5 missing, collecting 6 must not unlock the
		// all-medicines flag.
		for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("achievement_medicine_" + i, 1);
		string output = Game.Output(() => Game.Touch("Car", "Cross"));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(Game.Active("MisionEffect"));
		Assert.Contains("sound misionSound at 1", output);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_medicine_6"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_medicine_all"));
		// Slow motion lasts between 136 and 145 frames after the cross is touched.
		Game.Step(135);
		Assert.Equal(0.5f, Time.timeScale);
		Game.Step(10);
		Assert.Equal(1f, Time.timeScale);

		// With 5 flagged and level_5's cross touched, all six are set and the all-medicines flag
		// follows. The prefs survive because Engine.LoadScene does not clear them.
		PlayerPrefs.SetInt("achievement_medicine_5", 1);
		Engine.LoadScene("level_5");
		Game.Step(1);
		Game.Touch("Car", "Cross");
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_medicine_all"));
	}

	[Fact]
	public void SpeedUpPushesTheCarAlongItsRightAxisWhileTheyOverlap()
	{
		Game.Load("level_1");
		Game.Touch("Car", "SpeedUpSensor");
		Game.Step(1);
		Vector2 pushed = Game.Get<Rigidbody2D>("Car").velocity;
		// The one-frame push is 0.4 along a right axis tilted 30°: x = 0.4·cos 30° ≈ 0.346, y =
		// 0.4·sin 30° = 0.2.
		Assert.Equal(0.4f * (float)Math.Cos(Math.PI / 6), pushed.x, 4);
		Assert.Equal(0.2f, pushed.y, 4);
		Engine.Part(Game.Find("Car"), Game.Find("SpeedUpSensor"));
		Game.Step(5);
		// The velocities are compared as text, so once the car leaves the sensor its velocity must
		// stay exactly as the push left it.
		Assert.Equal(pushed.ToString(), Game.Get<Rigidbody2D>("Car").velocity.ToString());
	}

	[Fact]
	public void EnemyWalksTurnsAtItsFrontSensorAndDiesAtItsDeadZone()
	{
		Game.Load("level_1");
		Game.Step(1);
		Assert.Equal(-1f, Game.Get<Rigidbody>("Enemy").velocity.x);
		Game.Touch("FrontSensor", "Ground");
		Game.Step(1);
		// Parting after one frame makes the turn happen once. A second turn would undo the flipped
		// scale and the reversed speed checked next.
		Engine.Part(Game.Find("FrontSensor"), Game.Find("Ground"));
		Assert.Equal(-1f, Game.Find("EnemyRoot").transform.localScale.x);
		Assert.Equal(1f, Game.Get<Rigidbody>("Enemy").velocity.x);

		Game.Touch("DeadZoneSensor", "Ground");
		Game.Step(1);
		Assert.True(Game.Get<Animator>("Enemy").GetBool("dead"));
		Assert.True(Game.Get<BaseEnemy>("Enemy").isDead);
		// On death the main collider is switched off and the died collider takes its place.
		Assert.False(Game.Active("MainCollider"));
		Assert.True(Game.Active("DiedCollider"));
		Game.Step(45);
		// The enemy root is removed between 47 and 56 frames after the dead zone is touched.
		Assert.True(Game.Active("EnemyRoot"));
		Game.Step(10);
		Assert.False(Game.Active("EnemyRoot"));
	}

	[Fact]
	public void BirdFliesOffWhenTouchedAndIsRemovedTenSecondsLater()
	{
		Game.Load("level_1");
		Game.Touch("Car", "Bird");
		Game.Step(10);
		Assert.Equal("flying", Game.Get<tk2dSpriteAnimator>("Bird").CurrentClip.name);
		// The bird starts at y 12 (see 422), so it has risen 0.15 in 10 frames. Its box collider
		// is gone, so it cannot be touched again.
		Assert.Equal(12.15f, Game.Find("Bird").transform.position.y, 3);
		Assert.Null(Game.Get<BoxCollider2D>("Bird"));
		Game.Step(480);
		// It is still there after 490 frames and gone by 510.
		Assert.True(Game.Active("Bird"));
		Game.Step(20);
		Assert.False(Game.Active("Bird"));
	}

	[Fact]
	public void HudGoldDropsByTenEveryTwentyFixedStepsAndShowsTenDigits()
	{
		Game.Load("level_1");
		Game.Score.levelGold = 100;
		// 30 frames give one drop of 10 (100 → 90). The HUD pads the value to ten digits.
		Game.Step(30);
		Assert.Equal(90, Game.Score.levelGold);
		Assert.Equal("0000000090", Game.Get<Text>("Score").text);
	}

	[Fact]
	public void HudGoldStopsAtZeroWhenTheLevelIsDoneAndWhenTheCarIsDead()
	{
		Game.Load("level_1");
		Game.Step(40);
		// The countdown never goes below zero.
		Assert.Equal(0, Game.Score.levelGold);
		Game.Score.levelGold = 100;
		// A finished level freezes the gold; then, at 337, a dead car does too.
		Game.Status.isLevelDone = true;
		Game.Step(40);
		Assert.Equal(100, Game.Score.levelGold);
		Game.Status.isLevelDone = false;
		Game.Touch("Head", "Ground");
		Game.Step(40);
		Assert.Equal(100, Game.Score.levelGold);
	}

	[Fact]
	public void PauseStopsTimeAndTheLevelRestartsAtNormalSpeed()
	{
		Game.Load("level_1");
		Game.Send("HUD", "pauseGame");
		// Pausing sets the time scale to 0 and swaps the game panel for the pause panel. Unpausing
		// reverses both.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Game.Active("PausePanel"));
		Assert.False(Game.Active("GamePanel"));
		Game.Send("HUD", "unpause");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.Active("GamePanel"));
		Assert.False(Game.Active("PausePanel"));

		Game.Send("HUD", "pauseGame");
		GameObject car = Game.Find("Car");
		// Restarting from pause reloads the scene with a new car and puts the time scale back to
		// 1, so the new level does not start frozen.
		Game.Send("HUD", "restart_level");
		Assert.Equal("level_1", Application.loadedLevelName);
		Assert.False(car == Game.Find("Car"));
		Assert.Equal(1f, Time.timeScale);
		Game.Send("HUD", "back_to_menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CrashShowsTheWreckAndTheGameOverPanelTwoSecondsLater()
	{
		Game.Load("level_1");
		Game.Touch("Head", "Ground");
		Game.Step(1);
		tk2dSprite sprite = Game.Get<tk2dSprite>("Sprite");
		Assert.Equal("AmbulanciaCrashed", sprite.spriteNames[sprite.spriteId]);
		Assert.True(Game.Get<EllipsoidParticleEmitter>("Explosion").emit);
		Assert.False(Game.Active("Sirena"));
		Assert.False(Game.Active("GamePanel"));
		// The game-over panel appears between 100 and 104 frames after the crash. At 380 its
		// animation must be playing forward.
		Game.Step(98);
		Assert.False(Game.Active("GameOverPanel"));
		Game.Step(5);
		Assert.True(Game.Active("GameOverPanel"));
		foreach (AnimationState state in Game.Get<Animation>("GameOverPanel"))
			Assert.True(state.time > 0 && state.speed == 1f);
	}

	[Fact]
	public void LevelEndMarksItDoneHidesTheHudAndShowsTheWellDonePanel()
	{
		Game.Load("level_7");
		// Levels 1 to 6 are already flagged, so finishing level 7 also sets the all-levels flag.
		for (int i = 1; i <= 6; i++) PlayerPrefs.SetInt("achievement_completed_level_" + i, 1);
		string output = Game.Output(() => Game.Touch("EndSensor", "Wheel"));
		Assert.Contains("sound endSound at 1", output);
		Assert.True(Game.Status.isLevelDone);
		Assert.False(Game.Active("Sirena"));
		foreach (AnimationState state in Game.Get<Animation>("GasButton"))
			Assert.Equal(-1f, state.speed);
		Assert.False(Game.Get<EllipsoidParticleEmitter>("EndParticlesIdle").emit);
		Assert.True(Game.Get<EllipsoidParticleEmitter>("EndParticles").emit);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_completed_level_7"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_completed_all_levels_done"));
		// The well-done panel appears between 96 and 105 frames after the end.
		Game.Step(95);
		Assert.False(Game.Active("WellDonePanel"));
		Game.Step(10);
		Assert.True(Game.Active("WellDonePanel"));
		Assert.False(Game.Active("GamePanel"));
	}

	[Fact]
	public void TouchFiltersIgnoreWhatIsNotTheirs()
	{
		Game.Load("level_1");
		// Each pair below touches the wrong partner. A coin is collected only by the car, death
		// needs the ground, and the level end needs the wheel.
		Game.Touch("Ground", "Coin1");
		Assert.True(Game.Active("Coin1"));
		Game.Touch("Head", "Coin2");
		Game.Touch("Head", "Car");
		Game.Touch("EndSensor", "Coin2");
		Game.Touch("EndSensor", "Car");
		Game.Step(1);
		Assert.False(Game.Get<CarController>("Car").isDead());
		Assert.False(Game.Status.isLevelDone);
		// A static bird ignores the car and stays at its starting y of 12 for 600 frames.
		Game.Get<Bird>("Bird").isStatic = true;
		Game.Touch("Car", "Bird");
		Game.Step(600);
		Assert.Equal(12f, Game.Find("Bird").transform.position.y);
	}
}
