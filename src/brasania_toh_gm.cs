using UnityEngine;
using System.Collections.Generic;

public enum GAME_STATE { start, playing, won, paused }

public enum GAME_LEADERBOARD { local, gamecenter, googleplay, kongregate, facebook }

/// <summary>
/// Central game manager: owns the game state, towers, disks, move and time counters and persisted
/// best scores, and wires the NGUI menu buttons.
/// </summary>
public class brasania_toh_gm : MonoBehaviour 
{
	public GAME_LEADERBOARD m_GameLeaderboard = GAME_LEADERBOARD.local;

	private brasania_toh_pausemenu m_PauseMenu;

	public void RegisterPauseMenu(brasania_toh_pausemenu _pause)
	{
		m_PauseMenu = _pause;
		// The pause button stays hidden until a game starts; bntPlay_OnClick shows it again.
		m_PauseMenu.gameObject.SetActive(false);
	}

	#region singleton stuff

	static brasania_toh_gm m_Instance;

	/// <summary>
	/// Lazily found by scene search on first access, so a brasania_toh_gm must exist in the scene
	/// before any tower or pause menu asks for it.
	/// </summary>
	public static brasania_toh_gm Instance
	{
		get
		{
			if (m_Instance == null) m_Instance = FindObjectOfType<brasania_toh_gm>();
			return m_Instance;
		}
	}

	#endregion

	#region GUI stuff
	
	public TMPro.TextMeshPro m_txtMpMoves; // in game
	public TMPro.TextMeshPro m_txtMpTimer; // in game

	public UILabel m_lblCurrentScore; // final screen hier wird der aktuelle score angezeigt Moves 15
	public UILabel m_lblPreScore; // final screen hier wird der best score angezeigt Best Moves 15

	public UILabel m_lblPause; // pause screen
	
	public UIButton m_btnPlay; // play button to start a new game
	public UIButton m_btnLB; // leaderboard button to show GC leaderboard  

	public UIButton m_btnRestart; // plays the game button once the game has started
	public UIButton m_btnResume; // resumes the game when it has been paused

	public UIPopupList m_listDisks;

	#endregion
	
	public GameObject m_pnlMenu;
	
	public GAME_STATE m_GameState = GAME_STATE.start;
	
	public brasania_toh_tower[] m_Towers;			// array of towers
	public brasania_toh_disk[] m_Disks; 				// array of all disks
	public int m_DiskCount;						// number of disks in the game
	public brasania_toh_disk m_SelectedDisk;			// currently selected disk
	
	// stats of current game
	public int m_PlayerMoves = 0;				// current number of moves of disks
	public float m_Timer = 0;					// current time of this game
	
	
	// best stats
	public int[] m_BestMoves;
	public float[] m_BestTimes;
	string m_pp_Times = "brasania_toh_times";		// player prefs key for best times
	string m_pp_Moves = "brasania_toh_moves";		// player prefs key for best moves
	string m_pp_DiskCount = "brasania_tod_disks";	// player prefs key for number of disks
	
	// 스타트
	void Start () 
	{
		// Towers start disabled so no disk can be picked before Play; enabling them later is what
		// triggers OnEnable and loads the disks.
		setTowers(false);
		initPlayerPrefs();
		initGUI();
	}

	void Update()
	{
		if(m_GameState == GAME_STATE.playing)
		{
			m_Timer += Time.deltaTime;
			if(m_txtMpTimer != null)
			{
				m_txtMpTimer.text = string.Format("{0:0.000}", m_Timer);
			}
		}
	}
	
