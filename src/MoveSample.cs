using UnityEngine;

public class MoveSample : MonoBehaviour {

	/// <summary>
	/// Moves 2 units along x and back forever, starting after 0.1 seconds.
	/// </summary>
	void Start(){
		//Using the Hash function allows for more readable code:
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));	
	}
}
