using UnityEngine;

// Demo script showing hot to submit a high score to Kongregate
public class brasania_kongregateAPI : MonoBehaviour
{
	/// <summary>
	/// Found lazily. Null if no instance is in the scene.
	/// </summary>
	public static brasania_kongregateAPI Instance 
	{
		get 
		{
			if(m_Instance == null)
				m_Instance = (brasania_kongregateAPI)FindObjectOfType(typeof(brasania_kongregateAPI));
			
			return m_Instance;
		}
	}
		public string m_username = "Guest";
		public string m_gameAuthToken = string.Empty;
	public bool m_IsConnectedToKong = false;
	public int m_userId = 0;
	
	public TMPro.TextMeshPro m_txtDebug;
	
	static brasania_kongregateAPI m_Instance;
	
	// Needs to be called to set up the API
	private void Start()
	{
		m_txtDebug.text = string.Empty;
		if (Application.isWebPlayer)
		{
			// Runs in the page. initAPI calls OnKongregateAPILoaded by name on the object named
			// KONGAPI.
			Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KONGAPI', 'OnKongregateAPILoaded');};");
		}
	}
	
	public void OnKongregateAPILoaded(string userInfoString)
	{
		m_IsConnectedToKong = true;
		// Expects userId|username|token. A non-numeric id makes int.Parse throw. Fewer than three
		// parts throws on indexing.
		string[] parameters = userInfoString.Split('|');
		
		m_userId 		= int.Parse(parameters[0]);
		m_username 		= parameters[1];
		m_gameAuthToken = parameters[2];
	}
	
	// Submits the score to the Kongregate API under the given stat name
	public void SubmitScore(string _scoreName,int _score)
	{	
		if(m_IsConnectedToKong)
		{
			// Sent only after the API callback. Otherwise the score is dropped.
			Application.ExternalCall( "kongregate.stats.submit", _scoreName, _score);	
		}
	}
}