	/// <summary>
	/// Best scores are stored as ';'-joined strings, one entry per disk-count choice, e.g.
	/// "15;31;0" means no record yet for the third choice.
	/// </summary>
	void initPlayerPrefs()
	{
		if(PlayerPrefs.HasKey(m_pp_Moves))
		{
			string moves = PlayerPrefs.GetString(m_pp_Moves);
			string[] arrayMoves = moves.Split(';');
			m_BestMoves = new int[arrayMoves.Length];
			for(int i = 0; i < arrayMoves.Length; i++)
			{
				// int.Parse and float.Parse throw on malformed stored text; an empty stored string
				// splits into one empty entry and fails here.
				m_BestMoves[i] = int.Parse(arrayMoves[i]);
			}
		}
		else
		{
			// Defaults to eight slots when nothing is saved; the index from the disk list must
			// stay below this.
			m_BestMoves = new int[8];
		}
		if(PlayerPrefs.HasKey(m_pp_Times))
		{
			string times = PlayerPrefs.GetString(m_pp_Times);
			string[] arrayTimes = times.Split(';');
			m_BestTimes = new float[arrayTimes.Length];
			for(int i = 0; i < arrayTimes.Length; i++)
			{
				m_BestTimes[i] = float.Parse(arrayTimes[i]);
			}
		}
		else
		{
			m_BestTimes = new float[8];
		}
		
		if(PlayerPrefs.HasKey(m_pp_DiskCount))
		{
			// Restores the last chosen disk count; the saved text must match a popup item, or
			// IndexOf later returns -1.
			m_listDisks.value = PlayerPrefs.GetString(m_pp_DiskCount);
		}
	}
	
	// 초기 GUI
	void initGUI()
	{
		if(m_lblPause != null)
		{
			NGUITools.SetActive(m_lblPause.gameObject, false);
		}
		
		if(m_lblCurrentScore != null)
		{
			m_lblCurrentScore.text = string.Empty;
		}
		
		if(m_lblPreScore != null)
		{
			m_lblPreScore.text = string.Empty;
		}
		
		if(m_txtMpMoves != null)
		{
			m_txtMpMoves.text = string.Empty;
		}
		
		if(m_txtMpTimer != null)
		{
			m_txtMpTimer.text = string.Empty;
		}
		
		if(m_btnPlay != null)
		{
			m_btnPlay.onClick.Add(new EventDelegate(this,"bntPlay_OnClick"));
		}
		if(m_btnLB != null)
		{
			m_btnLB.onClick.Add(new EventDelegate(this,"bntLB_OnClick"));
			NGUITools.SetActive(m_btnLB.gameObject, false);
		}
		
		if(m_btnResume != null)
		{
			NGUITools.SetActive(m_btnResume.gameObject, false);
			m_btnResume.onClick.Add(new EventDelegate(this,"bntResume_OnClick"));
		}
		if(m_btnRestart != null)
		{
			NGUITools.SetActive(m_btnRestart.gameObject, false);
			m_btnRestart.onClick.Add(new EventDelegate(this,"bntRestart_OnClick"));
		}
	}
	
	
	// 메뉴
	void setMenu(bool _val)
	{
		if(m_pnlMenu != null)
		{
			NGUITools.SetActive(m_pnlMenu, _val);
		}
	}
	
	// 재개
	void bntResume_OnClick()
	{
		setMenu(false);
		m_GameState = GAME_STATE.playing;
		NGUITools.SetActive(m_PauseMenu.gameObject, true);
	}
	
	// 재시작
	void bntRestart_OnClick()
	{
		setTowers(false);
		
		m_GameState = GAME_STATE.start;
		setMenu(true);
		NGUITools.SetActive(m_PauseMenu.gameObject, false);
		if(m_GameLeaderboard != GAME_LEADERBOARD.local)
		{
			NGUITools.SetActive(m_btnLB.gameObject, true);
		}
		NGUITools.SetActive(m_listDisks.gameObject, true);
		NGUITools.SetActive(m_btnPlay.gameObject, true);
		NGUITools.SetActive(m_btnRestart.gameObject, false);
		NGUITools.SetActive(m_btnResume.gameObject, false);
		NGUITools.SetActive(m_lblPause.gameObject, false);
		
		m_lblCurrentScore.text = string.Empty;
		m_txtMpMoves.text = string.Empty;
		m_txtMpTimer.text = string.Empty;
		
		m_PlayerMoves = 0;
		m_Timer = 0;
		
		// Runs after setTowers(false), whose OnDisable already nulled each tower's list;
		// ClearEverything gives each an empty list again.
		clearStuff();
	}
	
