// The rules that the jobs rest on, and the error paths that the code checks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : PlayTest
{
	[Fact]
	public void AReloadStartsWithAPlainBlockAndNoCoinForTheFirstBlocks()
	{
		// Eight reloads, each followed by a frame: the lowest block must never be a danger, and
		// the lowest three must carry no bonus.
		for (int i = 0; i < 8; i++)
		{
			Game.LoadGame();
			Host.Frame();
			Assert.False(Stack()[0].isDanger);
			Assert.All(Stack().Take(3), b => Assert.Null(b.inst));
		}
	}

	[Fact]
	public void DrawsKeepDangerFacingMultiHitAndFuryWaits()
	{
		BlockManager manager = Game.GetComponent<BlockManager>();
		List<BlockState> drawn = new List<BlockState>();
		List<int> fury = new List<int>(), multi = new List<int>();
		for (int i = 0; i < 300; i++)
		{
			// Draws 300 blocks straight from the manager, without playing.
			BlockState b = BlockManager.getNextBloc().GetComponent<BlockState>();
			if (b.inst != null && b.inst.GetComponent<BonusAction>().bonusType == Enums.e_type.FURY_MODE)
				fury.Add(i);
			if (b.pdv > 1)
				multi.Add(i);
			drawn.Add(b);
		}
		for (int i = 1; i < drawn.Count; i++)
			if (drawn[i - 1].isDanger && drawn[i].isDanger)
				Assert.Equal(drawn[i - 1].faceRight, drawn[i].faceRight);
		Assert.Contains(drawn, b => b.isDanger && b.faceRight);
		Assert.Contains(drawn, b => b.isDanger && !b.faceRight);
		Assert.True(multi.Count > 5);
		for (int i = 1; i < multi.Count; i++)
			Assert.True(multi[i] - multi[i - 1] >= manager.multiWait);
		Assert.True(fury.Count > 5);
		for (int i = 1; i < fury.Count; i++)
			Assert.InRange(fury[i] - fury[i - 1], manager.furyRange.min + 1, manager.furyRange.max);
	}

	[Fact]
	public void TheGaugeGainsBonusTimeAndStaysWithinItsBounds()
	{
		Transform bar = Host.Find("TimerBar").transform;
		// A value above 100 must clamp the bar to TimerWidth rather than stretch it.
		Interface.timePourcent = 130;
		Host.Frame();
		Assert.Equal(GameScene.TimerWidth, bar.localScale.x, 3);

		Game.tempsLeft = 11.9f;
		Game.LoadGame();
		Do("click Play");
		// tempsLeft set before LoadGame starts the gauge at 11.9 * 100 / 12, about 99.17.
		Assert.Equal(11.9f * 100 / 12, Interface.timePourcent, 3);
		for (int i = 0; i < 5; i++)
			Strike();
		// Each break pushed the start forward, but never past the present, so the gauge holds at most
		// its full time.
		Do("wait 0.5");
		// Half a second costs about 4.17 points, so a full gauge would read about 95.8; the range
		// sits lower to allow for the time the strikes take.
		Assert.InRange(Interface.timePourcent, 93f, 95.5f);

		Do("wait 12");
		Assert.Equal(Enums.e_gameOver.TIME_UP, GameControl.gameOver);
		Assert.Equal(0, Interface.timePourcent);
		// At time-up both the gauge and the bar width are exactly zero, not negative.
		Assert.Equal(0, bar.localScale.x);
	}

	[Fact]
	public void TheCharacterMenuStopsAtItsEndsAndRebuildsItsFlags()
	{
		Saves.EditValue("UnlockedCharacter", "0010");
		Get<ChangeControl>("MenuController").showArt = false;
		Do("click Character", "click LeftArrow", "click LeftArrow");
		// Left arrows at the first entry stay there, with no panel text and Ok shown.
		Assert.False(Shown("PanelText"));
		Assert.True(Shown("OkButton"));
		Do("click RightArrow", "click RightArrow");
		Assert.Equal("Knight\n150 Crystals", Text("PanelText"));
		Do("click RightArrow");
		// Under the edited save the King is offered with no price and Ok.
		Assert.Equal("King", Text("PanelText"));
		Assert.Equal("Ok", Text("OkText"));
		for (int i = 0; i < 4; i++)
			Do("click RightArrow");
		Assert.Equal("More heroes soon", Text("PanelText"));
		Assert.True(Shown("LockButton"));
		// Clicking LockButton changes nothing; one step left returns to the King, and Ok selects
		// skin 2 and rewrites the saved flags.
		Do("click LockButton", "click LeftArrow", "click OkButton");
		Assert.Equal(2, Hero.selectedSkin);
		Assert.Equal("101", Saves.GetValue("UnlockedCharacter", ""));
	}

	[Fact]
	public void GameServiceMatchesNamesAndUnlocksAtAHundredPercent()
	{
		List<string> called = new List<string>();
		GameService.ProgressAchievement("Score10", 9, 10, called.Add);
		// 9 of 10 is stored as 90 percent without unlocking; 10 of 10 unlocks and calls the
		// callback once with the name.
		Assert.Equal(90, PlayGameServices.progress["ach_score_10"]);
		Assert.DoesNotContain("ach_score_10", PlayGameServices.achievements);
		GameService.ProgressAchievement("Score10", 10, 10, called.Add);
		Assert.Equal(new[] { "Score10" }, called);
		Assert.Contains("ach_score_10", PlayGameServices.achievements);
		// An unknown name adds no achievement and no leaderboard.
		GameService.UnlockAchievement("Nothing");
		GameService.SubmitScore("Nothing", 5);
		Assert.Single(PlayGameServices.achievements);
		Assert.Equal(new[] { "lb_score", "lb_total_score" }, PlayGameServices.scores.Keys.OrderBy(k => k));

		Do("click Disconnect");
		GameService.SubmitScore("Score", 99);
		GameService.ProgressAchievement("Score50", 50, 50);
		// After Disconnect the score and the progress are dropped, and lb_score stays at 0.
		Assert.Equal(0, PlayGameServices.scores["lb_score"]);
		Assert.DoesNotContain("ach_score_50", PlayGameServices.achievements);
	}

	[Fact]
	public void SoundsParticlesAndBurstsTakeTheirTurns()
	{
		SoundEffect sound = Game.GetComponent<SoundEffect>();
		AudioSource over = Game.GetComponents().Single(a => a.clip.name == "GameOver");
		sound.PlaySoundEffects(Enums.e_soundCategory.GAMEOVER);
		sound.PlaySoundEffects(Enums.e_soundCategory.GAMEOVER);
		// Playing a category again while it still plays does not count a second play; after a stop
		// it does.
		Assert.Equal(1, over.playCount);
		sound.StopSoundEffects(Enums.e_soundCategory.GAMEOVER);
		sound.PlaySoundEffects(Enums.e_soundCategory.GAMEOVER);
		Assert.Equal(2, over.playCount);

		Do("click Play");
		StrikeUntil(() => InterfaceControl.blockScore >= 4);
		AudioSource[] hits = Hero.character.GetComponentInChildren<SoundEffect>().GetComponents().Where(a => a.clip.name == "Hit").ToArray();
		// The two Hit sources take turns, so their counts differ by at most one.
		Assert.InRange(hits[0].playCount - hits[1].playCount, -1, 1);
		Assert.True(hits[0].playCount + hits[1].playCount >= 4);
		Assert.All(hits, a => Assert.InRange(a.pitch, 0.01f, 5f));
		Assert.Contains(hits, a => a.pitch != 1);

		BurstEffect burst = Game.GetComponent<BurstEffect>();
		// Skip(1) drops the container's own transform, which comes first; true includes the
		// inactive instances.
		Transform[] pool = Host.Find("GameController_contEffects_burstEffects").GetComponentsInChildren<Transform>(true).Skip(1).Take(3).ToArray();
		foreach (Transform t in pool)
			t.gameObject.SetActive(false);
		for (int i = 0; i < 3; i++)
			burst.EmitEffect(Enums.e_pos.LEFT);
		Assert.All(pool, t => Assert.True(t.gameObject.activeSelf));
		// Each instance now faces right: a left burst leaves it, a right one turns it.
		float[] turned = pool.Select(t => t.eulerAngles.y).ToArray();
		for (int i = 0; i < 3; i++)
			burst.EmitEffect(Enums.e_pos.LEFT);
		Assert.Equal(turned, pool.Select(t => t.eulerAngles.y).ToArray());
		for (int i = 0; i < 3; i++)
			burst.EmitEffect(Enums.e_pos.RIGHT);
		for (int i = 0; i < 3; i++)
			Assert.Equal(180, Math.Abs(pool[i].eulerAngles.y - turned[i]), 2);
	}

	[Fact]
	public void AFailedLinkDownloadOpensNothing()
	{
		// The variable is cleared in finally so that later tests start with no override; the
		// assembly runs tests one at a time, so no other test sees it meanwhile.
		Environment.SetEnvironmentVariable("LINK_ADDRESS", "file:///nowhere/");
		try
		{
			Restart();
		}
		finally
		{
			Environment.SetEnvironmentVariable("LINK_ADDRESS", null);
		}
		Do("click FacebookLink");
		Assert.Empty(Host.OpenedURLs);
		// The failed download logs its address, and the link opens nothing.
		Assert.Contains(Host.Log, l => l.Contains("/nowhere/facebook.txt"));
	}

	[Fact]
	public void ABonusLeftOnADestroyedBlockIsKeptForLater()
	{
		GameObject coin = Stack().First(b => b.inst != null).inst;
		Game.LoadGame();
		Host.Frame();
		Assert.True(coin != null);
		Assert.Null(coin.transform.parent);
		// After the reload the bonus object survives without a parent, parked at x 1000.
		Assert.Equal(1000, coin.transform.position.x);
	}

	[Fact]
	public void AReloadedSceneHandsOutItsOwnBonuses()
	{
		// Destroys every root object except the prefab root, then loads the scene additively; the
		// new scene must still produce a coin bonus.
		foreach (GameObject go in Host.Objects)
			if (go.transform.parent == null && go != Host.PrefabRoot)
				UnityEngine.Object.Destroy(go);
		Host.Frame();
		Application.LoadLevelAdditive(GameScene.Name);
		Do("click Play");
		StrikeUntil(() => BonusReady(Enums.e_type.COIN_MODE));
	}
}
