/*
 * Checks the edge cases the jobs rest on: input before the start and after death, lane limits,
 * stroke length, hazards on the ground and in the air, revive clearing, the shop's ends, saved
 * records and balances, and fade timing. Each test drives Play's commands. Where a precise case is
 * needed, it sets scene or Spawner fields directly or calls Swipe with raw distances.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, related cases grouped.
public class RuleTests : Play
{
	[Fact]
	public void LanesStopAtTheEdgesAndKeysWaitForStartAndLife()
	{
		// Before the start the left key is ignored, and the lane stays at 0.
		Do("left", "run 1");
		Assert.Equal(0, Lane);
		Do("start", "left", "left", "run 1");
		Assert.Equal(-2, Lane, 3);
		// Three rights from -2 stop at the right edge, 2, not 4.
		Do("right", "right", "right", "run 1");
		Assert.Equal(2, Lane, 3);
		// Once dead, keys no longer move the target lane.
		Do("touch death", "left", "run 1");
		Assert.Equal(2, Runner.targetX);
	}

	[Fact]
	public void JumpWaitsForStartAndLifeAndDiveOnlyInTheAir()
	{
		Do("up", "run 0.2");
		Assert.False(S.jump.inAir);
		// Down on the ground leaves vertical speed at 0; in the air it cuts the rising speed by
		// more than 6.
		Do("start", "down");
		Assert.Equal(0, S.jump.vel.y);
		Do("up", "run 0.1");
		float rising = S.jump.vel.y;
		Do("down");
		Assert.True(S.jump.vel.y < rising - 6);
		Do("run 2", "touch death", "up", "run 0.2");
		Assert.False(S.jump.inAir);
	}

	[Fact]
	public void ShortStrokeDoesNothingAndAStrokeActsOnce()
	{
		// Strokes of 20 are too short to act.
		Do("start", "swipe left 20", "swipe up 20", "run 1");
		Assert.Equal(0, Lane);
		Assert.False(S.jump.inAir);
		// A diagonal stroke of 60 both ways changes lane but does not also jump.
		game.Swipe(-60, 60);
		Assert.Equal(-2, Runner.targetX);
		Assert.False(S.jump.inAir);
		Do("swipe down 60");
		Assert.Equal(0, S.jump.vel.y);
	}

	[Theory]
	[InlineData("danger_hill", "hurt_mob")]
	[InlineData("animal", "hurt_mob")]
	[InlineData("death", "hurt_dirt")]
	[InlineData("horse", "hurt_mob")]
	[InlineData("lava", "hurt_mob")]
	[InlineData("creeper", "explosion")]
	public void EachHazardKills(string tag, string sound)
	{
		Do("start", "run 1", "touch " + tag);
		Assert.True(Runner.isDead);
		Assert.Equal(sound, Sound);
		// The death point is recorded at the rig's depth, within half a unit.
		Assert.Equal(Z, Runner.body_position, 0.5f);
	}

	[Theory]
	[InlineData("danger_hill", false)]
	[InlineData("animal", false)]
	[InlineData("death", true)]
	public void InTheAirOnlyHillsAndAnimalsAreCleared(string tag, bool dies)
	{
		// 0.2 s into a jump, hills and animals pass under the runner, but a death block still
		// kills.
		Do("start", "up", "run 0.2", "touch " + tag);
		Assert.Equal(dies, Runner.isDead);
	}

	[Fact]
	public void DeadRunnerDiesNoMoreOnHorsesOrHills()
	{
		Do("start", "run 1", "touch death", "run 0.5");
		float diedAt = Runner.body_position, z = Z;
		// Later hazards change neither the sound nor the death point, and the rig stays put with
		// dead_speed under 1.
		Do("touch horse", "touch danger_hill", "touch animal", "touch lava");
		Assert.Equal("hurt_dirt", Sound);
		Assert.Equal(diedAt, Runner.body_position);
		Assert.True(S.motion.dead_speed < 1);
		Assert.Equal(z, Z, 3);
	}

	[Fact]
	public void CreeperExplodesAndIsRemoved()
	{
		Do("start");
		Sp.biom = 1;
		Sp.SpawnCreeper();
		Do("run 0.1");
		GameObject creeper = Live("creeper").Single();
		Do("touch creeper");
		// The touched creeper is destroyed and replaced by one explosion object, with dead_speed
		// near 10.
		Assert.True(creeper == null);
		Assert.Single(Engine.objects, o => o.name == "explosion");
		Assert.Equal(10, S.motion.dead_speed, 0.5f);
	}

	[Fact]
	public void TreeSideBumpsOneLaneOverOnceUntilTheNextLaneChange()
	{
		// A tree side bump moves the runner from 0 to -2 without killing; a second bump is ignored
		// until a lane key is pressed, after which feedback_right moves 0 to 2.
		Do("start", "touch feedback_left", "run 1");
		Assert.False(Runner.isDead);
		Assert.Equal(-2, Lane, 3);
		Assert.Equal("hurt_dirt", Sound);
		Assert.Equal("jont", S.cameraRig.anim.trigger);
		Do("touch feedback_right");
		Assert.Equal(-2, Runner.targetX);
		Do("right", "touch feedback_right");
		Assert.Equal(2, Runner.targetX);
	}

	[Fact]
	public void ReviveClearingEndsSoObstaclesSpawnedLaterStay()
	{
		Do("start");
		Sp.biom = 1;
		Do("run 1", "touch animal", "revive", "run 0.1");
		// The clearing after revive ends within 0.6 s, so a danger spawned afterward keeps its
		// tree.
		Assert.True(Runner.clear_place);
		Do("run 0.5");
		Assert.False(Runner.clear_place);
		Sp.SpawnDanger();
		Do("run 0.1");
		Assert.NotEmpty(Live("tree"));
	}

	[Fact]
	public void ShopEndsPricesAndOwnedSkins()
	{
		PlayerPrefs.SetInt("balance", 600);
		PlayerPrefs.SetString("sk3_sold", "sk3");
		Relaunch();
		Do("shop");
		Assert.False(S.buttons["prev"].interactable);
		// From skin 1, seven nexts reach the last skin, 8: next is disabled, the price is 10000
		// and select is refused without charging.
		for (int i = 0; i < 7; i++) Do("next");
		Assert.False(S.buttons["next"].interactable);
		Assert.Equal("10000", Sp.price_text.text);
		Assert.True(Sp.v_mask.activeSelf);
		Assert.Contains("select can't be pressed", Do("select"));
		Assert.Equal(600, Sp.player_cash);
		// Five prevs from 8 reach the owned skin 3: no price is shown, and selecting it saves skin
		// 3 without charging the 600.
		for (int i = 0; i < 5; i++) Do("prev");
		Assert.False(Sp.price_text.enabled);
		Assert.Equal("Select", Sp.select_button_text.text);
		Do("select");
		Assert.Equal(3, PlayerPrefs.GetInt("skin"));
		Assert.Equal(600, PlayerPrefs.GetInt("balance"));
		// Two more prevs reach skin 1, where prev is disabled again.
		Do("prev", "prev");
		Assert.False(S.buttons["prev"].interactable);
		Do("back");
		Assert.Equal("skin3", Skin);
		Assert.False(Sp.v_mask.activeSelf);
	}

	[Fact]
	public void RestartKeepsABetterRecordAndAddsTheRunsCoins()
	{
		PlayerPrefs.SetInt("record", 1000);
		PlayerPrefs.SetInt("balance", 5);
		Relaunch();
		// Two coins under a record of 1000 keep that record and raise the balance from 5 to 7;
		// restarting from pause sets timeScale back to 1.
		Do("start", "run 1", "touch coin", "touch coin", "pause", "restart");
		Assert.Equal(1000, PlayerPrefs.GetInt("record"));
		Assert.Equal(7, PlayerPrefs.GetInt("balance"));
		Assert.Equal("1000", Sp.record_text.text);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FadesShortenAsSpeedGrows()
	{
		// lerpTime falls as FrameStep grows: 3 at step 0, 1 at step 2.
		S.motion.FrameStep = 0;
		S.music.LerpTime();
		Assert.Equal(3, S.music.lerpTime);
		S.motion.FrameStep = 2;
		S.music.LerpTime();
		Assert.Equal(1, S.music.lerpTime);
	}

	[Fact]
	public void ClearErasesRecordBalanceAndSkins()
	{
		PlayerPrefs.SetInt("record", 50);
		PlayerPrefs.SetInt("balance", 900);
		PlayerPrefs.SetInt("skin", 2);
		PlayerPrefs.SetString("sk2_sold", "sk2");
		Relaunch();
		// After clear, the skin 2 purchase is gone, so it is priced at 500 again.
		Do("options", "clear", "back", "shop");
		Assert.Equal("500", Sp.price_text.text);
		Do("back", "start", "run 1", "touch coin", "touch death", "restart");
		Assert.Equal(1, PlayerPrefs.GetInt("balance"));
		// A one-coin balance and a record below the old 50 show both were erased; the skin falls
		// back to skin1.
		Assert.InRange(PlayerPrefs.GetInt("record"), 1, 49);
		Assert.Equal("skin1", Skin);
		Do("shop", "next");
		Assert.Equal("1", Sp.shop_coin_text.text);
		Assert.Equal("Buy", Sp.select_button_text.text);
	}
}
