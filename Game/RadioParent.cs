/*
 * Keeps up to five tabs with one lit at a time. It reports the chosen index by SendMessage to
 * functionName on target, which defaults to this object. Start selects tab 0, and
 * Prize_Login_ui.OnPanelShow selects it again when that panel opens.
 */
using UnityEngine;

public class RadioParent : MonoBehaviour {
	public UIImageButton Radio0;
	public UIImageButton Radio1;
	public UIImageButton Radio2;
	public UIImageButton Radio3;
    public UIImageButton Radio4;

    public GameObject target;				//send方法接受更改态的实例
    public string functionName;             //send方法接受到信息 执行方法

    private int iRadioState;

	void Start () {
        SetRadioShow(0);
	}
	
	public void SetRadioShow(int index){
		SetAllRadioHide();
		// Every tab is greyed first. An index outside 0 to 4 lights no tab but is still reported.
		switch(index)
		{
		case 0:
			(Radio0).GetComponent<Radio>().SetLight();
			break;
		case 1:
			(Radio1).GetComponent<Radio>().SetLight();
			break;
		case 2:
			(Radio2).GetComponent<Radio>().SetLight();
			break;
		case 3:
			(Radio3).GetComponent<Radio>().SetLight();
			break;
        case 4:
			(Radio4).GetComponent<Radio>().SetLight();
			break;
		}
		SetRadioData(index);
	}



	
	public void SetAllRadioHide()
	{
        iRadioState = 0;
        // Unassigned tabs are skipped, so fewer than five may be set.
        if (Radio0 != null)
        {
            (Radio0).GetComponent<Radio>().SetGary();
        }
        if (Radio1 != null)
        {
            (Radio1).GetComponent<Radio>().SetGary();
        }
        if (Radio2 != null)
        {
            (Radio2).GetComponent<Radio>().SetGary();
        }
        if (Radio3 != null) 
        {
            (Radio3).GetComponent<Radio>().SetGary();
        }
        if (Radio4 != null)
        {
            (Radio4).GetComponent<Radio>().SetGary();
        }
	}
	
	//加载radio内容
	public void SetRadioData(int index)
	{
        iRadioState = index;
        Send();
	}

    //SendMessage 
    private void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null)
            target = gameObject;
        // DontRequireReceiver keeps a target without the method from raising an error. An empty
        // functionName sends nothing.
        target.SendMessage(functionName, iRadioState, SendMessageOptions.DontRequireReceiver);
    }

    public void OnPrintState()
    {
        Client.print("iRadioState=" + iRadioState);
    }
}
