using UnityEngine;

/// <summary>
/// Disk class
/// </summary>
public class brasania_toh_disk : MonoBehaviour {

	public brasania_toh_tower  m_CurrentTower;
	
	public float m_YStartPos = 0.0f;
	
	/// <summary>
	/// The disk's transform
	/// </summary>
	private Transform m_Transform;
	
	/// <summary>
	/// true if the disk is selected
	/// </summary>
	public bool m_IsSelected = false;
	
	/// <summary>
	/// The rotate speed
	/// </summary>
	public float m_RotSpeed;
	
	private Quaternion m_StartRot;

	private float m_MoveSpeed = 0.0f;
	
	// Use this for initialization
	void Start () {

		/// Set the transform
		m_Transform = transform;
		
		/// Record the Y start pos
		m_YStartPos = m_Transform.position.y;
		
		// Must follow recording m_YStartPos, or the start height would be the parked 200.
		Reset();
		
		/// Record the start rotation
		m_StartRot = m_Transform.rotation;
	}
	
	public void Reset(){
		// With no argument this stops every tween in the scene, not only this disk's.
		iTween.Stop();
		m_IsSelected = false;

		/// Move the disk up
		Vector3 pos = m_Transform.position;
		// Parks the disk out of play until SetPosition places it.
		pos.y = 200;
		m_Transform.position = pos;
		
		/// Clear the current tower
		m_CurrentTower = null;
	}
	
	public void SetPosition (Vector3 _pos){
		/// Always use the initial Y start pos
		_pos.y = m_YStartPos;
		m_Transform.position = _pos;
	}
	
	/// <summary>
	/// Moves to the next tower
	/// </summary>
	/// <param name='_towerpos'>
	/// _towerpos.
	/// </param>
	public void MoveToNewTower( Vector3 _towerpos, float _speed)
	{
		m_MoveSpeed = _speed;

		// Keeps the current height while sliding. onMoveToDone then lowers the disk.
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(_towerpos.x, m_Transform.position.y, _towerpos.z),"time",m_MoveSpeed,"oncomplete","onMoveToDone"));
	}
	
	/// <summary>
	/// Raises the move to done event. Disk has moved to the new tower. Resets the disk to the start Y
	/// </summary>
	private void onMoveToDone()
	{
		m_IsSelected = false;
		// The drop reuses the slide's time.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(m_Transform.position.x,m_YStartPos,m_Transform.position.z), "time", m_MoveSpeed)); 
	}
	
	// Update is called once per frame
	void Update () {
		if(m_IsSelected)
		{

			/// Rotate the disk if it is selected
			m_Transform.Rotate(0,m_RotSpeed * Time.deltaTime,0, Space.World);
		}
		else{
			// Snaps back to the start rotation once deselected.
			if(m_Transform.rotation != m_StartRot)
			m_Transform.rotation = m_StartRot;
		}
	}
}
