/*
 * Drives a soldier's sprite from its state. LookAtTheTarget reduces the vector to a target to one
 * of eight direction codes. SetRoleAnimation plays the clip named by the current action prefix
 * plus that code, and shows the three right-facing codes as mirrored left-facing clips. The idle,
 * hit, attack and walk handlers store the action before replaying, so later direction changes keep
 * it. Init must run first, or PlayAudioEffect has no record to map sound names to ids.
 */
using UnityEngine;

public class BaseSoldier : MonoBehaviour
{
	public struct ActDef
	{
		public const string IDLE 	= "dj_";
		public const string MOVE 	= "yd_";
		public const string ATTACK 	= "gj_";
	}
	
	public struct AudioType
	{
		public const string ATTACK 	= "Mact";
		public const string DEAD 	= "Mdeath";
	}
	
	public struct DirectionDef
	{
		public const int UP 		= 1;
		public const int UP_RIGHT 	= 2;
		public const int RIGHT 		= 3;
		public const int DOWN_RIGHT = 4;
		public const int DOWN 		= 5;
		public const int DOWN_LEFT 	= 6;
		public const int LEFT 		= 7;
		public const int UP_LEFT 	= 8;
	}
	public GameObject m_gShadow;
    public tk2dAnimatedSprite AniSprite;

    Animator m_pAnimator;
    UnityXmlNote m_pNode;
	
	Vector3 m_curDirectPos=Vector3.zero;

	Vector3 m_curEndDirectPos=Vector3.zero;
	float fUntilAngle=22.5f;
	int m_iCurDirect=DirectionDef.DOWN;
	string m_sCurAct=ActDef.IDLE;
	public void LookAtTheTarget(Vector3 pV3)
	{
		if(AniSprite!=null)
		{
			
			// The origin is re-captured only when the target point changes, so while chasing one
			// point the direction is measured from where the soldier stood then, not from its
			// current position.
			if(!m_curEndDirectPos.Equals(pV3))
			{
				m_curDirectPos=transform.position;
				m_curEndDirectPos=pV3;
			}
			Vector3 pDir=pV3-m_curDirectPos;
			float fAngle =Vector3.Angle(Vector3.forward, pDir);
			int iResDirect=GetDirectForAngle(pDir,fAngle);
			// The clip is replayed only when the direction code changes, so calling this every
			// frame does not restart the animation.
			if(iResDirect!=m_iCurDirect)
			{
				m_iCurDirect=iResDirect;
				SetRoleAnimation (m_sCurAct,m_iCurDirect);
			
			}
		}
	}
	
	public void SetRoleAnimation(string sAct, int iDirect)
	{
		if(sAct == ActDef.IDLE)
		{
			// Idle ignores the direction and always plays the down-facing clip, "dj_5", leaving
			// the flip state as it was.
			AniSprite.Play(sAct+DirectionDef.DOWN);
		}else{
			bool bFlipX = false;
            if(iDirect == DirectionDef.UP_RIGHT)
            {
                iDirect = DirectionDef.UP_LEFT;
                bFlipX = true;
            }
            else if(iDirect == DirectionDef.RIGHT)
            {
                iDirect = DirectionDef.LEFT;
                bFlipX = true;
            }
            else if(iDirect == DirectionDef.DOWN_RIGHT)
            {
                iDirect = DirectionDef.DOWN_LEFT;
                bFlipX = true;
            }
			
			// Example: MOVE with RIGHT (3) becomes LEFT (7), plays "yd_7" and is then flipped.
			AniSprite.Play(sAct + iDirect);
			
			//翻转
			if(bFlipX)
			{
				// The sign of scale.x is read as the current facing, so FlipX is called only when
				// it disagrees with the wanted one and repeated calls do not toggle it back.
				if(AniSprite.scale.x > 0)
				{
					AniSprite.FlipX();
				}
			}
			else
			{
				if(AniSprite.scale.x < 0)
				{
					AniSprite.FlipX();
				}
			}
			
		}
	}
	
	public int GetDirectForAngle(Vector3 vTargetDir,float fAngle)
	{
		int iRes=DirectionDef.DOWN;
		// Sectors are multiples of 22.5 degrees of the unsigned angle from +Z (0 to 180), split by
		// the sign of x. Example: pDir (1,0,0) gives 90 degrees and UP_RIGHT, while (-1,0,0) gives
		// DOWN_LEFT.
		if(fAngle<=fUntilAngle)
			iRes=DirectionDef.UP_LEFT;
		else if(fAngle>fUntilAngle&&fAngle<=3*fUntilAngle)
			iRes=vTargetDir.x>0?DirectionDef.UP:DirectionDef.LEFT;
		else if(fAngle>3*fUntilAngle&&fAngle<=5*fUntilAngle)
			iRes=vTargetDir.x>0?DirectionDef.UP_RIGHT:DirectionDef.DOWN_LEFT;
		else if(fAngle>5*fUntilAngle&&fAngle<=7*fUntilAngle)
			iRes=vTargetDir.x>0?DirectionDef.RIGHT:DirectionDef.DOWN;
		else
			iRes=DirectionDef.DOWN_RIGHT;
		return iRes;
	}
	
	public void LookAtTheTarget (object pV3)
	{
		LookAtTheTarget((Vector3)pV3);
	}
	
	void Awake()
	{
	}
	
	public BaseSoldier Init(long iSolidId)
	{
		m_pNode = Client.GetDB().CHARACTERSR.Get(iSolidId);
		return this;
	}
	
	void OnIdle()
	{
		if(m_pAnimator != null)
		{
			m_pAnimator.SetInteger("mystate", 0);
		}
		if(AniSprite != null)
		{
			m_sCurAct=ActDef.IDLE;
			SetRoleAnimation (ActDef.IDLE,m_iCurDirect);
		}
	}
	
	void OnHit()
	{
		PlayAudioEffect(AudioType.ATTACK);
		if(AniSprite != null)
		{
			m_sCurAct=ActDef.ATTACK;
			SetRoleAnimation(ActDef.ATTACK,m_iCurDirect);
		}
	}
	
	public void OnAttack()
	{
		if(m_pAnimator != null)
		{
			m_pAnimator.SetInteger("mystate", 2);
		}
		if(AniSprite != null)
		{
			m_sCurAct=ActDef.ATTACK;
			SetRoleAnimation(ActDef.ATTACK,m_iCurDirect);
		}
	}
	
	public void OnBeHit()
	{
	}
	
	public void OnBeTreat()
	{
	}
	
	public void OnWalk()
	{
		if(m_pAnimator != null)
		{
			m_pAnimator.SetInteger("mystate", 3);
		}
		if(AniSprite != null)
		{
			m_sCurAct=ActDef.MOVE;
			SetRoleAnimation(ActDef.MOVE,m_iCurDirect);
		}
	}
	
	public void OnDead()
	{
		if(m_pAnimator != null)
		{
			m_pAnimator.SetInteger("mystate", 4);
			m_pAnimator.gameObject.SetActive(false);
		}
		
		if(m_gShadow != null)
		{
			m_gShadow.SetActive(false);
		}
		
		if(AniSprite != null)
		{
			AniSprite.gameObject.SetActive(false);
		}
		
		PlayAudioEffect(AudioType.DEAD);
	}
	
	public void PlayAudioEffect(string sType)
	{
		// Without a record, or when the named field holds 0 or less, nothing plays.
		if(m_pNode == null)
			return;
		
		int iAudioId = m_pNode.GetInt(sType);

		if(iAudioId <= 0) 
			return;

		Client.PlayMusic(iAudioId);
	}
}
