/*
 * Fills one stat row of a building upgrade panel: icon, name, value text, slider and the width of
 * an overlay sprite. Definition ids combine building def id and level, and each stat type 1–7 maps
 * to one column of the building table through GetNumById. SetInfoProgress shows current values
 * only. SetProgressData stores the current, next and max-level ids in fields and then calls
 * SetType, which reads them. GetHeroAddNum also reads i64DefId, so a row must be set before the
 * bonus is computed.
 */
using UnityEngine;

public class LevelUp_progress_parent : MonoBehaviour
{
    public UISprite mProgressIcon;
    public UILabel mNum;
    public UILabel MoneyName;
    public UISlicedSprite mPorgressBk;
    public UISlider mProgress;
    public UISprite mProgressAdd;
 
    /// <summary>
    /// Ids are built as building def id * 100 + level; for example, def id 1002 at level 5 gives
    /// 100205.
    /// </summary>
    long i64DefId;  // 本级类型 bid +lv
    long i64NextDefId;// 下级类型 bid +lv
    long i64MaxDefId;// 上限类型 bid +60

    UnityXmlNote GetBulidDataInDB(long defId)
    {
        UnityXmlNote _cfg = Client.GetDB().BUILDDATADB.Get(defId ) ; 
        return _cfg;
    }

    // 建筑升级时，只显示当前级别下的数值
    public void SetInfoProgress(int bulidId, int type)
    {

        BuildData.BuildBaseData data = Client.GetUser().GetUserData().GetBulidData().GetBuildData(bulidId);
        long bulidid = data.i64DefID;
        int lv = data.iLv;
        i64DefId = bulidid * 100  + lv ;

        mProgressIcon.spriteName = GetIcon(type);
        mPorgressBk.spriteName = GetProgressBk(1);
        mProgressAdd.spriteName = GetProgressBk(2);
        MoneyName.text = GetName(type);

        int HandNum = GetHandNum(i64DefId,type);
        int Num = GetNumById(i64DefId, type);
        
        // Any held amount below 1 is replaced by the table value, so the text reads "Num/Num".
        // That covers type 1, which returns -1; types 2, 6 and 7, which return 0; and types 3 and
        // 4 when empty. Type 5 keeps its real soldier count, even zero.
        if (HandNum < 1 && type != 5)
        {
            HandNum = Num;
        }
       // Hit points (type 1) ask for the Hitpoints-based bonus and damage (type 6) for the
       // Damage-based one. A non-zero bonus is appended, for example "500/500(+40)".
       int tmpAddNum = 0;
       if (type == 1)
            tmpAddNum =  GetHeroAddNum(2);
       if (type == 6)
            tmpAddNum  = GetHeroAddNum(1);
        string str = string.Empty+ HandNum + "/" + Num;
        if (tmpAddNum != 0)
           str = str + "(+" + tmpAddNum + ")";


        
        // Here the slider is always full and the overlay is set to x scale 1, while SetType scales
        // it up to 850.
        Vector3 tmpLocalScale = new Vector3(1.0f,40.0f,0.0f);
        mProgress.sliderValue = 1f; 
        mProgressAdd.transform.localScale = tmpLocalScale;
        mNum.text = str;
    }

