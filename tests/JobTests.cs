/*
 * Plays each job as a player would, driving a fresh Game through Play's text commands and frame
 * runs, then checking the scene's objects, texts, sounds and saved prefs. Each test starts with a
 * new Game and a prefs file under a new name, so no saved values carry over from another test.
 * Tests that need saved values write them with PlayerPrefs and then call Relaunch so that a new
 * Game reads them. Some tests set Spawner fields such as biom or bonus, or call its Spawn methods,
 * between commands to fix what appears next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job of shared/JOBS.md, played as a player would.
public class JobTests : Play
{
	[Fact]
	public void Job01_MenuShowsTheRecordAndTheSavedSkin()
	{
		// Set before Relaunch, because only a newly built Game reads the saved prefs.
		PlayerPrefs.SetInt("record", 42);
		PlayerPrefs.SetInt("skin", 3);
		Relaunch();
		Assert.True(Sp.logo.gameObject.activeInHierarchy);
		Assert.All(new[] { "start", "shop", "music", "options", "top" }, b => Assert.True(Shown(b)));
		Assert.False(Shown("pause"));
		Assert.Equal("42", Sp.record_text.text);
		Assert.Equal("skin3", Skin);
		Assert.False(Sp.score_text.enabled || Sp.coin_text.enabled);
	}

	[Fact]
	public void Job02_StartRunsScoresAndPlaysTheForestTrack()
	{
		Do("start");
		// Holds the biome at 1, the forest, so the track checked below is the forest one.
		Sp.biom = 1;
		Do("run 2");
		// Score and depth are sampled after two seconds, so the next three seconds must raise
		// both.
		float score = Sp.score, z = Z;
		Do("run 3");
		Assert.False(Sp.logo.gameObject.activeInHierarchy || Shown("start"));
		Assert.True(Sp.score_text.enabled && Sp.coin_text.enabled && Sp.x_factor_text.enabled);
		Assert.True(Sp.score > score && int.Parse(Sp.score_text.text) > 0);
		Assert.True(Z > z && S.motion.speed1 > 0);
		Assert.Equal("start_button", Runner.anim.trigger);
		Assert.Equal("forest", Music.clip.name);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void Job03_LaneChangeEasesTheRunnerAndHalfTheCamera()
	{
		// One left moves the runner from lane 0 to -2 but the camera only to -1, half as far.
		Do("start", "left", "run 1");
		Assert.Equal(-2, Lane, 3);
		Assert.Equal(-1, Runner.cam.transform.localPosition.x, 3);
		Do("right", "run 1");
		Assert.Equal(0, Lane, 3);
	}

	[Fact]
	public void Job04_JumpRisesAndLands()
	{
		// 0.3 s after the jump the rig is more than one unit above Ground; 1.5 s more is enough to
		// land exactly on it again.
		Do("start", "up", "run 0.3");
		Assert.True(S.jump.inAir);
		Assert.True(Height > RunnerScene.Ground + 1);
		Do("run 1.5");
		Assert.False(S.jump.inAir);
		Assert.Equal(RunnerScene.Ground, Height);
	}

	[Fact]
	public void Job05_SwipesChangeLaneAndJump()
	{
		Do("start", "swipe left", "run 1");
		Assert.Equal(-2, Lane, 3);
		Do("swipe up");
		Assert.True(S.jump.inAir);
	}

	[Fact]
	public void Job06_CoinIsCountedAndNewOnesComeFiveApart()
	{
		Do("start", "run 0.2");
		// The nearest coin is the one the touch command must collect; once destroyed it compares
		// equal to null.
		GameObject first = Live("coin").OrderBy(c => c.transform.position.z).First();
		Do("touch coin");
		Assert.True(first == null);
		Assert.Equal("1", Sp.coin_text.text);
		Assert.Equal("pick_up", Sound);
		Do("run 3");
		// After three more seconds there must be more than three coins ahead of the rig, each
		// exactly 5 units from the next, as in 20, 25, 30, 35.
		float[] ahead = Live("coin").Select(c => c.transform.position.z).Where(z => z > Z).OrderBy(z => z).ToArray();
		Assert.True(ahead.Length > 3);
		Assert.All(ahead.Zip(ahead.Skip(1), (a, b) => b - a), gap => Assert.Equal(5, gap));
	}

	[Fact]
	public void Job07_BonusDoublesCoinsForTenSeconds()
	{
		Do("start");
		Sp.bonus = 1;
		Do("run 2", "touch bonus");
		Assert.True(Sp.x_factor1_text.enabled);
		Do("touch coin");
		// With the bonus active one coin counts twice, so the coin score is 2 rather than 1.
		Assert.Equal(2, Sp.coin_score);
		Do("run 9.5");
		// A second pickup at 9.5 s restarts the 10-second bonus: 9.5 s later it is still on,
		// though 19 s have passed since the first pickup.
		Sp.bonus = 1;
		Sp.SpawnCoin();
		Do("touch bonus", "run 9.5");
		Assert.True(Sp.x_factor1_text.enabled);
		// At 10 s after the second pickup the bonus has ended, so this coin adds only 1, giving 2
		// + 1 = 3.
		Do("run 0.5", "touch coin");
		Assert.False(Sp.x_factor1_text.enabled);
		Assert.Equal(3, Sp.coin_score);
	}

	[Fact]
	public void Job08_AnimalKillsTheRunner()
	{
		Do("start", "run 2", "touch animal");
		Assert.True(Runner.isDead);
		Assert.Equal("death", Runner.anim.trigger);
		Assert.True(S.cameraRig.anim.bools["gameover"]);
		Assert.Equal("hurt_mob", Sound);
		Assert.True(Shown("revive") && Shown("restart"));
		// While dead the rig moves back, so its depth falls over the next half second.
		float z = Z;
		Do("run 0.5");
		Assert.True(Z < z);
	}

	[Fact]
	public void Job09_ReviveClearsTheObstaclesOnceARun()
	{
		Do("start");
		// Three seconds held in the forest put animals, trees and hills on the track before the
		// death.
		RunIn(1, 3);
		Do("touch animal", "run 0.5");
		float diedAt = Runner.body_position;
		// Revive goes on from the death point: one second later the rig is 5 to 8 units past it.
		Do("revive", "run 1");
		Assert.False(Runner.isDead || Shown("revive") || Shown("restart"));
		Assert.InRange(Z - diedAt, 5, 8);
		Assert.Equal(1, Runner.animSpeed, 2);
		// Revive removes every live obstacle, yet 12 more forest seconds must bring trees or hills
		// back.
		Assert.All(new[] { "animal", "tree", "Hill", "horse" }, tag => Assert.Empty(Live(tag)));
		Assert.NotEmpty(SeenInForest(12, "tree", "Hill"));
		Do("touch death");
		Assert.True(Runner.isDead);
		// A second death in the same run shows no revive button, so the command is refused.
		Assert.Contains("revive is not shown", Do("revive"));
	}

	[Fact]
	public void Job10_RestartSavesTheRecordAndTheCoins()
	{
		Do("start", "run 3", "touch coin", "touch death");
		// Truncated to int because the record is compared with the saved integer.
		int score = (int)Sp.score;
		// Restart reloads the scene, saving the score as the record and the one coin into the
		// balance; the rig is back at depth 0.
		Assert.Contains("the scene reloads", Do("restart"));
		Assert.Equal(score, PlayerPrefs.GetInt("record"));
		Assert.Equal(1, PlayerPrefs.GetInt("balance"));
		Assert.Equal(score.ToString(), Sp.record_text.text);
		Assert.True(Shown("start"));
		Assert.Equal(0, Z);
	}

	[Fact]
	public void Job11_PauseStopsTimeAndMusic()
	{
		Do("start", "run 1", "pause");
		float z = Z, score = Sp.score;
		// Time.deltaTime is timeScale / 60, so at scale 0 the next two seconds of frames move and
		// score nothing.
		Assert.Equal(0, Time.timeScale);
		Assert.True(S.pages["pause"].activeSelf && S.pages["settings"].activeSelf && Shown("restart"));
		Assert.False(Music.isPlaying);
		Do("run 2");
		Assert.Equal(z, Z);
		Assert.Equal(score, Sp.score);
		// Pressing pause again resumes time and music and hides the pause page and restart.
		Do("pause", "run 1");
		Assert.True(Z > z && Music.isPlaying);
		Assert.False(S.pages["pause"].activeSelf || Shown("restart"));
	}

	[Fact]
	public void Job12_BuyingASkinChargesAndSavesAtOnce()
	{
		// 600 coins cover skin 2's price of 500, leaving 100 after the purchase.
		PlayerPrefs.SetInt("balance", 600);
		Relaunch();
		Do("shop", "next");
		Assert.Equal("skin2", Skin);
		Assert.True(Sp.price_text.enabled);
		Assert.Equal("500", Sp.price_text.text);
		Assert.Equal("Buy", Sp.select_button_text.text);
		Do("select");
		Assert.Equal("Selected", Sp.select_button_text.text);
		Assert.Equal("100", Sp.shop_coin_text.text);
		Do("next", "back");
		Assert.Equal("skin2", Skin);
		// The purchase and balance were saved at once, so a new Game still sees them.
		Relaunch();
		Do("shop");
		Assert.Equal("100", Sp.shop_coin_text.text);
		Assert.Equal("skin2", Skin);
		Assert.True(PlayerPrefs.HasKey("sk2_sold"));
	}

	[Fact]
	public void Job13_MusicPageOpensTheStore()
	{
		Do("music");
		Assert.True(S.pages["music"].activeSelf && Shown("buy-music"));
		Assert.False(Shown("start"));
		// The host reports the link it was asked to open, which must be an https address.
		Assert.Contains("opened: https://", Do("buy-music"));
	}

	[Fact]
	public void Job14_VolumesAreSavedAndApplied()
	{
		Do("options");
		Assert.True(S.pages["settings"].activeSelf);
		Do("music-volume 0.4", "sound-volume 0.3");
		// An enderman spawned after the change must get the new sound volume on its own audio
		// source.
		Sp.SpawnEnder();
		Do("run 0.1");
		Assert.Equal(0.3f, Engine.objects.Last(o => o.name == "enderman").GetComponent<AudioSource>().volume);
		// After relaunch the volumes come back from prefs: slider 0.4, sounds 0.3, and the music
		// takes 0.4 once a run starts.
		Relaunch();
		Assert.Equal(0.4f, S.musicSlider.value);
		Assert.Equal(0.3f, S.sounds.GetComponent<AudioSource>().volume);
		Do("start");
		Assert.Equal(0.4f, Music.volume);
	}

	[Fact]
	public void Job15_ForestKeepsSpawningAheadAndClearsBehind()
	{
		Do("start");
		string[] track = { "start", "forest", "Grass", "tree", "Hill", "animal", "horse" };
		// Sixty forest seconds, sampled once a second, collect every tracked object that appeared.
		HashSet<GameObject> seen = SeenInForest(60, track);
		Assert.True(Ahead("forest"));
		Assert.Contains(Live("Grass"), g => g.GetComponent<terrainPos>() != null && g.transform.position.z > Z);
		Assert.All(new[] { "forest", "Grass", "tree", "Hill", "animal" }, tag => Assert.True(seen.Count(o => o.tag == tag) > 3));
		// Nothing tracked may stay more than 36 units behind the rig.
		Assert.DoesNotContain(Engine.objects, o => track.Contains(o.tag) && o.transform.position.z < Z - 36);
	}

	[Fact]
	public void Job16_CaveDarkensThenTheForestReturns()
	{
		Do("start");
		// Eight seconds in biome 2 bring the cave: black fog, sun 0.2, ambient 0.3 and the cave
		// sky fully blended.
		RunIn(2, 8);
		Assert.True(S.cave.activeSelf);
		Atmosphere(0, 0, 0, 0.2f, 0.3f, 1);
		Assert.True(Ahead("cave") && Ahead("animal"));
		// Twenty seconds back in biome 1 restore the forest light and sky, and spawn_biom is true
		// again.
		RunIn(1, 20);
		Assert.False(S.cave.activeSelf);
		Atmosphere(173, 200, 255, 0.8f, 1.2f, 0);
		Assert.True(Ahead("forest") && Ahead("tree"));
		Assert.True(Sp.spawn_biom);
	}

	[Fact]
	public void Job17_MusicCrossfadesBetweenTheTracks()
	{
		Do("start");
		// One second into biome 2 the forest track is still fading, its volume strictly between
		// 0.05 and 0.95.
		RunIn(2, 1);
		Assert.Equal("forest", Music.clip.name);
		Assert.InRange(Music.volume, 0.05f, 0.95f);
		// Eight seconds later the cave track plays at full volume; eight forest seconds then bring
		// the forest track back at full volume.
		RunIn(2, 8);
		Assert.Equal("cave", Music.clip.name);
		Assert.Equal(1, Music.volume, 2);
		RunIn(1, 8);
		Assert.Equal("forest", Music.clip.name);
		Assert.Equal(1, Music.volume, 2);
	}

	[Fact]
	public void Job18_MobsSoundWhenNearAndHorsesWalk()
	{
		Do("start");
		Sp.SpawnSpider();
		Sp.SpawnEnemy();
		Sp.SpawnCreeper();
		Sp.SpawnHorse();
		// A tenth of a second lets the spawned mobs and horse enter the scene before they are
		// looked up.
		RunIn(1, 0.1f);
		var mob = (spider)Object.FindObjectOfType(typeof(spider));
		var walker = (zombie)Object.FindObjectOfType(typeof(zombie));
		var fuse = (creeper)Object.FindObjectOfType(typeof(creeper));
		GameObject horse = Live("horse").Last();
		float horseZ = horse.transform.position.z;
		RunIn(1, 1);
		// The horse travels toward the runner, more than 4.9 units down the track in one second.
		Assert.True(horse.transform.position.z < horseZ - 4.9f);
		Assert.False(mob.played || walker.played || fuse.played);
		// No mob sounds while far away; after eight more seconds all have come near and played.
		RunIn(1, 8);
		Assert.True(mob.played && walker.played && fuse.played);
		Assert.StartsWith("spider", mob.GetComponent<AudioSource>().clip.name);
		Assert.StartsWith("zombie", walker.GetComponent<AudioSource>().clip.name);
		Assert.Equal("creeper_fuse", fuse.GetComponent<AudioSource>().clip.name);
		Assert.Equal("fuse", fuse.GetComponent<Animator>().trigger);
	}

	[Fact]
	public void Job19_BlocksGetTheAtlasCells()
	{
		// Checked before any command: the first block mesh's texture coordinates fall on thirds of
		// the atlas.
		Vector2[] uv = Engine.objects.First(o => o.GetComponent<uvmap>() != null).GetComponent<MeshFilter>().mesh.uv;
		Assert.Equal((0.333f, 0f), (uv[1].x, uv[1].y));
		Assert.Equal((0.334f, 0.333f), (uv[4].x, uv[4].y));
		Assert.Equal((0.333f, 0.666f), (uv[13].x, uv[13].y));
		Assert.Equal((1f, 0.666f), (uv[21].x, uv[21].y));
	}

	[Fact]
	public void Job20_EscapeQuits()
	{
		// Escape works from the menu; the host reports the quit and Game records it.
		Assert.Contains("the game quits", Do("escape"));
		Assert.True(game.quit);
	}
}
