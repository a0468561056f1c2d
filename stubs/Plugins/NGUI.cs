// Stand-in for the NGUI plug-in: the widgets, event delegate and helper that the toh menu uses.
// A widget gets OnClick when it is clicked.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string m_Selected;

	/// <summary>Picking another item runs onChange.</summary>
	public string value
	{
		get { return m_Selected; }
		set
		{
			if (m_Selected == value) return;
			m_Selected = value;
			EventDelegate.Execute(onChange);
		}
	}
}

/// <summary>Calls a method, public or not, on its target by name.</summary>
public class EventDelegate
{
	MonoBehaviour m_Target;
	string m_MethodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		m_Target = target;
		m_MethodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) Engine.Call(d.m_Target, d.m_MethodName, null);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
