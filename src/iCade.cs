/*
 * Event-dispatch contract plus shared delegates and enums: listeners are added and removed by
 * string name or integer ID, with or without a CEvent argument, and dispatchEvent and dispatch
 * each offer the same four overloads. The enums list dialog results, ad placement, and leaderboard
 * scope and time-span options.
 */
using UnityEngine;

public interface IDispatcher
{
	//Register event handlers for this object
	void addEventListener(string eventName, EventHandlerFunction handler);
	void addEventListener(int eventID, EventHandlerFunction handler);
	void addEventListener(string eventName,DataEventHandlerFunction handler);
	void addEventListener(int eventID, DataEventHandlerFunction handler);

	//Unregister an event handler
	void removeEventListener(string eventName, EventHandlerFunction handler);
	void removeEventListener(int eventID, EventHandlerFunction handler);
	void removeEventListener(string eventName,DataEventHandlerFunction handler);
	void removeEventListener(int eventID, DataEventHandlerFunction handler);

	//Dispatch an event
	void dispatchEvent(int eventID);
	void dispatchEvent(int eventID, object data);
	void dispatchEvent(string eventName);
	void dispatchEvent(string eventName, object data);

	void dispatch(int eventID);
	void dispatch(int eventID, object data);
	void dispatch(string eventName);
	void dispatch(string eventName, object data);

	//Remove all registered events
	void clearEvents();
}
public delegate void DataEventHandlerFunction(CEvent e);
public delegate void EventHandlerFunction();

/// <summary>
/// The members have no explicit values, so YES is 0 and DECLINED is 4.
/// </summary>
public enum IOSDialogResult
{
	YES,// 0
	NO,
	RATED,
	REMIND,// 3
	DECLINED
}
public enum iAdGravity
{
	TOP,
	BOTTOM
}
public enum GCCollectionType
{
	FRIENDS,
	GLOBAL,
}
public enum GCBoardTimeSpan
{
	TODAY,
	WEEK,
	ALL_TIME
}
