// One test a job of the game, played as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : PlayTest
{
	/// <summary>
	/// Single throws when no source, or more than one, under the Music object carries that clip
	/// name, so a missing or duplicated track fails the test instead of reading as not playing.
	/// </summary>
	static bool Playing(string clip)
	{
		return Host.Find("Music").GetComponentsInChildren<AudioSource>().Single(a => a.clip.name == clip).isPlaying;
	}

	[Fact]
	public void TheLoadingScreenLoadsTheGameFadesAndGoes()
	{
		// The first loading snapshot must show nothing but the Loading texture at full alpha, with
		// empty shown, buttons and sounds lists; the second already lists MainMenu while the
		// texture sits at 0.50, so the fade runs with the menu visible behind it.
		Assert.EndsWith("shown:\nbuttons:\nsounds:\ngui: texture Loading alpha 1.00", player.Loading[0]);
		Assert.Contains("shown: MainMenu", player.Loading[1]);
		Assert.Contains("gui: texture Loading alpha 0.50", player.Loading[1]);
		// The LevelLoader object must no longer exist once loading ends.
		Assert.Null(Host.Find("LevelLoader"));
		Assert.True(Shown("MainMenu"));
		Assert.True(Playing("MenuTheme"));
		Assert.False(Playing("GameTheme"));
		// (?m) makes ^ and $ match at each line of the multi-line description, so this checks that
		// the sounds line holds the menu theme alone, at volume 0.6.
		Assert.Matches(@"(?m)^sounds: MenuTheme \(volume 0.6\)$", player.Describe());
	}

	[Fact]
	public void ARoundBreaksBlocksAndMovesTheGauge()
	{
		Do("click Play");
		Assert.False(Shown("MainMenu"));
		Assert.True(Shown("TouchHint"));
		Assert.True(Playing("GameTheme"));
		// The third argument is a precision: the gauge starts at half, 50, compared to one decimal
		// place.
		Assert.Equal(50, Interface.timePourcent, 1);
		// StrikeUntil gives up after 80 strikes and fails the test if three blocks are not broken
		// by then.
		StrikeUntil(() => InterfaceControl.blockScore >= 3);
		// Crack must come first and some Hit clip must come before GameTheme; the .* lets other
		// sounds lie between them.
		Assert.Matches(@"(?m)^sounds: Crack, .*Hit, GameTheme \(volume 0.6\)$", player.Describe());
		Assert.False(Shown("TouchHint"));
		Assert.Equal(InterfaceControl.blockScore.ToString(), Text("BlockText"));
		float gauge = Interface.timePourcent;
		Do("wait 1");
		// One second of waiting should cost 100/12, about 8.33 points, as the full gauge holds
		// twelve seconds; for example, from 60 it must land between 51.17 and 52.17.
		Assert.InRange(Interface.timePourcent, gauge - 100 / 12f - 0.5f, gauge - 100 / 12f + 0.5f);
		int score = InterfaceControl.blockScore;
		Do("click PauseButton");
		// Clicking the pause button must not count as a strike.
		Assert.Equal(score, InterfaceControl.blockScore);
		Assert.True(Shown("PauseMenu"));
	}

	[Fact]
	public void StrikingTheFacedSideKillsAndTheGameOverScreenLeadsOn()
	{
		Do("click Play");
		Die();
		Assert.Equal(Enums.e_gameOver.DEAD, GameControl.gameOver);
		Assert.True(Shown("DiedScreen"));
		Assert.False(Shown("TimeUpScreen"));
		// The block that killed is still the lowest in the stack; its SideMouth animator got Death
		// and its SideTongue is hidden.
		Assert.Contains("Death", Stack()[0].transform.FindChild("SideMouth").GetComponent<Animator>().triggers);
		Assert.False(Stack()[0].transform.FindChild("SideTongue").gameObject.activeSelf);
		int score = InterfaceControl.blockScore;
		Assert.Equal(score.ToString(), Text("ScoreText"));
		// Best equals the score only because each test starts on its own empty save folder.
		Assert.Equal(score.ToString(), Text("BestText"));

		// This Restart is the game-over button, not PlayTest.Restart; after one tap, thirteen
		// seconds exceed the twelve a full gauge holds, so this round must end on time rather than
		// by a strike.
		Do("click Restart", "tap left", "wait 13");
		Assert.Equal(Enums.e_gameOver.TIME_UP, GameControl.gameOver);
		Assert.True(Shown("TimeUpScreen"));
		Assert.Equal(InterfaceControl.blockScore.ToString(), Text("ScoreText"));
		// Best is the higher of the two rounds' block scores.
		Assert.Equal(Math.Max(score, InterfaceControl.blockScore).ToString(), Text("BestText"));

		Do("click Menu");
		Assert.True(Shown("MainMenu"));
		Assert.False(Shown("GameOver"));
		// Going back to the menu resets the block score to zero.
		Assert.Equal(0, InterfaceControl.blockScore);
	}

	[Fact]
	public void ACoinBonusAddsItsCoinsAndFuryStrikesByItself()
	{
		Do("click Play");
		// BonusReady also requires no bonus on the next block on that side, so the following tap
		// collects exactly this coin.
		StrikeUntil(() => BonusReady(Enums.e_type.COIN_MODE));
		int crystals = InterfaceControl.score;
		Do(Side(Stack()[0].bonusFaceRight));
		// The coin adds exactly 10 crystals, and CrystalText shows "x " followed by the new total.
		Assert.Equal(crystals + 10, InterfaceControl.score);
		Assert.Equal("x " + InterfaceControl.score, Text("CrystalText"));

		StrikeUntil(() => Hero.furyBonus);
		Animator hero = Hero.character.GetComponent<Animator>();
		// Each automatic fury strike adds one animator trigger, so counting triggers counts
		// strikes.
		int strikes = hero.triggers.Count;
		Do("wait 1.5");
		Assert.False(Hero.furyBonus);
		// During 1.5 seconds fury strikes exactly five times by itself and ends; afterwards the
		// stack holds six blocks, none of them dangerous, and the round goes on.
		Assert.Equal(strikes + 5, hero.triggers.Count);
		Assert.Equal(6, Stack().Count);
		Assert.DoesNotContain(Stack(), b => b.isDanger);
		Assert.True(Game.playing);
	}

	[Fact]
	public void PauseAndResumeKeepTheTimeLeft()
	{
		Do("click Play");
		Strike();
		Do("wait 1");
		float left = Interface.timePourcent;
		Do("click PauseButton", "wait 3");
		float paused = Interface.timePourcent;
		// Three paused seconds may cost at most 0.3 points, which allows only for the moment
		// before the pause takes hold.
		Assert.InRange(paused, left - 0.3f, left);
		Strike();
		// A strike while paused must leave the gauge exactly unchanged.
		Assert.Equal(paused, Interface.timePourcent);
		Do("click Resume");
		Assert.False(Shown("PauseMenu"));
		// After Resume the gauge may drop by up to 2 points.
		Assert.InRange(Interface.timePourcent, paused - 2, paused);

		// The app in the background stops the time until it comes back, whatever notices came before.
		Host.ApplicationPause(false);
		// A resume notice with no pause before it must leave timeScale at 1.
		Assert.Equal(1, Time.timeScale);
		Host.ApplicationPause(true);
		// Two pause notices in a row; the single resume below must still restart time, so pauses
		// are not counted.
		Host.ApplicationPause(true);
		float background = Interface.timePourcent;
		Do("wait 1");
		// Exact equality: not a fraction of a point may pass while in the background.
		Assert.Equal(background, Interface.timePourcent);
		Host.ApplicationPause(false);
		Do("wait 1");
		Assert.True(Interface.timePourcent < background);
	}

	[Fact]
	public void BestTotalAndCharactersOutliveARestart()
	{
		Do("click Play");
		Die();
		int best = InterfaceControl.blockScore;
		// Every value read after this sequence must come back from the saves once Restart starts a
		// new player on the same folder.
		Do("click Menu", "key G", "key G", "click Character", "click RightArrow", "click RightArrow", "click OkButton");
		int crystals = InterfaceControl.score;
		Restart();
		Assert.Equal(crystals, InterfaceControl.score);
		Assert.Equal(best, InterfaceControl.bestScore);
		// Total equals best because only one round has scored in this save.
		Assert.Equal(best, InterfaceControl.totalScore);
		Assert.Equal(1, Hero.selectedSkin);
		Assert.Equal("Knight", Hero.character.GetComponent<ReSkinAnimation>().spriteSheetName);
		Assert.Equal("110", Saves.GetValue("UnlockedCharacter", ""));
	}

	[Fact]
	public void TheCharacterMenuBrowsesBuysAndLocks()
	{
		Do("click Character");
		Assert.False(Shown("PanelText"));
		Assert.Equal("Ok", Text("OkText"));
		int crystals = InterfaceControl.score;
		// Without a paid result from the store stub the Ok click adds nothing; with testPaid set
		// the same click adds 1000 crystals.
		Do("click OkButton");
		Assert.Equal(crystals, InterfaceControl.score);
		OpenIAB.testPaid = true;
		Do("click OkButton");
		Assert.Equal(crystals + 1000, InterfaceControl.score);

		Do("swipe left");
		Assert.Equal("Squire", Text("PanelText"));
		Do("click RightArrow");
		// The Knight shows its price of 150 and a Buy label; buying takes the crystals from
		// crystals + 1000 down to crystals + 850.
		Assert.Equal("Knight\n150 Crystals", Text("PanelText"));
		Assert.Equal("Buy", Text("OkText"));
		Do("click OkButton");
		Assert.Equal(crystals + 1000 - 150, InterfaceControl.score);
		// One purchase must reach the achievement list and the analytics events, return to the
		// main menu, put the Knight sheet and texture on the hero and save CharacterSelect as 1.
		Assert.Contains("ach_buy_knight", PlayGameServices.achievements);
		Assert.Contains("buy_Knight", Get<NerdFlurry>("FlurryAnalytics").events);
		Assert.True(Shown("MainMenu"));
		Assert.Equal("Knight", Hero.character.GetComponent<ReSkinAnimation>().spriteSheetName);
		Assert.Equal("Knight", Hero.character.renderer.material.mainTexture.name);
		Assert.Equal(1, Saves.GetValue("CharacterSelect", 0));

		Do("click Character", "swipe left", "swipe left", "swipe left");
		// The King costs 9999999 crystals, more than this save holds, so LockButton takes the
		// place of OkButton.
		Assert.Equal("King\n9999999 Crystals", Text("PanelText"));
		Assert.True(Shown("LockButton"));
		Assert.False(Shown("OkButton"));
		Do("click OkButton", "click TouchPanel");
		// The player records a click on a missing object as a line starting with "!" instead of
		// throwing, so both failed clicks end the description.
		Assert.EndsWith("! nothing to click named OkButton\n! nothing to click named TouchPanel", player.Describe());
		Do("click BackButton");
		// Leaving with Back keeps the bought Knight selected.
		Assert.Equal(1, Hero.selectedSkin);
	}

	[Fact]
	public void ScoresAndAchievementsReachTheGameService()
	{
		Do("click Play");
		StrikeUntil(() => InterfaceControl.blockScore >= 10);
		Die();
		// Both leaderboards get the round's block score; the total equals it because this is the
		// first round.
		Assert.Equal(InterfaceControl.blockScore, PlayGameServices.scores["lb_total_score"]);
		Assert.Equal(InterfaceControl.blockScore, PlayGameServices.scores["lb_score"]);
		Assert.Contains("ach_score_10", PlayGameServices.achievements);
		Assert.DoesNotContain("ach_score_50", PlayGameServices.achievements);
		// Progress is blockScore * 100 / 50 in integer division; for example 23 blocks give 46.
		Assert.Equal(InterfaceControl.blockScore * 100 / 50, PlayGameServices.progress["ach_score_50"]);

		Do("click Menu", "click Leaderboards");
		Assert.Equal(1, PlayGameServices.leaderboardsShown);
		Do("click Disconnect");
		Assert.False(PlayGameServices.isSignedIn());
		// Achievements signs the player back in before showing the list.
		Do("click Achievements");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal(1, PlayGameServices.achievementsShown);
		Do("click Disconnect", "click Connect");
		Assert.True(PlayGameServices.isSignedIn());
	}

	[Fact]
	public void APostMadeLoggedOutIsSentAfterLogin()
	{
		Do("click FacebookShare");
		Assert.True(FB.IsLoggedIn);
		// The share click logs in and sends exactly one post, whose linkName is Blocks; logging
		// out and back in must not send a second copy.
		Assert.Equal("Blocks", Facebook.IOSFacebook.posts.Single().linkName);
		Do("click FacebookLogout");
		Assert.False(FB.IsLoggedIn);
		Do("click FacebookLogin");
		Assert.True(FB.IsLoggedIn);
		Assert.Single(Facebook.IOSFacebook.posts);
	}

	[Fact]
	public void ATwitterAccountIsRegisteredKeptAndTweets()
	{
		Do("click TwitterLogin");
		Assert.StartsWith("https://api.twitter.com/oauth/authorize?oauth_token=", Host.OpenedURLs.Single());
		Assert.Contains("textfield Enter something", Host.Gui);
		// The login draws a text field and an OK button at 175, 775 in GUI coordinates; the click
		// below targets that point.
		Assert.Contains("button OK at 175 775", Host.Gui);
		// An empty field fails; typing 1234 and pressing OK again succeeds and saves a non-empty
		// token.
		Do("click 175 775");
		Assert.Contains("Access failed", Host.Log);
		Do("type 1234", "click 175 775");
		Assert.Contains("Access successfull", Host.Log);
		string token = Saves.GetValue("TwitterUserToken", "");
		Assert.NotEqual("", token);

		Restart();
		// After Restart the saved token loads the user without a new login, and a tweet can be
		// posted.
		Assert.Contains("Users info loaded successfully.", Host.Log);
		Do("click TwitterTweet");
		Assert.Equal("Just broke a new record!", Twitter.API.Tweets.Single());
		Assert.Contains("Tweet post successfull", Host.Log);
	}

	[Fact]
	public void EachLinkButtonOpensItsDownloadedLink()
	{
		// The expected links come from links/facebook.txt beside the test binaries, and the click
		// must open exactly those, in order.
		string[] facebook = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "links", "facebook.txt"));
		Do("click FacebookLink");
		Assert.Equal(facebook, Host.OpenedURLs);
		Do("click TwitterLink", "click NewsLetterLink");
		// Skip(2) passes over the URLs the first click opened, so facebook.txt is expected to hold
		// two lines.
		Assert.Equal(new[] { "https://twitter.com/example", "https://example.com/newsletter" }, Host.OpenedURLs.Skip(2));
	}

	[Fact]
	public void AdsAndAnalyticsFollowTheGame()
	{
		NerdFlurry flurry = Get<NerdFlurry>("FlurryAnalytics");
		Assert.Equal("example-android-key", flurry.sessionKey);
		Assert.Equal(new[] { "numberOfSessions" }, flurry.events);
		Do("key G", "click Play");
		int crystals = InterfaceControl.score;
		// A game opens the numberOfGames timed event; Die closes it and logs the round's block
		// score and the crystals earned since Play.
		Assert.Contains("numberOfGames", flurry.timedEvents);
		Die();
		Assert.Empty(flurry.timedEvents);
		Assert.Contains("Flurry: event AvgScore AvgScore=" + InterfaceControl.blockScore, Host.Log);
		Assert.Contains("Flurry: event AvgGems AvgGems=" + (InterfaceControl.score - crystals), Host.Log);

		Do("click Menu", "click MoreApps");
		Assert.Equal("MoreApps", LeadBolt.displayed);
		Do("click Video");
		// The Video click must not write any log line that starts with "Chartboost: show".
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Chartboost: show"));
		MainControl.RemoveAds();
		Assert.Null(LeadBolt.displayed);
		Assert.Contains("buy_RemoveAds", flurry.events);
		Assert.Contains("AdRemover=False", File.ReadAllLines(Path.Combine(save, "save.txt")));
	}

	[Fact]
	public void ThePartsOfTheScenesDoTheirWork()
	{
		// SpriteState follows its saved flag.
		Assert.Equal("AdsRemoved", Host.Find("NoAdsIcon").renderer.sharedMaterial.name);
		Saves.EditValue("AdRemover", "True");
		Do("wait 0.1");
		Assert.Equal("AdsShown", Host.Find("NoAdsIcon").renderer.sharedMaterial.name);

		// Fonts, sorting, the fuzzy camera, the first-touch hint.
		Assert.Equal(new Color(1, 0.9f, 0.2f, 1).ToString(), Get<TextMesh>("CrystalText").color.ToString());
		Renderer torch = Host.Find("Torch").renderer;
		Assert.Equal(-10, torch.sortingOrder);
		Assert.Equal("Background", torch.sortingLayerName);
		GameObject background = Host.Find("Background(Clone)");
		Assert.Equal(-10, background.renderer.sortingOrder);
		background.GetComponent<RendererSortingOrder>().ReSort(-20, "Background");
		// ReSort is called twice with the same values, and the Torch renderer also ends at -20.
		background.GetComponent<RendererSortingOrder>().ReSort(-20, "Background");
		Assert.Equal(-20, torch.sortingOrder);
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
		Do("click Play");
		Vector3 finger = Host.Find("Finger").transform.position;
		Do("wait 0.2");
		// The first-touch finger must move within 0.2 seconds.
		Assert.NotEqual(finger, Host.Find("Finger").transform.position);

		// A strike: its sound, particles round-robin and a burst turned to its side.
		StrikeUntil(() => InterfaceControl.blockScore >= 3);
		ParticleSystem[] pool = Host.Find("GameController_contEffects_particlesEffects").GetComponentsInChildren<ParticleSystem>().Take(3).ToArray();
		// Three strikes reached three distinct particle systems, so each strike takes the next
		// system in the pool.
		Assert.All(pool, p => Assert.True(p.playCount >= 1));
		Assert.True(Hero.character.GetComponentInChildren<SoundEffect>().GetComponents().Any(a => a.clip.name == "Hit" && a.playCount > 0));

		// Animation events.
		Die();
		GameObject mouth = Stack()[0].transform.FindChild("SideMouth").gameObject;
		mouth.GetComponent<AnimationEvent>().SendTrigger("Close");
		Assert.Equal("Close", mouth.GetComponent<Animator>().triggers.Last());
		// Takes the first active object carrying DestroyAnimation.
		DestroyAnimation splash = Host.Objects.Select(g => g.GetComponent<DestroyAnimation>()).First(d => d != null && d.gameObject.activeInHierarchy);
		splash.HideItem();
		Assert.False(splash.gameObject.activeSelf);
		splash.DestroyItem();
		Host.Frame();
		// Destruction waits for the frame above, and a destroyed Unity object only compares equal
		// to null through Unity's == operator, which Assert.Null would not call.
		Assert.True(splash == null);
	}

	[Fact]
	public void ButtonsGoDownWhenPressedAndMenuItemsSlideAway()
	{
		GameObject play = Host.Find("Play");
		float y = play.transform.position.y;
		Host.MouseDown(Host.ScreenPointOf(play));
		Host.Frame();
		// Pressing sinks the button by 0.2 units within one frame, compared to three decimals, and
		// plays ButtonDown once.
		Assert.Equal(y - 0.2f, play.transform.position.y, 3);
		Assert.Equal(1, play.GetComponents().Single(a => a.clip.name == "ButtonDown").playCount);
		// Released off the button: no click, and the button comes back up.
		Host.MouseUp(new Vector2(10, 10));
		Host.Frames(3);
		// After three frames ButtonUp has played once, the button is back at its first height and
		// no game has started.
		Assert.Equal(1, play.GetComponents().Single(a => a.clip.name == "ButtonUp").playCount);
		Assert.Equal(y, play.transform.position.y, 3);
		Assert.False(Game.playing);
		Do("click Play");
		Assert.True(Game.playing);

		Restart();
		// The two-second wait lets the menu items finish sliding in before the arrow's shown
		// position is read.
		Do("click Character", "wait 2");
		GameObject arrow = Host.Find("LeftArrow");
		Vector3 shown = arrow.transform.position;
		Do("click BackButton");
		Assert.True(arrow.activeSelf);
		// Just after Back the arrow is still active but lower; two seconds later it is hidden, and
		// reopening brings it back to the same height.
		Assert.True(arrow.transform.position.y < shown.y);
		Do("wait 2");
		Assert.False(arrow.activeSelf);
		Do("click Character", "wait 2");
		Assert.Equal(shown.y, arrow.transform.position.y, 2);
	}
}

static class Sounds
{
	public static AudioSource[] GetComponents(this Component c)
	{
		// Called as GetComponents() with no arguments, from a component it delegates to that
		// component's game object.
		return c.gameObject.GetComponents();
	}

	public static AudioSource[] GetComponents(this GameObject go)
	{
		// GetComponentsInChildren also returns sources on child objects, so the filter keeps only
		// those on the object itself.
		return go.GetComponentsInChildren<AudioSource>().Where(a => a.gameObject == go).ToArray();
	}
}
