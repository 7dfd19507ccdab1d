using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene with the example's commands, and its own saved prefs.
public abstract class Play : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid() + ".txt");
	protected Game game;

	protected Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		game = new Game();
	}

	public void Dispose() => File.Delete(prefs);

	// The program starts again, reading the saved prefs.
	protected void Relaunch() => game = new Game();

	protected string Do(params string[] commands)
	{
		string shown = "";
		foreach (string command in commands) shown = game.Do(command);
		return shown;
	}

	// Frames with the biome held as the 20-second draw would set it.
	protected void RunIn(int biome, float seconds)
	{
		for (int i = 0; i < seconds * 60; i++)
		{
			Sp.biom = biome;
			game.Run(1 / 60f);
		}
	}

	// The objects with these tags that stood in the scene at any second of a forest run.
	protected HashSet<GameObject> SeenInForest(float seconds, params string[] tags)
	{
		var seen = new HashSet<GameObject>();
		for (int i = 0; i < seconds; i++)
		{
			RunIn(1, 1);
			seen.UnionWith(Engine.objects.Where(o => tags.Contains(o.tag)));
		}
		return seen;
	}

	protected RunnerScene S => game.scene;
	protected Spawner Sp => game.scene.spawner;
	protected Player Runner => game.scene.player;
	protected float Lane => S.runner.transform.localPosition.x;
	protected float Z => S.rig.transform.position.z;
	protected float Height => S.rig.transform.position.y;
	protected AudioSource Music => S.music.GetComponent<AudioSource>();
	protected string Sound => S.sounds.GetComponent<AudioSource>().clip?.name;
	protected string Skin => Sp.skin_material.GetTexture("_MainTex").name;
	protected bool Shown(string button) => S.buttons[button].gameObject.activeInHierarchy;
	protected GameObject[] Live(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	protected bool Ahead(string tag) => Live(tag).Any(o => o.transform.position.z > Z);

	// The fog colour, sun, ambient light and sky blend the player sees.
	protected void Atmosphere(byte r, byte g, byte b, float sun, float ambient, float sky)
	{
		Color fog = RenderSettings.fogColor;
		Assert.Equal(new[] { r, g, b }, new[] { fog.r, fog.g, fog.b }.Select(c => (byte)Math.Round(c * 255)));
		Assert.Equal(sun, S.sun.intensity, 3);
		Assert.Equal(ambient, RenderSettings.ambientIntensity, 3);
		Assert.Equal(sky, RenderSettings.skybox.GetFloat("_Blend"), 3);
	}
}
