using UnityEngine;
using System.Collections;

/// <summary>
/// Disk class
/// </summary>
public class brasania_hanoi_disk : MonoBehaviour {

	/// <summary>
	/// The rotate speed
	/// </summary>
	private float m_RotSpeed = 254;
	
	/// <summary>
	/// The m color.
	/// </summary>
	private Color m_Color;
	
	/// <summary>
	/// The disk Id
	/// </summary>
	public int m_Idx;

	/// <summary>
	/// True if this disk is selected
	/// </summary>
	private bool m_Selected = false;
	

	// Use this for initialization
	void Start () {
		// Subscribes by method name. The ClearSelected method below receives the notification.
		NotificationCenter.DefaultCenter.AddObserver(this, "ClearSelected");

	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Index 0 is the bottom disk of the start stack. A higher index may only land on a lower one.
	/// </summary>
	public void SetIdx(int _idx)
	{
		m_Idx = _idx;
	}
	
	/// <summary>
	/// Raises the mouse up event called when the player drag and drops the disk onto another tower
	/// </summary>
	void OnMouseUp()
	{
		/// Gets the game objects
		GameObject[] objects = GameObject.FindGameObjectsWithTag("pegs");
		Debug.Log("Towers = " + objects.Length);
		
		/// Go through all the towers
		foreach(GameObject go in objects)
		{
			/// Gets the tower script
			brasania_hanoi_tower script = go.GetComponent<brasania_hanoi_tower>();
			
			Debug.Log("Tower " + script.m_TowerName);
			
			/// Does the tower has any disks on it?
			if(script.m_Disks.Count > 0)
			{
				/// Is this disk the top disk of the tower
				if(script.IsTopDisk(m_Idx))
				{
					/// Post a notification and tell the towers this disk has been selected
					Hashtable noti = new Hashtable();
					noti.Add("disk", gameObject);
					// Each tower decides from this whether it may take the disk.
					NotificationCenter.DefaultCenter.PostNotification(this, "DiskSelected", noti);
					
					m_Selected = true;
					// Posted after marking this disk, so the other disks drop their selection
					// while this one keeps it.
					NotificationCenter.DefaultCenter.PostNotification(this, "ClearSelected", noti);
				
				}
				
				
			}
		}
	}
	
	
	
	/// <summary>
	/// Mark_s the correct pegs.
	/// </summary>
	/// <param name='idx'>
	/// Idx.
	/// </param>
	private void MarkCorrectPegs(int idx)
	{
		
	}
	
	/// <summary>
	/// Clears the selected. Event on any wrong tower is clicked on
	/// </summary>
	/// <param name="_noti">
	/// _noti <see cref="NotificationCenter.Notification"/>
	/// </param>
	private void ClearSelected(NotificationCenter.Notification _noti)
	{
		/// Gets the notification
		Hashtable data = _noti.data;

		/// Gets the disk
		GameObject go = (GameObject)data["disk"];
		
		/// Checks to see if the disk does not match
		if(go != this.gameObject)
		{
			// Only other disks are deselected. The sender keeps its flag.
			m_Selected = false;
		}

	}

}
