/*
 * Draws one exchange row: up to three required-material slots with icon, owned/required count and
 * name, a reward icon, and an exchange button. ShowBar resets the row with Init, then
 * ShowSpriteOrLabel passes each material with a nonzero id to FreshMaterial, which fills the slot
 * at mSpriteIndex and advances it, so materials pack into the leftmost slots. The count and name
 * helpers look the row up again in the exchange data by mIndex and map the current slot back to
 * its material through GetSlotMaterial. FreshButton enables the button only when every owned count
 * reaches its requirement, and ClickButton sends the activity version with the row index.
 */
using UnityEngine;
using System.Collections;
using static Protocol;
using static Protocol.User;

public class Prize_Activity_ExchangeBar : MonoBehaviour {

	public GameObject m_Show01;       //所需物品1
	public GameObject m_Show02;       //所需物品2
	public GameObject m_Show03;       //所需物品3
	public GameObject m_Reward;       //奖励
	public GameObject m_ClickButton;  //按钮
	public GameObject[] mName;        //物品名字
	
	//分别查找各个物品的icon和可用label
	private UISprite sprite01;
	private UISprite sprite02;
	private UISprite sprite03;
	private UILabel label01;
	private UILabel label02;
	private UILabel label03;
	
	/// <summary>
	/// Position of this row in the exchange data's bar list; set by Init and used for every lookup
	/// and for the request sent on click.
	/// </summary>
	private int mIndex;                //索引
	/// <summary>
	/// Next slot to fill, 0 to 2; values above 2 make the slot helpers do nothing.
	/// </summary>
	private int mSpriteIndex;          //物品索引
	/// <summary>
	/// Starts false, so the button is taken to be enabled until HideButton runs; the flag skips
	/// redundant enable changes.
	/// </summary>
	private bool IsHide;               //按钮是否显示

    private int mFreshType = FreshType.normal;    //刷新类型

    private ExchangeActivityData m_EXData;

    public struct ExchangeBar
    {
        public string material01;
        public string material02;
        public string material03;
        public string reward;
    }
    ExchangeBar bar = new ExchangeBar();
//--------------------------------------------------
	void Start () {
	}
	void Awake()
	{
		sprite01 = m_Show01.GetComponentInChildren<UISprite>();
		sprite02 = m_Show02.GetComponentInChildren<UISprite>();
		sprite03 = m_Show03.GetComponentInChildren<UISprite>();
		label01 = m_Show01.GetComponentInChildren<UILabel>();
		label02 = m_Show02.GetComponentInChildren<UILabel>();
		label03 = m_Show03.GetComponentInChildren<UILabel>();
        m_EXData = GetExchangeData();
	}
	// Update is called once per frame
	void Update () {
	
	}
    //判断按钮能否可用 false不可用
	bool CanClick()
	{
        ArrayList list = Client.GetUser().GetUserData().GetExchangeData().GetData();                        //取出兑换条数据
        ExchangeActivityData.Bar eBar = (ExchangeActivityData.Bar)((ExchangeActivityData.ExchangeData)list[0]).bars[mIndex];//取出对应兑换条加数据
        // All three owned counts must reach their required counts for the button to be usable; one
        // short count disables it.
        if ((m_EXData.GetMaterialNum(eBar.iMaterial01) >= eBar.iNum01) && (m_EXData.GetMaterialNum(eBar.iMaterial02) >= eBar.iNum02) && (m_EXData.GetMaterialNum(eBar.iMaterial03) >= eBar.iNum03))
		{
			return true;
		}
		return false;
	}

