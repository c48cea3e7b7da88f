/*
 * Base for one AI state. It holds its owning YtAI and an enable flag that Enter sets and Leave,
 * Reset and Stop clear; YtAI uses that flag to decide which states to update. The other hooks do
 * nothing and return fixed values for subclasses to override.
 */
using UnityEngine;
using System.Collections;

public class YtAIState 
{
	protected YtAI	m_pAI = null;
	
	protected bool	m_bEnable=false;
	
	public virtual YtAIState Init()
	{
		return this;	
	}
	
	public virtual bool Update()
	{
		return false;	
	}

	public virtual bool Enter()
	{
		m_bEnable=true;
		return true;	
	}
	
	public virtual bool Leave()
	{
		m_bEnable=false;
		return true;	
	}
	
	public virtual void Reset()
	{
		m_bEnable=false;	
	}
	
	public virtual void Stop()
	{
		m_bEnable = false;	
	}
	
	public virtual void Clear()
	{
		// Only drops the AI link; the enable flag stays as it is.
		m_pAI=null;	
	}
	
	public virtual bool SetNextState()
	{
		return true;	
	}
	
	public virtual void OnFindPathEnd(ArrayList aPath)
	{
		
	}
	
	public void SetAI(YtAI	pAI)
	{
		m_pAI=pAI;	
	}
	
	public YtAI GetAI()
	{
		return m_pAI;	
	}
	
	/// <summary>
	/// Needs SetAI to have been called first, because it goes through m_pAI.
	/// </summary>
	public YtFight GetFight()
	{
		return m_pAI.GetFight();
	}
	
	public bool GetEnable()
	{
		return m_bEnable;	
	}
}
