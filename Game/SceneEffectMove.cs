/*
 * Drifts ambient crane and cloud sprites from +m_fAreaX to -m_fAreaX. Start spawns them, and
 * Update starts one more on every 60th frame until all are running. Each EffectStruct then loops
 * through a random wait, a leftward flight and a respawn at a random z. Clouds wait twice as long
 * and fly at half speed.
 */
using UnityEngine;
using System.Collections;

public class SceneEffectMove : MonoBehaviour 
{
	public struct EffectType
	{
		public const int XIANHE 	= 1;
		public const int CLOUD 	= 2;
	}
	
	public class EffectStruct
	{
		public SceneEffectMove pParent;
		public Transform pTrans;
		public int iType;
		
		bool bStartMove = false;
		float m_fWaitStartTm = 0;
		float m_fStartTm = 0;
		float m_fCurTate = 0;
		/// <summary>
		/// m_bState stays false until the first StartMove, so Update cannot begin a flight before
		/// the staggered start reaches this effect.
		/// </summary>
		bool m_bState = false;
		
		public void StartMove()
		{
			bStartMove = false;
			m_bState = true;
			m_fWaitStartTm = Time.time;
			// With m_fFlyGap at 30 the wait is 0 to 29 seconds, since the upper bound is
			// exclusive; clouds wait 0 to 58 seconds.
			m_fCurTate = pParent.GetRandom(0, (int)pParent.m_fFlyGap); 
			if(iType == SceneEffectMove.EffectType.CLOUD)
			{
				m_fCurTate = m_fCurTate * 2;
			}
			
			float fZ = pParent.GetRandom(-(int)pParent.m_fAreaZ, (int)pParent.m_fAreaZ); 
			
			Vector3 pV3 = pTrans.localPosition;
			pV3.x = pParent.m_fAreaX;
			pV3.z = fZ;
			
			pTrans.localPosition = pV3;
		}
		
		void Move()
		{
			bStartMove = true;
			
			m_fStartTm = Time.time;
		}
		
		public void Update()
		{
			if(!bStartMove)
			{
				if(Time.time - m_fWaitStartTm > m_fCurTate && m_bState)
				{
					Move();
				}
				
			}
			else
			{
				// Steps run at most once per frame and per 0.01 s, and each moves a fixed
				// distance, so flight speed follows the frame rate. With the defaults a crane
				// needs 5600/10 = 560 steps and a cloud needs 1120.
				if(Time.time - m_fStartTm > 0.01f)
				{
					m_fStartTm = Time.time;
					
					float fX =pTrans.localPosition.x;
					float fZ =pTrans.localPosition.z;
					
					if(fX < -pParent.m_fAreaX)
					{
						bStartMove = false;
						
						// StartMove rewinds x to +m_fAreaX, picks a new z and a new wait, and the
						// effect goes back to the wait state.
						StartMove();
						return;
					}
					else
					{
						float fSpeed = pParent.m_fSpeed;
						if(iType == SceneEffectMove.EffectType.CLOUD)
						{
							fSpeed = pParent.m_fSpeed/2;
						}
						
						pTrans.localPosition = new Vector3(fX - fSpeed, pParent.m_fEffectY, fZ);
					}
				}
				
			}
			
			
		}
	}
	
	
	int m_iCurInitIndex = 0;
	
	public int m_iCount = 5;
	
	public int m_iCloudCount = 3;
	
	public float m_fAreaX = 2800;
	public float m_fAreaZ = 2400;
	public float m_fEffectY = 300;
	
	public float m_fSpeed = 10;
	
	public float m_fFlyGap = 30;
	
	bool m_bIsFirst = true;
	
	ArrayList m_gTrans = new ArrayList(); 
	
	void Start () 
	{
		NewEffect();
		
	}
	
	void NewEffect ()
	{
		for(int i = 0; i < m_iCount; i++)
		{
			GameObject gGo = Client.PlayAniEffect("xianhe",Vector3.zero,gameObject,false);
			InitEffect(gGo, EffectType.XIANHE);
			
		}
		
		for(int i = 0; i < m_iCloudCount; i++)
		{
			GameObject gGo = Client.PlayAniEffect("tiankongyun",Vector3.zero,gameObject,false);
			tk2dAnimatedSprite pAni = gGo.GetComponentInChildren<tk2dAnimatedSprite>();
			pAni.gameObject.transform.localScale = new Vector3(1024,1024,1024);
			InitEffect(gGo, EffectType.CLOUD);
			
		}
	}
	
	void InitEffect(GameObject gGo, int iType)
	{
		gGo.transform.localPosition = new Vector3(m_fAreaX, m_fEffectY, 0);
		
		
		EffectStruct pEffect = new EffectStruct();
		pEffect.pParent = this;
		pEffect.pTrans = gGo.transform;
		pEffect.iType = iType;
		m_gTrans.Add(pEffect);
	}
	
	public int GetRandom(int iMin, int iMax)
	{
		// A new generator is seeded from the clock on each call, and Next excludes iMax.
		System.Random pRadom = new System.Random((int)System.DateTime.Now.Ticks);
			
		return pRadom.Next(iMin, iMax);
	}
		
	void Update () 
	{	
		if(m_bIsFirst)
		{
			if(Time.frameCount%60 == 0)
			{
				if(m_iCurInitIndex < m_gTrans.Count)
				{
					EffectStruct pEffect = (EffectStruct)m_gTrans[m_iCurInitIndex];
					pEffect.StartMove();
					m_iCurInitIndex++;
				}else{
					m_bIsFirst = false;
				}
			}
		}
		
		for(int i = 0; i < m_gTrans.Count; i++)
		{
			
			EffectStruct pEffect = (EffectStruct)m_gTrans[i];
			pEffect.Update();
		}
			
	}
}