	void clearStuff()
	{
		m_SelectedDisk = null;
		for(int i = 0; i < m_Towers.Length; i++)
		{
			m_Towers[i].ClearEverything(); // clear the towers and player disks
		}
		
		for(int i = 0; i < m_Disks.Length; i++)
		{
			m_Disks[i].Reset(); // reset all available disks
		}
	}

	// 플레이
	void bntPlay_OnClick()
	{
		clearStuff();
		
		if(m_txtMpMoves != null)
		{
			m_txtMpMoves.text = string.Empty;
		}
		if(m_txtMpTimer != null)
		{
			m_txtMpTimer.text = string.Empty;
		}
		
		m_Timer = 0;
		m_PlayerMoves = 0;
		PlayerPrefs.SetString(m_pp_DiskCount, m_listDisks.value);
		// Disk count is derived from the popup position: the first item means 3 disks, the fourth
		// item means 6.
		m_DiskCount = 3 + m_listDisks.items.IndexOf(m_listDisks.value);
		
		m_GameState = GAME_STATE.playing;
		setMenu(false);

		// A random tower becomes the start tower; it must be flagged before setTowers(true) so its
		// OnEnable takes the disks.
		m_Towers[UnityEngine.Random.Range(0, m_Towers.Length)].m_IsStartTower = true;
		
		setTowers(true);
		m_PauseMenu.gameObject.SetActive(true);
	}
	
	// 리더보드 클릭
	void bntLB_OnClick()
	{
		GameCenterManager.showLeaderBoards();
	}
	
	// 일시 중지
	public void PausedClicked()
	{
		m_PauseMenu.gameObject.SetActive(false);
		m_GameState = GAME_STATE.paused;
		NGUITools.SetActive(m_btnLB.gameObject, false);
		NGUITools.SetActive(m_listDisks.gameObject, false);
		NGUITools.SetActive(m_btnPlay.gameObject, false);
		NGUITools.SetActive(m_btnRestart.gameObject, true);
		NGUITools.SetActive(m_btnResume.gameObject, true);
		
		displayCurrentScore();
		
		NGUITools.SetActive(m_lblPause.gameObject, true);
		
		setMenu(true);
	}
	
	// 셋 타워
	void setTowers(bool _val)
	{
		for(int i = 0; i < m_Towers.Length; i++)
		{
			m_Towers[i].enabled = _val;
		}
	}
	
	public List<brasania_toh_disk> GetDisks()
	{
	    List<brasania_toh_disk> listDisks = new List<brasania_toh_disk>();
		// Takes the first m_DiskCount disks, so m_Disks must hold at least that many or this
		// throws.
		for(int i = 0; i < m_DiskCount; i++)
		{
		    Debug.Log(i);
			listDisks.Add(m_Disks[i]);
		}
		return listDisks;
	}
	
	public void OnSignedIntoGC()
	{
		NGUITools.SetActive(m_btnLB.gameObject, true);
	}
	
	public void AddPlayerMoves()
	{
		m_PlayerMoves++;
		
		if(m_txtMpMoves != null)
		{
			if(m_PlayerMoves == 1)
			{
				m_txtMpMoves.text = "1 Move";
			}
			else 
			{
				m_txtMpMoves.text = string.Format("{0} Moves", m_PlayerMoves);
			}
		}
	}
	
	// 플레이어 이김
	public void PlayerWon()
	{
		// Clears towers first so no stale disk list survives into the next game.
		clearStuff();
		
		// Scores are keyed by popup position rather than disk count, matching the stored array
		// slots.
		int diskIndex = m_listDisks.items.IndexOf(m_listDisks.value);	// record score for game with this many disks
		
		saveBestMoves(diskIndex);
		saveBestTimes(diskIndex);

		saveGameCenter();

		saveKongregate();

		m_GameState = GAME_STATE.won;
		setTowers(false);
		
		displayCurrentScore();
		displayPreScore(diskIndex);
		
		// A pause during the game left the menu showing Resume and Restart; show the start buttons again.
		if(m_GameLeaderboard != GAME_LEADERBOARD.local)
		{
			NGUITools.SetActive(m_btnLB.gameObject, true);
		}
		NGUITools.SetActive(m_listDisks.gameObject, true);
		NGUITools.SetActive(m_btnPlay.gameObject, true);
		NGUITools.SetActive(m_btnRestart.gameObject, false);
		NGUITools.SetActive(m_btnResume.gameObject, false);
		NGUITools.SetActive(m_lblPause.gameObject, false);
		NGUITools.SetActive(m_pnlMenu, true);
		NGUITools.SetActive(m_PauseMenu.gameObject, false);
	}

