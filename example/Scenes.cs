/*
 * Builds every scene in code as builder methods that Engine runs on load; Engine then wakes the
 * new active objects. Register maps each name to a builder and gives the scene manager the level
 * order, so finishing level_7 leads to EndScreen. Obj creates and places objects, and Wire fills
 * the public GameObject and AudioClip fields a component still lacks. The icons and the star dust
 * become prefabs kept out of the scene. All seven levels share one Level layout, and the number
 * only sets the mission.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the editor would build them (there are no scene files; art
/// is blank): the objects, their components and every public field that src/ reads.
/// </summary>
public static class Scenes
{
	public const string END_SCREEN = "EndScreen";
	/// <summary>
	/// Play order for the scene manager; level_n is built by Level(n).
	/// </summary>
	public static readonly string[] LEVELS = { "level_1", "level_2", "level_3", "level_4", "level_5", "level_6", "level_7" };

	public static void Register()
	{
		Engine.RegisterScene(ScreenNames.MAIN_MENU, MainMenu);
		Engine.RegisterScene(ScreenNames.LEVEL_SELECT, () => Obj("LevelSelect").AddComponent<LevelSelect>());
		Engine.RegisterScene(ScreenNames.EXIT_SCREEN, () => Obj("Exit").AddComponent<Exit>());
		Engine.RegisterScene(END_SCREEN, EndScreen);
		for (int i = 0; i < LEVELS.Length; i++)
		{
			// Each pass makes a fresh copy, so each lambda keeps its own number. Capturing i
			// instead would give every lambda i's value after the loop, 7.
			int level = i + 1;
			Engine.RegisterScene(LEVELS[i], () => Level(level));
		}
		// LoadNextLevel finds the current scene in this array. A scene that is not in it gives
		// index -1, so the next one is level_1.
		SMGameEnvironment.Instance.SceneManager.Levels = LEVELS;
		SMGameEnvironment.Instance.SceneManager.ScreenAfterLastLevel = END_SCREEN;
	}

	/// <summary>
	/// A child starts at its parent's position, not at the origin. With active false, LoadScene
	/// skips the object, so its components are not woken until something activates it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.position = parent.transform.position;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Creates a root object at (x, y, 0).
	/// </summary>
	static GameObject Obj(string name, float x, float y, string tag = "Untagged")
	{
		GameObject go = Obj(name, null, true, tag);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>Every public GameObject field still empty gets an inactive object of that name, every AudioClip field a clip.</summary>
	static void Wire(Component component, GameObject parent)
	{
		// Only GameObject fields that are still null are filled, each with an inactive child of
		// parent named after the field. AudioClip fields are replaced even when already set, and
		// fields of other types are left alone.
		foreach (FieldInfo f in component.GetType().GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(component) == null) f.SetValue(component, Obj(f.Name, parent, false));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(component, new AudioClip(f.Name));
	}

	static Text Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	static GameObject Icon(string name, Color color)
	{
		// The icon leaves the scene's object list, so it is neither woken nor shown and serves
		// only as an original to clone.
		GameObject icon = Engine.Prefab(Obj(name));
		icon.AddComponent<Image>().color = color;
		return icon;
	}

	static void Ref(GameObject go, NombresReferencias.NOMBRES_REFERENCIAS role)
	{
		// Tags the object with a role, so ManagerReferencias hands it out by role instead of by
		// name.
		go.AddComponent<ReferenciaBasica>().nombreReferencia = role;
	}

	static tk2dSpriteAnimationClip Clip(string name, bool loop, int frames = 4)
	{
		// Every clip runs at 20 frames per second, with four frames unless told otherwise.
		return new tk2dSpriteAnimationClip { name = name, loop = loop, frames = frames, fps = 20 };
	}

	static void MainMenu()
	{
		GameObject canvas = Obj("Canvas");
		MenuManager menu = Obj("MenuManager", canvas).AddComponent<MenuManager>();
		menu.mainPanel = Obj("MainPanel", canvas);
		// The question, options and achievements panels start inactive; only the main panel wakes
		// with the scene.
		menu.yesnopanel = Obj("ExitQuestionPanel", canvas, false);
		menu.optionsPannel = Obj("OptionsPanel", canvas, false);
		menu.achivmentsPanel = Obj("AchievementsPanel", canvas, false);

		OptionsPannel options = menu.optionsPannel.AddComponent<OptionsPannel>();
		options.musicButton = Obj("MusicButton", menu.optionsPannel);
		options.soundButton = Obj("SoundButton", menu.optionsPannel);
		Label("Text", options.musicButton).text = "B";
		Label("Text", options.soundButton).text = "B";
		options.mainMusicSlider = Obj("MusicSlider", menu.optionsPannel).AddComponent<Slider>();
		options.mainSoundSlider = Obj("SoundSlider", menu.optionsPannel).AddComponent<Slider>();
		// The lambdas drop the new value, so moving either slider, as the slide command does,
		// calls the volume method with no argument.
		options.mainMusicSlider.onValueChanged.AddListener(v => options.volume_music_change());
		options.mainSoundSlider.onValueChanged.AddListener(v => options.volume_sound_change());

		AchivmentListMenu list = menu.achivmentsPanel.AddComponent<AchivmentListMenu>();
		list.bestScore = Label("BestScore", menu.achivmentsPanel);
		GameObject grid = Obj("Grid", menu.achivmentsPanel);
		list.inventoryGrid = grid.AddComponent<GridLayoutGroup>();
		list.inventoryPanel = grid.AddComponent<RectTransform>();
		// Gives the list's panel a 735 by 420 rect at the origin.
		list.inventoryPanel.rect = new Rect(0, 0, 735, 420);
		// Runs last, so it fills only the fields the lines above left null, hanging their objects
		// under Grid.
		Wire(list, grid);
	}

	static void EndScreen()
	{
		GameObject canvas = Obj("Canvas");
		WellDoneManager manager = Obj("WellDoneManager", canvas).AddComponent<WellDoneManager>();
		manager.pannel = Obj("Pannel", canvas);
		// The five character icons are prefabs kept out of the scene, while the score and congrats
		// objects are live children of the canvas.
		manager.monkey_gui = Icon("MonkeyIcon", Color.white);
		manager.astronauta_gui = Icon("AstronautaIcon", Color.white);
		manager.ninja_gui = Icon("NinjaIcon", Color.white);
		manager.pirata_gui = Icon("PirataIcon", Color.white);
		manager.mimo_gui = Icon("MimoIcon", Color.white);
		manager.score_gameobject = Obj("Score", canvas);
		manager.score_gameobject.AddComponent<Text>();
		manager.contrats_gameobject = Obj("Congrats", canvas);
		// Any GameObject field still null gets an inactive child of the canvas.
		Wire(manager, canvas);
	}

	static void Level(int number)
	{
		// Built first, so SetUpLevel is woken before every other object of the level, because
		// LoadScene wakes in creation order.
		Obj("SetUpLevel").AddComponent<SetUpLevel>();

		GameObject map = Obj("TileMap");
		tk2dTileMap tiles = map.AddComponent<tk2dTileMap>();
		// Both maps get the same 200 by 40 size; Ref tells them apart by role.
		tiles.width = 200;
		tiles.height = 40;
		Ref(map, NombresReferencias.NOMBRES_REFERENCIAS.TILE_MAP_SETTINGS);
		GameObject backgroundMap = Obj("BackgroundTileMap");
		tiles = backgroundMap.AddComponent<tk2dTileMap>();
		tiles.width = 200;
		tiles.height = 40;
		Ref(backgroundMap, NombresReferencias.NOMBRES_REFERENCIAS.TILE_MAP_BACKGROUND_SETTINGS);
		GameObject background = Obj("Background");
		background.AddComponent<Background>();
		// Set after Obj, so these two sit at z 20 and 30, further along z than the level's objects
		// at 0.
		Obj("Mountains", background).transform.position = new Vector3(0, 0, 20);
		Obj("Clouds", background).transform.position = new Vector3(0, 0, 30);

		// The car: its body drives on two wheel joints, the second one (index 1) with the motor.
		GameObject car = Obj("Car", 10, 8, TagList.PLAYER);
		CarController carController = car.AddComponent<CarController>();
		// carBody points at the car object itself, not at a child.
		carController.carBody = car;
		car.GetComponent<AudioSource>().clip = new AudioClip("engine");
		car.AddComponent<Rigidbody2D>();
		car.AddComponent<WheelJoint2D>();
		car.AddComponent<WheelJoint2D>();
		car.AddComponent<BoxCollider2D>();
		Ref(car, NombresReferencias.NOMBRES_REFERENCIAS.PLAYER);
		// The wheel carries its own tag and collider, so contacts can tell it from the body. The
		// head carries DeadController and a collider of its own.
		Obj("Wheel", car, true, TagList.PLAYER_WHEEL).AddComponent<BoxCollider2D>();
		GameObject head = Obj("Head", car);
		head.AddComponent<DeadController>();
		head.AddComponent<BoxCollider2D>();
		tk2dSprite carSprite = Obj("Sprite", car).AddComponent<tk2dSprite>();
		// The normal and the crashed sprite names, in that order.
		carSprite.spriteNames.Add("Ambulancia");
		carSprite.spriteNames.Add("AmbulanciaCrashed");
		Obj("Explosion", car).AddComponent<EllipsoidParticleEmitter>();
		Ref(Obj("Sirena", car), NombresReferencias.NOMBRES_REFERENCIAS.SIRENA);

		// Tagged MainCamera and placed at (15, 10), a little ahead of and above the car at (10,
		// 8).
		GameObject camera = Obj("Camera", 15, 10, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		camera.AddComponent<PlayerFallowCam>();
		camera.AddComponent<ScreenSetUp>();
		Ref(camera, NombresReferencias.NOMBRES_REFERENCIAS.CAMARA_JUEGO);
		Obj("PerfectEffect", camera, false);

		GameObject particlesIdle = Obj("EndParticlesIdle", 190, 5);
		// The idle emitter emits from the start. The second emitter, registered as
		// END_PARTICLE_EMITER, stays off. Both sit with the sensor at (190, 5).
		particlesIdle.AddComponent<EllipsoidParticleEmitter>().emit = true;
		GameObject particles = Obj("EndParticles", 190, 5);
		particles.AddComponent<EllipsoidParticleEmitter>();
		Ref(particles, NombresReferencias.NOMBRES_REFERENCIAS.END_PARTICLE_EMITER);
		GameObject endSensor = Obj("EndSensor", 190, 5);
		EndGameSensor end = endSensor.AddComponent<EndGameSensor>();
		// The sensor holds both emitters directly, besides the role lookup.
		end.partieclesUnactived = particlesIdle.GetComponent<EllipsoidParticleEmitter>();
		end.partieclesActivated = particles.GetComponent<EllipsoidParticleEmitter>();
		end.endSound = new AudioClip("endSound");
		endSensor.AddComponent<BoxCollider2D>();
		Ref(endSensor, NombresReferencias.NOMBRES_REFERENCIAS.END_SENSOR);

		// A coin's spark removes the spark's root (its grandparent) when its clip ends.
		GameObject starDust = Obj("StarDust");
		// StarDust, then Holder, then Spark, so the spark's grandparent is StarDust itself.
		GameObject spark = Obj("Spark", Obj("Holder", starDust));
		tk2dSpriteAnimator sparkAnimator = spark.AddComponent<tk2dSpriteAnimator>();
		sparkAnimator.DefaultClip = Clip("sparkle", false);
		// The sparkle clip is both the default and the only listed clip; it does not loop, so it
		// ends.
		sparkAnimator.clips.Add(sparkAnimator.DefaultClip);
		spark.AddComponent<AnimationEvent>();
		// Runs after the whole tree is built, so all three objects leave the scene and exist only
		// as an original for clones.
		Engine.Prefab(starDust);
		GameObject coins = Obj("Coins");
		// Two coins, Coin1 at (20, 5) and Coin2 at (40, 5), both tagged ITEM. They share one star
		// dust prefab, and each has its own coin clip.
		for (int i = 1; i <= 2; i++)
		{
			GameObject coinObject = Obj("Coin" + i, coins, true, TagList.ITEM);
			coinObject.transform.position = new Vector3(20 * i, 5, 0);
			Coin coin = coinObject.AddComponent<Coin>();
			coin.StarDustProyection = starDust;
			coin.pickupSound = new AudioClip("coin");
			coinObject.AddComponent<BoxCollider2D>();
		}

		// One patient of each kind, 10 apart from x 40 to x 80 at y 5. The second argument names
		// the clip the renderer plays when the patient is collected.
		Patient<Orangutan>("Orangutan", "MonoCollected", 40);
		Patient<Ninja>("Ninja", "NijaCollected", 50);
		Patient<Astronauta>("Astronauta", "AstronautaCollected", 60);
		Patient<Mimo>("Mimo", "MimoCollected", 70);
		Patient<Pirata>("Pirata", "PirataCollected", 80);

		GameObject misionObject = Obj("Mision", 100, 5);
		Mision mision = misionObject.AddComponent<Mision>();
		// Levels 1 to 6 get their own number, and level 7 leaves mission_number at the field's
		// default.
		if (number <= 6) mision.mission_number = number;
		mision.misionEffect = Obj("MisionEffect", misionObject, false);
		mision.misionSound = new AudioClip("misionSound");
		// The cross is the tagged, collidable part, and its Cross component points back at the
		// mission object.
		mision.misionFirer = Obj("Cross", misionObject, true, TagList.ITEM);
		mision.misionFirer.AddComponent<Cross>().parent = misionObject;
		mision.misionFirer.AddComponent<BoxCollider2D>();

		GameObject speedUp = Obj("SpeedUp", 120, 5);
		// Tilted 30 degrees about z.
		speedUp.transform.rotation = Quaternion.Euler(0, 0, 30);
		speedUp.AddComponent<SpeedUp>();
		GameObject speedUpSensor = Obj("SpeedUpSensor", speedUp);
		// The sensor child reaches the SpeedUp through this field, not through its parent.
		speedUpSensor.AddComponent<SpeedUpSensor>()._speedUp = speedUp.GetComponent<SpeedUp>();
		speedUpSensor.AddComponent<BoxCollider2D>();

		// The enemy's scale and root live on its parent; its sensors and colliders are 3D.
		GameObject enemyObject = Obj("Enemy", Obj("EnemyRoot", 140, 3, TagList.ENEMY), true, TagList.ENEMY);
		BaseEnemy enemy = enemyObject.AddComponent<BaseEnemy>();
		enemyObject.AddComponent<BoxCollider>();
		enemyObject.AddComponent<Rigidbody>();
		enemyObject.AddComponent<Animator>();
		enemy.frontSensorGO = Obj("FrontSensor", enemyObject);
		enemy.deadZoneSensorGO = Obj("DeadZoneSensor", enemyObject);
		enemy.mainColliderGO = Obj("MainCollider", enemyObject);
		enemy.diedColliderGO = Obj("DiedCollider", enemyObject, false);
		// Only the two sensors are triggers; the main and died colliders are solid 3D boxes.
		foreach (GameObject part in new[] { enemy.frontSensorGO, enemy.deadZoneSensorGO })
		{
			part.AddComponent<EnemySensor>();
			part.AddComponent<BoxCollider>().isTrigger = true;
		}
		enemy.mainColliderGO.AddComponent<BoxCollider>();
		enemy.diedColliderGO.AddComponent<BoxCollider>();

		// The bird at (160, 12) starts on the looping idle clip and also has a looping flying
		// clip.
		GameObject bird = Obj("Bird", 160, 12);
		bird.AddComponent<Bird>();
		bird.AddComponent<tk2dSprite>().spriteNames.Add("bird");
		tk2dSpriteAnimator birdAnimator = bird.AddComponent<tk2dSpriteAnimator>();
		birdAnimator.DefaultClip = Clip("idle", true);
		birdAnimator.clips.Add(birdAnimator.DefaultClip);
		birdAnimator.clips.Add(Clip("flying", true));
		bird.AddComponent<BoxCollider2D>();

		GameObject ground = Obj("Ground", 100, 0);
		ground.AddComponent<BoxCollider2D>();
		// The ground has both a 2D and a 3D collider, so Engine.Contact can send it trigger
		// messages with either kind of partner: the car's 2D colliders or the enemy's 3D ones.
		ground.AddComponent<BoxCollider>();

		Hud();
	}

	/// <summary>A patient: its renderer plays the collected clip; its Animator child ends with end_animation.</summary>
	static void Patient<T>(string name, string collectedClip, float x) where T : Paciente
	{
		// Tagged ITEM with a 2D collider, at height 5 like the coins.
		GameObject patientObject = Obj(name, x, 5, TagList.ITEM);
		T patient = patientObject.AddComponent<T>();
		patientObject.AddComponent<BoxCollider2D>();
		patient.pickupSound = new AudioClip(name + "Sound");
		patient.pacienteRenderer = Obj("Renderer", patientObject);
		patient.pacienteRenderer.AddComponent<tk2dSprite>().spriteNames.Add(name);
		patient.pacienteRenderer.AddComponent<tk2dSpriteAnimator>().clips.Add(Clip(collectedClip, false));
		GameObject animatorObject = Obj("Animator", patientObject);
		Animator animator = animatorObject.AddComponent<Animator>();
		// Starts disabled, so the half-second collect clip runs only once something enables the
		// animator.
		animator.enabled = false;
		animator.clip = new AnimationClip("collect", 0.5f, null, "end_animation");
		animatorObject.AddComponent<AnimationListener>()._color = Color.white;
	}

	static void Hud()
	{
		// The HUD is a root object of its own. Its GameGUIManager gets the four panels below, and
		// only the game panel starts active.
		GameObject hud = Obj("HUD");
		GameGUIManager gui = hud.AddComponent<GameGUIManager>();
		gui.gamePannel = Obj("GamePanel", hud);
		foreach (string button in new[] { "GasButton", "BrakeButton", "LeftButton", "RightButton" })
			Obj(button, gui.gamePannel).AddComponent<Animation>().AddClip(new AnimationClip("show", 0.5f));
		GameObject score = Obj("Score", gui.gamePannel);
		score.AddComponent<Text>();
		score.AddComponent<GuiScore>();
		gui.pausePannel = Obj("PausePanel", hud, false);
		gui.gameOverPannel = Obj("GameOverPanel", hud, false);
		// The game-over panel starts inactive, with a one-second enter clip.
		gui.gameOverPannel.AddComponent<Animation>().AddClip(new AnimationClip("enter", 1f));
		gui.gameOverPannel.AddComponent<PanelGui>();

		gui.wellDonePannel = Obj("WellDonePanel", hud, false);
		WellDone wellDone = gui.wellDonePannel.AddComponent<WellDone>();
		wellDone.LevelDisplayScore = Label("LevelScore", gui.wellDonePannel);
		wellDone.totalDisplayScore = Label("TotalScore", gui.wellDonePannel);
		wellDone.pannelItemContainer = Obj("Items", gui.wellDonePannel);
		wellDone.monekey_container = Obj("Monkeys", wellDone.pannelItemContainer);
		wellDone.ninja_container = Obj("Ninjas", wellDone.pannelItemContainer);
		wellDone.pirata_container = Obj("Piratas", wellDone.pannelItemContainer);
		wellDone.astronauta_container = Obj("Astronautas", wellDone.pannelItemContainer);
		wellDone.mimo_container = Obj("Mimos", wellDone.pannelItemContainer);
		// Icons still to collect are dimmed to grey (0.3, 0.3, 0.3), unlike the white icons of
		// EndScreen.
		Color grey = new Color(0.3f, 0.3f, 0.3f);
		wellDone.monkey_gui_to_collect = Icon("Monkey", grey);
		wellDone.ninja_gui_to_collect = Icon("Ninja", grey);
		wellDone.pirata_gui_to_collect = Icon("Pirata", grey);
		wellDone.astronauta_gui_to_collect = Icon("Astronauta", grey);
		wellDone.mimo_gui_to_collect = Icon("Mimo", grey);
		// Fields left null become inactive children of WellDonePanel.
		Wire(wellDone, gui.wellDonePannel);

		// The pop-up panel's clip calls AnimatorController at its start and its end.
		GameObject achivments = Obj("AchivmentGUI", hud);
		AchivmentGUIManager achivmentGui = achivments.AddComponent<AchivmentGUIManager>();
		achivmentGui.achivment_pannel = Obj("AchivmentPanel", achivments);
		// The popup clip lasts two seconds.
		achivmentGui.achivment_pannel.AddComponent<Animation>().AddClip(new AnimationClip("popup", 2f, "animation_started", "animation_ended"));
		achivmentGui.achivment_pannel.AddComponent<AnimatorController>().achivmentguimanager = achivmentGui;
		// Remaining GameObject fields become inactive children of the panel itself, and AudioClip
		// fields get clips.
		Wire(achivmentGui, achivmentGui.achivment_pannel);
	}
}
