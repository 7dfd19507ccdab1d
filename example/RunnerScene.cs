/*
 * Builds the whole game scene in code, so no scene file is needed. GameObject's constructor adds
 * each object to Engine.scene, and AddComponent registers its scripts for Update in creation
 * order. Prefabs are first built in the scene and then pulled out by Engine.MakePrefab, which also
 * drops their scripts, so they only serve as templates for Instantiate. Start runs only at the
 * first Engine.Step, so fields can be wired after AddComponent. The public dictionaries let Game
 * reach the UI by command name: texts, buttons and pages for display, clicks and changes for
 * input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The game's scene, built in code as the scene file would hold it: the objects, the scripts on
// them, the inspector's references and values, the prefabs and the buttons' click lists.
// Art, sounds and meshes are named blank placeholders.
public class RunnerScene
{
	/// <summary>
	/// The rig's resting height; Game.Frame never lets the rig go below it.
	/// </summary>
	public const float Ground = 1;

	/// <summary>
	/// The floor, runner and camera are children of the rig, so in the stub Transform their world
	/// positions follow the rig.
	/// </summary>
	public readonly GameObject rig, runner, cave, floor;
	public readonly Rigidbody body;
	public readonly Player player;
	public readonly Spawner spawner;
	public readonly RunnerMotion motion;
	public readonly JumpController jump;
	public readonly AnimationController cameraRig;
	public readonly Collider runnerCollider;
	public readonly music music;
	public readonly sounds sounds;
	public readonly Light sun;
	public readonly Slider musicSlider, soundSlider;
	public readonly Dictionary<string, Text> texts = new Dictionary<string, Text>();
	public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
	public readonly Dictionary<string, GameObject> pages = new Dictionary<string, GameObject>();
	/// <summary>
	/// Each entry runs a button's whole click list in the order it was given to Button.
	/// </summary>
	public readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();
	public readonly Dictionary<Slider, Action> changes = new Dictionary<Slider, Action>();

	public RunnerScene()
	{
		// RenderSettings is static and is set afresh on every build. The skybox has no _Blend yet,
		// so the stub Material reads it as 0 until a script sets it.
		RenderSettings.skybox = new Material { name = "skybox" };
		RenderSettings.ambientIntensity = 1.2f;
		RenderSettings.fogColor = new Color32(173, 200, 255, 255);

		rig = Make("rig", "Untagged", null, new Vector3(0, Ground, 0));
		body = rig.AddComponent<Rigidbody>();
		motion = rig.AddComponent<RunnerMotion>();
		jump = rig.AddComponent<JumpController>();
		// Local y -0.5 below a rig at 1 puts the floor at world y 0.5; Game.Frame sends this
		// object as the landing collision.
		floor = Make("floor", "Grass", rig.transform, new Vector3(0, -0.5f, 0));
		runner = Make("runner", "Player", rig.transform, new Vector3(0, 0, 0));
		runner.transform.localRotation = Quaternion.Euler(270, 0, 0);
		player = runner.AddComponent<Player>();
		spawner = runner.AddComponent<Spawner>();
		runner.AddComponent<Animator>();
		runnerCollider = runner.AddComponent<Collider>();
		GameObject mask = Make("v_mask", "Untagged", runner.transform, new Vector3(0, 0, 0));
		GameObject cam = Make("camera", "Untagged", rig.transform, new Vector3(0, 0, 0));
		cameraRig = cam.AddComponent<AnimationController>();
		cam.AddComponent<Animator>();

		// The cave starts inactive, which keeps cave_main inactive in the hierarchy as well;
		// Screen shows "(cave placed)" once it is set active.
		cave = Make("cave", "Untagged", null, new Vector3(0, 1, 0));
		cave.SetActive(false);
		var atmosphere = cave.AddComponent<CaveAtmosphere>();
		var mainCave = Make("cave_main", "cave", cave.transform, new Vector3(0, 0, 0)).AddComponent<main_cave_body>();
		mainCave.RandMin = 1;
		mainCave.RandMax = 7;

		sun = Make("sun", "Untagged", null, new Vector3(0, 10, 0)).AddComponent<Light>();
		sun.intensity = 0.8f;
		atmosphere.playerModel = player;
		atmosphere.SunLight = sun;
		atmosphere.main_cave_body = mainCave;
		atmosphere.SkyTexture1 = new Texture { name = "sky_day" };
		atmosphere.SkyTexture2 = new Texture { name = "sky_cave" };

		GameObject musicObject = Make("music", "Untagged", null, new Vector3(0, 0, 0));
		music = musicObject.AddComponent<music>();
		musicObject.AddComponent<AudioSource>();
		GameObject soundObject = Make("sounds", "Untagged", null, new Vector3(0, 0, 0));
		sounds = soundObject.AddComponent<sounds>();
		soundObject.AddComponent<AudioSource>();
		var swipe = Make("swipe", "Untagged", null, new Vector3(0, 0, 0)).AddComponent<swipe_input>();

		// Prefabs, kept out of the scene.
		var cube = new Mesh { name = "cube", uv = new Vector2[24] };
		// Every component of a prefab must be added before the MakePrefab calls below, since those
		// calls are what remove the prefab's scripts from the update list.
		GameObject ground = Make("ground", "Grass", null, new Vector3(0, 0, 0));
		ground.AddComponent<terrainPos>();
		Block(ground, cube);
		GameObject forest1 = Make("forest1", "forest", null, new Vector3(0, 0, 0));
		forest1.AddComponent<forest_spawn1>();
		GameObject forest = Make("forest", "forest", null, new Vector3(0, 0, 0));
		forest.AddComponent<forest_spawn>().forest_pref = forest1;
		GameObject tree = Make("tree", "tree", null, new Vector3(0, 0, 0));
		tree.AddComponent<tree>();
		tree.AddComponent<AutoDestr>();
		// MakePrefab recurses into children, so these marker children leave the scene together
		// with the tree.
		Make("death", "death", tree.transform, new Vector3(0, 0, -0.5f));
		Make("feedback_left", "feedback_left", tree.transform, new Vector3(-1, 0, 0));
		Make("feedback_right", "feedback_right", tree.transform, new Vector3(1, 0, 0));
		GameObject hill = Make("hill", "Hill", null, new Vector3(0, 0, 0));
		hill.AddComponent<AutoDestr>();
		Make("danger_hill", "danger_hill", hill.transform, new Vector3(0, 0, -0.5f));
		Make("hill_top", "hill_top", hill.transform, new Vector3(0, 1, 0));
		GameObject stone = Make("stone_hill", "stone", null, new Vector3(0, 0, 0));
		stone.AddComponent<stone_hill>();
		stone.AddComponent<AutoDestr>();
		Block(stone, cube);
		GameObject[] animals = { Mob("cow", "animal"), Mob("pig", "animal"), Mob("sheep", "animal") };
		GameObject spider = Mob("spider", "animal");
		var spiderScript = spider.AddComponent<spider>();
		spiderScript.spider1 = Clip("spider1");
		spiderScript.spider2 = Clip("spider2");
		spiderScript.spider3 = Clip("spider3");
		spiderScript.spider4 = Clip("spider4");
		spider.AddComponent<AudioSource>();
		GameObject zombie = Mob("zombie", "animal");
		var zombieScript = zombie.AddComponent<zombie>();
		zombieScript.zom1 = Clip("zombie1");
		zombieScript.zom2 = Clip("zombie2");
		zombieScript.zom3 = Clip("zombie3");
		zombie.AddComponent<AudioSource>();
		GameObject ender = Mob("enderman", "animal");
		ender.AddComponent<ender_sound>();
		ender.AddComponent<AudioSource>();
		GameObject creeper = Mob("creeper", "creeper");
		var creeperScript = creeper.AddComponent<creeper>();
		creeperScript.creep_fuse = Clip("creeper_fuse");
		creeperScript.creep_explosion = Clip("creeper_explosion");
		creeper.AddComponent<AudioSource>();
		creeper.AddComponent<Animator>();
		GameObject horse = Mob("horse", "horse");
		horse.AddComponent<horse>();
		// The explosion gets AutoDestr but stays Untagged, so Screen's ahead list never counts it.
		GameObject explosion = Mob("explosion", "Untagged");
		GameObject coin = Pickup("coin");
		coin.AddComponent<coin>();
		GameObject bonus = Pickup("bonus");
		bonus.AddComponent<bonus>();
		// Five cave bodies; the odd indices 1 and 3 each get a lava child at local (2, 0, 10).
		var caveBodies = new GameObject[5];
		for (int i = 0; i < caveBodies.Length; i++)
		{
			caveBodies[i] = Make("cave_body" + i, "cave", null, new Vector3(0, 0, 0));
			caveBodies[i].AddComponent<cave_body>().forest_pref = forest;
			if (i % 2 == 1) Make("lava", "lava", caveBodies[i].transform, new Vector3(2, 0, 10));
		}
		foreach (GameObject prefab in new[] { ground, forest1, forest, tree, hill, stone, spider, zombie, ender, creeper, horse, explosion, coin, bonus })
			Engine.MakePrefab(prefab);
		foreach (GameObject prefab in animals) Engine.MakePrefab(prefab);
		foreach (GameObject prefab in caveBodies) Engine.MakePrefab(prefab);

		// The track at start.
		GameObject startForest = Make("forest", "start", null, new Vector3(-1, 1, 0.5f));
		startForest.AddComponent<forest_spawn>().forest_pref = forest1;
		GameObject startGround = Make("ground", "Grass", null, new Vector3(0.5f, 0.5f, 1));
		startGround.AddComponent<terrainPos>();
		Block(startGround, cube);

		// The UI.
		GameObject canvas = Make("canvas", "Untagged", null, new Vector3(0, 0, 0));
		var logo = Make("logo", "Untagged", canvas.transform, new Vector3(0, 0, 0)).AddComponent<Image>();
		var coinIcon = Make("coin_icon", "Untagged", canvas.transform, new Vector3(0, 0, 0)).AddComponent<Image>();
		// Both coin icons start hidden; the price icon stays shown.
		coinIcon.gameObject.SetActive(false);
		var shopCoinIcon = Make("shop_coin_icon", "Untagged", canvas.transform, new Vector3(0, 0, 0)).AddComponent<Image>();
		shopCoinIcon.gameObject.SetActive(false);
		var priceCoinIcon = Make("price_coin_icon", "Untagged", canvas.transform, new Vector3(0, 0, 0)).AddComponent<Image>();
		// Pages are registered for Screen and start active, since nothing here hides them.
		GameObject pausePage = Page("pause", canvas);
		GameObject settPage = Page("settings", canvas);
		GameObject musicPage = Page("music", canvas);
		// Both sliders sit on the settings page; Game's volume commands reach them even while that
		// page is hidden.
		musicSlider = Make("music_slider", "Untagged", settPage.transform, new Vector3(0, 0, 0)).AddComponent<Slider>();
		soundSlider = Make("sound_slider", "Untagged", settPage.transform, new Vector3(0, 0, 0)).AddComponent<Slider>();
		changes[musicSlider] = music.save_volume;
		changes[soundSlider] = sounds.VolumeChange;

		// The select button is made before the labels because they are parented to its object.
		Button select = Button("select", canvas, spawner.skin_select);
		// One press runs player.alive, then motion.ressurrect, then cameraRig.alive.
		Button revive = Button("revive", canvas, player.alive, motion.ressurrect, cameraRig.alive);
		Spawner s = spawner;
		s.score_text = Label("score", "0", canvas);
		s.x_factor_text = Label("x factor", "x1", canvas);
		s.x_factor1_text = Label("x2 sign", "x2", canvas);
		s.coin_text = Label("coins", "0", canvas);
		s.shop_coin_text = Label("shop coins", "0", canvas);
		s.record_text = Label("record", "0", canvas);
		s.price_text = Label("price", "0", canvas);
		s.select_button_text = Label("select", "Select", select.gameObject);
		// This label shares the name "select", so texts keeps only this second label and Screen
		// shows just that one.
		s.select1_button_text = Label("select", "Select", select.gameObject);
		s.ressurect_text = Label("revive text", "", revive.gameObject);
		// Start runs five handlers in this order, from score_active through to the music's
		// button_pressed.
		s.start_button = Button("start", canvas, s.score_active, player.start_button, motion.start_button, cameraRig.start_button, music.button_pressed);
		s.pause_button = Button("pause", canvas, s.pause, music.pause);
		s.restart_button = Button("restart", canvas, s.restart);
		s.resurrected_button = revive;
		s.shop_button = Button("shop", canvas, s.shop);
		s.shop_exit_button = Button("back", canvas, s.shop_exit);
		s.scroll_button = Button("next", canvas, s.shop_scroll_right);
		s.scroll1_button = Button("prev", canvas, s.shop_scroll_left);
		s.shop_select_button = select;
		s.music_button = Button("music", canvas, s.music);
		s.sett_button = Button("options", canvas, s.Options);
		// Registered with an empty click list, so pressing top only passes Do's checks.
		s.top_button = Button("top", canvas);
		// Sits on the music page, so Do reports it as not shown while that page is inactive; clear
		// works the same way on the settings page.
		Button("buy-music", musicPage, s.buy_music);
		Button("clear", settPage, s.clear);
		s.logo = logo;
		s.coin_icon = coinIcon;
		s.shop_coin_icon = shopCoinIcon;
		s.price_coin_icon = priceCoinIcon;
		s.pause_page = pausePage;
		s.sett_page = settPage;
		s.music_page = musicPage;

		// The inspector's references and values.
		s.GrassPref = ground;
		s.d1pref = tree;
		s.hill_pref = hill;
		s.DangerRangeMin = 1;
		s.DangerRangeMax = 4;
		s.hill_r1 = 1;
		s.hill_r2 = 7;
		s.biom_pref = cave;
		s.cave_body = caveBodies[0];
		s.cave_body1 = caveBodies[1];
		s.cave_body2 = caveBodies[2];
		s.cave_body3 = caveBodies[3];
		s.cave_body4 = caveBodies[4];
		s.cave_script = atmosphere;
		s.cave_body_script = mainCave;
		s.forest_pref = forest;
		s.forest_script = startForest.GetComponent<forest_spawn>();
		s.enemy_creeper = zombie;
		s.animal_pref = animals[0];
		s.pig_pref = animals[1];
		s.sheep_pref = animals[2];
		s.spider_pref = spider;
		s.horse_pref = horse;
		s.stone_hill = stone;
		s.coin_pref = coin;
		s.bonus_pref = bonus;
		s.ender_pref = ender;
		s.creeper_pref = creeper;
		s.exp_pref = explosion;
		s.player = player;
		s.v_mask = mask;
		s.current_skin = 1;
		// The skin material starts with no _MainTex, so Screen shows an empty skin until a texture
		// is set.
		s.skin_material = new Material { name = "skin" };
		s.skin_tex1 = new Texture { name = "skin1" };
		s.skin_tex2 = new Texture { name = "skin2" };
		s.skin_tex3 = new Texture { name = "skin3" };
		s.skin_tex4 = new Texture { name = "skin4" };
		s.skin_tex5 = new Texture { name = "skin5" };
		s.skin_tex6 = new Texture { name = "skin6" };
		s.skin_tex7 = new Texture { name = "skin7" };
		s.skin_tex8 = new Texture { name = "skin8" };

		// Cross-references between the scripts, set before any Start runs.
		player.body = rig;
		player.cam = cam;
		player.cameraFeedback = motion;
		player.cameraRig = cameraRig;
		player.playerPref = spawner;
		player.animSpeed = 1;
		motion.playerPref = player;
		motion.jump_script = jump;
		motion.AnimController = cameraRig;
		motion.sound = sounds;
		motion.spawner = spawner;
		jump.playerPref = spawner;
		jump.player = player;
		music.spawner = spawner;
		music.SpeedCamera = motion;
		music.track1 = Clip("forest");
		music.track2 = Clip("cave");
		music.volume_slider = musicSlider;
		sounds.pick_up = Clip("pick_up");
		sounds.hurt_dirt = Clip("hurt_dirt");
		sounds.hurt_mob = Clip("hurt_mob");
		sounds.expl = Clip("explosion");
		sounds.volume_slider = soundSlider;
		swipe.player = player;
		swipe.player_cam = jump;
	}

	/// <summary>
	/// The tag is set before the parent, and the parent before the local position, so at is taken
	/// as relative to the parent.
	/// </summary>
	static GameObject Make(string name, string tag, Transform parent, Vector3 at)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = at;
		return go;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void Block(GameObject go, Mesh mesh)
	{
		// Every block shares the one cube Mesh; Engine.Copy clones components memberwise, so
		// instances share it too.
		go.AddComponent<MeshFilter>().mesh = mesh;
		go.AddComponent<uvmap>();
	}

	static GameObject Mob(string name, string tag)
	{
		GameObject go = Make(name, tag, null, new Vector3(0, 0, 0));
		go.AddComponent<AutoDestr>();
		return go;
	}

	static GameObject Pickup(string tag)
	{
		GameObject go = Make(tag, tag, null, new Vector3(0, 0, 0));
		// Without gravity the stub Rigidbody.Move keeps the pickup at its height unless something
		// gives it a velocity.
		go.AddComponent<Rigidbody>().useGravity = false;
		return go;
	}

	/// <summary>
	/// Registers the page under its name and returns the new object.
	/// </summary>
	GameObject Page(string name, GameObject canvas) => pages[name] = Make(name, "Untagged", canvas.transform, new Vector3(0, 0, 0));

	Text Label(string name, string text, GameObject parent)
	{
		var label = Make(name, "Untagged", parent.transform, new Vector3(0, 0, 0)).AddComponent<Text>();
		label.text = text;
		return texts[name] = label;
	}

	Button Button(string command, GameObject parent, params Action[] list)
	{
		// The params array is captured, so the click runs the handlers in the order given; it may
		// be empty.
		clicks[command] = () => Array.ForEach(list, click => click());
		return buttons[command] = Make(command, "Untagged", parent.transform, new Vector3(0, 0, 0)).AddComponent<Button>();
	}
}
