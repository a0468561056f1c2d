using UnityEngine;

/// <summary>
/// This scripts just looks at the base
/// </summary>
[ExecuteInEditMode]
public class brasania_hanoi_cam : MonoBehaviour {

	public GameObject m_Base;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Skips while no base is assigned, also in edit mode.
		if (m_Base) {
			gameObject.transform.LookAt(m_Base.transform.position);
		}
		
	}
}
