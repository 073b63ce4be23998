/*
 * Lazily created, scene-persistent manager that owns one component per request type, all added in
 * Awake, and starts their Send coroutines. It keeps session values set by other code (user id,
 * uuid, token, save time) and the server URL. It also keeps a server clock that advances by real
 * time since the last sync. Only the most recently sent request is tracked, so isConnecting
 * reflects that request alone.
 */
using UnityEngine;
using MiniJSON;

public class HttpMgr : MonoBehaviour 
{
	private HttpBase m_currentHttp = null;
	public bool isInit = false;
	private System.DateTime m_serverTime;
	private float m_startTime;
	private bool m_isInitCheckPost = false;

	public Http_Login login;
	public Http_UserInfo userInfo;
	public Http_SaveGameData saveGameData;
	public Http_LoadGameData loadGameData;
	public Http_PostInfo postInfo;
	public Http_PostReceive postReceive;
	public Http_bugAdd bugAdd;
	public Http_Inapp inapp;

	//==============================================================================================
	private int m_GameUserID = -1;
	private string m_uuid = string.Empty;
	private string m_token = string.Empty;
	private string m_url = "https://game-server.example";
	private string m_saveTime = string.Empty;

	//==============================================================================================
	private static HttpMgr ms_instance = null;
	/// <summary>
	/// First access creates a GameObject with this component and marks it to survive scene loads;
	/// Awake then adds the request components.
	/// </summary>
	public static HttpMgr Instance
	{
		get
		{
			if( null == ms_instance )
			{
				GameObject obj = new GameObject("HttpMgr");
				ms_instance = obj.AddComponent<HttpMgr>();
				DontDestroyOnLoad( obj );
			}
			return ms_instance;
		}
	}

	/// <summary>
	/// True when the post-info request holds at least one entry.
	/// </summary>
	public bool IsHavePost()
	{
		if( postInfo.postDataList.Count > 0 )
		{
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Sends the post-info request at most once per manager lifetime. It only sends after isInit is
	/// set and while the tracked request is not running, and isOpenPostDlg is cleared before
	/// sending.
	/// </summary>
	public void CheckPost()
	{
		if( false == isInit )
			return;
		if( true == isConnecting )
			return;
		if( true == m_isInitCheckPost )
			return;
		m_isInitCheckPost = true;

		Instance.postInfo.isOpenPostDlg = false;
		Instance.SendHttp( Instance.postInfo );
	}
	public string getUrl
	{
		get{return m_url;}
	}
	public string saveTime{
		get{return m_saveTime;} 
		set{
			m_saveTime = value;
		}
	}
	public string uuid{ 
		get{return m_uuid;} 
		set{
			m_uuid = value;
		}
	}
	public string token{ 
		get{return m_token;} 
		set{
			m_token = value;
		}
	}
	public int GameUserID
	{
		get{return m_GameUserID;}
		set{ m_GameUserID = value;}
	}

	/// <summary>
	/// Reflects only the last request passed to SendHttp, and is false before any send.
	/// </summary>
	public bool isConnecting
	{
		get
		{
			if( null == m_currentHttp )
				return false;
			return m_currentHttp.isConnecting;
		}
	}

	/// <summary>
	/// Stores the real-time mark together with the parsed server time; DateTime.Parse throws on
	/// text it cannot parse.
	/// </summary>
	public void SetServerTime( string _time )
	{
		m_startTime = Time.realtimeSinceStartup;
		m_serverTime = System.DateTime.Parse( _time );
	}
	public System.DateTime GetCurrentTime()
	{
		// The clock moves in steps of at least one second. After 2.5 s of real time it adds 2.5 s
		// and resets the mark. Under 1 s it returns the stored time unchanged.
		float _diff = Time.realtimeSinceStartup - m_startTime;
		if( _diff < 1 )
		{
			return m_serverTime;
		}
		m_startTime = Time.realtimeSinceStartup;
		m_serverTime = m_serverTime.AddSeconds( _diff );
		return m_serverTime;
	}
	//==============================================================================================
	public void SendHttp( HttpBase _http )
	{
		if( null == _http )
			return;
		m_currentHttp = _http;
		StartCoroutine( _http.Send() );
	}

	private void Awake()
	{
		login = gameObject.AddComponent<Http_Login>();
		userInfo = gameObject.AddComponent<Http_UserInfo>();
		saveGameData = gameObject.AddComponent<Http_SaveGameData>();		
		loadGameData = gameObject.AddComponent<Http_LoadGameData>();		
		postInfo = gameObject.AddComponent<Http_PostInfo>();
		postReceive = gameObject.AddComponent<Http_PostReceive>();
		bugAdd = gameObject.AddComponent<Http_bugAdd>();
		inapp = gameObject.AddComponent<Http_Inapp>();
	}
	private void Update()
	{
	}
}
