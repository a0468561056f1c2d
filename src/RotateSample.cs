using UnityEngine;

public class RotateSample : MonoBehaviour {

	/// <summary>
	/// RotateBy counts in full turns, so .25 is a quarter turn on x, ping-ponged after 0.4 seconds.
	/// </summary>
	void Start(){
		//Using the Hash function allows for more readable code:
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));	
	}

}
