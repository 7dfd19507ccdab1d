/*
 * Drives a RunnerScene from text commands. Do splits a line and turns it into one of these: a key
 * press with one frame, a run of timed frames, a three-frame swipe, a direct contact, a slider
 * change, or a scene button's click list. It returns the messages gathered in said, followed by
 * Screen's snapshot. The engine hooks set in the constructor only raise the reload and quit flags,
 * which Do and Run check after frames. Frame keeps the rig from sinking below RunnerScene.Ground
 * and uses grounded so that each landing sends OnCollisionEnter once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The engine's part: loads the scene, runs its frames and takes a player's commands, one a line.
public class Game
{
	public RunnerScene scene;
	public bool quit;
	bool reload, grounded;
	readonly List<string> said = new List<string>();

	static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
	{
		["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow,
		["down"] = KeyCode.DownArrow, ["escape"] = KeyCode.Escape,
	};

	static readonly Dictionary<string, (float x, float y)> strokes = new Dictionary<string, (float, float)>
	{
		["left"] = (-1, 0), ["right"] = (1, 0), ["up"] = (0, 1), ["down"] = (0, -1),
	};

	public Game()
	{
		// The level number is ignored: any load means rebuilding the same scene, which Do does
		// only after the current command has finished.
		Engine.loadLevel = level => reload = true;
		Engine.quit = () => quit = true;
		Engine.openURL = address => said.Add("opened: " + address);
		// Engine keeps its scene, scripts and coroutines in static lists, so they are emptied
		// before the first build.
		Engine.Clear();
		// Time.timeScale is static too, so a value left by an earlier game would otherwise carry
		// over.
		Time.timeScale = 1;
		Load();
	}

	void Load()
	{
		scene = new RunnerScene();
		// The rig is built at Ground height, so the first frame must not count as a landing.
		grounded = true;
		// One step runs Start on the new scripts and a first Update, so the scene is live before
		// any command.
		Engine.Step();
	}

	// Carries out one command and returns what the player sees.
	public string Do(string line)
	{
		// Repeated spaces collapse, so "run   2" still gives two words.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return Screen();
		if (keys.TryGetValue(w[0], out KeyCode key))
		{
			Input.Press(key);
			Frame();
		}
		else if (w[0] == "run" && w.Length == 2) Run(Number(w[1]));
		else if (w[0] == "swipe" && w.Length >= 2 && strokes.TryGetValue(w[1], out var d))
		{
			// Swipes are 60 pixels unless a length is given: "swipe left 100" gives Swipe(-100,
			// 0).
			float length = w.Length > 2 ? Number(w[2]) : 60;
			Swipe(d.x * length, d.y * length);
		}
		else if (w[0] == "touch" && w.Length == 2) Touch(w[1]);
		else if (w[0] == "music-volume" && w.Length == 2) Slide(scene.musicSlider, Number(w[1]));
		else if (w[0] == "sound-volume" && w.Length == 2) Slide(scene.soundSlider, Number(w[1]));
		else if (scene.buttons.TryGetValue(w[0], out UnityEngine.UI.Button button))
		{
			// A button on a hidden page, such as buy-music, is caught here before its click list
			// can run.
			if (!button.gameObject.activeInHierarchy) said.Add(w[0] + " is not shown");
			else if (!button.interactable) said.Add(w[0] + " can't be pressed");
			else scene.clicks[w[0]]();
		}
		else said.Add("unknown command: " + line);
		// The reload waits until the command's clicks and frames are done, so they all act on the
		// old scene.
		if (reload)
		{
			reload = false;
			said.Add("the scene reloads");
			Load();
		}
		if (quit) said.Add("the game quits");
		// Append yields a new sequence; said itself is emptied on the next line.
		string shown = string.Join("\n", said.Append(Screen()));
		said.Clear();
		return shown;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same everywhere; text that is not a number throws,
	/// and Do does not catch it.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	public void Run(float seconds)
	{
		// Counts 60 frames per requested second, so "run 1.5" gives 90 frames; it stops early once
		// a frame sets quit or reload.
		for (int i = 0; i < Math.Round(seconds * 60) && !quit && !reload; i++) Frame();
	}

	// One frame, then the ground: a falling rig stops on it and its scripts hear of the contact.
	void Frame()
	{
		Engine.Step();
		Transform rig = scene.rig.transform;
		// While above the ground the rig is airborne, and clearing grounded arms the next landing
		// message.
		if (rig.position.y > RunnerScene.Ground)
		{
			grounded = false;
			return;
		}
		rig.position = new Vector3(rig.position.x, RunnerScene.Ground, rig.position.z);
		Vector3 velocity = scene.body.velocity;
		// Only a downward speed is cancelled, so an upward jump velocity set this frame survives.
		velocity.y = Math.Max(velocity.y, 0);
		scene.body.velocity = velocity;
		if (grounded) return;
		grounded = true;
		// The floor child stands in as the collider the rig landed on.
		scene.rig.SendMessage("OnCollisionEnter", new Collision(scene.floor));
	}

	// A finger stroke over three frames: down, moved by (x, y) pixels, lifted.
	public void Swipe(float x, float y)
	{
		// The stroke starts at a fixed screen point; only the offset matters.
		var start = new Vector2(400, 300);
		var end = new Vector2(start.x + x, start.y + y);
		// Each phase gets its own frame, so touch scripts see Began, Moved and Ended on separate
		// Updates.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = start } };
		Frame();
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = end } };
		Frame();
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = end } };
		Frame();
	}

	// The runner touches the nearest live object with the tag, or a bare one where there is none.
	void Touch(string tag)
	{
		Vector3 at = scene.runner.transform.position;
		// Prefabs were taken out of Engine.objects by MakePrefab, so only placed objects can be
		// chosen.
		GameObject target = Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy)
			.OrderBy(o => Distance(o.transform.position, at)).FirstOrDefault();
		bool bare = target == null;
		if (bare) target = new GameObject(tag) { tag = tag };
		// Scripts on objects activated since the last step get Start before they receive the
		// message.
		Engine.StartScripts();
		said.Add("touched " + (bare ? "a bare " + tag : target.name + " at z " + target.transform.position.z.ToString("0.0")));
		// Pickups get the trigger message on themselves with the runner's collider; every other
		// tag is sent to the rig as a collision with the target.
		if (tag == "coin" || tag == "bonus") target.SendMessage("OnTriggerStay", scene.runnerCollider);
		else scene.rig.SendMessage("OnCollisionEnter", new Collision(target));
		Frame();
		if (bare) UnityEngine.Object.Destroy(target);
	}

	/// <summary>
	/// Squared distance, which is enough for ordering and needs no square root.
	/// </summary>
	static float Distance(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z);

	void Slide(UnityEngine.UI.Slider slider, float value)
	{
		slider.value = value;
		// Runs the handler RunnerScene registered for this slider, after the new value is in
		// place.
		scene.changes[slider]();
	}

	public string Screen()
	{
		RunnerScene s = scene;
		Func<Component, bool> shown = c => c.gameObject.activeInHierarchy;
		// Tagged children of tagged parents are skipped, so a tree and its death and feedback
		// children count as one tree.
		var ahead = Engine.objects.Where(o => o.tag != "Untagged" && o.activeInHierarchy && o.transform.position.z > s.rig.transform.position.z
			&& (o.transform.parent == null || o.transform.parent.gameObject.tag == "Untagged"));
		Color fog = RenderSettings.fogColor;
		AudioSource musicSource = s.music.GetComponent<AudioSource>(), soundSource = s.sounds.GetComponent<AudioSource>();
		Animator runnerAnim = s.runner.GetComponent<Animator>(), cameraAnim = s.cameraRig.GetComponent<Animator>();
		var lines = new List<string>
		{
			"texts: " + string.Join(" | ", s.texts.Where(t => t.Value.enabled && shown(t.Value)).Select(t => t.Key + " " + t.Value.text)),
			"buttons: " + string.Join(" ", s.buttons.Where(b => shown(b.Value)).Select(b => b.Key + (b.Value.interactable ? "" : "(off)")))
				+ " | pages: " + string.Join(" ", s.pages.Where(p => p.Value.activeInHierarchy).Select(p => p.Key)),
			$"runner: lane {F(s.runner.transform.localPosition.x)} height {F(s.rig.transform.position.y)} z {F(s.rig.transform.position.z)}"
				+ $" {(s.jump.inAir ? "in air" : "on ground")} {(s.player.isDead ? "dead" : "alive")} | runner anim {runnerAnim.trigger ?? "-"}"
				+ $" | camera anim {cameraAnim.trigger ?? "-"} {string.Join(" ", cameraAnim.bools.Where(b => b.Value).Select(b => b.Key))}"
				+ $" | skin {s.spawner.skin_material.GetTexture("_MainTex")?.name}",
			$"world: biome {s.spawner.biom} {(s.cave.activeSelf ? "(cave placed)" : "")} fog {Math.Round(fog.r * 255)},{Math.Round(fog.g * 255)},{Math.Round(fog.b * 255)}"
				+ $" sun {F(s.sun.intensity)} ambient {F(RenderSettings.ambientIntensity)} sky {F(RenderSettings.skybox.GetFloat("_Blend"))}"
				+ " | ahead: " + string.Join(", ", ahead.GroupBy(o => o.tag).Select(g => g.Key + " " + g.Count())),
			$"music: {musicSource.clip?.name ?? "-"} volume {F(musicSource.volume)} {(musicSource.isPlaying ? "playing" : "silent")}"
				+ $" | sound: {soundSource.clip?.name ?? "-"} volume {F(soundSource.volume)}",
		};
		return string.Join("\n", lines);
	}

	static string F(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
}
