using UnityEngine;
using System.Collections;

/// <summary>
/// Tower class
/// </summary>
public class brasania_hanoi_tower : MonoBehaviour {
	
	/// <summary>
	/// Seconds per leg of the lift, carry and drop animation.
	/// </summary>
	private float m_DiskSpeed = 0.1f;
	/// <summary>
	/// Height a moved disk is lifted to before it crosses.
	/// </summary>
	public float m_DiskMaxY = 1.75f;
	public float m_LastDiskY = 0.0f;
	public int m_DiskCount = 0;
	private GameObject m_SelectedDisk = null;
	/// <summary>
	/// Y of the disk when the move began. The last animation leg lowers it back to this height.
	/// </summary>
	private float m_DiskY = 0.0f;
	
	
	public string m_TowerName;
	public int m_TopDiskIdx;
	public Texture m_Txrt_Grn;
	public Texture m_Txrt_Red;
	public bool m_CanBeClicked = false;

	public ArrayList m_Disks;
	private GameObject m_LastAddedDisk;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Tower start");
		// AddDisk may run before Start while disks are created, so the list may already exist.
		if(m_Disks == null)
		{
			m_Disks = new ArrayList();
		}
		
		/// Called when a disk has been selected. Checks to see if the player can place the disk on this tower
		NotificationCenter.DefaultCenter.AddObserver(this, "DiskSelected");
		