    public int GetHeroAddNum(int iType)
    {

        int iHp = 0;
        // Uses the hero from GetFightHeroId(2). The bonus is 0 when that id is negative, when the
        // hero data is missing, or when the current level's row is missing.
        int i64_master_id = Client.GetUser().GetUserData().GetHeroData().GetFightHeroId(2);
        if (i64_master_id < 0)
        {
            return  iHp;
        }

        HeroData.HeroAllAttribute mst = Client.GetUser().GetUserData().GetHeroData().GetHeroDataById(i64_master_id);
 
        if (mst == null)
        {
            return  iHp;
        }

        
        // Reads i64DefId, so the result reflects the level stored by the last SetInfoProgress or
        // SetProgressData call.
        UnityXmlNote ub = Client.GetDB().BUILDDATADB.Get(i64DefId);

        if (ub == null)
        {
            return iHp;
        }

        // 基础值

        int addHp = 0;

        // iType 1 takes the row's Damage as the base for the skill calculation; any other value
        // takes Hitpoints.
        if (iType == 1)
            addHp = ub.GetInt("Damage");
        else
            addHp = ub.GetInt("Hitpoints");

        // The combined id is cast to int and then divided by 100 to strip the level, so 100205
        // gives 1002.
        iHp = Client.GetFightOpMap().GetComponent<FightManager>().CaleAttackByHeroAtt(i64_master_id, (int)i64DefId/100, 2, ub, 1);
        int iAddSkill = Client.GetFightOpMap().GetComponent<FightManager>().CaleAttackByHeroSkill(i64_master_id, (int)i64DefId / 100, iType, ub, addHp, 1);


        // The bonus is the attribute-based result plus the skill-based result.
        iHp += iAddSkill;

        return iHp;
    }
    //建筑物升级后，通过计算相差值，进行动态显示
     public void SetProgressData(int bulidId, int type)
    {

        BuildData.BuildBaseData data = Client.GetUser().GetUserData().GetBulidData().GetBuildData(bulidId);
        long bulidid = data.i64DefID;
        int lv = data.iLv;
        i64DefId = bulidid * 100 + lv;
        int nextLv = lv + 1;
        // The next level is capped at BUILD_MAX_LV. At max level the next id equals the current
        // id, so the gain shown is 0.
        if (nextLv > VarDef.BUILD_MAX_LV)
        {
            nextLv = VarDef.BUILD_MAX_LV;
        }
        i64NextDefId = bulidid  * 100 + nextLv;
        i64MaxDefId  = bulidid * 100 + VarDef.BUILD_MAX_LV;
        SetType(type);
    }

    // 类型设定，初始化各属性的值 type=1为 血量，=2为金矿/电，=3金库，=4水库，=5军队人口，=6攻击力，=7城墙
    public void SetType(int type)
    {

        string tmpIconName = string.Empty;
        tmpIconName = GetIcon(type);
        // (id/10000)%100 takes the two digits just above the level; for 100205, 100205/10000 = 10
        // and 10%100 = 10. When that value is 2, a type-2 row shows the type-4 icon.
        if ((i64DefId/10000) % 100 == 2 && type == 2) 
             tmpIconName  = GetIcon(4);
      
        
       
        
        mProgressIcon.spriteName = tmpIconName;
        mPorgressBk.spriteName = GetProgressBk(1);
        mProgressAdd.spriteName = GetProgressBk(2);
        MoneyName.text = GetName(type);

        int Num = GetNumById(i64DefId, type);
        int NextNum = GetNumById(i64NextDefId, type);
        int MaxNum = GetNumById(i64MaxDefId, type);

        int addNum = NextNum - Num;
        // The text reads "current/current+gain"; for example, 400 now and 450 at the next level
        // gives "400/400+50".
        string str =string.Empty+ Num + "/" + Num + "+" + addNum;
        mNum.text = str;

        float num = 0f;     
        Vector3 tmpLocalScale = new Vector3(850.0f,40.0f,0.0f);

        // Below the max-level value, the fill follows the level's last digit. Level 5 gives slider
        // 0.5 and overlay width 850*(0.5+0.1)=510. A last digit of 0 counts as 10, which gives a
        // full slider and an overlay clamped from 935 to 850.
        if (NextNum < MaxNum)
        {
            int curLv = (int)(i64DefId % 10);
            if (curLv == 0)
                curLv = 10;
            num = curLv / 10f;
            tmpLocalScale.x = 850.0f * (num +0.1f);
            if (tmpLocalScale.x > 850)
                tmpLocalScale.x = 850;
        }
        else
        {
            // Once the next level's value reaches the max-level value, the bar is drawn full.
            num = 1.0f;
            tmpLocalScale.x = 850;
        }


        mProgress.sliderValue = num; 
        mProgressAdd.transform.localScale = tmpLocalScale;
        
    }

