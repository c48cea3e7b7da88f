/*
 * Shows an exchange activity: an introduction, the activity and exchange time ranges, a gain
 * description and a set of exchange rows. Awake hides everything and subscribes four handlers to
 * the exchange data's listener, one per change state: a full show, a refresh of counts and
 * buttons, the result of an exchange, and hiding this object. The exchange handler turns the award
 * row named in the ack into attribute and item lists, each amount multiplied by the number of
 * exchanges, and hands them to Prize_Gain on the huanqujiangli panel.
 */
using UnityEngine;
using System.Collections;
using static Protocol;
using static Protocol.User;
using static Protocol.GameActivity;
public class Prize_Activity : MonoBehaviour {

	public GameObject[] m_ExchangeBars;         //兑换条	
	public GameObject[] m_ExchangeLabels;       //label
    

	private GameObject mShowAwards;             //奖励物品界面
    // Use this for initialization

	void Start () 
	{
		// Leaves the reward panel hidden from the start; Exchange shows it again when an award
		// arrives.
		Client.ShowPanel("huanqujiangli");
		Client.HidePanel("huanqujiangli");
	}

	void Awake()
	{
		HideAll();
		GetExchangeData().listener.AddListener(ReSetBars,(int)ExchangeActivityData.ChangeState.changeItem);//根据全局状态数据刷新兑换条
		GetExchangeData().listener.AddListener(Exchange,(int)ExchangeActivityData.ChangeState.exchangeItem);   //执行兑换
		GetExchangeData().listener.AddListener(ShowExchangeActivity,(int)ExchangeActivityData.ChangeState.active);//显示活动主界面
		GetExchangeData().listener.AddListener(HideThisActivity,(int)ExchangeActivityData.ChangeState.noExchange);//隐藏活动主界面
    }

	// Update is called once per frame
	void Update () 
	{
        
	}
    //获取兑换活动信息
    private ExchangeActivityData GetExchangeData()
    {
        return Client.GetUser().GetUserData().GetExchangeData();
    }
    //分割时间成年月日时分秒
    string SplitTime(long time)
    {
        string y = Client.GetLanguageById(550);          //年 字符串
        string m = Client.GetLanguageById(551);          //月 字符串
        string d = Client.GetLanguageById(552);          //日 字符串
        string s = Client.GetLanguageById(553);          //秒 字符串
        // Integer division and modulo cut the number into four parts, each followed by a language
        // string: 12345678 gives 12, 34, 56 and 78.
        return "" + time / 1000000 + y + (time / 10000) % 100 + m + (time % 10000) / 100 + d + time % 100 + s;
    }
	//显示兑换活动界面
	void ShowExchangeActivity(object data)
	{
		// Expects an ArrayList whose first element is the ExchangeData; a null payload leaves the
		// view unchanged.
		if(data == null)
			return;
        ArrayList list = (ArrayList)data;
        ExchangeActivityData.ExchangeData eData = (ExchangeActivityData.ExchangeData)list[0];
        HideAll();                                          //隐藏全部兑换条和label
        ArrayList ArrTexts = new ArrayList();               //文本临时列表
        ArrTexts.Add(eData.BKIntroduction);                 //加入活动介绍
        string strAct = Client.GetLanguageById(554);   //"活动时间:"
        string strEx = Client.GetLanguageById(555);    //"兑换时间:"
        string labelactTime = strAct + "\n" + SplitTime(eData.AcBeginTime) + "-";//开始活动时间
        string labelactTime2 = "\n\t" + SplitTime(eData.AcEndTime);          //结束活动时间                                                             
        string labelexTime = strEx + "\n" + SplitTime(eData.ExBeginTime) + "-";//开始兑换时间
        string labelexTime2 = "\n\t" + SplitTime(eData.ExEndTime);           //结束兑换时间
        string resultTime = labelactTime + labelactTime2 + "\n" + labelexTime + labelexTime2;//总时间
        ArrTexts.Add(resultTime);                      //将时间加入文本列表
        ArrTexts.Add(eData.GainIntroduction);          //将兑换后的结果加入文本列表
        // The three texts land in the first three labels in order: introduction, times, gain
        // introduction.
        ShowLabels(ArrTexts);                          //显示文本列表
        ShowBars(eData.bars);                          //显示兑换条
	}
    //显示兑换条组
	public void ShowBars(ArrayList list)
	{
		// Bar i fills m_ExchangeBars[i], so the bar list must not be longer than the array; bar
		// objects past the list's end stay hidden from HideAll.
		int iNum = 0;
		for(int i = 0 ; i < list.Count ; ++i)
		{
			m_ExchangeBars[iNum].SetActive(true);//显示单一兑换条
			m_ExchangeBars[iNum].GetComponent<Prize_Activity_ExchangeBar>().ShowBar((ExchangeActivityData.Bar)list[i],i);//将显示的内容填充
			iNum++;
		}
	}
    //刷新兑换条
    public void FreshLabel(ArrayList list)
    {
		int iNum = 0;
		for(int i = 0 ; i < list.Count ; ++i)
		{
			Prize_Activity_ExchangeBar eBar = m_ExchangeBars[iNum].GetComponent<Prize_Activity_ExchangeBar>();
			// Resets the bar's slot counter to 0, because each material shown advances it by one;
			// the label-only type then rewrites counts without touching icons or names.
			eBar.SetSpriteIndex(0);
			eBar.ShowSpriteOrLabel((ExchangeActivityData.Bar)list[i],Prize_Activity_ExchangeBar.FreshType.label);//刷新label显示数量
			eBar.FreshButton();//是否显示按钮
			iNum++;
		}
    }
    //更新全局时刷新兑换项
    public void ReSetBars(object Null)
    {
        // Reads the current exchange data rather than the listener payload, which is ignored.
        ArrayList list = Client.GetUser().GetUserData().GetExchangeData().GetData();
        ExchangeActivityData.ExchangeData eData = (ExchangeActivityData.ExchangeData)list[0];
        FreshLabel(eData.bars);
    }
    //显示文本组
	void ShowLabels(ArrayList list)
	{
		for(int i = 0; i < list.Count ; ++i)
		{
			// Label i gets text i, so the list must not be longer than m_ExchangeLabels.
			UILabel label = m_ExchangeLabels[i].GetComponentInChildren<UILabel>();
			label.text = (string)list[i];
		}
	}

