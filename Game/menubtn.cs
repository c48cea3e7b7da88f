/*
 * Toggles a numeric password input from a button. Type 1 turns the toggle off, and a login
 * acknowledgement handler closes it again.
 */
using UnityEngine;
using static Protocol;
using static Protocol.Login;
using static IODefine;

public class menubtn : MonoBehaviour {

    public GameObject label;
    public GameObject numPassWord;
    public GameObject menbtn;
    public GameObject svIpInput;
    /// <summary>
    /// 1 means the password input is closed, so the next click opens it.
    /// </summary>
    int flag = 1;
    public int type = 1;

     /// <summary>
     /// Logs the login ack's message id and error code, then marks the toggle closed on menbtn's
     /// menubtn and hides the input.
     /// </summary>
     private void ReturnFun(IODefine.BodyData _data)
    {
        Protocol.Login._enter_ack acceptdata = (Protocol.Login._enter_ack)_data.body;
        Client.print("Login OK! nMsgID=" + acceptdata.nMsgID + "err=" + acceptdata.nErrorCode);
        menbtn.GetComponent<menubtn>().SetFlag(1);
        numPassWord.SetActive(false);
    }
     public void SetFlag(int f)
     {
         flag = f;
     }
     void OnClick()
     {       
         // With type 1 a click does nothing; any other type flips flag and the input's visibility
         // together.
         if(type==1)
        {
         
        }
         else 
     	if(flag==1)  //opennumpassword1
    	{
    	 flag = 0;
    	 numPassWord.SetActive(true);
        }
    	 else
    	{  
    		flag = 1; 
		     numPassWord.SetActive(false);
    	}
     }
}
