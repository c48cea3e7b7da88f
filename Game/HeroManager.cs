/*
 * Drives the client's hero features: swapping, hiring, resetting the hire queue, work posts,
 * equipment upgrades, practice slots, pills and skill levels. Each feature follows the same round
 * trip. A public request method has PackBuild build a packet and sends it. The matching ack
 * handler registered in Start casts the reply body, changes the shared HeroData only when the
 * error code equals one specific value, and shows a tip for the code. Separately, the Back methods
 * are registered as HeroData listeners keyed by BigType and refresh whichever UI panels
 * Client.Find locates by name. The class also caches the sincerity value pushed through UserData.
 */
using UnityEngine;

public class HeroManager : MonoBehaviour {
    /// <summary>
    /// Holds a cached copy of the last value SetSincerityValue received; it stays 0 until a push
    /// arrives.
    /// </summary>
    long iSincerityValue = 0;

    /// <summary>
    /// Some ack handlers reset these ids to 0 whatever their outcome: the fire reply resets
    /// iNowShowHeroId, and the skill level-up reply resets both ids.
    /// </summary>
    public int iNowShowHeroId = 0;
    public int iStudySkillId = 0;

	// Use this for initialization
	void Start () {
        // All registration happens here, in Unity's Start, so none of this class's handlers or
        // refresh callbacks are wired before Start has run.
        GetHeroData().HeroDataListener.AddListener(BackEmployHero, (int)HeroData.BigType.BigType_EmployHero);
        GetHeroData().HeroDataListener.AddListener(BackBackFireHero, (int)HeroData.BigType.BigType_Fire);
        GetHeroData().HeroDataListener.AddListener(BackIntensifyHeroEquip, (int)HeroData.BigType.BigType_HeroIntensifyEquip);
        GetHeroData().HeroDataListener.AddListener(BackHeroPractice, (int)HeroData.BigType.BigType_Practice);
        GetHeroData().HeroDataListener.AddListener(BackHeroUseDrug, (int)HeroData.BigType.BigType_HeroUseDrug);
        GetHeroData().HeroDataListener.AddListener(BackHeroSkillLevelUp, (int)HeroData.BigType.BigType_HeroSkillLevelUp);
        GetHeroData().HeroDataListener.AddListener(BackBuyDrug, (int)HeroData.BigType.BigType_BuyDrug);
        GetHeroData().HeroDataListener.AddListener(SetHeroResetTime, (int)HeroData.BigType.BigType_HeroTip);
        GetHeroData().HeroDataListener.AddListener(BackCancelHeroPractice, (int)HeroData.BigType.BigType_CancelPractise);
        GetHeroData().HeroDataListener.AddListener(BackSetHeroWork, (int)HeroData.BigType.BigType_SetWork);
        // Sincerity arrives through UserData rather than HeroData and is cached by
        // SetSincerityValue.
        Client.GetUser().GetUserData().UserDataListener.AddListener(SetSincerityValue, (int)UserData.BigType.BigType_Sincerity);



        #region Hero
        // Each ack id maps to one handler, except the two reset ids, which share
        // GetHero_resethero_ack; that handler tells them apart by body type.
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_EXCHANGEHERO_ACK, GetHero_exchangehero_ack);//交换英雄
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_EMPLOYHERO_ACK, GetHero_employhero_ack);//招募英雄
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_HEROUPDATERESET_ACK, GetHero_resethero_ack);//重置英雄
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_RESETHERO_ACK, GetHero_resethero_ack);
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_FIREHERO_ACK, GetHero_firehero_ack);//遣返英雄
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_SETHEROWORK_ACK, GeHero_setherowork_ack);//设置英雄岗位
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_INTENSIFYHEROEQUIP_ACK, GetHero_intensifyheroequip_ack);//强化英雄装备
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_HEROPRACTICE_ACK, GetHero_heropractice_ack);//英雄修炼
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_CANCELHEROPRACTICE_ACK, GetHero_cancelheropractice_ack);//取消英雄修炼
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_HEROUSEDRUG_ACK, GetHero_herousedrug_ack);//英雄使用丹药
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.HERO_HEROSKILLLEVELUP_ACK, GetHero_heroskilllevelup_ack);//英雄技能升级
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_BUYDRUG_ACK, GetHero_buydrug_ack);//购买丹药
        Client.GetIO().AddCallBack(Protocol._MESSAGE_ID.USER_ADDHEROPRACTICE_ACK, GetHero_addheropractice_ack);//增加英雄修炼槽位
        #endregion
    }

    /// <summary>
    /// The data must be a boxed long, because the unboxing cast throws for any other type, even a
    /// boxed int. Each panel found by name gets the new value, and panels that are not found are
    /// skipped.
    /// </summary>
    public void SetSincerityValue(object _data)
    {
        iSincerityValue = (long)_data;

        if(Client.Find("CallHeroUI"))
        {
            Client.Find("CallHeroUI").GetComponent<CallHeroUI>().SetSincerity(iSincerityValue);
        }

        if(Client.Find("ChagneHeroUI"))
        {
            Client.Find("ChagneHeroUI").GetComponent<ChagneHeroUI>().SetSincerity(iSincerityValue);
        }
    }

    public void SetHeroResetTime(object _data)
    {
        // The data must be a boxed int. Only CallHeroUI is updated, and nothing happens if it is
        // not found.
        int _data2 = (int)_data;
        if(Client.Find("CallHeroUI") != null)
        {
            Client.Find("CallHeroUI").GetComponent<CallHeroUI>().SetCoolTime(_data2);
        }
    }

    public long GetSincerityValue()
    {
        return iSincerityValue;
    }

    //----------------*----*----------------//
    private HeroData GetHeroData()
    {
        // Goes through the global client on every call, so each handler works on whatever HeroData
        // the current user data holds.
        return Client.GetUser().GetUserData().GetHeroData();
    }

    //---------------*-----*-----------------//
    //ExchangeHero 换

    /// <summary>
    /// 交换英雄
    /// </summary>
    /// <param name="_defid">英雄defid</param>
    public void ExchangeHero(int _defid)
    {
        Protocol.Hero.Hero_exchangehero _exchangehero = PackBuild.GetPackBuild().GetHero_exchangehero(_defid);
        // As with every request in this class, nothing changes locally until the reply arrives.
        Client.GetIO().SendIoMsg(_exchangehero.nMsgID, _exchangehero);
    }

    /// <summary>
    /// 交换英雄回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_exchangehero_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_exchangehero_ack Data = (Protocol.Hero.Hero_exchangehero_ack)_data.body;

        // The new hero is added locally only when the code is 90006111. The hero icons are cleared
        // and a tip is shown for any code.
        if (Data.nErrorCode == 90006111)
        { 
            GetHeroData().AddHeroData(Data.nHeroID, Data.nDefId);
        }

        if(Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().DeleteAllHeroIcon();
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 交换英雄后回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackExchangeHero(object _data)
    {

    }

    //------------------***---------------------//
    //EmployHero 招募

    /// <summary>
    /// 点击招募英雄
    /// </summary>
    /// <param name="_index">队列下标</param>
    public void EmployHero(int _index)
    {
        // _index picks an entry in the hire queue, not a hero id; the reply carries it back as
        // nIndex.
        Protocol.Hero.Hero_employhero _employhero = PackBuild.GetPackBuild().GetHero_employhero(_index);
        Client.GetIO().SendIoMsg(_employhero.nMsgID, _employhero);
    }

    /// <summary>
    /// 招募英雄回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_employhero_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_employhero_ack Data = (Protocol.Hero.Hero_employhero_ack)_data.body;

        // On code 90006121, the queue entry at Data.nIndex is updated before the hero itself is
        // added. Any other code leaves HeroData unchanged but still clears the icons and shows the
        // tip.
        if (Data.nErrorCode == 90006121)
        {
            GetHeroData().AddHeroUpdateQueue(Data.nIndex, Data.nHeroDefID, 1);

            GetHeroData().AddHeroData(Data.nHeroID, Data.nHeroDefID);
        }

        if(Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().DeleteAllHeroIcon();
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 招募英雄后回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackEmployHero(object _data)
    {
        // Ignores its argument and rebuilds both the hire panel and the hero list when they are
        // found.
        if(Client.Find("CallHeroUI") != null)
        {
            Client.Find("CallHeroUI").GetComponent<CallHeroUI>().SetCallHeroData();
        }

        if(Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().SetHeroList();
        }
    }

    //------------------------*--------------------------------//
    //重置英雄主动推计时

    /// <summary>
    /// 请求重置英雄主动推计时
    /// </summary>
    public void ResetHero()
    {
        // Takes no arguments. Either of the two reset messages registered in Start may bring the
        // answer.
        Protocol.Hero.Hero_resethero Data = PackBuild.GetPackBuild().GetHero_resethero();
        Client.GetIO().SendIoMsg(Data.nMsgID, Data);
    }

    /// <summary>
    /// 英雄该表时间回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_resethero_ack(IODefine.BodyData _data)
    {
        // The reply 80706 carries only its code; the push 80721 brings the time and the list.
        if (_data.body is Protocol.Hero.Hero_resethero_ack)
        {
            Client.ShowMsgTip(((Protocol.Hero.Hero_resethero_ack)_data.body).nErrorCode);
            return;
        }
        // A body of any other type makes this cast throw InvalidCastException.
        Protocol.Hero.Hero_heroupdatereset_ack Data = (Protocol.Hero.Hero_heroupdatereset_ack)_data.body;

        Client.print("time = "+Data.nTm+",id=" + Data._HeroDefID);

        // The timer is stored before the queue is rebuilt from Data._HeroDefID.szBuffer.
        GetHeroData().SetHeroTim(Data.nTm);

        GetHeroData().RrsetHeroUpdateQueue(Data._HeroDefID.szBuffer);
    }

    /// <summary>
    /// 重置英雄主动推计时回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackResetHero(object _data)
    {

    }

    //-------------------*----------*-------------------//
    //设置英雄岗位

    /// <summary>
    /// 设置英雄岗位
    /// </summary>
    /// <param name="_id">英雄ID</param>
    public void SetHeroWork(int _id)
    {
        // Only the hero id is passed to PackBuild for this request.
        Protocol.Hero.Hero_setherowork Data = PackBuild.GetPackBuild().GetHero_setherowork(_id);

        Client.GetIO().SendIoMsg(Data.nMsgID, Data);
    }

    /// <summary>
    /// 发送英雄岗位回包
    /// </summary>
    /// <param name="_data"></param>
    public void GeHero_setherowork_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_setherowork_ack Data = (Protocol.Hero.Hero_setherowork_ack)_data.body;

        // On code 90006141, the hero's existing post is reset first, and then a post of type -1 is
        // recorded for the same hero.
        if (Data.nErrorCode == 90006141)
        {
            GetHeroData().ResetHeroWork(Data.nHeroId);
            GetHeroData().AddHeroWork(Data.nHeroId, -1);
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 英雄岗位设置成功后回调
    /// </summary>
    /// <param name="_data">英雄岗位数据</param>
    public void BackSetHeroWork(object _data)
    {
        // The listener data must be a HeroData.HeroWorkData. Its hero id and type go to the
        // attribute sub-panel of HeroUI.
        HeroData.HeroWorkData _workdata = (HeroData.HeroWorkData)_data;

        int iHeroID = _workdata.iHeroID;
        int workType = _workdata.iType;

        if(Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().mAttribute.GetComponent<HeroUI_attributeUI>().BackSetHeroWork(iHeroID, workType);
        }
    }

    //--------------------*----------*-----------------------//
    //遣返英雄

    /// <summary>
    /// 遣返英雄
    /// </summary>
    /// <param name="_id">英雄ID</param>
    public void FireHero(int _id)
    {
        Protocol.Hero.Hero_firehero _fire = PackBuild.GetPackBuild().GetHero_firehero(_id);
        Client.GetIO().SendIoMsg(_fire.nMsgID, _fire);
    }

    /// <summary>
    /// 遣返英雄回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_firehero_ack(IODefine.BodyData _data)
    {
        // On code 90006151, the hero is removed from HeroData. iNowShowHeroId is reset to 0 after
        // the tip, for every code.
        Protocol.Hero.Hero_firehero_ack Data = (Protocol.Hero.Hero_firehero_ack)_data.body;

        if (Data.nErrorCode == 90006151)
        {
            GetHeroData().CutHeroData(Data.nHeroId);
        }

        Client.ShowMsgTip(Data.nErrorCode);

        this.iNowShowHeroId = 0;
    }

    public void BackBackFireHero(object _data)
    {
        // Refreshes only the hero list; the listener argument is ignored.
        if(Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().SetHeroList();
        }
    }

    //--------------***********---------------//
    //强化英雄装备

    /// <summary>
    /// 强化英雄装备
    /// </summary>
    /// <param name="_id">英雄ID</param>
    /// <param name="_equipid">装备defid</param>
    public void IntensifyHeroEquip(int _id,int _equipid)
    {
        Protocol.Hero.Hero_intensifyheroequip _equip = PackBuild.GetPackBuild().GetHero_intensifyheroequip(_id, _equipid);
        Client.GetIO().SendIoMsg(_equip.nMsgID, _equip);
    }

    /// <summary>
    /// 强化英雄装备回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_intensifyheroequip_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_intensifyheroequip_ack Data = (Protocol.Hero.Hero_intensifyheroequip_ack)_data.body;

        // On code 90006161, the hero's equipment record is set from nEquipID.
        if (Data.nErrorCode == 90006161)
        {
            GetHeroData().SetHeroEquipData(Data.nHeroId, Data.nEquipID);
        }
        else
        {
            Client.ShowMsgTip(Data.nErrorCode);
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 强化英雄装备回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackIntensifyHeroEquip(object _data)
    {
        // The data is the hero id as a boxed int. IntensifyUI, when found, is switched back to
        // index 0.
        int _heroId = (int)_data;

        if(Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().mEquipment.GetComponent<HeroUI_equipmentUI>().SetHeroEquipmentData(_heroId);
        }

        if(Client.Find("IntensifyUI") != null)
        {
            Client.Find("IntensifyUI").GetComponent<IntensifyUI>().SetIndexShow(0);
        }
    }

    //-------------************-------------//
    //修炼

    /// <summary>
    /// 进行修炼
    /// </summary>
    /// <param name="_id">英雄ID</param>
    public void HeroPractice(int _id,int _type)
    {
        Protocol.Hero.Hero_heropractice _practice = PackBuild.GetPackBuild().GetHero_heropractice(_id,_type);
        Client.GetIO().SendIoMsg(_practice.nMsgID, _practice);
    }

    /// <summary>
    /// 进行修炼回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_heropractice_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_heropractice_ack Data = (Protocol.Hero.Hero_heropractice_ack)_data.body;

        if (Data.nErrorCode == 90006171)
        {
            // The slot is whichever one GetEmptyPractice returns when the reply arrives, not one
            // chosen at request time.
            int _index = GetHeroData().GetEmptyPractice();
            GetHeroData().AddHeroPractice(Data.nID, Data.nTm, Data.nType,_index);
        }

        Client.ShowMsgTip(Data.nErrorCode);

    }

    /// <summary>
    /// 进行修炼之后说回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackHeroPractice(object _data)
    {
        // Tells the exercise sub-panel that a slot was filled, whatever the listener data holds.
        if (Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().mIntensify.GetComponent<HeroUI_exerciseUI>().BackAddSite();
        }
    }

    //---------------****************-------------//
    //取消修炼

    /// <summary>
    /// 取消修炼
    /// </summary>
    /// <param name="_id">英雄ID</param>
    public void CancelHeroPractice(int _id)
    {
        Protocol.Hero.Hero_cancelheropractice _practice = PackBuild.GetPackBuild().GetHero_cancelheropractice(_id);
        Client.GetIO().SendIoMsg(_practice.nMsgID, _practice);
    }

    /// <summary>
    /// 取消修炼回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_cancelheropractice_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_cancelheropractice_ack Data = (Protocol.Hero.Hero_cancelheropractice_ack)_data.body;

        // Cancels the practice locally without checking the error code, and shows a tip for
        // whatever code arrived.
        GetHeroData().CancleHeroPractice(Data.nID);

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 取消修炼之后说回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackCancelHeroPractice(object _data)
    {
        if (Client.Find("HeroUI") != null)
        {
            // The data is unboxed as an int and handed to CancelExercise.
            Client.Find("HeroUI").GetComponent<HeroUI>().mIntensify.GetComponent<HeroUI_exerciseUI>().CancelExercise((int)_data);
        }
    }

    //---------------------*************-----------------------------//
    //英雄使用丹药

    /// <summary>
    /// 给英雄使用丹药
    /// </summary>
    public void HeroUseDrug(int _id,int _drugid)
    { 
        Protocol.Hero.Hero_herousedrug _drug = PackBuild.GetPackBuild().GetHero_herousedrug(_id, _drugid);
        Client.GetIO().SendIoMsg(_drug.nMsgID, _drug);
    }

    /// <summary>
    /// 英雄使用丹药回调
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_herousedrug_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_herousedrug_ack Data = (Protocol.Hero.Hero_herousedrug_ack)_data.body;

        // On code 90006191, HeroData records the pill use for hero nID; other codes change
        // nothing.
        if (Data.nErrorCode == 90006191)
        {
            GetHeroData().UsedDrug(Data.nID,Data.nDrugID);
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 英雄使用丹药后回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackHeroUseDrug(object _data)
    {
        // The data must be a boxed int; it becomes the exercise panel's argument.
        int _data2 = (int)_data;

        if(Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().mIntensify.GetComponent<HeroUI_exerciseUI>().SetExerciseData(_data2);
        }
    }

    //------------------&&&&&&&&-----------------------//
    //英雄技能升级

    /// <summary>
    /// 请求修改
    /// </summary>
    /// <param name="_id">英雄ID</param>
    /// <param name="_skillid">技能ID</param>
    public void HeroSkillLevelUp(int _id,int _skillid)
    {
        Protocol.Hero.Hero_heroskilllevelup _skill = PackBuild.GetPackBuild().GetHero_heroskilllevelup(_id, _skillid);
        Client.GetIO().SendIoMsg(_skill.nMsgID, _skill);
    }

    /// <summary>
    /// 英雄技能升级回包
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_heroskilllevelup_ack(IODefine.BodyData _data)
    {
        Protocol.Hero.Hero_heroskilllevelup_ack Data = (Protocol.Hero.Hero_heroskilllevelup_ack)_data.body;

        // Both ids are cleared before the error code is checked, so they reset even when the
        // level-up fails.
        this.iNowShowHeroId = 0;
        this.iStudySkillId = 0;

        if (Data.nErrorCode == 90006201)
        {
            GetHeroData().SkillLvUp(Data.nID,Data.nSkillID);
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 英雄技能升级后回调
    /// </summary>
    /// <param name="_data"></param>
    public void BackHeroSkillLevelUp(object _data)
    {
        int _data2 = (int)_data;

        if (Client.Find("HeroUI") != null)
        {
            Client.Find("HeroUI").GetComponent<HeroUI>().mSkill.GetComponent<HeroUI_skillUI>().SetHeroSkill(_data2);
        }
    }

    /// <summary>
    /// 增加英雄修炼槽位
    /// </summary>
    public void AddSite()
    {
        // Carries no arguments; the index of the new slot is worked out locally when the reply
        // comes.
        Protocol.User.addheropractice _data = PackBuild.GetPackBuild().GetAddheropracticePack();
        Client.GetIO().SendIoMsg(_data.nMsgID, _data);
    }

    public void GetHero_addheropractice_ack(IODefine.BodyData _data)
    {
        Protocol.User.addheropractice_ack Data = (Protocol.User.addheropractice_ack)_data.body;

        // The new slot's index is the current number of practice entries. With slots 0, 1 and 2
        // stored, the new slot gets 3. It is added empty, with hero, time and type all 0. The
        // index is unused only when the existing indices run from 0 to count-1.
        if (Data.nErrorCode == 90001120)
        {
            int _index = GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroPracticeData.dHeroPracticeDataMap.Count;
            GetHeroData().AddHeroPractice(0, 0, 0, _index);
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    /// <summary>
    /// 购买丹药
    /// </summary>
    /// <param name="defId">丹药defID</param>
    /// <param name="count">数量</param>
    public void BuyDrug(int defId,int count)
    {
        Protocol.User.buydrug _data = PackBuild.GetPackBuild().GetBuydrugPack(defId, count);
        Client.GetIO().SendIoMsg(_data.nMsgID, _data);
    }

    /// <summary>
    /// 购买丹药回调
    /// </summary>
    /// <param name="_data"></param>
    public void GetHero_buydrug_ack(IODefine.BodyData _data)
    {
        Protocol.User.buydrug_ack Data = (Protocol.User.buydrug_ack)_data.body;

        // On code 90001130, the pills are added and the purchase panel is hidden. Other codes
        // leave the panel open and only show the tip.
        if (Data.nErrorCode == 90001130)
        {
            GetHeroData().AddHeroDrug(Data.nDefId, Data.nCount);

            Client.HidePanel("HeroUI_BuyDan");
        }

        Client.ShowMsgTip(Data.nErrorCode);
    }

    public void BackBuyDrug(object _data)
    {
        // Looks up the exercise panel by its own name, whereas the other exercise callbacks reach
        // it through HeroUI.
        if (Client.Find("HeroUI_exerciseUI") != null)
        {
            Client.Find("HeroUI_exerciseUI").GetComponent<HeroUI_exerciseUI>().SetDrugData();
        }
    }

    //----------------#####-----------------------------//
    //全局接口

    /// <summary>
    /// 添加经验
    /// </summary>
    /// <param name="_id">英雄id</param>
    /// <param name="_exp">经验</param>
    public void AddHeroExp(int _id, int _exp)
    {
    }

    public void BackAddHeroExp(object _data)
    { 
        
    }

    /// <summary>
    /// 是否可扣费
    /// </summary>
    /// <returns></returns>
    public bool CanMoney()
    {
        // Returns true unconditionally, as do CanGold, CanQueue and CanQuality.
        return true;
    }

    /// <summary>
    /// 是否可扣钻石
    /// </summary>
    /// <returns></returns>
    public bool CanGold()
    {
        return true;
    }

    /// <summary>
    /// 是否可用排队
    /// </summary>
    /// <returns></returns>
    public bool CanQueue()
    {
        return true;
    }

    /// <summary>
    /// 判断品质
    /// </summary>
    /// <param name="iQuality"></param>
    /// <returns></returns>
    public bool CanQuality(int iQuality)
    {
        return true;
    }
}