	public void HideBars()//隐藏兑换条
	{
		for(int i = 0; i < m_ExchangeBars.Length ; ++i)
		{
			m_ExchangeBars[i].SetActive(false);
		}
	}
	public void HideLabels()//隐藏文本
	{
		for(int i = 0; i < m_ExchangeLabels.Length ; ++i)
		{
			// Labels are hidden by emptying their text, not by deactivating them.
			m_ExchangeLabels[i].GetComponentInChildren<UILabel>().text = string.Empty;
		}
	}
	private void HideAll()
	{
		HideBars();
		HideLabels();
	}
	//兑换连接
	public void Exchange(object data)
	{
        Protocol.GameActivity.ActivityExchange_Ack ack = (Protocol.GameActivity.ActivityExchange_Ack)data;
		// Codes other than success and not-enough-material produce no message.
		if(ack.nErrorCode == (int)MESSAGE_ACTIVITY_ERRORCODE.ACTIVITY_EXCHANGE_SUCCESS_ACK)//兑换成功
		{
			// An award id of 0 means nothing is shown even on success.
			if(ack.nAward != 0)//如果奖励存在
			{
                int iNum = ack.nAwardNumber;//兑几次
                UnityXmlNote _xmlAward = Client.GetDB().Award.Get(ack.nAward);//取出框口表
				ArrayList vesAttribute = new ArrayList();//建立属性列表
				ArrayList vesItems = new ArrayList();//建立道具列表
				int[] a;
				int iMoney;
				// Each field is parsed with int.Parse, which throws on text that is not an
				// integer, then scaled by the exchange count: Gold 20 with nAwardNumber 3 adds
				// {PROPERTY_MONEY, 60}; products of 0 or less are skipped.
				iMoney = iNum * int.Parse(_xmlAward.GetString("Gold"));//金币
				if(iMoney > 0)
				{
					a = new int[2]{(int)PropertyList.PROPERTY_MONEY,iMoney};
					vesAttribute.Add(a);
				}
				iMoney = iNum * int.Parse(_xmlAward.GetString("Elixir"));//灵石
				if(iMoney > 0)
				{
					a = new int[2]{(int)PropertyList.PROPERTY_GEM,iMoney};
					vesAttribute.Add(a);
				}
				iMoney = iNum * int.Parse(_xmlAward.GetString("Exp"));//经验
				if(iMoney > 0)
				{
					a = new int[2]{(int)PropertyList.PROPERTY_EXP,iMoney};
					vesAttribute.Add(a);
				}
				iMoney = iNum * int.Parse(_xmlAward.GetString("Feats"));//功勋
				if(iMoney > 0)
				{
					a = new int[2]{(int)PropertyList.PROPERTY_GROUPEXP,iMoney};
					vesAttribute.Add(a);
				}
				iMoney = iNum * int.Parse(_xmlAward.GetString("Money"));//绑定元宝
				if(iMoney > 0)
				{
					a = new int[2]{(int)PropertyList.PROPERTY_BINDMONEY,iMoney};
					vesAttribute.Add(a);
				}
				iMoney = iNum * int.Parse(_xmlAward.GetString("Material_Number1"));
				if(iMoney > 0)
				{
					// Item entries pair the material id from the same numbered column with its
					// scaled count.
					a = new int[2]{int.Parse(_xmlAward.GetString("MaterialID1")),iMoney};
					vesItems.Add(a);
				}
				iMoney = iNum * int.Parse(_xmlAward.GetString("Material_Number2"));
				if(iMoney > 0)
				{
					a = new int[2]{int.Parse(_xmlAward.GetString("MaterialID2")),iMoney};
					vesItems.Add(a);
				}
				iMoney = iNum * int.Parse(_xmlAward.GetString("Material_Number3"));
				if(iMoney > 0)
				{
					a = new int[2]{int.Parse(_xmlAward.GetString("MaterialID3")),iMoney};
					vesItems.Add(a);
				}
				// The panel object is looked up once and cached.
				if(mShowAwards == null)
					mShowAwards = Client.Find("huanqujiangli");
				Client.ShowPanel("huanqujiangli");
				mShowAwards.GetComponent<Prize_Gain>().ShowAwards(vesAttribute,vesItems);
			}
		}
		else if(ack.nErrorCode == (int)MESSAGE_ACTIVITY_ERRORCODE.ACTIVITY_EXCHANGE_FAIL_NOTENOUGHMATERIAL_ACK)//材料不足
		{
			Client.ShowMsgTip(ack.nErrorCode);
		}
	}

	public void HideThisActivity(object Null)
	{
		this.gameObject.SetActive(false);
	}
}