    // 类型设定，初始化各属性的值 type=1为 血量，=2为金矿/电，=3金库，=4水库，=5军队人口，=6攻击力，=7城墙
    public int GetNumById(long defId, int type)
    {
        int iNum = 0;
        // The row is read without a null check, so callers rely on defId being present in the
        // table. Types outside 1–7 return 0.
        UnityXmlNote buildNote = GetBulidDataInDB(defId);

        switch (type)
        {
            case 1:
                iNum = buildNote.GetInt("Hitpoints");
                break;

            case 2:
                iNum = buildNote.GetInt("ResourcePer");
                break;

            case 3:
                iNum = buildNote.GetInt("MaxStoredGold");
                 break;

            case 4:
                iNum = buildNote.GetInt("MaxStoredElixir");
                break;

            case 5:
                iNum = buildNote.GetInt("HousingSpace");
                break;

            case 6:
                iNum = buildNote.GetInt("Damage");
                break;


            case 7:
                iNum = buildNote.GetInt("Bunker");
                break;

        }

        return iNum;
    }

    // 类型设定，初始化名字 type=1为 血量，=2为金矿/电，=3金库，=4水库，=5军队人口，=6攻击力，=7城墙
    private string GetName(int type)
    {
        string str = string.Empty;
       // Types 3 and 4 share one text id, as do types 5 and 7; unknown types give an empty string.
       switch(type)
        {
            case 1:
                str = Client.GetLanguageById(709);
                break;

            case 2:
                     str = Client.GetLanguageById(707);
                     break;

            case 3:
                       str = Client.GetLanguageById(706);
                     break;

            case 4:
                       str = Client.GetLanguageById(706);
                     break;

            case 5:
                       str = Client.GetLanguageById(723);
                    break;

            case 6:
                       str = Client.GetLanguageById(710);
                      break;

            case 7:
                       str = Client.GetLanguageById(723);
                       break;
        }


        return str;
    

    }
     // 进度条底图 type=1为红色，=2黄色，=3蓝色，=4红色
    private string GetProgressBk(int type)
    {
        string str = string.Empty;
       // Types 1 and 4 share a sprite. Callers use 1 for the bar background and 2 for the overlay.
       switch(type)
        {
            case 1:
                  str = "hongxietiao";
                break;

            case 2:
                    str = "huangxietiao";
                     break;

            case 3:
                     str = "lanxietiao";
                     break;

            case 4:
                     str = "hongxietiao";
                    break;


               

        }


        return str;
    

    }

   


    private string GetIcon(int type)
    {
        string str = string.Empty;
       // Types 2 and 3 share an icon, as do types 5 and 7; unknown types give an empty sprite
       // name.
       switch(type)
        {
            case 1:
                  str = "xieliang";
                break;

            case 2:
                    str = "tongqian";
                     break;

            case 3:
                     str = "tongqian";
                     break;

            case 4:
                     str = "shuijing";
                    break;

            case 5:
                     str = "renkou";
                   break;

            case 6:
                      str = "gongjili";
                    break;

            case 7:
                      str = "renkou";
                      break;

        }


        return str;
    

    }

    public int GetHandNum(long bulidId, int type)
    {
        int iNum = 0;
        // Returns the amount the player holds for a type: money for 3, coin for 4 and the total
        // soldier count for 5. Type 1 returns -1 and every other type returns 0.
        switch (type)
        {
            case 1:
                iNum = -1;
                break;

            case 2:
                break;

            case 3:
                iNum = Client.GetMoney();
                break;

            case 4:
                iNum = Client.GetCoin();
                break;

            case 5:
                iNum = Client.GetUser().GetUserData().GetSoldierData().GetAllSolierNum();
                break;

            case 6:
                break;

        }

        return iNum;

    }
}