		/// Called when the game is done. Slide down the disks and starts a new game
		NotificationCenter.DefaultCenter.AddObserver(this, "OnGameDone");
		
				
		// Towers start red until a disk is selected.
		SetCanBeSelected(false);
	}
	
	// Update is called once per frame
	void Update () {


		
		// A single finger lifting over this tower acts as a mouse click.
		if(Input.touchCount == 1)
		{
			Touch touch = Input.touches[0];
			
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			
			RaycastHit hit;
			
			if (touch.phase == TouchPhase.Ended && 
				Physics.Raycast(ray, out hit, 100f))
			{
				if (hit.collider.gameObject == gameObject)
				{
					OnMouseUp();
				}
			}
			
						
		}

		
	}

	
	/// <summary>
	/// Determines whether this instance can be selected. Changes color of tower
	/// </summary>
	public void SetCanBeSelected(bool _val)
	{
		m_CanBeClicked = _val;

		SetColor();
	}
	
	/// <summary>
	/// Sets the color. Set to red or green
	/// </summary>
	public void SetColor()
	{
		if(m_CanBeClicked)
		{
			transform.renderer.material.mainTexture = m_Txrt_Grn;
		}
		else{
			transform.renderer.material.mainTexture = m_Txrt_Red;
		}
	}
	
	
	
	
	/// <summary>
	/// Raises the mouse up event. Only does the following if the tever can be clicked - !m_CanBeClicked will prevent this
	/// </summary>
	void OnMouseUp()
	{
		// Clicks are ignored once the game is done.
		if(!brasania_hanoi_game.ISGAMEDONE)
		{
		if(m_SelectedDisk != null && m_CanBeClicked)
		{
			// Cleared first so a second click during the animation does not add the disk again.
			m_CanBeClicked = false;
			
			brasania_hanoi_game.m_Moves++;
			
			/// Add the selected disk to the m_Disks var
		
			m_DiskY = m_SelectedDisk.transform.position.y;
			
			// Sets m_LastAddedDisk, which the tweens and the removal loop below rely on. It may
			// also set ISGAMEDONE.
			AddDisk(m_SelectedDisk);
			
			// First of three chained tweens: lift in place, cross to this tower, drop. Each
			// oncomplete names the next method on this object.
			iTween.MoveTo(m_SelectedDisk,iTween.Hash("position",new Vector3(m_LastAddedDisk.transform.position.x,m_DiskMaxY,m_LastAddedDisk.transform.position.z),"oncompletetarget",gameObject,"oncomplete","OnMoveUpComplete","time",m_DiskSpeed));
			
			m_SelectedDisk = null;
			
			/// Remove all the disks from the other towers
			GameObject[] objects = GameObject.FindGameObjectsWithTag("pegs");
			
			// RemoveDisk also clears each other tower's selection, so they stop accepting the
			// disk.
			foreach(GameObject go in objects)
			{
				if(go != this.gameObject)
				{
					go.GetComponent<brasania_hanoi_tower>().RemoveDisk(m_LastAddedDisk);
				}
			}

			
			
		}
		}
	}
	
	/// <summary>
	/// Raises the move up complete event. Disk has moved up.
	/// </summary>
	private void OnMoveUpComplete()
	{
		
		// Tween callbacks are found by name, so renaming these methods breaks the chain.
		if(m_LastAddedDisk != null)
		{
			iTween.MoveTo(m_LastAddedDisk,iTween.Hash("position",new Vector3(gameObject.transform.position.x,m_DiskMaxY,gameObject.transform.position.z),"oncompletetarget",gameObject,"oncomplete","OnMoveToTowerComplete","time",m_DiskSpeed));
		}
	}
	
	/// <summary>
	/// Raises the move to tower complete event. Move up and move to the new tower
	/// </summary>
	private void OnMoveToTowerComplete()
	{
		if(m_LastAddedDisk != null)
		{
			iTween.MoveTo(m_LastAddedDisk,iTween.Hash("position",new Vector3(gameObject.transform.position.x,m_DiskY,gameObject.transform.position.z),"oncompletetarget",gameObject,"oncomplete","OnMoveDownComplete","time",m_DiskSpeed));
			
		}
	}
	
	/// <summary>
	/// Raises the move down complete event. Disk at the new spot
	/// </summary>
	private void OnMoveDownComplete()
	{
		Debug.Log("Move down");

		m_SelectedDisk = null;

		// ISGAMEDONE was set by AddDisk when the move began. Acting only here lets the final drop
		// finish first.
		if(brasania_hanoi_game.ISGAMEDONE)
		{
			foreach(GameObject go in m_Disks)
			{
				Vector3 pos = go.transform.position;
				
				// Lifts every disk 5 units over 1 second.
				pos.y +=5;
				iTween.MoveTo(go,pos,1);
			}

			Debug.Log("!!! Game Done !!!");

			// Delivered to every tower registered for OnGameDone in Start.
			NotificationCenter.DefaultCenter.PostNotification(this,"OnGameDone");
		}
	}

	/// <summary>
	/// Raises the game done event - not used
	/// </summary>
	private void OnGameDone()
	{
	}
	
	
	/// <summary>
	/// Disks the selected. Checks to see if the player can place the disk here
	/// </summary>
	/// <param name="_noti">
	/// _noti <see cref="NotificationCenter.Notification"/>
	/// </param>
	private void DiskSelected(NotificationCenter.Notification _noti)
	{
		/// Gets the selected disk
		Hashtable data = _noti.data;
		m_SelectedDisk = (GameObject)data["disk"];
		
		if(m_SelectedDisk != null)
		{
			/// The current disk's id
			int id = m_SelectedDisk.GetComponent<brasania_hanoi_disk>().m_Idx;
			
			/// Are there any disks?
			if(m_Disks.Count == 0)
			{
				Debug.Log("Tower name = " + m_TowerName + " can ");
				SetCanBeSelected(true);
			}
			else{
				// The top disk has the highest index. -1 means none was found.
				int highest = -1;
				foreach(GameObject go in m_Disks)
				{
					int i = go.GetComponent<brasania_hanoi_disk>().m_Idx;
					if(highest < i)
					{
						highest = i;
					}
				}
				
				Debug.Log("Tower name = " + m_TowerName + " Selected Idx = " + id + " high " + highest);
				
				
				// Only a higher index may land on top. On the disk's own tower the top is the disk
				// itself, an equal index, so that tower turns red.
				if(id > highest)
				{
					SetCanBeSelected(true);
				}
				else{
					SetCanBeSelected(false);
				}
			}


		}
	}
	
	/// <summary>
	/// Places the disk onto the selected tower
	/// </summary>
	/// <param name="_disk">
	/// _disk <see cref="GameObject"/>
	/// </param>
	public void AddDisk(GameObject _disk)
	{
		
		
		if(m_Disks == null)
		{
			m_Disks = new ArrayList();
		}
		
		
		if(m_Disks != null)
		{
			m_LastAddedDisk = _disk;
			m_Disks.Add(_disk);
		}
		
		m_DiskCount = m_Disks.Count;

		/// Does all the disks fit on this tower? Is the game over
		if(m_DiskCount == brasania_hanoi_game.m_DiskCount && m_TowerName != "a")
		{
			brasania_hanoi_game.ISGAMEDONE = true;
		}
	}
	
	/// <summary>
	/// Removes the disk. It cannot be placed onto this tower
	/// </summary>
	/// <param name="_disk">
	/// _disk <see cref="GameObject"/>
	/// </param>
	public void RemoveDisk(GameObject _disk)
	{
		m_SelectedDisk = null;
		// Removing a disk that is not in the list does nothing.
		m_Disks.Remove(_disk);
		m_DiskCount = m_Disks.Count;
	}
	
	
	/// <summary>
	/// True only when _idx is the highest index on this tower. An empty tower returns false.
	/// </summary>
	public bool IsTopDisk(int _idx)
	{
		bool topDisk = false;
		int idx = -1;
		
		foreach(GameObject go in m_Disks)
		{
			int id = go.GetComponent<brasania_hanoi_disk>().m_Idx;
			if(id > idx)
			{
				idx = id;
			}
		}
		
		if(idx > -1)
		{
			if(idx == _idx)
			{
				topDisk = true;
			}
		}
		
		return topDisk;
	}
	
		
}
