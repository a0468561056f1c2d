// Stand-in for the iOS Game Center plug-in, a sign-in and leaderboard service that is not rebuilt:
// init signs the local player in on the next frame, reported scores are kept per leaderboard, and a
// shown leaderboard is printed on standard output.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
	public static EventDispatcher dispatcher = new EventDispatcher();
	/// <summary>Whether the device has a player to sign in; a test may say no.</summary>
	public static bool playerSignsIn = true;
	static Dictionary<string, List<int>> s_Scores = new Dictionary<string, List<int>>();
	bool m_Asked;

	public static void init()
	{
		new GameObject("GameCenterManager").AddComponent<GameCenterManager>();
	}

	/// <summary>The device answers on the frame after init.</summary>
	void Update()
	{
		if (!m_Asked)
		{
			m_Asked = true;
			return;
		}
		dispatcher.dispatch(playerSignsIn ? "game_center_player_authenticated" : "game_center_player_authentification_failed");
		Destroy(gameObject);
	}

	public static void reportScore(int score, string leaderboardId)
	{
		if (!s_Scores.ContainsKey(leaderboardId)) s_Scores[leaderboardId] = new List<int>();
		s_Scores[leaderboardId].Add(score);
	}

	public static void showLeaderBoard(string leaderboardId)
	{
		List<int> scores;
		s_Scores.TryGetValue(leaderboardId, out scores);
		Console.WriteLine("Leaderboard {0}: {1}", leaderboardId, scores == null ? "" : string.Join(" ", scores));
	}

	public static void showLeaderBoards()
	{
		foreach (string id in s_Scores.Keys) showLeaderBoard(id);
	}
}

public class GameCenterSingleton { }

public class CEvent
{
	/// <summary>The event's name or id.</summary>
	public object type;
	public object data;

	public CEvent(object type, object data)
	{
		this.type = type;
		this.data = data;
	}
}

/// <summary>Delivers events by name or by id to the handlers listening on them.</summary>
public class EventDispatcher : IDispatcher
{
	Dictionary<object, List<Delegate>> m_Listeners = new Dictionary<object, List<Delegate>>();

	void add(object key, Delegate handler)
	{
		if (!m_Listeners.ContainsKey(key)) m_Listeners[key] = new List<Delegate>();
		m_Listeners[key].Add(handler);
	}

	void remove(object key, Delegate handler)
	{
		if (m_Listeners.ContainsKey(key)) m_Listeners[key].Remove(handler);
	}

	void fire(object key, object data)
	{
		if (!m_Listeners.ContainsKey(key)) return;
		foreach (Delegate handler in m_Listeners[key].ToArray())
		{
			if (handler is EventHandlerFunction) ((EventHandlerFunction)handler)();
			else ((DataEventHandlerFunction)handler)(new CEvent(key, data));
		}
	}

	public void addEventListener(string eventName, EventHandlerFunction handler) { add(eventName, handler); }
	public void addEventListener(int eventID, EventHandlerFunction handler) { add(eventID, handler); }
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { add(eventName, handler); }
	public void addEventListener(int eventID, DataEventHandlerFunction handler) { add(eventID, handler); }

	public void removeEventListener(string eventName, EventHandlerFunction handler) { remove(eventName, handler); }
	public void removeEventListener(int eventID, EventHandlerFunction handler) { remove(eventID, handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { remove(eventName, handler); }
	public void removeEventListener(int eventID, DataEventHandlerFunction handler) { remove(eventID, handler); }

	public void dispatchEvent(int eventID) { fire(eventID, null); }
	public void dispatchEvent(int eventID, object data) { fire(eventID, data); }
	public void dispatchEvent(string eventName) { fire(eventName, null); }
	public void dispatchEvent(string eventName, object data) { fire(eventName, data); }

	public void dispatch(int eventID) { fire(eventID, null); }
	public void dispatch(int eventID, object data) { fire(eventID, data); }
	public void dispatch(string eventName) { fire(eventName, null); }
	public void dispatch(string eventName, object data) { fire(eventName, data); }

	public void clearEvents() { m_Listeners.Clear(); }
}
