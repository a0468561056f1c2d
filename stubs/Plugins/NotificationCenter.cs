// Stand-in for the NotificationCenter plug-in: observers join by notification name and get it through
// SendMessage.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	static NotificationCenter s_Default = new NotificationCenter();
	public static NotificationCenter DefaultCenter { get { return s_Default; } }

	Dictionary<string, List<Component>> m_Observers = new Dictionary<string, List<Component>>();

	public void AddObserver(Component observer, string name)
	{
		if (!m_Observers.ContainsKey(name)) m_Observers[name] = new List<Component>();
		if (!m_Observers[name].Contains(observer)) m_Observers[name].Add(observer);
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(sender, name, null);
	}

	/// <summary>Sends the notification to each live observer of that name; destroyed ones are dropped.</summary>
	public void PostNotification(Component sender, string name, Hashtable data)
	{
		if (!m_Observers.ContainsKey(name)) return;
		m_Observers[name].RemoveAll(o => o == null);
		Notification notification = new Notification(sender, name, data);
		foreach (Component observer in m_Observers[name].ToArray()) observer.SendMessage(name, notification);
	}

	public class Notification
	{
		public Component sender;
		public string name;
		public Hashtable data;

		public Notification(Component sender, string name, Hashtable data)
		{
			this.sender = sender;
			this.name = name;
			this.data = data;
		}
	}
}