	//设置图标和文本对应物品的索引
	public void SetSpriteIndex(int iNum)
	{
		mSpriteIndex = iNum;
	}
	//隐藏图标和文本对应物品
	void HideAllSprite()
	{
		m_Show01.SetActive(false);
		m_Show02.SetActive(false);
		m_Show03.SetActive(false);
	}
	//显示图标
	void ShowSprite(string spritename)
	{
		if(mSpriteIndex>2)
			return;
		switch(mSpriteIndex)
		{
		case 0:
			sprite01.spriteName = spritename;
			m_Show01.SetActive(true);
			break;
		case 1:
			sprite02.spriteName = spritename;
			m_Show02.SetActive(true);
			break;
		case 2:
			sprite03.spriteName = spritename;
			m_Show03.SetActive(true);
			break;
		}

	}
	//显示文本
	void ShowLabel(int num)
	{
		if(mSpriteIndex>2)
			return;
        ArrayList list = Client.GetUser().GetUserData().GetExchangeData().GetData();                        //取出兑换条数据
        ExchangeActivityData.Bar eBar = (ExchangeActivityData.Bar)((ExchangeActivityData.ExchangeData)list[0]).bars[mIndex];//取出对应兑换条加数据
		
		switch(mSpriteIndex)
		{
		case 0:
            // Shows owned/required; for example 3 owned of 5 needed gives 3/5.
            label01.text = m_EXData.GetMaterialNum(GetSlotMaterial(eBar))+ "/" + num;
			break;
		case 1:
            label02.text = m_EXData.GetMaterialNum(GetSlotMaterial(eBar)) + "/" + num;
			break;
		case 2:
            label03.text = m_EXData.GetMaterialNum(GetSlotMaterial(eBar)) + "/" + num;
			break;
		}
		
	}
    //取出当前显示位置对应的物品id
    private int GetSlotMaterial(ExchangeActivityData.Bar eBar)
    {
        // Skips zero ids to mirror how ShowSpriteOrLabel packs slots: for materials 0, 7 and 9,
        // slot 0 is 7 and slot 1 is 9; a slot with no material returns 0.
        int[] ids = { eBar.iMaterial01, eBar.iMaterial02, eBar.iMaterial03 };
        int slot = 0;
        foreach (int id in ids)
        {
            if (id == 0)
                continue;
            if (slot == mSpriteIndex)
                return id;
            slot++;
        }
        return 0;
    }
    //显示物品名字
    void ShowName(int num)
    {
        if (mSpriteIndex > 2)
            return;
        ArrayList list = Client.GetUser().GetUserData().GetExchangeData().GetData();                        //取出兑换条数据
        ExchangeActivityData.Bar eBar = (ExchangeActivityData.Bar)((ExchangeActivityData.ExchangeData)list[0]).bars[mIndex];//取出对应兑换条加数据
        // The name text id is the id of the material shown in this slot.
        string _strName = Client.GetLanguageById(GetSlotMaterial(eBar));
        // If no text is found, the name label keeps its previous text.
        if (_strName != null)
            mName[mSpriteIndex].GetComponent<UILabel>().text = _strName;
    }
	//刷新图标文本
    void FreshMaterial(string iMaterialName, int iMaterailNum)
    {
        // normal refreshes icon, count and name; each other type refreshes only one of them.
        if ((mFreshType == FreshType.normal) || (mFreshType == FreshType.sprite))
        {
            ShowSprite(iMaterialName);
        }
        if ((mFreshType == FreshType.normal) || (mFreshType == FreshType.label))
        {
            ShowLabel(iMaterailNum);
        }
		//更新name
		if ((mFreshType == FreshType.normal) || (mFreshType == FreshType.name))
		{
			ShowName(iMaterailNum);
		}
        // Advanced even when the type draws nothing, so the next material moves to the next slot.
        mSpriteIndex++;
    }

	//初始化兑换条
	void Init(int iIndex)
	{
		mIndex = iIndex;
		mSpriteIndex = 0;
		// Hides all three slots so a row with fewer materials leaves the extra slots hidden.
		HideAllSprite();
	}
	//显示按钮以及刷新显示图标文本
    public void ShowSpriteOrLabel(ExchangeActivityData.Bar eE, int iType)
    {
        mFreshType = iType;
        // Fetched here as well when Awake has not yet set it.
        if (m_EXData == null)
        {
            m_EXData = GetExchangeData();
        }
        if (eE.iMaterial01 != 0)
        {
            FreshMaterial(m_EXData.GetGoodsName(eE.iMaterial01), eE.iNum01);
        }
        if (eE.iMaterial02 != 0)
        {
            FreshMaterial(m_EXData.GetGoodsName(eE.iMaterial02), eE.iNum02);
        }
        if (eE.iMaterial03 != 0)
        {
            FreshMaterial(m_EXData.GetGoodsName(eE.iMaterial03), eE.iNum03);
        }
    }

    public void FreshButton()
    {
        ShowButton();
        // The button is enabled first and disabled again if any count falls short, so the result
        // reflects only the current counts.
        if (!CanClick())
        {
            HideButton();
        }
    }

	//显示兑换条
    public void ShowBar(ExchangeActivityData.Bar eE, int iIndex)
	{
		Init(iIndex);
		ShowSpriteOrLabel(eE,FreshType.normal);
		// A reward id of 0 leaves the reward icon as it was.
		if(eE.iReward != 0)
		{
			m_Reward.GetComponentInChildren<UISprite>().spriteName = m_EXData.GetRewardName(eE.iReward);
		}
		FreshButton();
	}

	//隐藏按钮
	public void HideButton()
	{
		if(IsHide == false)
		{
			m_ClickButton.GetComponent<UIImageButton>().isEnabled = false;
			IsHide = true;
		}
	}
	//显示按钮
	public void ShowButton()
	{
		if(IsHide == true)
		{
			m_ClickButton.GetComponent<UIImageButton>().isEnabled = true;
			IsHide = false;
		}
	}
    //获取兑换活动信息
    private ExchangeActivityData GetExchangeData()
    {
        return Client.GetUser().GetUserData().GetExchangeData();
    }
    //点击
    public void ClickButton()
    {
        // Sends the activity version from the first exchange entry together with this row's index.
        Client.GetIO().GameActivityExchange(((ExchangeActivityData.ExchangeData)m_EXData.GetData()[0]).ActivityVersion,mIndex);
    }
    //刷新类型
    public struct FreshType
    {
        public const int normal = 0;
        public const int label = 1;
        public const int sprite = 2;
		public const int name = 3;
    }
}
