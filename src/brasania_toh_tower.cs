/*
 * Holds one peg's stack of disks and turns mouse releases on it into moves of a disk-stacking
 * puzzle, sharing the selected disk through the game manager singleton. A click on a non-empty
 * tower lifts its top disk (the last list entry), a second click on the same tower drops it back,
 * and a click on another tower moves it there if the stacking rule allows. Enabling a start tower
 * fills it with the game's disks, and disabling clears the list. Each move is counted, and filling
 * a non-start tower with every disk reports the win.
 */
using UnityEngine;
using System.Collections.Generic;

public class brasania_toh_tower : MonoBehaviour 
{
	public bool m_IsStartTower;
	public List<brasania_toh_disk> m_Disks;
	public float m_SelectionYOffset = 2;
	public float m_DiskSpeed = 1f;

	public void ClearEverything()
	{
		m_Disks = new List<brasania_toh_disk>();
		m_IsStartTower = false;
	}
	
	void OnDisable()
	{
		Debug.Log("Tower disavble");
		m_Disks = null;
		m_IsStartTower = false;
	}
	/// <summary>
	/// Runs when setTowers(true) enables the tower, so the manager must set m_IsStartTower
	/// beforehand, as bntPlay_OnClick does.
	/// </summary>
	void OnEnable()
	{
		if(m_Disks == null)
		{
			m_Disks = new List<brasania_toh_disk>();
		}
		Debug.Log("Tower enabled");
		
		if(m_IsStartTower)
		{
			m_Disks = brasania_toh_gm.Instance.GetDisks();
			moveDisksIn();
		}
	}
	
	void moveDisksIn()
	{
		if(m_Disks != null)
		{
			for(int i = 0; i < m_Disks.Count; i++)
			{
				m_Disks[i].SetPosition(transform.position);
				m_Disks[i].m_CurrentTower = this;
			}
			
		}
	}
	
	
	void OnMouseUp()
	{
		if(this.enabled)
		{
			if(m_Disks.Count == 0)
			{
				Debug.Log("Here 1");

				if(brasania_toh_gm.Instance.m_SelectedDisk != null)
				{
					removeAndAddDisk();
				}
				else
				{
					Debug.Log("Please select a disk" );
				}
			}
			else if(brasania_toh_gm.Instance.m_SelectedDisk == m_Disks[m_Disks.Count-1])
			{
				Debug.Log("Here 2");
				brasania_toh_gm.Instance.m_SelectedDisk.m_IsSelected = false;
				iTween.MoveTo(brasania_toh_gm.Instance.m_SelectedDisk.gameObject, new Vector3(brasania_toh_gm.Instance.m_SelectedDisk.gameObject.transform.position.x, brasania_toh_gm.Instance.m_SelectedDisk.m_YStartPos, brasania_toh_gm.Instance.m_SelectedDisk.gameObject.transform.position.z), m_DiskSpeed);
				brasania_toh_gm.Instance.m_SelectedDisk = null;
			}
			else
			{
				Debug.Log("Here 3");
				if(brasania_toh_gm.Instance.m_SelectedDisk == null)
				{
					brasania_toh_gm.Instance.m_SelectedDisk = m_Disks[m_Disks.Count -1];
					brasania_toh_gm.Instance.m_SelectedDisk.m_IsSelected = true;
					iTween.MoveTo(brasania_toh_gm.Instance.m_SelectedDisk.gameObject, new Vector3(brasania_toh_gm.Instance.m_SelectedDisk.gameObject.transform.position.x, m_SelectionYOffset, brasania_toh_gm.Instance.m_SelectedDisk.gameObject.transform.position.z), m_DiskSpeed);
				}
				else
				{
					Debug.Log("Move disk to this tower");
					// A move onto a non-empty tower is allowed only when the selected disk's
					// m_YStartPos is greater than that of the tower's top disk.
					if(brasania_toh_gm.Instance.m_SelectedDisk.m_YStartPos > m_Disks[m_Disks.Count-1].m_YStartPos)
					{
						removeAndAddDisk();
					}
					else
					{
						Debug.Log("Disk can be placed on a smaller disk" );
					}
				}
			}
		}
	}
	
	void removeAndAddDisk()
	{
		brasania_toh_gm.Instance.AddPlayerMoves();

		// The disk is removed from its old tower before m_CurrentTower is overwritten; if the
		// order were swapped, the disk would be removed from this tower instead.
		brasania_toh_gm.Instance.m_SelectedDisk.m_CurrentTower.RemoveDisk(brasania_toh_gm.Instance.m_SelectedDisk);
		brasania_toh_gm.Instance.m_SelectedDisk.m_CurrentTower = this;
		m_Disks.Add(brasania_toh_gm.Instance.m_SelectedDisk);
		brasania_toh_gm.Instance.m_SelectedDisk.MoveToNewTower(transform.position,m_DiskSpeed);
		brasania_toh_gm.Instance.m_SelectedDisk = null;
		
		
		if(!m_IsStartTower && m_Disks.Count == brasania_toh_gm.Instance.m_DiskCount)
		{
			done();
			
		}
		
	}
	
	/// <summary>
	/// m_Disks is nulled here, and the clearStuff call inside PlayerWon gives every tower a fresh
	/// list again.
	/// </summary>
	void done()
	{
		m_Disks = null;
		brasania_toh_gm.Instance.m_SelectedDisk = null;
		
		brasania_toh_gm.Instance.PlayerWon();
		
	}
	
	public void RemoveDisk(brasania_toh_disk _disk)
	{
		m_Disks.Remove(_disk);
	}

}
