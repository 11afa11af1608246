using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {
	protected StringWriter log = new StringWriter();

	protected void Open(string level, int bike = 0, int cash = 0, int sound = 0) {
		Console.SetOut(log);
		Time.timeScale = 1;
		// Clearing before the three SetInt calls leaves the prefs file holding just these keys, so
		// nothing from an earlier test carries over.
		PlayerPrefs.all.Clear();
		PlayerPrefs.SetInt("Bike_Num", bike);
		PlayerPrefs.SetInt("Cash", cash);
		PlayerPrefs.SetInt("Sound", sound);
		Program.Open(level);
		// One frame runs Start, then Update and OnGUI, so buttons are already in GUI.drawn before
		// the first Aim.
		Program.Wait(0.02f);
	}

	protected bool Shown(string what) { return GUI.drawn.Any(d => d.what == what); }

	protected void Aim(string what) {
		// First throws if nothing with that name was drawn, so aiming at a hidden button fails the
		// test.
		Rect r = GUI.drawn.First(d => d.what == what).rect;
		GUI.click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	protected void Click(string what) {
		Aim(what);
		// Frame clears GUI.click at its end, so the click counts only in the first of these two
		// frames.
		Program.Wait(0.04f);
	}

	protected void Escape() {
		Input.key = KeyCode.Escape;
		Program.Wait(0.02f);
	}

	/// <summary>
	/// Find sees only active objects, so this throws if the named object is inactive or absent.
	/// </summary>
	protected T Script<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}

public class BikeSelectTests : Play {
	[Fact]
	public void AutoResizeMapsTheDesignCornerToTheScreenCorner() {
		Screen.width = 1920;
		Screen.height = 1080;
		BikeSelect.AutoResize(1280, 800);
		// Checks to three decimal places, which allows for float rounding in the scale.
		Assert.Equal(1920, 1280 * GUI.matrix.scale.x, 3);
		Assert.Equal(1080, 800 * GUI.matrix.scale.y, 3);
	}

	[Fact]
	public void OpeningUnlocksTwoBikesAndSlidesTheCurrentOneIn() {
		Open("bike select", bike: 1);
		Assert.Equal(1, PlayerPrefs.GetInt("BikeLock0"));
		Assert.Equal(1, PlayerPrefs.GetInt("BikeLock1"));
		Program.Wait(4.1f);
		BikeSelect b = Script<BikeSelect>("bike select");
		Assert.Equal(b.pos_, b.biker_[1].transform.position);
	}

	[Fact]
	public void RightThenLeftChangesBikeNumByOne() {
		Open("bike select");
		Click("right_");
		Assert.Equal(1, PlayerPrefs.GetInt("Bike_Num"));
		Click("left_");
		Assert.Equal(0, PlayerPrefs.GetInt("Bike_Num"));
	}

	[Fact]
	public void ButtonsShowOnlyWhereANeighbourExists() {
		Open("bike select");
		Assert.False(Shown("left_"));
		Open("bike select", bike: 3);
		Assert.False(Shown("right_"));
		Assert.True(Shown("left_"));
	}

	[Fact]
	public void BuyWithCashEqualToThePrice() {
		Open("bike select", bike: 2, cash: 300);
		Click("buy_");
		Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("BikeLock2"));
		Assert.True(Script<BikeSelect>("bike select").canvas.active);
	}

	[Fact]
	public void BuyShortOfOneShowsTheSorryPopupFor2Seconds() {
		Open("bike select", bike: 2, cash: 299);
		Click("buy_");
		BikeSelect b = Script<BikeSelect>("bike select");
		Assert.Equal(299, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("BikeLock2"));
		Assert.True(b.canvas1.active);
		Program.Wait(1.9f);
		Assert.True(b.canvas1.active);
		Program.Wait(0.2f);
		Assert.False(b.canvas1.active);
	}

	[Fact]
	public void PlayLoadsTheGameplayLevelHalfASecondLater() {
		Open("bike select");
		Click("play_");
		Program.Wait(0.46f);
		// Click's 0.04 s plus 0.46 s still leaves the old level loaded, with only loading_ drawn.
		// The next 0.06 s carries it past the load.
		Assert.Equal("loading_", Assert.Single(GUI.drawn).what);
		Assert.Equal("bike select", Application.loadedLevelName);
		Program.Wait(0.06f);
		Assert.Equal("gameplay_Harley 2", Application.loadedLevelName);
	}

	[Fact]
	public void BackLoadsTheMenu() {
		Open("bike select");
		Click("back_");
		Program.Wait(0.52f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void SoundOtherThan0PlaysNothing() {
		Open("bike select", sound: 1);
		Click("right_");
		Program.Wait(1.1f);
		Assert.DoesNotContain("Sound:", log.ToString());
	}
}

public class GameControlTests : Play {
	[Fact]
	public void TheSelectedBikeIsActiveAndTheCameraTarget() {
		Open("gameplay_Harley 2", bike: 2);
		GameControl g = Script<GameControl>("game");
		Assert.True(g.bikes_[2].active);
		Assert.False(g.bikes_[0].active);
		Assert.Same(g.bikes_[2].transform, g.cam_.target);
	}

	[Fact]
	public void PauseButtonPausesAndResumeGoesOn() {
		Open("gameplay_Harley 2");
		Click("pause_btn");
		Assert.Equal(0, Time.timeScale);
		Click("resume_btn");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapePausesAndResumesButNotOnceTheGameIsOver() {
		Open("gameplay_Harley 2");
		Escape();
		Assert.Equal(0, Time.timeScale);
		Escape();
		Assert.Equal(1, Time.timeScale);
		// SendMessage calls GameOver at once, outside any frame.
		GameObject.Find("game").SendMessage("GameOver");
		Escape();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverShowsThePopupAndRetryReloads() {
		Open("gameplay_Harley 2");
		GameControl g = Script<GameControl>("game");
		GameObject.Find("game").SendMessage("GameOver");
		Program.Wait(0.02f);
		Assert.True(Shown("gameover_bg"));
		Click("retry_btn");
		Assert.Equal("gameplay_Harley 2", Application.loadedLevelName);
		Assert.NotSame(g, Script<GameControl>("game"));
	}

	[Fact]
	public void TheGameOverAdIsShownOnce() {
		Open("gameplay_Harley 2");
		GameObject.Find("game").SendMessage("GameOver");
		Program.Wait(0.5f);
		// Exactly one console line may mention the ad, even after 25 frames.
		Assert.Single(log.ToString().Split('\n'), l => l.Contains("Unity ad shown"));
	}

	[Fact]
	public void LeaderboardYesAsksForSignIn() {
		Open("gameplay_Harley 2");
		GameObject game = GameObject.Find("game");
		game.SendMessage("LeaderBoard_PopUp");
		// No frame runs between Aim and the second call, so GUI.click is still set when that call
		// draws its buttons.
		Aim("yes_btn");
		game.SendMessage("LeaderBoard_PopUp");
		Assert.Contains("SignIn:", log.ToString());
	}
}

public class HerdleSpawnTests : Play {
	[Fact]
	public void SpawnsBoostAheadOfThePlayerThenNos3SecondsLater() {
		Open("gameplay_Harley 2");
		Program.Wait(1.1f);
		Assert.Equal(100, GameObject.Find("bost0").transform.position.z);
		// bost0 came at z 100 with the bike at 0. Moving the bike to z 50 should put nos1 at 150,
		// again 100 ahead.
		Script<GameControl>("game").bikes_[0].transform.position = new Vector3(0, 0, 50);
		Program.Wait(2.8f);
		Assert.Null(GameObject.Find("nos1"));
		Program.Wait(0.2f);
		Assert.Equal(150, GameObject.Find("nos1").transform.position.z);
	}

	[Fact]
	public void WhilePausedTheSpawnerStandsStill() {
		Open("gameplay_Harley 2");
		Click("pause_btn");
		float x = GameObject.Find("spawner").transform.position.x;
		// With timeScale 0, each frame's deltaTime and the engine clock stay 0. No WaitForSeconds
		// comes due, and nothing moves.
		Program.Wait(12);
		Assert.Equal(x, GameObject.Find("spawner").transform.position.x);
		Assert.Null(GameObject.Find("bost0"));
	}
}
