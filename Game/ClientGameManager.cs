using UnityEngine;

public class ClientGameManager : MonoBehaviour {
	bool m_bSceneLoaded = false;
	bool m_bSceneLoading = false;

	void Start () {
		// The loading panel is shown and then hidden at once, before the login UI appears.
		Client.ShowPanel("LoadUIPlane");
		Client.ShowPanel("UILoading");
		Client.HidePanel("UILoading");
	}
	
	void Awake()
	{
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void Reset()
	{
		m_bSceneLoaded = false;
		m_bSceneLoading = false;
	}
	
	public void LoadSuccess()
	{
		Client.GetUser().ShowLoading();
		
		Client.HidePanel("LoadUIPlane");
		Client.HidePanel("LoadUI");
	}
	
	/// <summary>
	/// Login waits for the scene. If the scene is not built yet, the parameters and the send call
	/// are stored on Client and the scene load starts; the stored call is run once loading
	/// finishes.
	/// </summary>
	public void SendLoginMessage(params string[] szLoginParam)
	{
		if(szLoginParam == null)
			return;
	
		if(GetSceneLoaded())
		{
			Client.GetGameSDK().CallSendLoginMessage(szLoginParam);
		}
		else
		{
			Client.SetLoginParam(szLoginParam);
			Client.SetLoadedSceneDelegate(Client.GetGameSDK().CallSendLoginMessage);

			LoadScene();
		}
	}
	
	// ×¢²áÇë?Ç½ÓÉ¿Í»§¶Ë·¢ËÍ
	public void SendRegisterMessage(params string[] szRegisterParam)
	{
		if(szRegisterParam == null)
			return;
	
		if(GetSceneLoaded())
		{
			Client.GetGameSDK().CallSendRegisterMessage(szRegisterParam);
		}
		else
		{
			Client.SetLoginParam(szRegisterParam);
			Client.SetLoadedSceneDelegate(Client.GetGameSDK().CallSendRegisterMessage);

			LoadScene();
		}
	}
	
	/// <summary>
	/// ³¡¾°ÊÇ·ñÒÑ¾­¹¹½¨
	/// </summary>
	public bool GetSceneLoaded()
	{
		return m_bSceneLoaded;
	}
	public void SetSceneLoaded(bool b)
	{
		m_bSceneLoaded = b;
	}
	
	/// <summary>
	/// The loading flag is set before loading begins, so a second login or register request during
	/// loading starts no other scene build and waits in the first one's place; loading sets
	/// m_bSceneLoaded once the scene is built.
	/// </summary>
	public void LoadScene()
	{
		if(!m_bSceneLoading)
		{
			m_bSceneLoading = true;
			
			// ÏÔÊ¾¹¹Ôì³¡¾°
			Client.GetUser().ShowLoadingLoadScene();
		}
	}
	
}
