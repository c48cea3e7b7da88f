/*
 * Requests the server list over HTTP with the game version attached and polls the request once per
 * frame. The reply is read as a state number and a payload separated by ';'. Depending on the
 * state, the code either shows a message on the UI object or hands a server's IP and port to the
 * caller's callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WebServer : MonoBehaviour {

	public static string WebServerAddress = "http://203.0.113.10:20001/serverlist.aspx"; //服务器登陆地址
	/// <summary>
	/// Minimum number of '&amp;'-separated fields an entry needs in ServerOk. Shorter entries are
	/// skipped, and extra fields are ignored.
	/// </summary>
	public const int ServerInfo_Max = 6;//Client中服务器信息字段总数
	public ArrayList mServerList = new ArrayList();
	
	public class ServerType
	{
		public const int ServerType_NewServer =1;
		public const int ServerType_OldServer =2;
		public const int ServerType_TestServer=3;
	};
	public class WebServerState
	{
		public const int WebServerState_Stop=1;
		public const int WebServerState_NoVer=2;
		public const int WebServerState_Server=3;
		public const int WebServerState_TestServer=4;
	};

	public class ServerInfo
	{
		public int type = 0;
		public int state = 0;
		public string flag = string.Empty;
		public string address = string.Empty;
		public string name = string.Empty;
		public string version = string.Empty;

		private string ip = string.Empty;
		private string port = string.Empty;

		public ServerInfo(){}
		public ServerInfo(int _type,int _state,string _flag,string _address,string _name,string _version)
		{
			type	= _type;
			state	= _state;
			flag	= _flag;
			address = _address;
			name	= _name;
			version = _version;

			// Only an address with a colon fills ip and port: "host:9000" gives "host" and "9000".
			// Without a colon both stay empty, and any text after a second colon is dropped.
			string[] sAddress = address.Split(':');
			if(sAddress.Length > 1)
			{
				ip = sAddress[0];
				port = sAddress[1];
			}
		}
		public string GetIP()
		{
			return ip;
		}
		public string GetPort()
		{
			return port;
		}
	};
	public delegate void Call_WebCheck(string strSvIP,string strSvPort);

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void WebCheck(Call_WebCheck webcheckcall)
	{
		StartCoroutine(CheckWebServer(webcheckcall));
	}
	IEnumerator CheckWebServer(Call_WebCheck webcheckcall)
	{
		WWW webserver = new WWW(WebServerAddress + "?version=" + VarDef.GAME_VERSION);
		// Loops until the request is done, yielding one frame per pass. Every branch that handles
		// a finished request ends with break, so the reply is read once.
		for(bool bWhile = true;bWhile;)
		{
			if(webserver.isDone)
			{
				// On a network error the UI gets the text for MSG_NO_CONNECT_NET, and the callback
				// is not called.
				if(webserver.error != null)
				{
					Client.print("WebServer err");
					GameObject UIobject = Client.GetUI();
					UIobject.SendMessage("WebServerMsg", Client.GetLanguageById(VarDef.MSG_NO_CONNECT_NET));
					break;
				}
				else
				{
					Client.print("WebServer suc str="+webserver.text);

					// 解析协议
					string[] sWebInfo = webserver.text.Split(';');
					if(sWebInfo == null || sWebInfo.Length < 2)
					{
						ServerStop("Error=1");
						break;
					}
					// A non-numeric state makes Convert.ToInt32 throw, which ends the coroutine
					// without any message.
					int iState = Convert.ToInt32(sWebInfo[0]);
					switch(iState)
					{
					case WebServerState.WebServerState_Stop:
						ServerStop(sWebInfo[1]);
						break;
					case WebServerState.WebServerState_NoVer:
						ServerNoVer(sWebInfo[1]);
						break;
					case WebServerState.WebServerState_Server:
						ServerOk(webcheckcall,sWebInfo[1]);
						break;
					case WebServerState.WebServerState_TestServer:
						TestServer(webcheckcall,sWebInfo[1]);
						break;
					default:
						ServerStop("Error=2");
						break;
					}
					break;
				}

			} else {
				Client.print("WebServer continue");
				yield return 1;
			}
		}
		Client.print("WebServer end");
	}
	
	void ServerStop(string webservermsg)
	{
		GameObject UIobject = Client.GetUI();
		UIobject.SendMessage("WebServerMsg",webservermsg);
	}
	void ServerNoVer(string webservermsg)
	{
		GameObject UIobject = Client.GetUI();
		UIobject.SendMessage("WebServerMsg",webservermsg);
	}
	void ServerOk(Call_WebCheck webcheckcall,string strServerInfo)
	{
		mServerList.Clear();
		string[] tSL = strServerInfo.Split('|');
		if(tSL == null || tSL.Length <= 0)
		{
			return;
		}
		foreach(string strSI in tSL)
		{
			// Field order is flag, address, type, name, state, version. For example,
			// "f&host:9000&2&S1&3&v1" gives type 2 and state 3.
			string[] sServerInfo =  strSI.Split('&');
			if(sServerInfo == null || sServerInfo.Length < ServerInfo_Max)
			{
				continue;
			}
			int iiType = Convert.ToInt32(sServerInfo[2]);
			int iiState = Convert.ToInt32(sServerInfo[4]);
			ServerInfo tSInfo = new ServerInfo(iiType,iiState,sServerInfo[0],sServerInfo[1],sServerInfo[3],sServerInfo[5]);
			mServerList.Add(tSInfo);
		}
		// Only the first entry of type ServerType_OldServer reaches the callback. If there is
		// none, the callback is never called.
		foreach(ServerInfo tSInfo in mServerList)
		{
			if(tSInfo.type == ServerType.ServerType_OldServer)
			{
				webcheckcall(tSInfo.GetIP(),tSInfo.GetPort());
				break;
			}
		}
	}
	void TestServer(Call_WebCheck webcheckcall,string strServerInfo)
	{
		// The payload is a single "ip:port". Without a colon the method returns and the callback
		// is not called.
		string[] tSL = strServerInfo.Split(':');
		if(tSL == null || tSL.Length < 2)
		{
			return;
		}
		webcheckcall(tSL[0],tSL[1]);
	}
}
