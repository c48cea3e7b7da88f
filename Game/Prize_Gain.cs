/*
 * Fills up to four reward slots, attribute rewards first and item rewards after them, each slot
 * showing an icon and an amount. ShowAwards expects two lists of {id, amount} arrays and closes
 * the panel at once when both are empty.
 */
using UnityEngine;
using System.Collections;
using System;
public class Prize_Gain : MonoBehaviour 
{
	public GameObject[] m_Gains;
	public GameObject[] m_ICoins;
	public GameObject[] m_ICoins2;
	public UILabel[] m_Nums;
	//--------------------------------------------
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
	void HideAll()
	{
		for(int i = 0 ; i < m_Gains.Length ; ++i)
		{
			m_Gains[i].SetActive(false);
		}
	}
	//根据id获取图标名字
	string FindSprite(int iNum)
	{
		switch(iNum)
		{
		case (int)PropertyList.PROPERTY_MONEY:
			return "tongqian";
		case (int)PropertyList.PROPERTY_GEM:
			return "shuijing";
		case (int)PropertyList.PROPERTY_EXP:
			return "exp_icon";
		case (int)PropertyList.PROPERTY_POWER:
			// This property and any unlisted id yield an empty name.
			return string.Empty;
		case (int)PropertyList.PROPERTY_GROUPEXP:
			return "gongxun";
		case (int)PropertyList.PROPERTY_BINDMONEY:
			return "yuanbao";
		}
		return string.Empty;
	}
	//根据id查询图标名字
	string FindSprite2(int iNum)
	{
        return Client.GetUser().GetUserData().GetExchangeData().GetGoodsName(iNum);
	}
	//显示奖励列表
	public void ShowAwards(params ArrayList[] aAwards)
	{
		HideAll();//全部隐藏
		if(aAwards[0].Count <=0 && aAwards[1].Count <=0)//如果没有奖励直接退出
		{
			ClickClose();
			return;
		}
		int num = 0;
		// num ends at the number of attribute rewards shown, at most 4, and the item loop
		// continues from that slot: 3 attributes and 2 items fill slots 0 to 3 and the second item
		// is dropped.
		for(; num < aAwards[0].Count ; ++num)//逐个显示属性奖励列表
		{
			if(num > 3)//最多显示4个
				break;
			int[] iValue = (int[])aAwards[0][num];
			string st = FindSprite(iValue[0]);//获取图标名字
			// An empty sprite name only sets the amount and leaves the slot's icon objects as they
			// were.
			if(st!=string.Empty)
			{
				m_ICoins[num].GetComponent<UISprite>().spriteName = st;//显示icon
				m_ICoins[num].SetActive(true);
				m_ICoins2[num].SetActive(false);
			}
			m_Nums[num].text = iValue[1].ToString();//刷新label
			m_Gains[num].SetActive(true);//显示父类
		}
		for(int j = 0; j < aAwards[1].Count ; ++j)//奖励物品列表
		{
			if(num + j > 3)
				break;
			int[] iValue = (int[])aAwards[1][j];
			string st = FindSprite2(iValue[0]);
			if(st!=string.Empty)
			{
				m_ICoins2[num+j].GetComponent<UISprite>().spriteName = st;
				m_ICoins2[num+j].SetActive(true);
				m_ICoins[num+j].SetActive(false);
			}
			m_Nums[num+j].text = iValue[1].ToString();
			m_Gains[num+j].SetActive(true);
		}
	}
	//面板显示
	public void OnPanelShow()
	{
	}
	//关闭面板
	public void ClickClose()
	{
		Client.HidePanel("huanqujiangli");
	}
}