	// save 캐롱게이트
	void saveKongregate()
	{
		// Milliseconds as an integer: 12.3456 s becomes 12345, truncated rather than rounded.
		int timerMilSec = (int)(m_Timer * 1000);	// Ko's API only accepts integers, timer is a float though
		string kongregatename = string.Format("toh3d_{0}disks", m_DiskCount);
		brasania_kongregateAPI.Instance.SubmitScore(kongregatename, timerMilSec);
	}
	
	// save 게임 센터
	void saveGameCenter()
	{
		int timerMilSec = (int)(m_Timer * 1000);	// GC Score might be different so convert it to total milliseconds
		string gcName = string.Format("toh3d_{0}disks", m_DiskCount);
		GameCenterManager.reportScore(timerMilSec, gcName);				// Report the score to game center
	}
	
	// save 베스트 시간
	void saveBestTimes(int _val)
	{
		// Zero marks an empty slot, so a recorded time of exactly 0 would be overwritten by any
		// later time.
		if(m_BestTimes[_val] == 0) // no recordings available - set current score as new best time
		{
			m_BestTimes[_val] = m_Timer;
		}
		else if(m_Timer < m_BestTimes[_val]) // set current time as new best time
		{
			m_BestTimes[_val] = m_Timer;
		}
		
		// save new list at PP
		string timesValue = string.Empty;
		for(int i = 0; i < m_BestTimes.Length; i++)
		{
			timesValue += m_BestTimes[i]+";";
		}
		// Drops the trailing ';' so the string splits back into exactly Length entries.
		timesValue = timesValue.Substring(0,timesValue.Length-1);
		PlayerPrefs.SetString(m_pp_Times, timesValue);
	}
	
	void saveBestMoves(int _val)
	{
		// Zero marks an empty slot; any real game has at least one move.
		if(m_BestMoves[_val] == 0) // no recordings available - set current score as new best move
		{
			m_BestMoves[_val] = m_PlayerMoves;
		}
		else if(m_PlayerMoves < m_BestMoves[_val]) // set current moves as new best moves
		{
			m_BestMoves[_val] = m_PlayerMoves;
		}
		// save new list at PP
		string movesValue = string.Empty;
		for(int i = 0; i < m_BestMoves.Length; i++)
		{
			movesValue += m_BestMoves[i]+";";
		}
		movesValue = movesValue.Substring(0,movesValue.Length-1);
		PlayerPrefs.SetString(m_pp_Moves, movesValue);
	}
	
	// 현재 점수 표시
	void displayCurrentScore()
	{
		if(m_lblCurrentScore != null)
		{
			// Mixed "\n\r" and "\r\n" separators give the label its line breaks.
			m_lblCurrentScore.text = string.Format("Moves {0}\n\rTime\r\n{1:0.000}", m_PlayerMoves, m_Timer);
		}
	}
	
	// 디스플레이 미리 점수매기기
	void displayPreScore(int _idx)
	{
		int preMove = 0;
		// Guards against an index past a shorter stored array; a -1 index from an unmatched value
		// still throws.
		if(_idx < m_BestMoves.Length)
		{
			preMove = m_BestMoves[_idx];
		}
		float preTime = 0;
		if(_idx < m_BestTimes.Length)
		{
			preTime = m_BestTimes[_idx];
		}
		if(m_lblPreScore != null)
		{
			m_lblPreScore.text = string.Format("Best Moves {0}\n\rBest Time\r\n{1:0.000}", preMove, preTime);
		}
	}

	// 선택 변경
	public void SelectionChanged()
	{
		int diskIndex = m_listDisks.items.IndexOf(m_listDisks.value);
		displayPreScore(diskIndex);
	}
}
