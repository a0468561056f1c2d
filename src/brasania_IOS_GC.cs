/*
 * Registers handlers for Game Center sign-in and leaderboard events, then starts Game Center. A
 * successful sign-in sets m_IsAuth, switches the game manager to Game Center leaderboards and
 * notifies it.
 */
using UnityEngine;

public class brasania_IOS_GC : MonoBehaviour {

	bool m_IsAuth = false;
	// Use this for initialization
	void Awake () {
		
		m_IsAuth = false;
		
		GameCenterManager.dispatcher.addEventListener("game_center_leader_board_score_loaded",OnLeaderBoardScoreLoaded);
		GameCenterManager.dispatcher.addEventListener("game_center_player_authenticated",OnAuth);
		GameCenterManager.dispatcher.addEventListener("game_center_player_authentification_failed",OnFailed);
		
		// The listeners are added before init, so any result that init dispatches later reaches
		// these handlers.
		GameCenterManager.init();
	}
	
	private void OnFailed()
	{
		m_IsAuth = false;
	}
	
	private void OnAuth()
	{
		m_IsAuth = true;
 		// The leaderboard choice is set before OnSignedIntoGC, so that call already sees Game
 		// Center selected.
 		brasania_toh_gm.Instance.m_GameLeaderboard = GAME_LEADERBOARD.gamecenter;
		brasania_toh_gm.Instance.OnSignedIntoGC();
	}
	
	
	private void OnLeaderBoardScoreLoaded(CEvent e)
	{
		
	}

}
