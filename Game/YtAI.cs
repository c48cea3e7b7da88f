/*
 * Base AI for a combat unit. It holds YtAIState objects keyed by STATEDEF values and is tied to
 * one YtFight, which supplies the map, group and FSM. Update, Stop, Leave and OnFindPathEnd only
 * reach states whose own enable flag is set, and Update does nothing until Start enables the AI.
 * The virtual getters return neutral defaults for subclasses to override. ReigsterFight must come
 * before any call that goes through m_pFight, and Clear leaves AIState null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YtAI
{
	public struct STATEDEF
	{
		public const int IDLE=1;
		public const int WANDER=2;
		public const int PURSUE = 3;
		public const int ATTCAK=4;
		public const int WALK=5;
	};
	
	public struct AttackModel
	{
		public const int SINGLE=1; //单体伤害
		public const int AREA=2; //区域伤害

        public const int SINGLE_TREAT = 3;  //单体回血
        public const int AREA_TREAT = 4;    //区域回血
	};
	
	protected YtFight 			m_pFight = null;
	protected YtFight			m_pCurTarget = null;
	protected Point				m_pCurTargetPoint = null;
	
	/// <summary>
	/// Maps a state id to its state object. AddAIState keeps each id unique.
	/// </summary>
	public Dictionary<int, YtAIState> AIState = new Dictionary<int, YtAIState>();
	
	protected bool m_bCanMove=true;

	protected long m_iId=0; /* 单位id */
	protected bool m_bEnable = false;
	/// <summary>
	/// 是否可以移除墙壁
	/// </summary>
	protected bool m_bRemoveWall = true;
	/// <summary>
	/// AI的爱好，喜欢攻击的兵种
	/// </summary>
	protected ArrayList m_FavoriteList = new ArrayList(); /* 雇佣兵AI可以修改这个 */
	
	public virtual void Init(long iId)
	{
		m_iId = iId;
	}
	
	public virtual void Start()
	{
		m_bEnable = true;
	}
	
	public virtual void Reset()
	{
		m_bEnable = false;
       
	}
	
	public virtual void SetNextState(int iFromState)
	{
	}
	
	public virtual int GetAttackRange()
	{
		return 0;
	}

    public virtual int GetMinAttAckRange()
    {
        return 0;
    }

    public virtual int GetWanderRange()
    {
        return -1;
    }

    
	public virtual int GetMoveSpeed()
	{
		return 0;	
	}

    public virtual int GetItSelfWidth()
    {
        return 1;
    }
	
	
	public virtual int GetLandWidth()
	{
		return 1;	
	}
	
	public virtual int GetAttackSpeed()
	{
	    return 0;	
	}
	
	/// <summary>
	/// 弹堂的数量
	/// </summary>
	public virtual int GetAmmoCount()
	{
		return 0;	
	}
	
	public virtual int GetAttackMode()
	{
		return AttackModel.SINGLE;
	}
	
	public virtual int GetDamageRadius()
	{
		return 0;	
	}
	
	public virtual int GetPreferedTargetDamageMod()
	{
		return 1;
	}

    public void SetRemoveWall(bool bFavoriteWall)
    {
        m_bRemoveWall = bFavoriteWall;
    }

    public bool GetRemoveWall()
    {
        return m_bRemoveWall;
    }
	
	/// <summary>
	/// Asks the unit's FSM to move from iFromState to IDLE.
	/// </summary>
	public virtual void SetIdleState(int iFromState)
	{
		GetFSM().SetState(iFromState, YtAI.STATEDEF.IDLE);
	}
	
	public ArrayList GetFavoriteList()
	{
		return m_FavoriteList;
	}
	
	public void SetFavotiteList(ArrayList aFavorite)
	{
		m_FavoriteList = aFavorite;
	}
	
	/// <summary>
	/// Enters the state registered for iState. Throws if no state is registered, because GetAIState
	/// then returns null.
	/// </summary>
	public void SetNextStateFromFSM(int iState)
	{
            GetAIState(iState).Enter();
	}
	
	public virtual void Stop()
	{
		m_bEnable = false;
		foreach(YtAIState St in AIState.Values)
		{
			if (St.GetEnable())
			{
				St.Stop();
			}
		}
	}
	
	/// <summary>
	/// Disables the AI, then leaves each active state and lets it choose its next state.
	/// </summary>
	public virtual void Leave()
	{
		m_bEnable = false;
		foreach(YtAIState St in AIState.Values)
		{
			if (St.GetEnable())
			{
			    St.Leave();
				St.SetNextState();
			}
		}
	}
	
	/// <summary>
	/// Clears each state, then drops the dictionary, the favourite list and the target references.
	/// Anything that iterates AIState cannot run afterwards.
	/// </summary>
	public void Clear()
	{
		foreach(YtAIState St in AIState.Values)
		{
			St.Clear();
		}
		AIState.Clear();
		AIState = null;
		m_FavoriteList = null;
		m_pFight  = null;
		m_pCurTarget = null;
	}
	
	public void OnFindPathEnd(ArrayList aPath)
	{
		foreach(YtAIState St in AIState.Values)
		{
			if (St.GetEnable())
			{
			    St.OnFindPathEnd(aPath);
			}
		}
	}
	
	public void Update()
	{
		if (!GetEnable())
		{
		    return;
		}
		
		foreach(YtAIState St in AIState.Values)
		{
			if (St.GetEnable())
			{
			    St.Update();
			}
		}
	}
	
	public bool GetEnable()
	{
		return m_bEnable;
	}
	
	public void ReigsterFight(YtFight pFight)
	{
		m_pFight = pFight;
	}
	
	public YtFight GetFight()
	{
		return m_pFight;
	}

	
	public MapManager GetMapManager()
	{
		return m_pFight.GetMapManager();	
	}
		
		
	public int GetGroup()
	{
		return m_pFight.GetGroup();	
	}
	
	public bool GetCanMove()
	{
	    return m_bCanMove;
	}
	
	/// <summary>
	/// Adds a state only when its id is new, linking it to this AI and initialising it first.
	/// Returns false for a duplicate id and keeps the existing state.
	/// </summary>
	public bool AddAIState(int iState, YtAIState pAIState)
	{
	    if (!AIState.ContainsKey(iState))
	    {
		    pAIState.SetAI(this);
		    pAIState.Init();
		    AIState.Add(iState,pAIState);	
		    return true;
		}
		return false;
	}
	
	/// <summary>
	/// Removes the entry without calling Clear or Leave on the state.
	/// </summary>
	public bool DelAIState(int iState)
	{
	    if (!AIState.ContainsKey(iState))
		{
	        return false;
	    }
	    AIState.Remove(iState);
		return true;
	}
	
	public YtAIState GetAIState(int iState)
	{
	    if (!AIState.ContainsKey(iState))
	    {
	        return null;    
	    }
	    return AIState[iState];
	}
	
	public YtFSM GetFSM()
	{
		return m_pFight.GetFSM();  
	}
	
	public void SetCurTarget(YtFight pFight)
	{
		m_pCurTarget = pFight;
	}

	
	public void SetCurPointTarget(Point pPoint)
	{
		m_pCurTargetPoint = pPoint;
	}
	
	public Point GetCurPointTarget()
	{
		return m_pCurTargetPoint;
	}
	
	public void OnWallDead()
	{
		ClearCurTarget();	
	}
	
	public void ClearCurTarget()
	{
		m_pCurTarget = null;	
	}
	
	/// <summary>
	/// Drops the stored target when the fight no longer accepts it, so callers get null instead of
	/// a stale unit.
	/// </summary>
	public YtFight GetCurTarget()
	{
		if (!GetFight().CheckYtFight(m_pCurTarget))			
		{
			m_pCurTarget = null;
		}
		return m_pCurTarget;	
	}
		
	public void Hit(YtFight pFight)
	{
		GetFight().Hit(pFight);	
	}
}
