/*
 * Keeps the exchange activities sent by the server and reports changes through a listener.
 * Depending on the packet's activity count and error code, SetExchangeActivity hides the activity,
 * tells listeners to redraw the current list, or clears mData and parses it again from the packet
 * buffer. Each parsed activity holds time ranges, two text fields and a list of bars, and each bar
 * trades up to three materials for one reward. Helper methods map material and reward codes to
 * fixed name strings and to the player's material counters.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class ExchangeActivityData
{
    /// <summary>
    /// Codes SetExchangeActivity branches on. Any other code with a nonzero count leaves mData and
    /// the listeners untouched.
    /// </summary>
    private const int ActivityErrorOK = 90009001;          // 成功
    private const int ActivityErrorNoClear = 90009002;     // 无需刷新

    /// <summary>
    /// Version from the last successful packet; it stays 0 until one arrives.
    /// </summary>
    private int m_Version;
    /// <summary>
    /// Holds ExchangeData items in packet order; its contents are replaced on each successful
    /// packet.
    /// </summary>
    private ArrayList mData = new ArrayList(); //活动数据

    //通知类型
    public enum ListenerType
    {
        All = 0,
        MaterialChange,
        Exchange,
		HideActivity
    };
    // Listener codes under Prize_Activity's names; ClientIO fires the exchange reply as 2 (Exchange).
    public enum ChangeState
    {
        active = (int)ListenerType.All, changeItem = (int)ListenerType.MaterialChange,
        exchangeItem = (int)ListenerType.Exchange, noExchange = (int)ListenerType.HideActivity,
    }
    /// <summary>
    /// The payload is mData for All after a parse or a CallShow, and null for All after a
    /// no-refresh reply and for HideActivity.
    /// </summary>
    public Listener listener = new Listener();		//监听器


    public class ExchangeData
    {
        public int ActivityVersion;			//活动版本
        public string BKIntroduction;		//背景描述
        public long AcBeginTime;			//活动开始时间
        public long AcEndTime;				//活动结束时间
        public long ExBeginTime;			//兑换活动开始时间
        public long ExEndTime;				//兑换活动结束时间
        public string GainIntroduction;		//获得说明	

        /// <summary>
        /// Bar items in buffer order.
        /// </summary>
        public ArrayList bars = new ArrayList();
    }

    /// <summary>
    /// A slot whose material is 0 matches ActivityExchangeType_Material_Null.
    /// </summary>
    public class Bar
    {
        public int iMaterial01;		//结果所需的材料1
        public int iNum01;			//材料1的数量
        public int iMaterial02;		//结果所需的材料2
        public int iNum02;			//材料2的数量
        public int iMaterial03;		//结果所需的材料3
        public int iNum03;			//材料3的数量
        public int iReward;		//换取的奖品
    }

    public class GoodsType
    {
        public const int ActivityExchangeType_Material_Null = 0;				// 材料-空格
        public const int ActivityExchangeType_Material1 = 8001;				// 材料-雪球
        public const int ActivityExchangeType_Material2 = 8002;				// 材料-雪人
        public const int ActivityExchangeType_Material3 = 8003;				// 材料-鲜花
        public const int ActivityExchangeType_Material4 = 8004;				// 材料-元宵
        public const int ActivityExchangeType_Material5 = 8005;				// 材料-月饼
        public const int ActivityExchangeType_Material6 = 8006;				// 材料-饺子
        public const int ActivityExchangeType_Material7 = 8007;				// 材料-七夕碎片
        public const int ActivityExchangeType_Material8 = 8008;				// 材料-七夕令牌
        public const int ActivityExchangeType_Material9 = 8009;				// 材料-张
        public const int ActivityExchangeType_Material10 = 8010;				// 材料-弦
        public const int ActivityExchangeType_Material11 = 8011;				// 材料-釈
        public const int ActivityExchangeType_Material12 = 8012;				// 材料-借
        public const int ActivityExchangeType_Material13 = 8013;				// 材料-助攻之徽(活动令牌)
    }

    public class RewardType
    {
        public const int ActivityExchangeType_Reward_Null = 0;					// 奖励-空格
        public const int ActivityExchangeType_Reward_1 = 9001;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_2 = 9002;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_3 = 9003;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_4 = 9004;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_5 = 9005;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_6 = 9006;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_7 = 9007;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_8 = 9008;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_9 = 9009;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_10 = 9010;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_11 = 9011;					// 奖励-百宝箱
        public const int ActivityExchangeType_Reward_12 = 9012;					// 奖励-百宝箱
    }

    public void SetExchangeActivity(Protocol.GameActivity.SynActivityData _pack)
    {
        int iActicityErrorCode = _pack.nErrorCode;

        // A zero count hides the activity unless the code is the no-refresh one. For example,
        // count 0 with code 90009002 skips this block and goes to the next check.
        if (_pack.nActivityCount == 0 && iActicityErrorCode != ActivityErrorNoClear)
        {
            listener.CallAllFun(null, (int)ListenerType.HideActivity);
            Client.ShowMsgTip(10082);
            return;
        }
        if (iActicityErrorCode == ActivityErrorNoClear)
        {
            // A no-refresh reply keeps the stored list and only tells listeners to redraw, with a
            // null payload.
            listener.CallAllFun(null, (int)ListenerType.All);
            return;
        }
        if (iActicityErrorCode == ActivityErrorOK)
        {
            // Clear refills the same list instance, so references obtained earlier from GetData
            // see the new activities.
            mData.Clear();
            m_Version = _pack.nVer;
            byte[] bufferTemp = _pack._Activity.szBuffer;
            MemClass m = new MemClass(bufferTemp);

            int count = _pack.nActivityCount;
            for (int i = 0; i < count; ++i)
            {
                ExchangeData data = new ExchangeData();
                // Field order must match the server buffer exactly: version, background text, four
                // Int64 times, gain text, then the bar count.
                data.ActivityVersion = m.getInt();
                data.BKIntroduction = m.getString();
                data.AcBeginTime = m.getInt64();
                data.AcEndTime = m.getInt64();
                data.ExBeginTime = m.getInt64();
                data.ExEndTime = m.getInt64();
                data.GainIntroduction = m.getString();

                int num = m.getInt();
                // Each bar is seven ints: three material and count pairs, then the reward code.
                for (int j = 0; j < num; ++j)
                {
                    Bar _bar = new Bar();
                    _bar.iMaterial01 = m.getInt();
                    _bar.iNum01 = m.getInt();
                    _bar.iMaterial02 = m.getInt();
                    _bar.iNum02 = m.getInt();
                    _bar.iMaterial03 = m.getInt();
                    _bar.iNum03 = m.getInt();
                    _bar.iReward = m.getInt();
                    data.bars.Add(_bar);
                }
                mData.Add(data);
            }
            listener.CallAllFun(mData, (int)ListenerType.All);
        }
    }

    public ArrayList GetData()
    {
        // Returns the live list, not a copy.
        return mData;
    }

    public void CallShow()
    {
        // Sends the stored list again with the All code, without reading any packet.
        listener.CallAllFun(mData, (int)ListenerType.All);
    }

    public int GetVersion()
    {
        return m_Version;
    }
	
	/// <summary>
	/// Unknown codes, including 0, give an empty string.
	/// </summary>
	public string GetGoodsName(int type)
	{
		switch (type)
		{
			case GoodsType.ActivityExchangeType_Material1:
			{
				return "xueqiu";
			}
			case GoodsType.ActivityExchangeType_Material2:
			{
				return "xueren";
			}			
			case GoodsType.ActivityExchangeType_Material3:
			{
				return "xianhua";
			}
			case GoodsType.ActivityExchangeType_Material4:
			{
				return "yuanxiao";
			}
			case GoodsType.ActivityExchangeType_Material5:
			{
				return "yuebing";
			}
			case GoodsType.ActivityExchangeType_Material6:
			{
				return "jiaozi";
			}			
			case GoodsType.ActivityExchangeType_Material7:
			{
				return "qijiesuipian";
			}
			case GoodsType.ActivityExchangeType_Material8:
			{
				return "qijielingpai";
			}
			case GoodsType.ActivityExchangeType_Material9:
			{
				return "zhang";
			}
			case GoodsType.ActivityExchangeType_Material10:
			{
				return "xian";
			}			
			case GoodsType.ActivityExchangeType_Material11:
			{
				return "shi";
			}
			case GoodsType.ActivityExchangeType_Material12:
			{
				return "jie";
			}
			case GoodsType.ActivityExchangeType_Material13:
			{
				return "huodonglingpai";
			}
			default:
			{
				return string.Empty;
			}
		}
	}
	
	public string GetRewardName(int type)
	{
		// All twelve reward codes share one name; any other code, including 0, gives an empty
		// string.
		switch (type)
		{
			case RewardType.ActivityExchangeType_Reward_1:
			case RewardType.ActivityExchangeType_Reward_2:
			case RewardType.ActivityExchangeType_Reward_3:
			case RewardType.ActivityExchangeType_Reward_4:
			case RewardType.ActivityExchangeType_Reward_5:
			case RewardType.ActivityExchangeType_Reward_6:
			case RewardType.ActivityExchangeType_Reward_7:
			case RewardType.ActivityExchangeType_Reward_8:
			case RewardType.ActivityExchangeType_Reward_9:
			case RewardType.ActivityExchangeType_Reward_10:
			case RewardType.ActivityExchangeType_Reward_11:
			case RewardType.ActivityExchangeType_Reward_12:
			{
				return "baoxiang";
			}
			default:
			{
				return string.Empty;
			}
		}
	}

    public int GetMaterialNum(int type)
    {
        // Only materials 1 to 5 have counters on the user flag; codes 8006 to 8013 and unknown
        // codes return 0.
        UserData.UserFlag userFlag = Client.GetUser().GetUserData().GetUserFlag();
        switch (type)
        {
            case GoodsType.ActivityExchangeType_Material1:
                {
                    return userFlag.iMaterial1;
                }
            case GoodsType.ActivityExchangeType_Material2:
                {
                    return userFlag.iMaterial2;
                }
            case GoodsType.ActivityExchangeType_Material3:
                {
                    return userFlag.iMaterial3;
                }
            case GoodsType.ActivityExchangeType_Material4:
                {
                    return userFlag.iMaterial4;
                }
            case GoodsType.ActivityExchangeType_Material5:
                {
                    return userFlag.iMaterial5;
                }
            default:
                {
                    return 0;
                }
        }
    }
}
