/*
 * Makes a scene object act as a menu button: a single touch that ends on its collider, found by a
 * 100-unit raycast from the main camera, is routed to the same handler as a mouse release. The
 * handler switches on m_BtnName to load a scene or slide the camera with iTween.
 */
using UnityEngine;

public class brasania_toh_menuitem : MonoBehaviour 
{
	public string m_BtnName; 
	public Vector3 m_CamPos; 
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if ( Input.touchCount == 1 ) 
		{
			Touch currentTouch = Input.touches[0];
			Ray ray = Camera.main.ScreenPointToRay(currentTouch.position);
			RaycastHit hit = new RaycastHit();
			if( currentTouch.phase == TouchPhase.Ended)
			{
				if(Physics.Raycast(ray, out hit, 100) && hit.collider.gameObject == this.gameObject)
				{
					OnMouseUp();
				}
			}
		}
	}
	
	void OnMouseUp()
	{
		Debug.Log("Clicked "+m_BtnName);

		if(m_BtnName == "play")
		{
			Application.LoadLevel(1);
		}
		else if(m_BtnName == "about1")
		{
			iTween.MoveTo(Camera.main.gameObject,m_CamPos,2);
		}
		else if(m_BtnName == "back")
		{
			iTween.MoveTo(Camera.main.gameObject,Vector3.zero, 2);
		}

		if(m_BtnName == "reset" && Time.timeScale > 0)
		{
			Time.timeScale = 0;
			iTween.MoveTo(gameObject, new Vector3(transform.position.x,transform.position.y-10,transform.position.z),2);
			Application.LoadLevel(0);
		}
	}
}
