/*
 * Runs one battle. It loads the defending buildings of a PvE or PvP map and spawns attacking or
 * defending soldiers. Each fighter is registered under an incrementing id and its group, and the
 * manager counts how many defenders and attackers remain. It picks targets by air or ground
 * ability, favourite types and distance. It runs pathfinding through a shared OptimizeAStar that
 * is ticked each frame and answers through OnFindPathEnd. Attack and HP values are raised by hero
 * attributes and skills. Deaths lower the counters, update the star progress and end the fight
 * through BlanceFight. Start must have cached the map and database references before
 * InitBuildFight runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FightManager : MonoBehaviour 
{
	/// <summary>
	/// Parent transform for every loaded building and soldier prefab, cached in Start.
	/// </summary>
	private GameObject mGame;
	private MapManager m_pMapMgr;
	/// <summary>
	/// Incremented in InitFight and not reset by InitFightManager, so ids keep rising across fights
	/// run by the same manager.
	/// </summary>
	private int m_FightIdIndex;
	/// <summary>
	/// Total defender count, fixed by InitDefenseCount once all buildings exist; it is the
	/// denominator of the progress percentage.
	/// </summary>
	private int m_iAllDefenseCount;
	/// <summary>
	/// Live defenders, excluding walls and traps; raised by InitFight and lowered by OnFighterDead.
	/// </summary>
	private int m_iCurDefenseCount;
	/// <summary>
	/// Set when the main building dies; it changes the star thresholds in SetFightProgress.
	/// </summary>
	private bool m_bMainBuildDead;
	private int m_iAllAttackCount;
	/// <summary>
	/// Remaining attackers; starts at the value given to SetAllAttackCount, and reaching zero ends
	/// the fight.
	/// </summary>
	private int m_iCurAttackCount;
	private MapEnableShow m_pMapEnableShow;
	protected int iFightState;
    /// <summary>
    /// Four entries, one for each FightSubLifeColorType constant 0 to 3.
    /// </summary>
    public Color[] FightSubLifeColor=new Color[4];
    
	/// <summary>
	/// These structs hold only int constants and act as enums; FightData keeps plain ints that are
	/// compared against them.
	/// </summary>
	public struct FightState
	{
	public const int START=1;
	public const int READY=2;
	public const int FIGHTING=3;
	public const int BLANCE=4;
	public const int FLISH=5;
	};
	public struct FightGroup
	{
	public const int ATTACK=1;
	public const int DEFENSE=2;
	};
	public struct FighterType
	{
	public const int BUILD=1;
	public const int SOLDIER=2;
	};
	/// <summary>
	/// InitFight starts every fighter at LIVF (0); the target and balance code treat any other
	/// value as dead.
	/// </summary>
	public struct FighterDead
	{
	public const int LIVF=0;
	public const int DEAD=1;
	};
	public struct FightSubLifeColorType
	{
	public const int ATTACKADD=0;
	public const int ATTACKSUB=1;
	public const int DEFENSEADD=2;
	public const int DEFENSESUB=3;
	};
	public struct Canfly
	{
	public const int YES=1;
	public const int No=2;
	};
	public struct AirOrGround
	{
	
	public const int GROUND=1;
	public const int AIR=2;
	};
	public struct AirTargets
	{
	public const int YES=1;
	public const int NO=0;
	};
	public struct GroundTargets
	{
	public const int YES=1;
	public const int No=0;
	};
	public struct CaleType
	{
	public const int ATT=1;
	public const int HP=2;
	};
	/// <summary>
	/// Stays -1 until InitBuildFight runs, and is passed to EndMap when the fight is balanced.
	/// </summary>
	private int m_iCurMapId=-1;
	/// <summary>
	/// Soldier totals keyed by definition id, filled by SetCutSoliderDic.
	/// </summary>
	private Dictionary<long,SoldierData.UserSoldier> CutSoldierDataList=
		new Dictionary<long, SoldierData.UserSoldier>();
	private UnityXml BUILDDATADB;
	private UnityXml CHARACTERSR;
	/// <summary>
	/// Registry of fighters by fight id; OnFindPathEnd routes path results through it, and
	/// BlanceFight and ClearFight walk it.
	/// </summary>
	private Dictionary<int,YtFight> m_FightMap=new Dictionary<int, YtFight>();
	/// <summary>
	/// Fighter lists per group (ATTACK or DEFENSE); target searches and OnWallDead scan these
	/// lists.
	/// </summary>
	private Dictionary<int,ArrayList> m_FightGroupInMap=new Dictionary<int, ArrayList>();

	public BuildWall buildWall=new BuildWall();

	private OptimizeAStar m_pAStar=new OptimizeAStar();
	///一开始战斗时候调用
	private void Start()
	{
		// Start only caches references, and InitBuildFight, AddBuildData and CreateBuild depend on
		// them being set.
		mGame=Client.GetFightGame();
		m_pMapMgr=Client.GetFightOpMap().GetComponent<MapManager>();
		BUILDDATADB=Client.GetDB().BUILDDATADB;
		CHARACTERSR=Client.GetDB().CHARACTERSR;	
		m_pMapEnableShow=Client.GetFightMapEnableShow().GetComponent<MapEnableShow>();
		
	}

	private void Update ()
	{
		// Ticks the pathfinder every frame so queued FindPath requests make progress; GetAStar
		// rebuilds it if FlishFight cleared it.
		if(GetAStar()!=null)
		{
			GetAStar().Update();
		}
	}

    /// <summary>
    /// Packs a favourite entry as type*1000 + sub-type. For example, type 2 with sub-type 15 gives
    /// 2015; GetFighterType returns 2015/1000 = 2 and GetFavoiteType returns 2015%1000 = 15.
    /// Sub-types must stay below 1000 for this split to work.
    /// </summary>
    public static int GetFavoiteId(int iType, int iFightType)
    {
        return iType * 1000 + iFightType;
    }
    public static int GetFighterType(int iFavoiteId)
    {
        return iFavoiteId / 1000;
    }
    public static int GetFavoiteType(int iFavoiteId)
    {
        return iFavoiteId % 1000;
    }

	/// <summary>
	/// Creates the pathfinder lazily, so after FlishFight or OnDestroy nulls it, the next call
	/// starts a fresh instance.
	/// </summary>
	public OptimizeAStar GetAStar()
	{
        if (m_pAStar == null)
        {
            m_pAStar = new OptimizeAStar();
        }
		return m_pAStar;
	}

    public HeroData GetHeroData()
    {
        return Client.GetUser().GetUserData().GetHeroData();
    }
	
	/// <summary>
	/// The fight id travels with the request so the result can be handed back to the same fighter
	/// in OnFindPathEnd.
	/// </summary>
	public void FindPath(int iFightId,Point pStart, Point pEnd)
	{
        GetAStar().FindPath(iFightId,GetMapManger().m_AStarMap, pStart, pEnd);
	}

    /// <summary>
    /// Receives the finished path as an untyped object; if the fighter has left m_FightMap in the
    /// meantime, the result is dropped.
    /// </summary>
    public void OnFindPathEnd(object PClassFindPathEnd)
    {
        OptimizeAStar.ClassFindPathEnd pEnd = (OptimizeAStar.ClassFindPathEnd)PClassFindPathEnd;
        if (m_FightMap.ContainsKey(pEnd.m_iId))
        {
            m_FightMap[pEnd.m_iId].OnFindPathEnd(pEnd.m_aPath);
        }
    }

	public MapManager GetMapManger()
	{
		return m_pMapMgr;
	}
	public BuildWall GetBuildWall()
	{
		return buildWall;
	}

    public Point PosToAStarUntil(Vector3 vPos,int iWidth,int iLandWidth)
	{
		return GetMapManger().PosToAStarUntil(vPos,iWidth,iLandWidth);
	}

	/*
	 	获取总伤血跟攻击力。
	 */
	public int CaleAttackAndHp(long i64DefId,int iGroup,int iFighterType,int iDamage,int iCaleType,UnityXmlNote pNpde)
	{
		// Result is base damage plus the hero attribute bonus plus the hero skill bonus. For the
		// DEFENSE group the hero and unit ids stay 0, and both helpers look up the opponent's
		// fight hero instead.
		int iCalt=iDamage;
		int iHeroId=0;
		int iSoldierId=0;
		if(iGroup==FightGroup.ATTACK)
		{
			// Soldiers and buildings both use the attacking hero; the two branches differ only in
			// how the unit id is taken from i64DefId.
			if(iFighterType==FighterType.SOLDIER)
			{
				iHeroId=GetHeroData().GetFightHeroId(FightGroup.ATTACK);
				iSoldierId=(int)SoldierData.GetSoldierDefId(i64DefId);
			}else{
				iHeroId=GetHeroData().GetFightHeroId(FightGroup.ATTACK);
				iSoldierId=(int)BuildData.GetNoLvBuildID(i64DefId);
			}
		}
        // The skill bonus is computed from the unmodified base damage, before the attribute bonus
        // is added, so the two bonuses do not compound.
        int iAtkForSkill = CaleAttackByHeroSkill(iHeroId, iSoldierId, iCaleType, pNpde, iCalt, iGroup);
		iCalt+=CaleAttackByHeroAtt(iHeroId,iSoldierId,iCaleType,pNpde,iGroup);
        iCalt += iAtkForSkill;
		return iCalt;
	}
	
	//英雄加成攻击力
	public int CaleAttackByHeroAtt(int iHeroId, int i64DefId, int iCaleType, UnityXmlNote pNode, int iGroup)
	{
		//查找英雄
		float fVal=0;
        HeroData.HeroAllAttribute pHero;
        // Attackers use the player's chosen fight hero; any other group uses the opponent's hero
        // from map data.
        if (iGroup == FightGroup.ATTACK)
        {
            pHero = GetHeroData().GetHeroDataById(iHeroId);
        }
        else {
            pHero = Client.GetUser().GetUserData().GetMapData().GetOtherFightHero();
        }
		
		if(pHero!=null)
		{
			//检查这个英雄是否为爱好的兵种或主城。
			if(i64DefId==pHero.iHobbyId1 || 
			   i64DefId==pHero.iHobbyId2 || 
			   i64DefId==pHero.iHobbyId3)
			{
				if(iCaleType==CaleType.ATT)
				{
					// Percentage of the hero's total attack plus equipment attack. For example,
					// Heroact 10 with 300 + 100 attack gives 10*400*0.01 = 40. The float is
					// truncated to an int on return.
					fVal=(float)GetHeroact(pNode)*(float)(pHero.iAllATK+pHero.iAllEquipATK)* 0.01f;
				}else{
					// The HP case uses the same formula with Herohp and the hero's HP plus
					// equipment HP.
					fVal=(float)GetHeroHp(pNode)*(float)(pHero.iAllHP+pHero.iAllEquipHP)* 0.01f;
				}
			}
		}
		
		return (int)fVal;
	}

    /*
     * 玩家技能效果计算 
     * 计算流程：1、判断本次攻击是否属于技能目标；2、获取技能数值、类型和几率系数
     * 3、计算增加或降低的数值
     */
    public int CaleAttackByHeroSkill(int iHeroId, int i64DefId, int iCaleType, UnityXmlNote pNode, int iCurDamage,int iGroup)
    {
        float allAtk = 0;
        int iSufficiency = 0;

        float skillAllAtk = 0;

        HeroData.HeroAllAttribute heroAll;
        if (iGroup == FightGroup.ATTACK)
        {
            heroAll = GetHeroData().GetHeroDataById(iHeroId);
        }
        else {
            heroAll = Client.GetUser().GetUserData().GetMapData().GetOtherFightHero();
        }        

        // A missing hero, a missing skill map or an empty skill list each give a bonus of 0.
        if (null == heroAll)
        {
            return (int)skillAllAtk;
        }        
        HeroData.HeroSkillDataMap hreoSkillData = heroAll.dHeroSkillDataMap;

        if (null == hreoSkillData)
        {
            return (int)skillAllAtk;
        }
        if (hreoSkillData.dHeroSkillData.Count < 1)
        {
            return (int)skillAllAtk;
        }


        if (null != pNode)
        {
            // Sufficiency from the unit's own row is added to each skill's percentage inside
            // CaleAtkAndHpBySkill.
            iSufficiency = pNode.GetInt("Sufficiency");
        }

        //攻击时判断技能是否有效  
        foreach (HeroData.HeroSkillData pSkillData in hreoSkillData.dHeroSkillData.Values)
        {
            int skillId = pSkillData.GetSkillConfigID();
            // Skills with a config id of 0 or below are skipped before the HEROSKILL lookup.
            if (skillId <= 0)
            {
                continue;
            }
            UnityXmlNote skillDataItem = GetHeroSkillNote(skillId);

            int allbonus = skillDataItem.GetInt("Allbonus");
            int skillHp = skillDataItem.GetInt("HP");
            int skillAtk = skillDataItem.GetInt("ATK");
            int skillProtionVal = skillDataItem.GetInt("ATK1");
            int arm1 = skillDataItem.GetInt("arms1");
            int arm2 = skillDataItem.GetInt("arms2");
            int arm3 = skillDataItem.GetInt("arms3");

            // Allbonus 1 applies the skill to every unit; otherwise the unit id must match arms1,
            // arms2 or arms3.
            if (allbonus == 1)
            {
                if (iCaleType == CaleType.ATT)
                {
                    allAtk += CaleAtkAndHpBySkill(skillAtk, skillProtionVal, iCurDamage, iSufficiency);
                }
                else{
                    allAtk += CaleAtkAndHpBySkill(skillHp, skillProtionVal, iCurDamage, iSufficiency);
                }
                continue;
            }
            if (i64DefId != arm1 && i64DefId != arm2 && i64DefId != arm3)
            {
                continue;
            }
            if (iCaleType == CaleType.ATT)
            {
                allAtk += CaleAtkAndHpBySkill(skillAtk, skillProtionVal, iCurDamage, iSufficiency);
            }
            else{
                allAtk += CaleAtkAndHpBySkill(skillHp, skillProtionVal, iCurDamage, iSufficiency);
            }

        }

        // Bonuses from all matching skills are summed as floats and truncated to an int once.
        skillAllAtk = allAtk;
        return (int)skillAllAtk;

    }

    public float CaleAtkAndHpBySkill(int _value, int _ProportionValue, int iCurDamage, int iSufficiency)
    {
        float skillAdd = 0;

        // Percentage of the current damage plus a flat value. For example, damage 200, ATK1 10,
        // Sufficiency 5 and flat 20 give 200*15/100 + 20 = 50. The HP case uses the same ATK1
        // proportion.
        skillAdd = iCurDamage * ((float)_ProportionValue + (float)iSufficiency) / 100.0f + _value;
        return skillAdd;
    }

    public UnityXmlNote GetHeroSkillNote(int iDefID)
	{
		  UnityXmlNote pHero=Client.GetDB().HEROSKILL.Get(iDefID);
		  return pHero;
	}

	public int GetHeroact(UnityXmlNote pNode)
	{
		return pNode.GetInt("Heroact");
	}
	public int GetHeroHp(UnityXmlNote pNode)
	{
		return pNode.GetInt("Herohp");
	}

	/// <summary>
	/// Resets counters, state and both registries for a new fight; m_FightIdIndex and
	/// CutSoldierDataList are left as they are. The overlay is initialised and stays hidden until
	/// StartFight.
	/// </summary>
	public void InitFightManager()
	{
		m_iAllDefenseCount=0;
		m_iCurDefenseCount=0;
		m_iAllAttackCount=0;
		m_iCurAttackCount=0;
		m_bMainBuildDead=false;
		iFightState=FightState.START;
		m_FightMap.Clear();
		m_FightGroupInMap.Clear();
		m_pMapEnableShow.Init();
		m_pMapEnableShow.Show(false);
	}

	public void SetAllAttackCount(int iCount)
	{
		// Total and remaining attackers both start at iCount, and OnFighterDead counts down from
		// there.
		m_iAllAttackCount=iCount;
		m_iCurAttackCount=m_iAllAttackCount;
	}

	public void InitDefenseCount()
	{
		// Must run after every defending building has passed through InitFight, because it freezes
		// the current defender count as the total.
		m_iAllDefenseCount=m_iCurDefenseCount;
	}

	/*
	 	初始化战斗数据，创建建筑、士兵。
	 */
	public void InitBuildFight(object _data)
	{
		InitFightManager();

		// _data must be a boxed int map id.
		m_iCurMapId=((int)_data);
        // Ids whose ten-thousands part is 3 (for example 30012/10000 = 3) load the opponent's PvP
        // layout from map data. All other ids read a PVEMAP row and the map XML it names.
        if (m_iCurMapId / 10000 == 3)
        {

            MapData.PvpOtherBuildMap m_PvpOtherBuildMap = Client.GetUser().GetUserData().GetMapData().m_PvpOtherBuildMap;
            if (m_PvpOtherBuildMap == null)
            {
                return;
            }
            if (m_PvpOtherBuildMap.dPvpOtherBuildMap.Count < 0)
            {
                return;
            }

            // Destroys the objects of any earlier fighters before the PvP layout is spawned.
            ClearFight();

            StartCoroutine(InitPvpBuildInFight(m_PvpOtherBuildMap));
        }

        else
        {
            UnityXmlNote pveMap = Client.GetDB().PVEMAP.Get((long)m_iCurMapId);
			
            string mapName = pveMap.GetString("Map");
            // The map XML is loaded from the Map folder under the database path, using the name in
            // the PVEMAP row; a null load leaves the map without buildings.
            UnityXml mapDb = Client.GetDB().Load(Client.GetDBPath() + "Map/", mapName);
            if (mapDb == null)
            {
                return;
            }


            Dictionary<long, UnityXmlNote> nodes = mapDb.GetXmlMap();
            StartCoroutine(InitPveBuildInFight(nodes));
        }
    }
    /// <summary>
    /// load pvp build
    /// </summary>
    /// <param name="m_PvpOtherBuildMap"></param>
    /// <returns></returns>
    IEnumerator InitPvpBuildInFight(MapData.PvpOtherBuildMap m_PvpOtherBuildMap)
    {
        // Buildings are spawned nine per frame: the coroutine yields after every ninth one to
        // spread the loading.
        int index = 0;

        foreach (int id in m_PvpOtherBuildMap.dPvpOtherBuildMap.Keys)
        {
            MapData.PvpOtherBuild _PvpOtherBuild = m_PvpOtherBuildMap.dPvpOtherBuildMap[id];
            FightData fightData = AddBuildData(_PvpOtherBuild.iBuildID, _PvpOtherBuild.GetBuildDbId(), _PvpOtherBuild.iX, _PvpOtherBuild.iY, (int)(_PvpOtherBuild.iGold), (int)(_PvpOtherBuild.iElixir), FightGroup.DEFENSE);
            if (fightData == null)
            {
                // Buildings whose object cannot be created are skipped and never counted.
                continue;
            }


            InitFight(fightData);

            index++;
            if (index == 9)
            {
                index = 0;
                yield return 1;
            }
        }
        // After the last building, the defender total is fixed and the loading panel is told to
        // hide.
        InitDefenseCount();
        Client.GetUIMgr().GetPanel("FBloading").SendMessage("OnHideAnimation");
    }

    IEnumerator InitPveBuildInFight(Dictionary<long, UnityXmlNote> nodes)
    {
        int index = 0;

        foreach (UnityXmlNote node in nodes.Values)
        {
            // Each map XML row supplies the id, building definition id, grid position and loot.
            FightData fightData = AddBuildData(node.GetInt("ID"), node.GetInt("build"), node.GetInt("x"), node.GetInt("y"), node.GetInt("Gold"), node.GetInt("Elixir"), FightGroup.DEFENSE);

            if (fightData == null)
            {
                continue;
            }

            InitFight(fightData);

            index++;
            if (index == 9)
            {
                index = 0;
                yield return 1;
            }
        }
        InitDefenseCount();
        Client.GetUIMgr().GetPanel("FBloading").SendMessage("OnHideAnimation");
    }
	
	public void AddPlayerSoldier(int iId, int iLv, Vector3 vPos)
	{
		// Soldiers added here join ATTACK; AddFbSoldier places them in DEFENSE instead.
		FightData fightData=AddSoldierData(iId,iLv,vPos,FightGroup.ATTACK);
		if(fightData!=null)
		{
		InitFight(fightData);
		}
	}

	public void AddFbSoldier(int iId, int iLv, Vector3 vPos)
	{
		FightData fightData=AddSoldierData(iId,iLv,vPos,FightGroup.DEFENSE);
		if(fightData!=null)
		{
			InitFight(fightData);
		}
	}
	
	/// <summary>
	/// Builds one building fighter: it creates the object, then reads HP and damage from
	/// BUILDDATADB and raises them through CaleAttackAndHp. Returns null when the object cannot be
	/// created.
	/// </summary>
	private FightData AddBuildData(int iId,long i64DefId,int iX,int iY,int iGold,int iElixir,int iGroup)
	{
		FightData fightData=new FightData();
		FightData.FightBaseData fightBaseData=new FightData.FightBaseData();
		fightBaseData.iID=iId;
		fightBaseData.i64DefID=i64DefId;
		fightBaseData.iX=iX;
		fightBaseData.iY=iY;
        // The last two digits of the definition id are the level; for example, 10305 gives 5.
        fightBaseData.iLv = (int)fightBaseData.i64DefID % 100;
		fightBaseData.iAllGold = iGold;
		fightBaseData.iAllElixir = iElixir;
		
		GameObject  pBuildObj=CreateBuild(fightBaseData.i64DefID, fightBaseData.iX, fightBaseData.iY);
		if(pBuildObj==null)
		{
			return null;
		}
		fightData.SetFightBaseData(fightBaseData);
		// Position is read back from the spawned object rather than computed from iX and iY.
		fightBaseData.vPos=pBuildObj.transform.position;
		fightData.SetGameObject(pBuildObj);
        
		UnityXmlNote dbNote=BUILDDATADB.Get(fightBaseData.i64DefID);
		
		fightData.SetGroup(iGroup);
		
		int iAllHp=CaleAttackAndHp(fightBaseData.i64DefID,fightData.GetGroup(),fightData.GetFighterType(),dbNote.GetInt("Hitpoints"),CaleType.HP,dbNote);
		fightData.SetLife(iAllHp);

		fightData.SetFighterType(FightManager.FighterType.BUILD);
		int	iAllDamage=CaleAttackAndHp(fightBaseData.i64DefID,fightData.GetGroup(),fightData.GetFighterType(),dbNote.GetInt("Damage"),CaleType.ATT,dbNote);

		fightData.SetAttack(iAllDamage);

		fightData.SetAirTargets(dbNote.GetInt("AirTargets"));
		fightData.SetGroundTargets(dbNote.GetInt("GroundTargets"));

		// Buildings are always ground targets.
		fightData.SetTargetType(AirOrGround.GROUND);
		return fightData;
	}
	
	private FightData AddSoldierData(int iId, int iLv, Vector3 vPos,int iGroup)
	{
	// Soldier definition ids carry the level in their last two digits: id 12 at level 3 becomes
	// 1203.
	iId = iId * 100 + iLv;
		FightData fightData=new FightData();
		FightData.FightBaseData fightBaseData=new FightData.FightBaseData();
		
		UnityXmlNote dbNote=CHARACTERSR.Get((long)iId);
		if(dbNote==null)
		{
			return null;
		}
		fightBaseData.i64DefID=iId;
		fightBaseData.iLv=iLv;
		
		// The soldier object is created only after its CHARACTERSR row has been found.
		GameObject pObjSoldier=CreateSoldier(fightBaseData.i64DefID,vPos);
		fightBaseData.vPos=pObjSoldier.transform.position;
		fightData.SetGameObject(pObjSoldier);

		fightData.SetFightBaseData(fightBaseData);

		fightData.SetGroup(iGroup);

        int iAllHp = CaleAttackAndHp(iId, fightData.GetGroup(), fightData.GetFighterType(), dbNote.GetInt("Hitpoints"), CaleType.HP, dbNote);
		
        fightData.SetLife(iAllHp); 
		
		fightData.SetFighterType(FightManager.FighterType.SOLDIER);

		fightData.SetIsFlying(dbNote.GetInt("IsFlying"));
		// Flying soldiers become AIR targets, so IsThisTarget lets only fighters with AirTargets
		// YES pick them.
		if(fightData.GetIsFlying()==FightManager.Canfly.YES)
		{
			fightData.SetTargetType(AirOrGround.AIR);
		}
		else{
			fightData.SetTargetType(AirOrGround.GROUND);
		}
		
		fightData.SetAirTargets(dbNote.GetInt("AirTargets"));
		
		fightData.SetGroundTargets(dbNote.GetInt("GroundTargets"));
		
		int iAllDamage = CaleAttackAndHp(iId, fightData.GetGroup(), fightData.GetFighterType(), dbNote.GetInt("Damage"), CaleType.ATT, dbNote);
		fightData.SetAttack(iAllDamage); 
		return fightData;
	}
	
	public void OnFighterDead(YtFight pFight)
	{
		// A wall death first alerts nearby attackers. Walls and traps never count toward defender
		// progress. When the remaining defenders or attackers reach zero, the fight is balanced.
		if(Client.GetBuildType(pFight.GetDefId(),true)==Client.BuildZip.BUILD_TYPE_WALL)
		{
			OnWallDead(pFight);
		}
		
		if(!IsTrapOrWallBuild(pFight.GetDefId()))
		{
			if(pFight.GetGroup()==FightGroup.DEFENSE)
			{
				m_iCurDefenseCount--;

                if (Client.GetBuildType(pFight.GetDefId(), true) == (long)CityBuildType.MainBuild)
				{
					m_bMainBuildDead=true;
				}
				// Destroyed count is total minus remaining; for example, 10 total with 3 remaining
				// gives 7.
				SetFightProgress(m_bMainBuildDead,m_iAllDefenseCount-m_iCurDefenseCount,m_iAllDefenseCount);
				if(m_iCurDefenseCount<=0)
				{
					BlanceFight();
				}
			}
		}
		if(pFight.GetGroup()==FightGroup.ATTACK)
		{
			m_iCurAttackCount--;
			if(m_iCurAttackCount<=0)
			{
				BlanceFight();
			}
		}
	}
	
	public	void AddYtFight(YtFight pFight)
	{
		// A repeated id replaces the registry entry, but the group list is appended on every call
		// without a duplicate check.
		int iFightId=pFight.GetFightId();
		if(m_FightMap.ContainsKey(iFightId))
		{
			m_FightMap[iFightId]=pFight;
		}
		else{
			m_FightMap.Add(iFightId,pFight);
		}
		
		int iGroup = pFight.GetGroup();
		if (!m_FightGroupInMap.ContainsKey(pFight.GetGroup()))
		{
			m_FightGroupInMap.Add(iGroup, new ArrayList());
		}
		m_FightGroupInMap[iGroup].Add(pFight);
	}
	public	void DelYtFight(YtFight pFight)
	{
		// Removes the fighter from both registries; missing entries are ignored.
		int iFightId=pFight.GetFightId();
		if(m_FightMap.ContainsKey(iFightId))
		{
			m_FightMap.Remove(iFightId);
		}

		int iGroup = pFight.GetGroup();
		if (m_FightGroupInMap.ContainsKey(pFight.GetGroup()) && m_FightGroupInMap[iGroup].IndexOf(pFight) >= 0)
		{
			m_FightGroupInMap[iGroup].Remove(pFight);
		}
	}

	public	void ClearFight()
	{
		// Destroys every registered object after a one-second delay; the dictionaries themselves
		// are emptied only by InitFightManager.
		m_pMapEnableShow.Init();
		foreach(YtFight pTemp in m_FightMap.Values)
		{
			GameObject pFightGame=pTemp.GetGameObject();
			GameObject.Destroy(pFightGame, 1.0f);
		}
	}
	
	public	bool CheckYtFight(YtFight pFight)
	{
		// True only for a non-null fighter that is still registered and not dead.
		if(pFight==null)
		{
			return false;
		}
		
		int iFightId=pFight.GetFightId();
		if(m_FightMap.ContainsKey(iFightId) && pFight.GetFightData().GetDead()==0)
		{
			return true;
		}
		return false;
	}
	
	public	bool IsTrapOrWallBuild(long i64DefId)
	{
		if(Client.GetBuildType(i64DefId,true)==Client.BuildZip.BUILD_TYPE_WALL ||
            Client.GetBuildType(i64DefId, true) == Client.BuildZip.BUILD_TYPE_TRAP)


		{
			return true;
		}
		return false;
	}
	
	public void OnWallDead(YtFight pFight)
	{
		// Notifies every attacker within 640 world units of the fallen wall.
		if (!m_FightGroupInMap.ContainsKey(FightGroup.ATTACK))
		{
			return;
		}
		
		ArrayList aFight=m_FightGroupInMap[FightGroup.ATTACK];
		for(int i=0, iCount=aFight.Count;i<iCount;i++)
		{
			YtFight pFight2=(YtFight)aFight[i];
			if(GetDistance(pFight,pFight2) <= 640f)
			{
				pFight2.OnWallDead();
			}
		}
	}

	public	ArrayList GetRangeFightByGroup(YtFight pFight,int iRange)
	{
		return GetRangeFightByGroup(pFight,iRange,pFight.GetPos());
	}

	public ArrayList GetRangeFightByGroup(YtFight pFight, int iRange,Vector3 vTargetPos)
	{
		// Returns the live fighters of pFight's own group within iRange of vTargetPos, including
		// pFight itself if it qualifies. Returns null if that group has no list yet.
		if (!m_FightGroupInMap.ContainsKey(pFight.GetGroup()))
		{
			return null;
		}
		
		ArrayList mList = new ArrayList();
		
		ArrayList aFight = m_FightGroupInMap[pFight.GetGroup()];
		for (int i = 0, iCount = aFight.Count; i < iCount; i++)
		{
			YtFight pTemp = (YtFight)aFight[i];
			if (pTemp.GetFightData().GetDead() == 0)
			{
				float fDistance = GetDistance(pTemp,vTargetPos);
				if (iRange >= fDistance)
				{
					mList.Add(pTemp);
				}
			}
		}
		return mList;
	}

	public YtFight GetRangeFightByGroup(YtFight pFight, ArrayList aFavoiteList, int iGroup,bool bRemoveWall)
	{
		// Scans iGroup and keeps the best candidate so far; a later fighter replaces it only when
		// CanExchangeFight prefers it. Returns null when nothing qualifies.
		if (!m_FightGroupInMap.ContainsKey(iGroup))
		{
			return null;
		}
		
		YtFight pYtFight=null;
		ArrayList aFight = m_FightGroupInMap[iGroup];
		for (int i = 0, iCount = aFight.Count; i < iCount; i++)
		{
			YtFight pTemp = (YtFight)aFight[i];
			if(IsThisTarget(pFight,pTemp,bRemoveWall) &&
			   CanExchangeFight(pFight,pYtFight,pTemp,aFavoiteList))
			{
				pYtFight=pTemp;
			}
		}
		return pYtFight;
	}

	private bool IsThisTarget(YtFight pFight, YtFight tFight, bool bRemoveWall)
	{
		// Rejects the seeker itself, dead fighters and, when bRemoveWall is set, walls and traps.
		// After that, the seeker must be able to hit the target's air or ground layer.
		if(pFight.Equals(tFight))
		{
			return false;
		}
		if (tFight.GetFightData().GetDead()!=FighterDead.LIVF)
		{
			return false;
		}
		
		if (bRemoveWall && IsTrapOrWallBuild(tFight.GetDefId()))
		{
			return false;
		}
		
		int iTargetType=tFight.GetFightData().GetTargetType();
		if(iTargetType==AirOrGround.AIR
		   && pFight.GetFightData().GetAirTargets()==AirTargets.YES)
		{
			return true;
		}
		
		if(iTargetType==AirOrGround.GROUND 
		   && pFight.GetFightData().GetGroundTargets()==GroundTargets.YES)
		{
			return true;
		}
		return false;
	}

	private bool CanExchangeFight(YtFight bFight, YtFight pFight1,YtFight pFight2,ArrayList aFavoiteList)
	{
		//寻找范围内最近的，并且在喜好里面的目标。
		if(bFight.InFindEnemyRange(pFight2))
        {
			if(pFight1 == null)
			{
				return true;
			}
			//老的不在喜好里面，新的在喜好里面。
			if(!IsFavoite(aFavoiteList,pFight1) && IsFavoite(aFavoiteList,pFight2))
			{
				return true;
			}
			//老的在喜好里面，新的不在喜好里面。
			if(IsFavoite(aFavoiteList,pFight1) && !IsFavoite(aFavoiteList,pFight2))
			{
				return false;
			}
			//如果新的比老的近
			if(GetDistance(bFight,pFight2)<GetDistance(bFight,pFight1))
			{
				return true;
			}
		}
		return false;
	}
	
	public bool IsFavoite(ArrayList aFavoiteList,YtFight pFight)
	{
		// Entry type 1 is compared with the target's soldier type and type 2 with its building
		// type; other types never match.
		if(aFavoiteList.Count==0)
		{
			return false;
		}
		
		//判断是否在喜好列表里。
		for(int i=0, iCount=aFavoiteList.Count;i<iCount;i++)
		{
            int iFavoiteType = (int)aFavoiteList[i];
			int iType=GetFighterType(iFavoiteType);
			int iFightType=GetFavoiteType(iFavoiteType);
			if(iType==1)
			{
				int iSoldierType=Client.GetSoldierType(pFight.GetDefId(),true);
				if(iFightType==iSoldierType)
				{
					return true;
				}
			}
			else if(iType==2)
			{
				int iBuildType=Client.GetBuildType(pFight.GetDefId(),true);
				if(iFightType==iBuildType)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public ArrayList GetFightBlanceData()
	{
		// Builds one record per defense fighter except walls and traps, for EndMap. Each record
		// carries the definition id with its level stripped (10305/100 = 103), the loot values and
		// the dead flag.
		ArrayList listTemp=new ArrayList();
		
		//获取攻击防守建筑数据
		ArrayList aFight = m_FightGroupInMap[FightGroup.DEFENSE];
		for (int i = 0, iCount = aFight.Count; i < iCount; i++)
		{
			YtFight pTemp = (YtFight)aFight[i];
			
			if(IsTrapOrWallBuild(pTemp.GetDefId()))
			{
				continue;
			}
			
			BaseMap.FightBulidData fightBulidData=new BaseMap.FightBulidData();

			FightData.FightBaseData dataFightBase=new FightData.FightBaseData();
			// The freshly created instance is replaced by the fighter's own base data.
			dataFightBase=pTemp.GetFightData().GetFightBaseData();
			fightBulidData.i64DefID=dataFightBase.i64DefID / 100;
			fightBulidData.iID = dataFightBase.iID;
			fightBulidData.iGold=dataFightBase.iGold;
			fightBulidData.iElixir=dataFightBase.iElixir;
			fightBulidData.iDead=pTemp.GetFightData().GetDead();
			listTemp.Add(fightBulidData);
		}
		
		return listTemp;
		
	}
	public float GetDistance(YtFight pFight1,YtFight pFight2)
	{
		return GetDistance(pFight1.GetPos(),pFight2.GetPos());
	}
	public float GetDistance(YtFight pFight,Vector3 vPos)
	{
		return GetDistance(pFight.GetPos(),vPos);
	}
	public float GetDistance(Vector3 vPos1,Vector3 vPos2)
	{
		return Vector3.Distance(vPos1,vPos2);
	}
	
	/*
	 	战斗结束，清空保存的战斗数据。
	 */
	public	void FlishFight()
	{
		// Shuts down and drops the pathfinder so the next GetAStar builds a new one, then destroys
		// fighter objects and unloads unused assets.
		iFightState=FightState.FLISH;
        if (GetAStar() != null)
        {
            GetAStar().OnFlish();
            m_pAStar = null;
        }

        ClearFight();
		UnityEngine.Resources.UnloadUnusedAssets();
	}

	void OnDestroy()
	{
        // Same pathfinder shutdown when the component is destroyed.
        if (GetAStar() != null)
        {
            GetAStar().OnFlish();
            m_pAStar = null;
        }
	}
	/*
	 	战前准备。
	 */
	public	void ReadyFight()
	{
		iFightState=FightState.READY;
	}

	public	void StartFight()
	{
		iFightState=FightState.FIGHTING;
		// Shows the overlay that InitFightManager hid.
		m_pMapEnableShow.Show(true);
	}

	/*
	 	结算战斗数据（数据设置）。
	 */
	public	void BlanceFight()
	{
		// Living fighters receive OnFilsh before the result is sent; EndMap gets the map id and
		// the records from GetFightBlanceData.
		iFightState=FightState.BLANCE;
		foreach ( YtFight pTemp in m_FightMap.Values )
		{
			if(pTemp.GetFightData().GetDead()==FighterDead.LIVF)
			{
				pTemp.OnFilsh();
			}
		}
		Client.GetOpMap().GetComponent<GameMapManager>().EndMap(m_iCurMapId,GetFightBlanceData());
	}
	/*
	 	设置战斗进度条。
	 */
	public void SetFightProgress(bool bMainDead,int iCurDead,int iAll)
	{


		// Integer percentage destroyed: 7 of 10 gives 70. Stars work as follows. 100% gives 3.
		// With the main building dead, 50% or more gives 2 and anything lower gives 1. Otherwise
		// 70% gives 2, 50% gives 1 and below that gives 0.
		int iProgress = iCurDead * 100 / iAll;
		int iStar = 0;
		if(iProgress >= 100)
		{
			iStar = 3;
		}
		else if (bMainDead)
		{
			if (iProgress >= 50)
			{
				iStar = 2;
			}
			else
			{
				iStar = 1;
			}
		}
		else 
		{
			if(iProgress >= 70)
			{
				iStar = 2;
			}
			else if(iProgress >= 50)
			{
				iStar = 1;
			}
			else
			{
				iStar = 0;
			}
		}
		print("SetFightProgress: iStar="+iStar+",iProgress="+iProgress);
		GameObject pPram = Client.Find("FiightUI");
		// The UI is updated only if the FiightUI object exists.
		if(pPram != null)
		{	
			pPram.GetComponent<FiightUI>().SetStarAndPan(iStar,iProgress);
		}
	}
	public	int GetFightState()
	{
		return iFightState;
	}
	private void InitFight(FightData fightData)
	{
		// Ids start at 1 because the counter is incremented before it is assigned.
		m_FightIdIndex++;
		fightData.SetFightMgr(this);
		fightData.SetFightId(m_FightIdIndex);
		fightData.SetDead(0);
		// Walls and traps are never counted here, which matches OnFighterDead.
		if(!IsTrapOrWallBuild(fightData.GetFightBaseData().i64DefID))
		{
			if(fightData.GetGroup()==FightGroup.DEFENSE )
			{
				m_iCurDefenseCount++;
			}
		}
		// The fighter's components receive its data through SendMessage "InitFight".
		fightData.GetGameObject().SendMessage("InitFight",fightData);
	}

	
	public GameObject LoadBuildPrefab(string sPath)
	{
		return Client.LoadPrefab(mGame.transform,sPath,new Vector3(0,0,0),mGame.transform.rotation);
	}
	
	private GameObject CreateBuild(long defId, int x, int y)
	{
		UnityXmlNote node = Client.GetDB().BUILDDATADB.Get(defId);
		if(null == node)
		{
			return null;
		}
		// The SWF field is split on "/" and its second segment names the model folder, so the
		// value needs at least one slash.
		string modelPath = node.GetString("SWF");
		
		string []paths=ClientTools.StringSplit(modelPath,"/");
		
		// 获得模型预设的完整路径
		modelPath = Client.GetBuildModelPath() + "/" + paths[1] + "/model";
		
		GameObject gameObj = null;
		bool bModelLoaded = true;
		
		// If loading throws, a plane placeholder is loaded instead and m_bNoInitShow is set to
		// false for it.
		try
		{
			// 加载建筑预设
			gameObj = LoadBuildPrefab(modelPath);
		}
		catch(Exception e)
		{
			Client.print(e.ToString());
			// 如果建筑未制作完成，加载一个空的 plane 表示
			gameObj = LoadBuildPrefab("prefabs/build/planeBuild");
			bModelLoaded = false;
		}
		
		gameObj.name = "Build"+defId;
		gameObj.AddComponent<YtFightBuild>();
		
		// BaseBuild must already be on the loaded prefab; Init receives the grid coordinates and
		// this manager.
		BaseBuild baseBuild = gameObj.GetComponent<BaseBuild>();
		baseBuild.m_bNoInitShow = bModelLoaded;
		baseBuild.Init(defId, this, GetMapManger(), x, y,false);
		return gameObj;
	}
	
	private GameObject CreateSoldier(long defId, Vector3 vPos)
	{
		// The caller has already checked that this row exists.
		UnityXmlNote node = CHARACTERSR.Get(defId);
		string modelPath = Client.GetSoldierPath() + node.GetString("SWF");
		
		GameObject gameObj =Client.LoadPrefab(mGame.transform,modelPath,vPos,mGame.transform.rotation);
		gameObj.name="Soldier"+defId;
		BaseSoldier baseSoldier=gameObj.GetComponent<BaseSoldier>();
		baseSoldier.Init(defId);
		gameObj.AddComponent<YtFightSoldier>();
		return gameObj;
	}

	//清空士兵信息
	public void ClearCutSoliderDic()
	{
		if(CutSoldierDataList.Count <1)
			return;

		CutSoldierDataList.Clear();
	}

	//设置士兵信息
	public bool SetCutSoliderDic(long defId,int lv,int num)
	{
		// Ids below 1 are rejected. A new id creates an entry with lv and num, and lv is recorded
		// only on that first add.
		if(defId<1)
			return false;
		
		SoldierData.UserSoldier _Soldier;
		if(CutSoldierDataList.ContainsKey(defId))
		{
			_Soldier = CutSoldierDataList[defId];
			_Soldier.iCount += num;
			
		}else{
			_Soldier = new SoldierData.UserSoldier();
			_Soldier.lDefID = defId;
			_Soldier.iLv = lv;
			_Soldier.iCount = num;
			CutSoldierDataList.Add(defId, _Soldier);
		}
		
		return true;
	}
	//获取士兵信息
	public Dictionary<long,SoldierData.UserSoldier> GetCutSolierDic()
	{
		return CutSoldierDataList;
	}
	public void OnGainGold(int iGold)
	{
		print("OnGainGold:"+iGold);
		// Gold is shown only if the FiightUI object exists.
		GameObject	pParam = Client.Find("FiightUI");
		if(pParam != null)
		{
			pParam.GetComponent<FiightUI>().SerSelfGlod(iGold);
		}
	}
	public void OnGainElixir(int iElixir)
	{
		print ("OnGainElixir:"+iElixir);
		// Elixir goes to the same UI through SetSelfJade.
		GameObject pParam =Client.Find("FiightUI");
		if(pParam != null)
		{
			pParam.GetComponent<FiightUI>().SetSelfJade(iElixir);
		}
	}
}
