/*
 * Exercises each game scene by starting it with Player.Start and sending it text commands through
 * Player.Command (click, touch, select, wait, look), then checks component fields, TextMesh
 * labels, PlayerPrefs and whatever the engine wrote to standard output. Each test builds its own
 * fixture: the constructor points Engine.PrefsFile at a fresh temp file and captures the console,
 * and Dispose deletes that file. Player, Engine, Time and the game-centre flag are static, so test
 * parallelization is turned off for the whole assembly. Play, Solve and HanoiSolve start and solve
 * games the way a player would.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the levels with the player's own builders, drives them with its commands and reads the game's state.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Collects everything written to standard output during one test; assertions search the
	/// accumulated text, so a match may come from any earlier command in the same test.
	/// </summary>
	StringWriter m_Out = new StringWriter();

	public GameTests()
	{
		// A new temp prefs file per test keeps saved best scores from one test out of the next.
		Engine.PrefsFile = Path.GetTempFileName();
		// Time.timeScale is static and outlives a test, so each test starts at normal speed.
		Time.timeScale = 1;
		Console.SetOut(m_Out);
		// Error output is discarded so only normal output lands in m_Out.
		Console.SetError(TextWriter.Null);
	}

	public void Dispose()
	{
		File.Delete(Engine.PrefsFile);
	}

	static void Run(params string[] commands)
	{
		// Commands run in the given order; the asserts after a Run see the state left by all of
		// them.
		foreach (string command in commands) Player.Command(command);
	}

	static T Find<T>() where T : UnityEngine.Object
	{
		// Unity returns the first active object of type T, or null when there is none.
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	static string Text(string name)
	{
		// Throws if no object has that name or it has no TextMesh.
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	/// <summary>Starts a toh game; returns the towers, the start tower first.</summary>
	static brasania_toh_tower[] Play(int disks)
	{
		Run("select Disks " + disks, "click Play");
		// OrderBy on a bool puts false first, and !m_IsStartTower is false only for the start
		// tower; the sort is stable, so the other towers keep their m_Towers order.
		return Find<brasania_toh_gm>().m_Towers.OrderBy(t => !t.m_IsStartTower).ToArray();
	}

	static void Solve(int n, brasania_toh_tower from, brasania_toh_tower to, brasania_toh_tower via)
	{
		// Standard recursive Hanoi: n disks take 2^n − 1 moves, so 3 disks take 7 and 4 disks take
		// 15, the counts the tests assert. Each move is two clicks: the source tower lifts its top
		// disk and the target tower takes it.
		if (n == 0) return;
		Solve(n - 1, from, via, to);
		Run("click " + from.gameObject.name, "click " + to.gameObject.name);
		Solve(n - 1, via, to, from);
	}

	/// <summary>Solves three hanoi disks by clicking the top disk and then the tower.</summary>
	static void HanoiSolve(int n, string from, string to, string via)
	{
		if (n == 0) return;
		HanoiSolve(n - 1, from, via, to);
		// Only right for three disks: the disk moved at depth n is Disk(3 − n), so n = 1 moves
		// Disk2, the top one, and n = 3 moves Disk0. The 0.4 second wait comes after every move,
		// before the next click.
		Run("click Disk" + (3 - n), "click " + to, "wait 0.4");
		HanoiSolve(n - 1, via, to, from);
	}

	static string[] TowerColours()
	{
		// Reads the texture names in TowerA, TowerB, TowerC order.
		return new[] { "TowerA", "TowerB", "TowerC" }.Select(n => GameObject.Find(n).renderer.material.mainTexture.name).ToArray();
	}

	[Fact]
	public void TohPlayStacksTheDisksOnOneTowerAndRunsTheTimer()
	{
		Player.Start(2, null);
		brasania_toh_tower[] towers = Play(4);
		Run("wait 0.5");
		brasania_toh_gm gm = Find<brasania_toh_gm>();
		Assert.False(gm.m_pnlMenu.activeSelf);
		Assert.NotNull(GameObject.Find("Pause"));
		// m_Disks lists the stack bottom first, so the top disk is the last entry.
		Assert.Equal(new[] { "Disk0", "Disk1", "Disk2", "Disk3" }, towers[0].m_Disks.Select(d => d.gameObject.name));
		Assert.All(towers[0].m_Disks, d => Assert.Equal(towers[0].transform.position.x, d.transform.position.x));
		// After the 0.5 second wait, the timer must already read more than 0.4.
		Assert.True(float.Parse(gm.m_txtMpTimer.text) > 0.4f);
	}

	[Fact]
	public void TohTowerClicksLiftMovePutBackAndRefuseADiskOntoASmallerOne()
	{
		Player.Start(2, null);
		brasania_toh_tower[] t = Play(3);
		brasania_toh_gm gm = Find<brasania_toh_gm>();
		Run("click " + t[0].gameObject.name, "wait 1");
		brasania_toh_disk lifted = gm.m_SelectedDisk;
		Assert.Equal("Disk2", lifted.gameObject.name);
		// A lifted disk rises to y = 2 and is tilted until it is placed.
		Assert.Equal(2, lifted.transform.position.y, 0.01);
		Assert.NotEqual(Quaternion.identity, lifted.transform.rotation);
		Run("click " + t[1].gameObject.name, "wait 2");
		Assert.Equal(new[] { lifted }, t[1].m_Disks);
		Assert.Equal(t[1].transform.position.x, lifted.transform.position.x, 0.01);
		Assert.Equal(lifted.m_YStartPos, lifted.transform.position.y, 0.01);
		Assert.Equal(Quaternion.identity, lifted.transform.rotation);
		Assert.Equal("1 Move", gm.m_txtMpMoves.text);
		// Clicking the tower that holds the lifted disk puts it back and counts no move.
		Run("click " + t[0].gameObject.name, "click " + t[0].gameObject.name);
		Assert.Null(gm.m_SelectedDisk);
		Assert.Equal(2, t[0].m_Disks.Count);
		// Disk1 is lifted but refused by t[1], which holds the smaller Disk2, so it stays selected
		// until t[2] takes it.
		Run("click " + t[0].gameObject.name, "click " + t[1].gameObject.name);
		Assert.Single(t[1].m_Disks);
		Run("click " + t[2].gameObject.name);
		Assert.Equal("Disk1", t[2].m_Disks[0].gameObject.name);
		Assert.Equal("2 Moves", gm.m_txtMpMoves.text);
	}

	[Fact]
	public void TohWinShowsTheScoresAndTheNextStartReadsThemBack()
	{
		Player.Start(2, null);
		brasania_toh_tower[] t = Play(4);
		Solve(4, t[0], t[2], t[1]);
		brasania_toh_gm gm = Find<brasania_toh_gm>();
		Assert.Equal(GAME_STATE.won, gm.m_GameState);
		Assert.True(gm.m_pnlMenu.activeSelf);
		Assert.Null(GameObject.Find("Pause"));
		Assert.StartsWith("Moves 15\n\rTime", gm.m_lblCurrentScore.text);
		Assert.StartsWith("Best Moves 15\n\rBest Time", gm.m_lblPreScore.text);
		// Best moves are kept per disk count at index disks − 3, so 4 disks store 15 in the second
		// of eight slots.
		Assert.Equal("0;15;0;0;0;0;0;0", PlayerPrefs.GetString("brasania_toh_moves"));

		Player.Start(2, null);
		gm = Find<brasania_toh_gm>();
		// The next start restores the last chosen disk count and its best score.
		Assert.Equal("4", gm.m_listDisks.value);
		Assert.Equal(15, gm.m_BestMoves[1]);
		Run("select Disks 3");
		// Three disks have no record yet, so the best shows 0.
		Assert.StartsWith("Best Moves 0\n", gm.m_lblPreScore.text);
		Run("select Disks 4");
		Assert.StartsWith("Best Moves 15\n", gm.m_lblPreScore.text);
	}

	[Fact]
	public void TohKeepsTheBestMovesAndTimeOverWorseAndBetterGames()
	{
		Player.Start(2, null);
		brasania_toh_gm gm = Find<brasania_toh_gm>();
		// Games 0 and 2 add four clicks that move a disk to t[1] and back, two extra moves: 7 + 2
		// = 9. The best therefore goes 9, then 7, then stays 7.
		int[] moves = { 9, 7, 9 }, best = { 9, 7, 7 };
		float bestTime = float.MaxValue;
		for (int game = 0; game < 3; game++)
		{
			brasania_toh_tower[] t = Play(3);
			string start = "click " + t[0].gameObject.name, other = "click " + t[1].gameObject.name;
			if (moves[game] == 9) Run("wait 1", start, other, other, start);
			Solve(3, t[0], t[2], t[1]);
			// The best time must equal the lowest timer seen over all games so far.
			bestTime = Math.Min(bestTime, gm.m_Timer);
			Assert.Equal(moves[game], gm.m_PlayerMoves);
			Assert.Equal(best[game], gm.m_BestMoves[0]);
			Assert.Equal(bestTime, gm.m_BestTimes[0]);
		}
	}

	[Fact]
	public void TohPauseStopsTheTimerAndResumeOrRestartFollow()
	{
		Player.Start(2, null);
		brasania_toh_tower[] t = Play(3);
		brasania_toh_gm gm = Find<brasania_toh_gm>();
		Run("click " + t[0].gameObject.name, "click " + t[1].gameObject.name, "click Pause");
		float timer = gm.m_Timer;
		Run("wait 1");
		// While paused, one second passes with the timer unchanged.
		Assert.Equal(timer, gm.m_Timer);
		Assert.Equal(GAME_STATE.paused, gm.m_GameState);
		Assert.True(gm.m_pnlMenu.activeSelf && gm.m_btnResume.gameObject.activeSelf && gm.m_btnRestart.gameObject.activeSelf && gm.m_lblPause.gameObject.activeSelf);
		Assert.False(gm.m_btnPlay.gameObject.activeSelf || gm.m_btnLB.gameObject.activeSelf);
		Assert.Null(GameObject.Find("Pause"));

		Run("click Resume", "wait 0.5");
		Assert.Equal(GAME_STATE.playing, gm.m_GameState);
		Assert.False(gm.m_pnlMenu.activeSelf);
		Assert.True(gm.m_Timer > timer + 0.4f);
		Assert.Equal("1 Move", gm.m_txtMpMoves.text);

		Run("click Pause", "click Restart");
		Assert.Equal(GAME_STATE.start, gm.m_GameState);
		Assert.Equal(0, gm.m_PlayerMoves);
		// Restart clears the moves, the timer and the move label, and returns to the start state.
		Assert.Equal(0, gm.m_Timer);
		Assert.Equal("", gm.m_txtMpMoves.text);
		Assert.True(gm.m_btnPlay.gameObject.activeSelf && gm.m_btnLB.gameObject.activeSelf);
		t = Play(3);
		Assert.Equal(3, t[0].m_Disks.Count);
		Assert.Equal(GAME_STATE.playing, gm.m_GameState);

		// A pause and resume right before the solve must not stop the win from being detected.
		Run("click Pause", "click Resume");
		Solve(3, t[0], t[2], t[1]);
		Assert.True(gm.m_btnPlay.gameObject.activeInHierarchy && gm.m_listDisks.gameObject.activeInHierarchy && gm.m_btnLB.gameObject.activeInHierarchy);
		Assert.False(gm.m_btnResume.gameObject.activeSelf || gm.m_btnRestart.gameObject.activeSelf || gm.m_lblPause.gameObject.activeSelf);
	}

	[Fact]
	public void GameCenterSignsInAndItsLeaderboardHoldsTheWin()
	{
		Player.Start(2, null);
		Run("look");
		brasania_toh_gm gm = Find<brasania_toh_gm>();
		Assert.Equal(GAME_LEADERBOARD.gamecenter, gm.m_GameLeaderboard);
		Assert.True(gm.m_btnLB.gameObject.activeSelf);
		brasania_toh_tower[] t = Play(3);
		Run("wait 0.3");
		Solve(3, t[0], t[2], t[1]);
		Run("click Leaderboard");
		// The leaderboard score is the timer in whole milliseconds, truncated; for example 2.3456
		// s gives 2345.
		Assert.Matches("Leaderboard toh3d_3disks: .*\\b" + (int)(gm.m_Timer * 1000) + "\\b", m_Out.ToString());
	}

	[Fact]
	public void AFailedGameCenterSignInLeavesTheLeaderboardLocal()
	{
		// The flag is static, so finally restores it even if the start throws and later tests
		// still sign in.
		GameCenterManager.playerSignsIn = false;
		try
		{
			Player.Start(2, null);
			Run("look");
		}
		finally
		{
			GameCenterManager.playerSignsIn = true;
		}
		brasania_toh_gm gm = Find<brasania_toh_gm>();
		Assert.Equal(GAME_LEADERBOARD.local, gm.m_GameLeaderboard);
		Assert.False(gm.m_btnLB.gameObject.activeSelf);
	}

	[Fact]
	public void KongregatePageGivesTheUserAndGetsTheWin()
	{
		// The page data has three bar-separated fields, which the asserts read back as user id,
		// name and auth token.
		Player.Start(2, "17|alice|tok");
		brasania_kongregateAPI kong = Find<brasania_kongregateAPI>();
		Assert.Contains("ExternalEval if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KONGAPI', 'OnKongregateAPILoaded');};", m_Out.ToString());
		Assert.Equal(17, kong.m_userId);
		Assert.Equal("alice", kong.m_username);
		Assert.Equal("tok", kong.m_gameAuthToken);
		brasania_toh_tower[] t = Play(3);
		Solve(3, t[0], t[2], t[1]);
		Assert.Contains("ExternalCall kongregate.stats.submit(\"toh3d_3disks\", " + (int)(Find<brasania_toh_gm>().m_Timer * 1000) + ")", m_Out.ToString());
	}

	[Fact]
	public void KongregateSendsNothingOutsideAPageAndFailsOnAnIdThatIsNoNumber()
	{
		Player.Start(2, null);
		brasania_toh_tower[] t = Play(3);
		Solve(3, t[0], t[2], t[1]);
		// Without page data, no External call is written.
		Assert.DoesNotContain("External", m_Out.ToString());

		// A user id that is not a number still connects, but falls back to id 0 and the name
		// Guest.
		Player.Start(2, "x|alice|tok");
		brasania_kongregateAPI kong = Find<brasania_kongregateAPI>();
		Assert.True(kong.m_IsConnectedToKong);
		Assert.Equal(0, kong.m_userId);
		Assert.Equal("Guest", kong.m_username);
	}

	[Fact]
	public void MenuAboutMovesTheCameraBackReturnsItByTouchAndPlayLoadsHanoi()
	{
		Player.Start(0, null);
		Run("click About", "wait 2");
		// About moves the camera down to y = −20; Back returns it to 0 within the waits shown.
		Assert.Equal(-20, Camera.main.transform.position.y, 0.01);
		Run("touch Back", "wait 2.1");
		Assert.Equal(0, Camera.main.transform.position.y, 0.01);
		Run("touch Play");
		Assert.NotNull(Find<brasania_hanoi_game>());
	}

	[Fact]
	public void HanoiButtonStacksTheDisksOnTowerAAndCountsMovesAndTime()
	{
		Player.Start(1, null);
		Run("click 4", "wait 0.5");
		brasania_hanoi_tower a = GameObject.Find("TowerA").GetComponent<brasania_hanoi_tower>();
		Assert.Equal(4, a.m_Disks.Count);
		for (int i = 0; i < 4; i++)
		{
			GameObject disk = (GameObject)a.m_Disks[i];
			Assert.Equal(i, disk.GetComponent<brasania_hanoi_disk>().m_Idx);
			// Disks are stacked 0.25 apart, so disk i sits at y = i × 0.25; for example index 3 is
			// at 0.75.
			Assert.Equal(i * 0.25, disk.transform.position.y, 0.001);
		}
		Assert.Equal("0 moves", Text("Moves"));
		Assert.True(float.Parse(Text("Time")) > 0.4f);
	}

	[Fact]
	public void HanoiTopDiskTurnsItsTowersGreenAndOnlyAGreenTowerTakesIt()
	{
		Player.Start(1, null);
		// Clicking Disk0, the bottom disk, leaves every tower red.
		Run("click 3", "click Disk0");
		Assert.Equal(new[] { "red", "red", "red" }, TowerColours());
		Run("click Disk2");
		// Picking the top disk turns green the towers that may take it, and the tower it sits on
		// stays red.
		Assert.Equal(new[] { "red", "green", "green" }, TowerColours());
		Run("touch TowerC", "wait 0.5");
		Assert.Equal("1 moves", Text("Moves"));
		Assert.Equal(3, GameObject.Find("Disk2").transform.position.x, 0.001);
		Assert.Equal(0.5, GameObject.Find("Disk2").transform.position.y, 0.001);

		Run("click Disk1");
		Assert.Equal(new[] { "red", "green", "red" }, TowerColours());
		Run("click TowerC", "wait 0.5");
		Assert.Equal("1 moves", Text("Moves"));
		// TowerC already holds the smaller Disk2 and stays red for Disk1, so the click moves
		// nothing and Disk1 stays at x = −3.
		Assert.Equal(-3, GameObject.Find("Disk1").transform.position.x, 0.001);
	}

	[Fact]
	public void HanoiWinLiftsTheDisksAndReportsToGameCenter()
	{
		Player.Start(1, null);
		Run("click 3");
		HanoiSolve(3, "TowerA", "TowerC", "TowerB");
		Run("wait 1.5");
		Assert.True(brasania_hanoi_game.ISGAMEDONE);
		Assert.Equal("7 moves", Text("Moves"));
		// After the win and 1.5 seconds, every disk on TowerC is at y = 5 or higher.
		Assert.All(GameObject.Find("TowerC").GetComponent<brasania_hanoi_tower>().m_Disks.Cast<GameObject>(), d => Assert.True(d.transform.position.y >= 5));
		Assert.Matches("Leaderboard toh3d_3disks: .*\\b" + (int)(Find<brasania_hanoi_game>().m_timer * 1000) + "\\b", m_Out.ToString());
	}

	[Fact]
	public void HanoiResetReturnsToTheMenuAndTheNextGameRuns()
	{
		Player.Start(1, null);
		Run("click 3", "click Reset");
		// The About object is present again, which shows Reset went back to the menu.
		Assert.NotNull(GameObject.Find("About"));
		Run("click Play", "click 3", "wait 1");
		Assert.True(float.Parse(Text("Time")) > 0.9f);
	}

	[Fact]
	public void HanoiCameraLooksAtTheBase()
	{
		Player.Start(1, null);
		Run("look");
		// 26.57° equals atan(5 / 10), the pitch of a camera at (0, 5, −10) aimed at the origin.
		Assert.Contains("Camera (0.00, 5.00, -10.00) rotation (26.57, 0.00, 0.00)", m_Out.ToString());
	}

	[Fact]
	public void SamplesMoveAndTurnThereAndBackAgainAndAgain()
	{
		Player.Start(3, null);
		Transform move = GameObject.Find("MoveSample").transform, turn = GameObject.Find("RotateSample").transform;
		Run("wait 1.1");
		// The asserted times trace a loop: the mover is at x = 0 at 1.1 s, at −2 at 2.1 s and back
		// at 0 at 3.1 s, while the rotator reads 90° at 1.4 s and 0° at 2.4 s.
		Assert.Equal(0, move.position.x, 0.05);
		Run("wait 0.3");
		Assert.Equal(90, turn.eulerAngles.x, 1);
		Run("wait 0.7");
		Assert.Equal(-2, move.position.x, 0.05);
		Run("wait 0.3");
		// Maps the angle into [−180, 180), so readings just under 360 compare as near 0; for
		// example 359.5 gives −0.5.
		Assert.Equal(0, (turn.eulerAngles.x + 180) % 360 - 180, 1);
		Run("wait 0.7");
		Assert.Equal(0, move.position.x, 0.05);
	}

	[Fact]
	public void SampleInfoShowsItsLabelsAndItsButtonOpensThePage()
	{
		Player.Start(3, null);
		// An unknown object name and an unknown command each write a message instead of failing
		// the test.
		Run("look", "click http://itween.pixelplacement.com", "click Nothing", "bogus");
		string screen = m_Out.ToString();
		Assert.Contains("iTween can spin", screen);
		Assert.Contains("For full documentation and examples visit:", screen);
		Assert.Contains("[http://itween.pixelplacement.com]", screen);
		Assert.Contains("OpenURL http://itween.pixelplacement.com", screen);
		Assert.Contains("Nothing to click named Nothing", screen);
		Assert.Contains("Unknown command: bogus", screen);
	}
}
