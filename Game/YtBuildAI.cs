/*
 * Per-fighter AI for a Unity battle: soldiers, home soldiers and defence buildings each register
 * numbered states (1 idle, 2 wander, 3 pursue, 4 attack) and move between them in fixed cycles. A
 * state ends itself by calling Leave and then its own SetNextState, which passes the state's
 * number to the owning YtAI; that AI's SetNextState(from) picks the next number and hands both to
 * YtFSM.SetState. YtFSM switches the render animation only when the number changes, and always
 * records the new number. Stat getters read from the character or building tables at Init/Start.
 * FightData holds one fighter's plain data, and YtBuildRenderFSM plays a building's attack, hit
 * and destroy effects.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Attack state, registered under number 4 by YtSoldierAI and, for build types 9 and 11, by
/// YtBuildAI; it fires at the current target on a fixed interval until the target is gone or out of
/// range.
/// </summary>
public class YtAttackState : YtAIState
{
    /// <summary>
    /// Time of the last shot, in seconds of Time.time; Update fires again once more than
    /// m_iAttackSpeed milliseconds have passed since this value.
    /// </summary>
    private float m_fHitStartTm = 0f;

    //攻击间隔 毫秒
    private int m_iAttackSpeed = 1000;
    //我还能攻击多少次
    private int m_iAmmoCount = 0;
    //当前还能攻击多少次
    private int m_iCurAmmoCount = 0;

    public YtAttackState()
    {
        
    }

    public override YtAIState Init()
    {
        return base.Init();
    }

    /// <summary>
    /// Attack speed and ammo are re-read on every entry, so the ammo counter restarts whenever this
    /// state is entered again.
    /// </summary>
    public override bool Enter()
    {
        base.Enter();
        this.m_iAttackSpeed = this.GetAttackSpeed();
        this.m_iAmmoCount = this.GetAI().GetAmmoCount();
        this.m_iCurAmmoCount = this.m_iAmmoCount;
        // With no target, or an interval of 0, the state hands control straight back to the AI and
        // reports failure.
        if (this.GetAI().GetCurTarget() == null || this.m_iAttackSpeed == 0)
        {
            this.EndState();
            return false;
        }

        // Only fighters of type 2 are turned toward the target on entry; others are not turned
        // here.
        if (this.GetFight().GetFightData().GetFighterType() == 2)
        {
            this.GetFight().GetGameObject().SendMessage("LookAtTheTarget", this.GetAI().GetCurTarget().GetGameObject().transform.position);
        }

        // Starting the clock at entry means the first shot comes one full interval after entering,
        // not at once.
        this.m_fHitStartTm = Time.time;
        return true;
    }

    /// <summary>
    /// Leave must run before SetNextState so this state has exited before the FSM moves on.
    /// </summary>
    private void EndState()
    {
        this.Leave();
        this.SetNextState();
    }

    public override bool Leave()
    {
        return base.Leave();
    }

    public override void Reset()
    {
        base.Reset();
    }

    /// <summary>
    /// After stopping, the AI is told that state 4 is now idle.
    /// </summary>
    public override void Stop()
    {
        base.Stop();
        this.GetAI().SetIdleState(4);
    }

    /// <summary>
    /// Reports number 4 to the owning AI, whose SetNextState(4) picks the following state (2 for
    /// soldiers and buildings).
    /// </summary>
    public override bool SetNextState()
    {
        this.GetAI().SetNextState(4);
        return base.SetNextState();
    }

    /// <summary>
    /// True only when a target exists and the fight reports it within attack range.
    /// </summary>
    private bool CanAttack()
    {
        if (this.GetAI().GetCurTarget() == null)
        {
            return false;
        }
        else
        {
            return this.GetFight().InAttackRange(this.GetAI().GetCurTarget());
        }
    }

    /// <summary>
    /// Range is checked every frame, so a target that dies or walks out of range ends the state
    /// before the next shot.
    /// </summary>
    public override bool Update()
    {
        if (!CanAttack())
        {
            this.EndState();
            return false;
        }

        if (this.GetEnable() && this.m_fHitStartTm > 0)
        {
            // Elapsed seconds are turned into milliseconds. Example: interval 1000, last shot at
            // 10.0 s; at 10.9 s, 900 is not above 1000; at 11.02 s, 1020 is, so Hit fires and the
            // clock resets to 11.02.
            if ((Time.time - this.m_fHitStartTm) * 1000 > this.m_iAttackSpeed)
            {
                this.m_fHitStartTm = Time.time;
                this.Hit();
            }
        }

        return base.Update();
    }

    public int GetAttackSpeed()
    {
        return this.GetAI().GetAttackSpeed();
    }

    /// <summary>
    /// Does nothing while disabled; otherwise the AI hits its current target and one round of ammo
    /// is spent.
    /// </summary>
    public void Hit()
    {
        if (!this.GetEnable())
        {
            return;
        }

        this.GetAI().Hit(this.GetAI().GetCurTarget());
        // Ammo of 0 or less means unlimited and nothing is counted. Example: ammo 3 gives hits
        // 3→2, 2→1, 1→0, and the fighter kills itself after the third hit.
        if (this.m_iAmmoCount > 0)
        {
            this.m_iCurAmmoCount--;
            if (this.m_iCurAmmoCount <= 0)
            {
                this.GetFight().KillSelf();
            }
        }

    }

}
/// <summary>
/// AI for buildings. All buildings are fixed and take their footprint from BUILDDATADB; only build
/// types 9 and 11 get states and combat stats, and they loop between wander (2) and attack (4).
/// </summary>
public class YtBuildAI : YtAI
{
    #region 属性

    /// <summary>
    /// Stays null for build types other than 9 and 11, and Start uses that to skip combat set-up.
    /// </summary>
    protected UnityXmlNote m_pXmlNode;
    //攻击范围
    private int m_iAttackRange = -1;
    //最小攻击范围
    private int m_iMinAttackRange = -1;
    //建筑宽度
    private int m_iBuildingW = -1;
    //建筑长度
    private int m_iLength = -1;
    //攻击间隔
    private int m_iAttackSpeed = -1;
    //攻击次数
    private int m_iAmmoCount = -1;
    //攻击类型
    private int m_iAltAttackMode = -1;
    //攻击扩散半程
    private int m_iDamageRadius = -1;
    #endregion

    #region 构造方法
    public YtBuildAI()
    {
        
    }
    #endregion
    #region 公共方法

    /// <summary>
    /// Init fills in width and length before the type check, so those two values are set even for
    /// buildings that get no states.
    /// </summary>
    public override void Init(long iId)
    {
        base.Init(iId);
        this.m_bCanMove = false;
        int iBuildType = Client.GetBuildType(this.m_iId, true);
        // Every building's footprint, not only a defence's, sets how near a soldier must come.
        this.m_iBuildingW = Client.GetDB().BUILDDATADB.Get(iId).GetInt("BuildingW");
        this.m_iLength = Client.GetDB().BUILDDATADB.Get(iId).GetInt("Length");
        // Other build types stop here: no states are registered and m_pXmlNode is not stored.
        if (iBuildType != 9 && iBuildType != 11)
        {
            return;
        }

        this.m_pXmlNode = Client.GetDB().BUILDDATADB.Get(iId);
        this.AddAIState(1, new YtIdleState());
        this.AddAIState(2, new YtWanderState());
        this.AddAIState(4, new YtAttackState());
    }

    /// <summary>
    /// The combat stats are loaded here, after base.Start, and only then is the wander state
    /// entered to start looking for targets.
    /// </summary>
    public override void Start()
    {
        base.Start();
        if (this.m_pXmlNode != null)
        {
            int buildType = Client.GetBuildType(this.m_iId, true);
            if (buildType == 9 || buildType == 11)
            {
                this.InitValue();
                this.GetAIState(2).Enter();
            }
        }
    }

    /// <summary>
    /// Reads every stat from the stored building row, including width and length again; each value
    /// replaces the -1 default.
    /// </summary>
    private void InitValue()
    {
        this.m_iAttackRange = this.m_pXmlNode.GetInt("AttackRange");
        this.m_iMinAttackRange = this.m_pXmlNode.GetInt("MinAttackRange");
        this.m_iBuildingW = this.m_pXmlNode.GetInt("BuildingW");
        this.m_iLength = this.m_pXmlNode.GetInt("Length");
        this.m_iAttackSpeed = this.m_pXmlNode.GetInt("AttackSpeed");
        this.m_iAmmoCount = this.m_pXmlNode.GetInt("AmmoCount");
        this.m_iAltAttackMode = this.m_pXmlNode.GetInt("AltAttackMode");
        this.m_iDamageRadius = this.m_pXmlNode.GetInt("DamageRadius");
    }

    /// <summary>
    /// This getter and the ones after it use -1 to mean "not loaded, ask the base class". Any value
    /// above -1, including 0, overrides the base.
    /// </summary>
    public override int GetAttackRange()
    {
        if (this.m_iAttackRange > -1)
        {
            return this.m_iAttackRange;
        }

        return base.GetAttackRange();
    }

    public override int GetMinAttAckRange()
    {
        if (this.m_iMinAttackRange > -1)
        {
            return this.m_iMinAttackRange;
        }
        return base.GetMinAttAckRange();
    }

    public override int GetItSelfWidth()
    {
        if (this.m_iBuildingW > -1)
        {
            return this.m_iBuildingW;
        }
        return base.GetItSelfWidth();
    }

    public override int GetLandWidth()
    {
        if (this.m_iLength > -1)
        {
            return this.m_iLength;
        }
        return base.GetLandWidth();
    }

    /// <summary>
    /// A building looks for targets over the same distance it can shoot.
    /// </summary>
    public override int GetWanderRange()
    {
        return this.GetAttackRange();
    }

    public override int GetAttackSpeed()
    {
        if (this.m_iAttackSpeed > -1)
        {
            return this.m_iAttackSpeed;
        }
        return base.GetAttackSpeed();
    }

    public override int GetAmmoCount()
    {
        if (this.m_iAmmoCount > -1)
        {
            return this.m_iAmmoCount;
        }
        return base.GetAmmoCount();
    }

    public override int GetAttackMode()
    {
        if (this.m_iAltAttackMode > -1)
        {
            return this.m_iAltAttackMode;
        }
        return base.GetAttackMode();
    }

    public override int GetDamageRadius()
    {
        if (this.m_iDamageRadius > -1)
        {
            return this.m_iDamageRadius;
        }
        return base.GetDamageRadius();
    }

    /// <summary>
    /// Buildings have a two-state loop: wander (2) goes to attack (4), and attack goes back to
    /// wander. Other numbers and disabled AIs cause no change.
    /// </summary>
    public override void SetNextState(int iFromState)
    {
        if (!this.GetEnable())
        {
            return;
        }

        if (iFromState == 2)
        {
            this.GetFSM().SetState(iFromState, 4);
        }
        else if (iFromState == 4)
        {
            this.GetFSM().SetState(iFromState, 2);
        }
    }
    #endregion

}
/// <summary>
/// Home idle state: waits about m_fStayTm seconds (2 by default), then reports state 1 so the home
/// soldier's AI sends it back to wandering.
/// </summary>
public class YtHomeIdleState : YtIdleState
{

    /// <summary>
    /// Set at Enter and reset to 0 by Leave; Update measures the stay from it.
    /// </summary>
    protected float m_fStartTm = 0;

    //停留时间
    protected float m_fStayTm = 2f;


    public YtHomeIdleState()
    {
        
    }


    public override bool Enter()
    {
        this.m_fStartTm = Time.time;
        return base.Enter();
    }

    public override bool SetNextState()
    {
        this.GetAI().SetNextState(1);
        return base.SetNextState();
    }

    public override bool Leave()
    {
        this.m_fStartTm = 0;
        return base.Leave();
    }

    protected void EndState()
    {
        this.Leave();
        this.SetNextState();
    }

    /// <summary>
    /// Checks only every 6th frame, so the real wait can run a few frames past m_fStayTm. Returns
    /// true only on the frame the state ends, and does not call base.Update.
    /// </summary>
    public override bool Update()
    {
        if (this.GetEnable() && Time.frameCount % 6 == 0)
        {
            if (Time.time - this.m_fStartTm > this.m_fStayTm)
            {
                this.EndState();
                return true;
            }
        }

        return false;
    }

}
/// <summary>
/// Pursuit toward a map point instead of a fighter: it pathfinds to the AI's current point target,
/// with no random offset and zero target width.
/// </summary>
public class YtHomePursueState : YtPursueState
{

    public YtHomePursueState()
    {
        
    }


    public override void GetPath()
    {
        this.GetFight().FindPath(this.GetAI().GetCurPointTarget());
    }

    public override void GetTargetWidth()
    {
        this.m_iTargetWidth = 0;
    }

    /// <summary>
    /// Always false, so the pursuit never ends early for distance; it ends only when Moving has
    /// used up every waypoint.
    /// </summary>
    public override bool CheckTargetDis()
    {
        return false;
    }

    public override void GetRandomOffset()
    {
        this.m_iRandOffsetPos = 0;
    }
}
/// <summary>
/// AI for soldiers at home. They cycle wander → pursue → idle → wander between random map points
/// and register no attack state.
/// </summary>
public class YtHomeSoldierAI : YtAI
{

    #region 属性
    private UnityXmlNote m_pXmlNode;

    private int m_iSpeed = -1;

    private int m_iAttackRange = -1;

    private int m_iAttackSpeed = -1;

    private int m_iAmmoCount = -1;

    private int m_iAltAttackMode = -1;

    private int m_iDamageRadius = -1;

    private int m_iPreferedHitMod = -1;

    #endregion

    #region 构造方法
    public YtHomeSoldierAI()
    {
        
    }
    #endregion

    #region 公共方法

    /// <summary>
    /// m_pXmlNode must be set before GetFavorite and InitValue, because both read from it.
    /// </summary>
    public override void Init(long iId)
    {
        base.Init(iId);
        this.m_bCanMove = true;
        this.m_pXmlNode = Client.GetDB().CHARACTERSR.Get(iId);

        this.AddAIState(1, new YtHomeIdleState());
        this.AddAIState(2, new YtHomeWanderState());
        this.AddAIState(3, new YtHomePursueState());
        this.SetFavotiteList(this.GetFavorite());
        this.InitValue();
    }

    /// <summary>
    /// Entering wander right after start makes the soldier pick its first random point at once.
    /// </summary>
    public override void Start()
    {
        base.Start();
        this.GetAIState(2).Enter();
    }

    private void InitValue()
    {
        this.m_iSpeed = this.m_pXmlNode.GetInt("Speed");
        this.m_iAttackRange = this.m_pXmlNode.GetInt("AttackRange");
        this.m_iAttackSpeed = this.m_pXmlNode.GetInt("AttackSpeed");
        this.m_iAmmoCount = this.m_pXmlNode.GetInt("AmmoCount");
        this.m_iAltAttackMode = this.m_pXmlNode.GetInt("AltAttackMode");
        this.m_iDamageRadius = this.m_pXmlNode.GetInt("DamageRadius");
        this.m_iPreferedHitMod = this.m_pXmlNode.GetInt("PreferedTargetDamageMod");
    }

    public override int GetMoveSpeed()
    {
        return this.m_iSpeed;
    }

    public override int GetAttackRange()
    {
        return this.m_iAttackRange;
    }

    public override int GetAttackSpeed()
    {
        return this.m_iAttackSpeed;
    }

    public override int GetAmmoCount()
    {
        return this.m_iAmmoCount;
    }

    public override int GetAttackMode()
    {
        return this.m_iAltAttackMode;
    }

    public override int GetDamageRadius()
    {
        return this.m_iDamageRadius;
    }

    public override int GetPreferedTargetDamageMod()
    {
        return this.m_iPreferedHitMod;
    }

    /// <summary>
    /// Builds the preferred-target list from the comma-separated "PreferedTargetBuilding" field. An
    /// empty list comes back when the row or the field is missing.
    /// </summary>
    private ArrayList GetFavorite()
    {

        string sFavorite = null;
        if (this.m_pXmlNode != null)
        {
            sFavorite = this.m_pXmlNode.GetString("PreferedTargetBuilding");
        }
        ArrayList list = new ArrayList();
        if (sFavorite != null)
        {
            string[] sTemp = ClientTools.StringSplit(sFavorite, ",");
            for (int i = 0, nLen = sTemp.Length; i < nLen; i++)
            {
                int iTargetType = 0;
                // A failed parse leaves 0, so text that is not a number is skipped like an
                // explicit 0. Example: "3,abc,10" keeps 3 and 10.
                int.TryParse(sTemp[i], out iTargetType);
                if (iTargetType != 0)
                {
                    // Listing type 10 turns wall removal off for this soldier before it is mapped
                    // and added.
                    if (iTargetType == 10)
                    {
                        this.SetRemoveWall(false);
                    }
                    // Each raw type is mapped through FightManager.GetFavoiteId with 2 as the
                    // first argument; repeated entries are kept, not merged.
                    iTargetType = FightManager.GetFavoiteId(2, iTargetType);

                    list.Add(iTargetType);

                }
            }
        }
        return list;
    }

    /// <summary>
    /// Fixed cycle: wander (2) → pursue (3) → idle (1) → wander (2). Other numbers and disabled AIs
    /// cause no change.
    /// </summary>
    public override void SetNextState(int iFromState)
    {
        if (!this.GetEnable())
        {
            return;
        }

        if (iFromState == 2)
        {
            this.GetFSM().SetState(iFromState, 3);
        }
        else if (iFromState == 3)
        {
            this.GetFSM().SetState(iFromState, 1);
        }
        else if (iFromState == 1)
        {
            this.GetFSM().SetState(iFromState, 2);
        }
    }

    #endregion
}
/// <summary>
/// Wander state for home soldiers. Instead of finding an enemy it picks a random grid cell as the
/// point target, so the base Enter ends the state right away and moves on to pursue.
/// </summary>
public class YtHomeWanderState : YtWanderState
{
    protected Point m_pCurTargetPoint;

    public YtHomeWanderState()
    {
        
    }


    /// <summary>
    /// Returns 0..6399 (the upper bound of Next is exclusive), which covers an 80×80 grid.
    /// </summary>
    public int GetRandomPos()
    {
        System.Random rd = new System.Random((int)DateTime.Now.Ticks);
        return rd.Next(0, 6400);
    }

    /// <summary>
    /// Splits the random number into a cell: X = r % 80, Y = r / 80. Example: r = 165 gives (5, 2);
    /// r = 6399 gives (79, 79). It returns the soldier's own fight only so the base Enter gets a
    /// value back; the null check it uses is overridden below.
    /// </summary>
    public override YtFight Wandering()
    {
        this.m_pCurTargetPoint = new Point(0, 0);
        int iRandom = this.GetRandomPos();
        this.m_pCurTargetPoint.X = iRandom % 80;
        this.m_pCurTargetPoint.Y = iRandom / 80;
        return this.GetAI().GetFight();
    }

    /// <summary>
    /// Judges "no target" by the chosen point, not by the fighter field of the base class.
    /// </summary>
    public override bool TargetIsNull()
    {
        if (this.m_pCurTargetPoint == null)
            return true;
        return false;
    }

    public override void SetCurTarget()
    {
        this.GetAI().SetCurPointTarget(this.m_pCurTargetPoint);
    }

    /// <summary>
    /// Clears the point as well as the base target, so the next Enter picks a new point.
    /// </summary>
    public override void ClearValue()
    {
        this.m_pCurTargetPoint = null;
        base.ClearValue();
    }
}
/// <summary>
/// Plain idle state: every override only calls the base, so the behaviour comes entirely from
/// YtAIState.
/// </summary>
public class YtIdleState : YtAIState
{
    public YtIdleState()
    {
        
    }

    public override YtAIState Init()
    {
        return base.Init();
    }

    public override bool Enter()
    {
        return base.Enter();
    }

    public override bool Leave()
    {
        return base.Leave();
    }

    public override bool Update()
    {
        return base.Update();
    }

    public override bool SetNextState()
    {
        return base.SetNextState();
    }
}
/// <summary>
/// State with no behaviour of its own beyond YtAIState.
/// </summary>
public class YtPatrolState : YtAIState
{
    public YtPatrolState()
    {
        
    }
}
/// <summary>
/// Pursuit state (number 3): it gets a path to the target, then walks the waypoints each frame
/// until it is in range or the path runs out.
/// </summary>
public class YtPursueState : YtAIState
{
    /// <summary>
    /// Offset added equally to x and z of every waypoint, so fighters on the same path spread out
    /// diagonally.
    /// </summary>
    protected int m_iRandOffsetPos;
    private ArrayList m_aCurPath = new ArrayList();
    /// <summary>
    /// Counts down from the path length. Moving heads for element m_iCurIndex - 1, so the path list
    /// is walked from its last element to its first.
    /// </summary>
    protected int m_iCurIndex = -1;
    protected int m_iMoveSpeed = 100;
    protected int m_iTargetWidth = 1;
    /// <summary>
    /// True while a path is being fetched; Update does nothing until OnFindPathEnd clears it.
    /// </summary>
    protected bool m_iFindPathing = true;

    public YtPursueState()
    {
        
    }


    public override YtAIState Init()
    {
        return base.Init();
    }

    /// <summary>
    /// Target width is worked out before the distance check, so the check can use it when the
    /// attack range is 0 or less.
    /// </summary>
    public override bool Enter()
    {
        base.Enter();
        if (this.GetAI().GetCurTarget() != null)
        {
            this.GetTargetWidth();
        }
        // If there is no target, or it is already in range, pursuit ends at once and the AI
        // chooses the next state.
        if (this.CheckTargetDis())
        {
            this.EndState();
            return false;
        }
        // Offset is drawn from -32 to 31, since the upper bound of Next is exclusive.
        this.GetRandomOffset();
        this.GetMoveSpeed();
        this.GetTargetWidth();
        this.m_iFindPathing = true;
        this.GetPath();
        return true;
    }

    public virtual void GetRandomOffset()
    {
        System.Random rd = new System.Random((int)DateTime.Now.Ticks);
        this.m_iRandOffsetPos = rd.Next(-32, 32);
    }

    protected void EndState()
    {
        this.Leave();
        this.SetNextState();
    }

    /// <summary>
    /// Returns false while disabled or waiting for a path; otherwise it returns the result of
    /// Moving.
    /// </summary>
    public override bool Update()
    {

        if (!this.GetEnable())
        {
            return false;
        }

        if (m_iFindPathing)
        {
            return false;
        }

        return this.Moving();
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override bool Leave()
    {
        return base.Leave();
    }

    public override void Stop()
    {
        base.Stop();
        this.GetAI().SetIdleState(3);
    }

    public override bool SetNextState()
    {
        this.GetAI().SetNextState(3);
        return base.SetNextState();
    }

    protected void GetMoveSpeed()
    {
        this.m_iMoveSpeed = this.GetAI().GetMoveSpeed();
    }

    /// <summary>
    /// Fighters of type 2 first look within 128 for a group member chasing the same target with a
    /// non-empty path. They copy that path directly and skip their own path search.
    /// </summary>
    public virtual void GetPath()
    {
        if (this.GetFight().GetFighterType() == 2)
        {
            ArrayList temp = this.GetFight().GetRangeFightByGroup(this.GetFight(), 128);
            for (int i = 0, nLen = temp.Count; i < nLen; i++)
            {
                YtFight aiFight = (YtFight)temp[i];
                if (aiFight.GetAI().GetCurTarget() == this.GetAI().GetCurTarget() && aiFight.GetCurPath() != null && aiFight.GetCurPath().Count > 0)
                {
                    this.OnFindPathEnd(aiFight.GetCurPath());
                    return;
                }
            }
        }

        // Without a shared path, a search toward the target is started; the walk begins only when
        // OnFindPathEnd delivers the result.
        this.GetFight().FindPath(this.GetAI().GetCurTarget());

    }

    /// <summary>
    /// Stores the path on both the fight and this state, and sets the index to its count so walking
    /// starts at the last element.
    /// </summary>
    public override void OnFindPathEnd(ArrayList aPath)
    {
        this.GetFight().SetCurPath(aPath);
        this.m_aCurPath = aPath;
        this.m_iCurIndex = this.m_aCurPath.Count;
        this.m_iFindPathing = false;
        // Switches the render FSM to 5, which plays the walk animation.
        this.GetFight().GetFSM().ChangeState(5);
    }

    /// <summary>
    /// Target width in map units: mOpUntilX × the target's own width + this AI's attack range.
    /// Example: 16 × 3 + 0 = 48.
    /// </summary>
    public virtual void GetTargetWidth()
    {
        this.m_iTargetWidth = (int)this.GetFight().GetMapManager().mOpUntilX * this.GetAI().GetCurTarget().GetAI().GetItSelfWidth() + this.GetAI().GetAttackRange();
    }

    /// <summary>
    /// No target counts as done. With a positive attack range the fight's range test decides;
    /// otherwise the distance must be below m_iTargetWidth.
    /// </summary>
    public virtual bool CheckTargetDis()
    {
        if (this.GetAI().GetCurTarget() == null)
        {
            return true;
        }
        if (this.GetAI().GetAttackRange() > 0)
        {
            return this.GetFight().InAttackRange(this.GetAI().GetCurTarget());
        }
        return this.GetFight().GetDistance(this.GetAI().GetCurTarget()) < this.m_iTargetWidth;
    }

    protected void UpdatePos(Vector3 vPos)
    {
        this.GetFight().SetPos(vPos);
    }

    /// <summary>
    /// Turns a grid cell into a map position, then shifts x and z by the same offset. Example:
    /// offset -10 moves the point 10 back on both axes.
    /// </summary>
    protected Vector3 GetCurPos(int iX, int iY)
    {
        Vector3 vPos = this.GetAI().GetMapManager().GetPosToAStarUntil2(iX, iY);
        vPos.x += m_iRandOffsetPos;
        vPos.z += m_iRandOffsetPos;
        return vPos;
    }

    /// <summary>
    /// Each frame: stop if in range or out of waypoints, else step toward the current waypoint.
    /// Example: with 3 points the fighter visits elements 2, 1 and 0, then the index reaches 0 and
    /// the state ends.
    /// </summary>
    protected bool Moving()
    {
        if (this.m_aCurPath != null)
        {
            if (this.CheckTargetDis() || this.m_iCurIndex <= 0)
            {
                this.EndState();
                return false;
            }
            else
            {
                Point point = (Point)(m_aCurPath[m_iCurIndex - 1]);
                Vector3 mapposition = GetCurPos(point.X, point.Y);
                // The step is m_iMoveSpeed × deltaTime units, so movement speed does not depend on
                // frame rate; MoveTowards never goes past the waypoint.
                this.GetFight().GetGameObject().transform.localPosition = Vector3.MoveTowards(this.GetFight().GetGameObject().transform.localPosition, mapposition, Time.deltaTime * this.m_iMoveSpeed);
                this.UpdatePos(this.GetFight().GetGameObject().transform.localPosition);

                this.GetFight().GetGameObject().SendMessage("LookAtTheTarget", mapposition);
                // Within 1 unit counts as arrived and moves on to the next waypoint.
                if (Vector3.Distance(this.GetFight().GetGameObject().transform.localPosition, mapposition) <= 1)
                {
                    m_iCurIndex--;
                }
            }
            return true;
        }

        return false;
    }
}
/// <summary>
/// AI for field soldiers: they move, load their stats from CHARACTERSR, and register idle, wander,
/// pursue and attack.
/// </summary>
public class YtSoldierAI : YtAI
{
    #region 属性

    private UnityXmlNote m_pXmlNode;

    private int m_iSpeed = -1;

    private int m_iAttackRange = -1;

    private int m_iAttackSpeed = -1;

    private int m_iAmmoCount = -1;

    private int m_iAltAttackMode = -1;

    private int m_iDamageRadius = -1;

    private int m_iPreferedHitMod = -1;
    #endregion

    #region 构造方法
    public YtSoldierAI()
    {
        
    }
    #endregion


    #region 公共方法

    /// <summary>
    /// The table row is stored before the favourite list and stats are read from it.
    /// </summary>
    public override void Init(long iId)
    {
        base.Init(iId);
        this.m_bCanMove = true;
        this.m_pXmlNode = Client.GetDB().CHARACTERSR.Get(iId);
        this.AddAIState(1, new YtIdleState());
        this.AddAIState(2, new YtWanderState());
        this.AddAIState(3, new YtPursueState());
        this.AddAIState(4, new YtAttackState());
        this.SetFavotiteList(this.GetFavorite());
        this.InitValue();
    }

    public override void Start()
    {
        base.Start();
        this.GetAIState(2).Enter();
    }

    private void InitValue()
    {
        this.m_iSpeed = this.m_pXmlNode.GetInt("Speed");
        this.m_iAttackRange = this.m_pXmlNode.GetInt("AttackRange");
        this.m_iAttackSpeed = this.m_pXmlNode.GetInt("AttackSpeed");
        this.m_iAmmoCount = this.m_pXmlNode.GetInt("AmmoCount");
        this.m_iAltAttackMode = this.m_pXmlNode.GetInt("AltAttackMode");
        this.m_iDamageRadius = this.m_pXmlNode.GetInt("DamageRadius");
        this.m_iPreferedHitMod = this.m_pXmlNode.GetInt("PreferedTargetDamageMod");
    }

    public override int GetMoveSpeed()
    {
        return this.m_iSpeed;
    }

    public override int GetAttackRange()
    {
        return this.m_iAttackRange;
    }

    public override int GetAttackSpeed()
    {
        return this.m_iAttackSpeed;
    }

    public override int GetAmmoCount()
    {
        return this.m_iAmmoCount;
    }

    public override int GetAttackMode()
    {
        return this.m_iAltAttackMode;
    }

    public override int GetDamageRadius()
    {
        return this.m_iDamageRadius;
    }

    public override int GetPreferedTargetDamageMod()
    {
        return this.m_iPreferedHitMod;
    }

    private ArrayList GetFavorite()
    {

        string sFavorite = null;
        if (this.m_pXmlNode != null)
        {
            sFavorite = this.m_pXmlNode.GetString("PreferedTargetBuilding");
        }
        ArrayList list = new ArrayList();
        if (sFavorite != null)
        {
            string[] sTemp = ClientTools.StringSplit(sFavorite, ",");
            for (int i = 0, nLen = sTemp.Length; i < nLen; i++)
            {
                int iTargetType = 0;
                int.TryParse(sTemp[i], out iTargetType);
                if (iTargetType != 0)
                {
                    if (iTargetType == 10)
                    {
                        this.SetRemoveWall(false);
                    }
                    iTargetType = FightManager.GetFavoiteId(2, iTargetType);

                    list.Add(iTargetType);

                }
            }
        }
        return list;
    }

    /// <summary>
    /// Wander (2) → pursue (3). Pursue goes to attack (4) if a target is still set, else back to
    /// wander. Attack returns to wander. Disabled AIs cause no change.
    /// </summary>
    public override void SetNextState(int iFromState)
    {
        if (!this.GetEnable())
        {
            return;
        }

        if (iFromState == 2)
        {
            this.GetFSM().SetState(iFromState, 3);
        }
        else if (iFromState == 3)
        {
            if (this.GetCurTarget() == null)
            {
                this.GetFSM().SetState(iFromState, 2);
            }
            else
            {
                this.GetFSM().SetState(iFromState, 4);
            }
        }
        else if (iFromState == 4)
        {
            this.GetFSM().SetState(iFromState, 2);
        }
    }

    #endregion

}
/// <summary>
/// Wander state (number 2): it searches for a target and, once one is found, sets it on the AI and
/// hands over to the next state.
/// </summary>
public class YtWanderState : YtAIState
{

    protected YtFight m_pTargetFight;

    public YtWanderState()
    {
        
    }


    public override YtAIState Init()
    {
        return base.Init();
    }

    public virtual bool TargetIsNull()
    {
        if (this.m_pTargetFight == null)
            return true;
        return false;
    }

    public virtual void SetCurTarget()
    {
        this.GetAI().SetCurTarget(this.m_pTargetFight);
    }

    public virtual void SetCurTargetNull()
    {
        this.GetAI().SetCurTarget(null);
    }

    /// <summary>
    /// Always returns true. If the search finds nothing, the AI's target is set to null and Update
    /// retries later.
    /// </summary>
    public override bool Enter()
    {
        base.Enter();
        this.m_pTargetFight = this.Wandering();
        if (!TargetIsNull())
        {
            this.EndState();
        }
        else
        {
            this.SetCurTargetNull();
        }
        return true;
    }

    /// <summary>
    /// SetCurTarget has to come before Leave, because Leave calls ClearValue, which nulls the found
    /// target. The old path is cleared so pursuit starts fresh.
    /// </summary>
    protected void EndState()
    {
        this.GetFight().SetCurPath(null);
        this.SetCurTarget();
        this.Leave();
        this.SetNextState();
    }

    /// <summary>
    /// While disabled it only returns base.Update. Otherwise it always returns true, whether or not
    /// a search ran.
    /// </summary>
    public override bool Update()
    {
        if (!this.GetEnable())
        {
            return base.Update();
        }
        if (TargetIsNull() && Time.frameCount % 6 == 0)//检测到没目标，则每6帧检测一次
        {
            this.Enter();
        }
        return true;
    }

    public override bool Leave()
    {
        this.ClearValue();
        return base.Leave();
    }

    public override void Reset()
    {
        this.ClearValue();
        base.Reset();
    }

    public override void Stop()
    {
        base.Stop();
        this.GetAI().SetIdleState(2);
    }

    public override bool SetNextState()
    {
        this.GetAI().SetNextState(2);
        return base.SetNextState();
    }

    /// <summary>
    /// Fighters of type 2 first take the target of any group member within 128 whose soldier type
    /// matches their own and who has a target. Otherwise they search their group by the AI's
    /// favourite list.
    /// </summary>
    public virtual YtFight Wandering()
    {
        if (this.GetFight().GetFighterType() == 2)
        {
            ArrayList temp = this.GetFight().GetRangeFightByGroup(this.GetFight(), 128);
            for (int i = 0, nLen = temp.Count; i < nLen; i++)
            {
                YtFight aiFight = (YtFight)temp[i];
                if (Client.GetSoldierType(aiFight.GetDefId(), true) == Client.GetSoldierType(this.GetFight().GetDefId(), true) && aiFight.GetAI().GetCurTarget() != null)
                {
                    return aiFight.GetAI().GetCurTarget();
                }
            }
        }
        ArrayList tagetlist = this.GetAI().GetFavoriteList();
        return this.GetFight().GetRangeFightByGroup(tagetlist);
    }

    public virtual void ClearValue()
    {
        this.m_pTargetFight = null;
    }

    public override void Clear()
    {
        this.ClearValue();
        base.Clear();
    }

}
/// <summary>
/// Plain holder for one fighter's stats, base data, group, owner objects and target flags; none of
/// the setters check their input.
/// </summary>
public class FightData
{
    #region 属性值

    #region 数据分类
    public class Attribute
    {
        public int iAttack;
        public int iLife;
        public int iCurLife;
    }

    public class FightBaseData
    {
        public int iID;         //战斗对象id
        public long i64DefID;     //战斗对象类型定义id
        public int iLv;         //等级
        public int iX;
        public int iY;
        public int iAllGold;
        public int iAllElixir;
        public int iGold;
        public int iElixir;
        public Vector3 vPos = new Vector3(0, 0, 0);

    }

    public class HeroInfo
    {
        public int iID;
        public int iDefID;
    }
    #endregion
    #region 成员变量
    private int m_iGroup; //组
    private GameObject m_Go;  //表现物体
    private FightManager m_FightMgr;  //战斗管理
    private BulidManager m_BuildMgr;  //建筑管理

    /// <summary>
    /// Starts at -1 until SetFighterType is called; the AI code checks for type 2.
    /// </summary>
    private int m_FighterType = -1;//攻防属性
    private int m_FightId;  //战斗对象标识
    private Attribute m_Attribute = new Attribute();  //属性
    private FightBaseData m_FightBaseData = new FightBaseData();
    private int m_iDead;//是否死了

    private int m_isFlying; //是否是空飞
    private int m_iAirTargets = 0; //能否打空飞
    private int m_iGroundTargets = 1; //能否打地
    private int m_iTargetType = 1; //目标优先级
    #endregion

    #endregion

    #region 构造方法
    public FightData()
    {
    }
    #endregion

    #region 公共方法
    #region 设置

    public void SetGroup(int iGroup)
    {
        this.m_iGroup = iGroup;
    }

    public void SetAttack(int iArrack)
    {
        this.m_Attribute.iAttack = iArrack;
    }

    /// <summary>
    /// Sets both current and maximum life, so it also fully heals.
    /// </summary>
    public void SetLife(int iLife)
    {
        this.m_Attribute.iCurLife = iLife;
        this.m_Attribute.iLife = iLife;
    }

    /// <summary>
    /// Lowers only current life, with no lower limit. Example: 50 - 80 leaves -30.
    /// </summary>
    public void SubLife(int iLife)
    {
        this.m_Attribute.iCurLife -= iLife;
    }

    /// <summary>
    /// Replaces the whole instance; references to the old FightBaseData no longer receive UpdatePos
    /// writes.
    /// </summary>
    public void SetFightBaseData(FightBaseData fightBaseData)
    {
        m_FightBaseData = fightBaseData;
    }

    public void SetGameObject(GameObject go)
    {
        this.m_Go = go;
    }

    public void SetFightMgr(FightManager fightMgr)
    {
        this.m_FightMgr = fightMgr;
    }

    public void SetBuildMgr(BulidManager buildMgr)
    {
        this.m_BuildMgr = buildMgr;
    }

    public void SetFightId(int fightId)
    {
        this.m_FightId = fightId;
    }

    public void UpdatePos(Vector3 vPos)
    {
        this.m_FightBaseData.vPos = vPos;
    }

    public void SetFighterType(int iType)
    {
        this.m_FighterType = iType;
    }

    public void SetDead(int iDead)
    {
        this.m_iDead = iDead;
    }

    public void SetIsFlying(int iIsFlying)
    {
        this.m_isFlying = iIsFlying;
    }

    public void SetAirTargets(int iAirTargets)
    {
        this.m_iAirTargets = iAirTargets;
    }

    public void SetGroundTargets(int iGroundTarget)
    {
        this.m_iGroundTargets = iGroundTarget;
    }

    public void SetTargetType(int iTargetType)
    {
        this.m_iTargetType = iTargetType;
    }

    #endregion
    #region 获取
    /// <summary>
    /// 获取战斗对象组
    /// </summary>
    /// <returns></returns>
    public int GetGroup()
    {
        return this.m_iGroup;
    }

    public int GetAttack()
    {
        return m_Attribute.iAttack;
    }
    /// <summary>
    /// 获取战斗对象属性值
    /// </summary>
    /// <returns></returns>
    public int GetLife()
    {
        return m_Attribute.iCurLife;

    }

    /// <summary>
    /// 获取战斗对象属性值
    /// </summary>
    /// <returns></returns>
    public int GetAllLife()
    {
        return m_Attribute.iLife;
    }
    /// <summary>
    /// 获取战斗对象基础数据
    /// </summary>
    /// <returns></returns>
    public FightBaseData GetFightBaseData()
    {
        return m_FightBaseData;
    }

    public GameObject GetGameObject()
    {
        return this.m_Go;
    }

    public FightManager GetFightMgr()
    {
        return this.m_FightMgr;
    }

    public BulidManager GetBuildMgr()
    {
        return this.m_BuildMgr;
    }

    public int GetFightId()
    {
        return this.m_FightId;
    }

    public int GetFighterType()
    {
        return this.m_FighterType;
    }

    public int GetDead()
    {
        return this.m_iDead;
    }

    public int GetIsFlying()
    {
        return this.m_isFlying;
    }

    public int GetAirTargets()
    {
        return this.m_iAirTargets;
    }

    public int GetGroundTargets()
    {
        return this.m_iGroundTargets;
    }

    public int GetTargetType()
    {
        return this.m_iTargetType;
    }

    #endregion
    #endregion

}
/// <summary>
/// 描述刷新组件
/// </summary>
public class YtBuildRenderFSM : YtRenderFSM
{
    /// <summary>
    /// Building row loaded in Start by the fight's definition id; every effect name and the
    /// EffectType value come from it.
    /// </summary>
    private UnityXmlNote m_pXmlNode;


    public YtBuildRenderFSM()
    {
    }

    #region 公共方法
    public override void Start()
    {
        base.Start();
        this.m_pXmlNode = Client.GetDB().BUILDDATADB.Get(this.m_pFight.GetDefId());
    }

    /// <summary>
    /// Only build types 9 and 11 fire effects. Type 11 plays its effect at its own position and
    /// applies the hit at once. Type 9 sends a flying effect that applies the hit when it lands.
    /// With no effect name, the hit is applied at once at the target's hit point.
    /// </summary>
    public override void OnHit(YtFight pFight)
    {
        base.OnHit(pFight);
        Vector3 vEndEffect = pFight.GetTopInfo().GetBeHitEffectPosTrans().position;
        int buildType = Client.GetBuildType(this.m_pFight.GetDefId(), true); //建筑类型
        if (buildType == 9 || buildType == 11)//箭塔
        {
            string sEffectName = GetEffectName("AttackEffect");
            if (!string.IsNullOrEmpty(sEffectName))
            {
                //不飞行的直接命中
                if (buildType == 11)
                {
                    // The end point becomes the building's own position, so the effect and the
                    // follow-up effect both appear there.
                    vEndEffect = this.m_pFight.GetPos();
                    PlayBuildEffect(GetEffectName("AttackEffect"), Client.GetFightGame(), vEndEffect);
                    this.OnHitEffectEnd(pFight, vEndEffect);
                    return;
                }

                // Flight uses the AI's attack speed and the row's EffectType, and calls
                // OnHitEffectEnd with the target when it finishes.
                int nEffectType = this.m_pXmlNode.GetInt("EffectType");
                PlayAniAttackEffect(GetEffectName("AttackEffect"), vEndEffect, this.m_pFight.GetAI().GetAttackSpeed(), nEffectType, new Parabola.FlyCompleteDelegate(OnHitEffectEnd), pFight);
            }
            else
            {
                this.OnHitEffectEnd(pFight, vEndEffect);
            }
        }
    }

    public override void OnBeHit(YtFight pFight)
    {
        base.OnBeHit(pFight);
        this.PlayBuildEffect(GetEffectName("HitEffect"));
    }

    public override void OnBeTreat(YtFight pFight)
    {
        base.OnBeTreat(pFight);
    }

    public override void OnDead()
    {
        base.OnDead();

        int iTypeId = Client.GetBuildType(this.m_pFight.GetDefId(), true);
        // Build types 10 and 11 get no destroy effect, and so no ruin prefab from
        // AnimationBoomComplete.
        if (iTypeId != 11 && iTypeId != 10)
        {
            this.PlayBuildEffect(GetEffectName("DestroyEffect"), this.AnimationBoomComplete);
        }
    }

    /// <summary>
    /// The base call's result is discarded; the name always comes from this building's row.
    /// </summary>
    public override string GetEffectName(string sEffectName)
    {
        base.GetEffectName(sEffectName);
        return this.m_pXmlNode.GetString(sEffectName);
    }

    //播放效果结束
    private void AnimationBoomComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        // Runs when the destroy animation ends: the ruin prefab is loaded under the building with
        // the building's rotation, then raised to local (0, 10, 0).
        GameObject mGameObject = Client.LoadPrefab(this.m_pFight.GetGameObject().transform, Client.GetBuildDeadPath(), new Vector3(0, 0, 0), this.m_pFight.GetGameObject().transform.rotation);
        mGameObject.transform.localPosition = new Vector3(0, 10f, 0);
    }

    /// <summary>
    /// 命中效果结束
    /// </summary>
    /// <param name="pFight"></param>
    /// <param name="vEndPos"></param>
    private void OnHitEffectEnd(YtFight pFight, Vector3 vEndPos)
    {
        // The hit is applied, and the "NextEffect" played at the impact point, only if the target
        // is still non-null.
        if (pFight != null)
        {
            this.m_pFight.OnSureHit(pFight, vEndPos);
            // 播放命中后续效果
            PlayBuildEffect(GetEffectName("NextEffect"), Client.GetFightGame(), vEndPos);
        }
    }

    /// <summary>
    /// 播放建筑动画 --由外部传入位置
    /// </summary>
    /// <param name="sEffectName"></param>
    /// <param name="vPos"></param>
    private void PlayBuildEffect(string sEffectName, GameObject gGo, Vector3 vPos)
    {
        // World-position variant: plays the effect at vPos under the given object, with no
        // completion callback.
        PlayAniEffect(sEffectName, vPos, gGo, null);
    }

    /// <summary>
    /// 播放建筑动画
    /// </summary>
    /// <param name="sEffectName"></param>
    private void PlayBuildEffect(string sEffectName)
    {
        // Uses the local position of the hit-effect transform under the building's top-info
        // object, so the effect follows the building.
        Vector3 vPos = this.m_pFight.GetTopInfo().GetBeHitEffectPosTrans().localPosition;
        this.PlayAniEffect(sEffectName, vPos, this.m_pFight.GetTopInfo().gameObject, null);
    }

    /// <summary>
    /// 播放建筑动画
    /// </summary>
    /// <param name="sEffectName"></param>
    private void PlayBuildEffect(string sEffectName, tk2dAnimatedSprite.AnimationCompleteDelegate needCallBack)
    {
        // Same placement as above, but the callback runs when the animation finishes.
        Vector3 vPos = this.m_pFight.GetTopInfo().GetBeHitEffectPosTrans().localPosition;
        this.PlayAniEffect(sEffectName, vPos, this.m_pFight.GetTopInfo().gameObject, needCallBack);
    }
    #endregion
}
/// <summary>
/// FSM
/// </summary>
public class YtFSM
{
    #region 属性
    /// <summary>
    /// 当前状态 对外唯一的表示
    /// </summary>
    private int m_iCurState;

    //绑定的战斗对象
    private YtFight m_pFight;
    #endregion

    #region 构造方法
    public YtFSM()
    {
        
    }
    #endregion

    #region 公共方法

    /// <summary>
    /// Must be called before anything that reaches GetAI or GetRenderFSM, since both read through
    /// the stored fight.
    /// </summary>
    public void ReigsterFight(YtFight pFight)
    {
        this.m_pFight = pFight;
    }

    public YtRenderFSM GetRenderFSM()
    {
        return this.m_pFight.GetRenderFSM();
    }

    /// <summary>
    /// Does no work and always returns false.
    /// </summary>
    public bool Update()
    {

        return false;
    }
    #endregion

    /// <summary>
    /// After this, GetAI and GetRenderFSM have no fight to read through until a new ReigsterFight.
    /// </summary>
    public void Clear()
    {
        this.m_pFight = null;
    }

    public YtAI GetAI()
    {
        return this.m_pFight.GetAI();
    }

    /// <summary>
    /// When the number changes, the render animation switches and the AI is told of the new state.
    /// Calling with the same number changes nothing.
    /// </summary>
    public void SetState(int iFromState, int iNextState)
    {
        if (this.CanChangeState(iFromState, iNextState))
        {
            this.ChangeState(iNextState);
            this.GetAI().SetNextStateFromFSM(iNextState);
        }
        // Recorded on both paths, so GetState always returns the last requested state.
        m_iCurState = iNextState;
    }

    /// <summary>
    /// Maps state numbers to animations: 5 walks, 4 attacks, and 1, 3 and any other number play
    /// idle.
    /// </summary>
    public void ChangeState(int iNextState)
    {
        switch (iNextState)
        {
            case 1:
                this.GetRenderFSM().OnIdle();
                break;
            case 3:
                GetRenderFSM().OnIdle();
                break;
            case 5:
                GetRenderFSM().OnWalk();
                break;
            case 4:
                GetRenderFSM().OnAttack();
                break;
            default:
                GetRenderFSM().OnIdle();
                break;

        }
    }

    /// <summary>
    /// Only a change of number counts as a state change.
    /// </summary>
    private bool CanChangeState(int iFromState, int iNextState)
    {
        if (iFromState != iNextState)
        {
            return true;
        }
        return false;
    }

    public int GetState()
    {
        return this.m_iCurState;
    }
}
