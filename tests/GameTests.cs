using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest {

	/// <summary>
	/// 400 pixels in 0.2 seconds is 2000 pixels per second. The row to 500 520 is about 17 degrees
	/// up, inside the 22.5 degrees that still count as Right. The 10-pixel row is under the
	/// 50-pixel minimum, so it is a tap.
	/// </summary>
	[Theory]
	[InlineData("swipe 500 400 100 400 0.2", Swipe.Left, -2000, 0)]
	[InlineData("swipe 100 400 500 400 0.2", Swipe.Right, 2000, 0)]
	[InlineData("swipe 300 200 300 600 0.2", Swipe.Up, 0, 2000)]
	[InlineData("swipe 100 400 500 520 0.2", Swipe.Right, 2000, 600)]
	[InlineData("swipe 100 100 400 400 0.2", Swipe.UpRight, 1500, 1500)]
	[InlineData("swipe 300 300 310 300 0.2", Swipe.Tap, 50, 0)]
	public void SwipesReportTheClosestDirectionAndTheirVelocity(string swipe, Swipe expected, float x, float y) {
		Start();
		Swipe direction = Swipe.None;
		Vector2 velocity = new Vector2();
		SwipeManager.SwipeDetected detected = (d, v) => { direction = d; velocity = v; };
		SwipeManager.OnSwipeDetected += detected;
		Run(swipe);
		SwipeManager.OnSwipeDetected -= detected;
		Assert.Equal(expected, direction);
		Assert.Equal(x, velocity.x, 1f);
		Assert.Equal(y, velocity.y, 1f);
	}

	[Fact]
	public void HexReadsSixOrEightDigitsAfterAHashOrZeroX() {
		Assert.Equal(new Color(1, 185 / 255f, 0, 1), StoreScene.HEX("#FFB900"));
		Assert.Equal(new Color(1, 185 / 255f, 0, 128 / 255f), StoreScene.HEX("0xFFB90080"));
		// Four digits are too few and throw.
		Assert.Throws<ArgumentOutOfRangeException>(() => StoreScene.HEX("FFB9"));
	}

	[Fact]
	public void ARoundEndsOnceTheSwipesAreSpentAndTheSpinnerStops() {
		Start();
		Run("swipe 100 400 500 400 0.2", "wait 1");
		Assert.Equal("SWIPES LEFT: 4", Label("SwipesLabel"));
		Assert.NotEqual("RPM: 0", Label("RPMLabel"));
		Assert.NotEqual("SPINS\n0", Label("SpinsLabel"));
		// A 5-pixel move is a tap and spends no swipe.
		Run("swipe 300 300 305 300");
		Assert.Equal("SWIPES LEFT: 4", Label("SwipesLabel"));
		// The last four swipes spend the rest; the round is not over until the spinner stops,
		// hence the long wait.
		Run("swipe 500 400 100 400 0.2", "swipe 100 400 500 400 0.2", "swipe 500 400 100 400 0.2", "swipe 100 400 500 400 0.2", "wait 1");
		Assert.Null(GameObject.Find("CompleteUI"));
		string output = Run("wait 90");
		int spins = PlayerPrefs.GetInt("BestSpins", 0);
		Assert.Contains("<b>" + spins + "</b>", Label("Message"));
		Assert.Contains("NEW BEST!", Label("Message"));
		Assert.Contains("BestSpins=" + spins, File.ReadAllText(prefs));
		Assert.Equal((1000 + 2 * spins).ToString(), Label("CoinsLabel"));
		Assert.Contains("banner hidden", output);
		// Restarts the round with a full set of swipes.
		Run("press Canvas Buttons 2");
		Assert.Equal("SWIPES LEFT: 5", Label("SwipesLabel"));
		Assert.Null(GameObject.Find("CompleteUI"));
	}

	[Fact]
	public void TheStoreSellsAndEquipsSpinners() {
		Start("Coins=1500");
		Run("press Canvas Buttons 0", "press StoreScene Buy 2", "wait 0.3");
		// 1500 coins less the price leaves 250, so spinner 2 costs 1250.
		Assert.Equal("250", Label("CoinsLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SpinnerPurchased2", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("Spinner", 0));
		Assert.Equal(6, PlayerPrefs.GetInt("Swipes", 5));
		Assert.Equal("EQUIPED", ButtonText(2));
		// 250 coins cannot buy spinner 3: nothing changes and its button is not interactable.
		Run("press StoreScene Buy 3");
		Assert.Equal(0, PlayerPrefs.GetInt("SpinnerPurchased3", 0));
		Assert.Equal(250, PlayerPrefs.GetInt("Coins", 0));
		Assert.False(ButtonAction(3).GetComponent<Button>().interactable);
		Run("press StoreScene Buy 0");
		Assert.Equal("EQUIPED", ButtonText(0));
		Assert.Equal("EQUIP", ButtonText(2));
		// Pressing an owned spinner equips it again; Buttons 0 goes back to the game with that
		// spinner.
		Run("press StoreScene Buy 2", "press StoreScene Buttons 0");
		Assert.NotNull(GameObject.Find("Spinner2(Clone)"));
		Assert.Equal("SWIPES LEFT: 6", Label("SwipesLabel"));
	}

	static GameObject ButtonAction(int id) {
		return GameObject.Find("SpinnerThumb" + id).transform.Find("ButtonAction").gameObject;
	}

	static string ButtonText(int id) {
		return ButtonAction(id).transform.Find("Text").GetComponent<Text>().text;
	}

	[Fact]
	public void TheMenuPausesPlayAndFlipsTheSettings() {
		Start();
		Run("swipe 100 400 500 400 0.2", "wait 1");
		// Prefabs are not among the roots, so Find returns the body of the instantiated spinner.
		Rigidbody2D body = GameObject.Find("SpinnerBody").GetComponent<Rigidbody2D>();
		float speed = body.angularVelocity;
		Assert.Contains("banner hidden", Run("press Canvas Buttons 3", "wait 1"));
		Assert.Equal(0, body.angularVelocity);
		// While paused a swipe spends nothing.
		Run("swipe 100 400 500 400 0.2");
		Assert.Equal("SWIPES LEFT: 4", Label("SwipesLabel"));
		Assert.Contains("banner shown", Run("press MenuUI Buttons 5", "wait 0.2"));
		// Resuming restores the saved speed to within 10 percent.
		Assert.InRange(body.angularVelocity, speed * 0.9f, speed * 1.1f);

		Run("press Canvas Buttons 3", "press MenuUI Buttons 0", "press MenuUI Buttons 1");
		Assert.Equal("SOUND ON", ButtonLabel("ButtonSound"));
		Assert.Equal("VIBRATION OFF", ButtonLabel("ButtonVibration"));
		Assert.False(GameScene.vibrate);
		Assert.Contains("Sound=0", File.ReadAllText(prefs));
		Assert.Contains("Vibration=0", File.ReadAllText(prefs));
		// The touch sound plays before sound comes back on, so it is still at volume 0.
		Assert.Contains("play Touch volume 0", Run("press MenuUI Buttons 0"));
		Assert.Equal("SOUND OFF", ButtonLabel("ButtonSound"));
		Assert.Contains("play Touch volume 1", Run("press MenuUI Buttons 2"));
		Assert.NotNull(GameObject.Find("StoreScene"));

		// Booting again starts from a fresh GameScene.
		Start();
		Run("press Canvas Buttons 3", "press MenuUI Buttons 4");
		Assert.True(Engine.quit);
	}

	static string ButtonLabel(string button) {
		return GameObject.Find(button).transform.Find("Text").GetComponent<Text>().text;
	}

	[Fact]
	public void TheTenthStartAsksForARatingInsteadOfAnAd() {
		Assert.DoesNotContain("interstitial shown", Start("Rate=10\nRuns=10"));
		Assert.True(GameScene.pause);
		Run("press RateUI Buttons 0");
		Assert.Null(GameObject.Find("RateUI"));
		Assert.False(GameScene.pause);
		Start("Rate=20");
		Assert.NotNull(GameObject.Find("RateUI"));
		Assert.Contains("open market://details?id=com.jaltelin.spinner", Run("press RateUI Buttons 1"));
		Assert.Null(GameObject.Find("RateUI"));
		Assert.False(GameScene.pause);
	}

	[Fact]
	public void TheBannerShowsInPlayAndTheFifthStartShowsAnInterstitial() {
		string output = Start("Runs=5");
		Assert.Contains("banner shown", output);
		Assert.Contains("interstitial shown", output);
		Assert.DoesNotContain("interstitial shown", Start("Runs=6"));
	}

	[Fact]
	public void OneSoundManagerPlaysTouchInEveryScene() {
		Start();
		// Each scene builds a SoundManager, yet each press prints only one touch.
		Assert.Equal(1, Count(Run("press Canvas Buttons 0"), "play Touch"));
		Assert.Equal(1, Count(Run("press StoreScene Buttons 0"), "play Touch"));
		Assert.Equal(1, Count(Run("press Canvas Buttons 3"), "play Touch"));
	}

	[Fact]
	public void AFastSpinVibratesAtMostOnceEachThirdOfASecondUnlessTurnedOff() {
		Start();
		Run("swipe 100 400 500 400 0.2", "swipe 500 400 100 400 0.2", "wait 1");
		// Three seconds at one vibration per third of a second is about nine, with one either way
		// for where the window falls.
		Assert.InRange(Count(Run("wait 3"), "vibrate"), 8, 10);
		Run("press Canvas Buttons 3", "press MenuUI Buttons 1", "press MenuUI Buttons 5", "wait 0.2");
		Assert.Equal(0, Count(Run("wait 3"), "vibrate"));
		// The spinner is still fast, so the silence comes from the setting, not from slowing down.
		Assert.True(GameObject.Find("Spinner0(Clone)").GetComponent<Spinner>().rpm > 150);
	}
}
