/*
 * Runs one Towers of Hanoi round. A button handler sets the disk count and stacks disk prefabs on
 * the third tower. The timer then runs until the tower's AddDisk sets the static ISGAMEDONE flag.
 * Each frame shows the moves and the time. On an OnGameDone notification on iPhone, the time in
 * milliseconds goes to a leaderboard chosen by disk count.
 */
using UnityEngine;

public class brasania_hanoi_game : MonoBehaviour {
	/// <summary>
	/// This is static so each tower can compare its own stack size against it to detect the win;
	/// startGame overwrites it.
	/// </summary>
	static public int m_DiskCount = 3;
	public float m_YMargin;
	public float m_ScaleValue;
	public GUISkin m_Skin;
	static public int m_Moves = 0;
	private int m_MinMoves = 0;
	private bool m_GameStarted = false;

	private string m_Lb_Id;
	private string m_LB_Id1 = "toh3d_3disks";
	private string m_LB_Id2 = "toh3d_4disks";
	private string m_LB_Id3 = "toh3d_5disks";
	private string m_LB_Id4 = "toh3d_6disks";
	private string m_LB_Id5 = "toh3d_7disks";
	private string m_LB_Id6 = "toh3d_8disks";
	private string m_LB_Id7 = "toh3d_9disks";
	private string m_LB_Id8 = "toh3d_10disks";

	public GameObject[] m_Towers;
	public GameObject[] m_Disks;
	public GameObject[] m_Bases;
	public TextMesh m_txtMeshMoves;
	public TextMesh m_txtMeshTime;

	

	public float m_timer = 0f;

	static public bool ISGAMEDONE = false;
	
	private GameCenterSingleton m_GameCenter = null;
	
	public bool m_CanSendIOSStuff = false;
	

	// Use this for initialization
	void Start () {
		// Static fields keep their values across scene loads, so Start resets them for every new
		// round.
		ISGAMEDONE = false;
		m_timer = 0f;
		m_Moves = 0;
		m_GameStarted = false;
		Time.timeScale = 1;
		NotificationCenter.DefaultCenter.AddObserver(this, "OnGameDone");
	}
	
	
	private void CreateDisks(){
		brasania_hanoi_tower scrp = m_Towers[2].GetComponent<brasania_hanoi_tower>();
		
		
		for (int i = 0; i < m_DiskCount; i++) {
			
			// Disk i sits i * m_YMargin above tower 2. A higher index is therefore higher on the
			// stack, which IsTopDisk relies on. m_Disks must hold at least m_DiskCount prefabs
			// ordered from bottom to top; 10 disks need ten entries.
			GameObject disk = (GameObject)Instantiate(m_Disks[i],m_Towers[2].transform.position + new Vector3(0,i * m_YMargin,0),Quaternion.identity);
			
			disk.transform.eulerAngles = new Vector3(90,0,0);
			
			disk.GetComponent<brasania_hanoi_disk>().SetIdx(i);
			
			scrp.AddDisk(disk);
			
		}
		
		m_MinMoves = (int)Mathf.Pow(2,m_DiskCount) - 1;
	}
	
	
	private void OnGameDone()
	{
		// Seconds times 1000, truncated: 12.3456 s gives 12345.
		int iScore = (int)(m_timer * 1000.0f);
		
		if(Application.platform == RuntimePlatform.IPhonePlayer && m_CanSendIOSStuff)
		{
			// Built from the disk count: 5 disks gives toh3d_5disks.
			m_Lb_Id = string.Format("toh3d_{0}disks",m_DiskCount);
			GameCenterManager.reportScore(iScore,m_Lb_Id);
			GameCenterManager.showLeaderBoard(m_Lb_Id);	
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(!ISGAMEDONE && m_GameStarted)
		{
			m_timer+=Time.deltaTime;
		}

		
		if(m_txtMeshMoves)
		{
			m_txtMeshMoves.text = string.Format("{0} moves",m_Moves);
		}
		
		if(m_txtMeshTime)
		{
			// Three decimals: 4.5 shows as 4.500.
			m_txtMeshTime.text = string.Format("{0:0.000}",m_timer);
		}
	}

	void OnGUI()
	{
	}
	
	private void startGame(int _idx)
	{
		m_DiskCount = _idx;
		CreateDisks();
		
		m_GameStarted = true;
	}
	
	public void OnBtn3_Clicked()
	{
		startGame(3);
	}
	
	public void OnBtn4_Clicked()
	{
			startGame(4);
	}
	
	public void OnBtn5_Clicked()
	{
			startGame(5);
	}
	
	public void OnBtn6_Clicked()
	{
			startGame(6);
	}
	
	public void OnBtn7_Clicked()
	{
			startGame(7);
	}

	public void OnBtn8_Clicked()
	{
			startGame(8);
	}
	
	public void OnBtn9_Clicked()
	{
			startGame(9);
	}
	
	public void OnBtn10_Clicked()
	{
			startGame(10);
	}
	


}
