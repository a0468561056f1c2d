/*
 * Registers itself with the game manager at Start; a mouse release while active pauses play.
 */
using UnityEngine;

public class brasania_toh_pausemenu : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		brasania_toh_gm.Instance.RegisterPauseMenu(this);
	}
	
	void OnMouseUp()
	{
		if(this.gameObject.activeSelf)
		{
			brasania_toh_gm.Instance.PausedClicked();
		}
	}
}
