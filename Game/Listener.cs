/*
 * Keeps, per integer event code, a list of callbacks that each take one object argument. Owners
 * fire CallAllFun with a code and a payload after changing their state. Listeners register with
 * AddListener and unregister with DelListener under the same code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Listener 
{
    public delegate void Fun_Call(object args);
    // SoldierData listener codes under SoldierManager's names, equal to SoldierData.ListenerTpye.
    public enum LISTENER_FLAG
    {
        SOLDIERDATAMGR_ADD = (int)SoldierData.ListenerTpye.Add, SOLDIERDATAMGR_CUT = (int)SoldierData.ListenerTpye.Del,
        SOLDIERDATAMGR_SOLIDER_UP = (int)SoldierData.ListenerTpye.Lv, SOLDIERDATAMGR_FINISH_BUILD = (int)SoldierData.ListenerTpye.Num,
        SOLDIERDATAMGR_FASTBUILD_LIST = (int)SoldierData.ListenerTpye.fast,
    }

	/// <summary>
	/// Maps an event code to its callbacks in registration order. A code gets its list on the first
	/// AddListener and keeps that list even after it is emptied.
	/// </summary>
	private Dictionary<int,ArrayList> CallFun = new Dictionary<int,ArrayList>();

	public Listener(){
	}

	public void AddListener(Fun_Call funName,int lType){
        if (!CallFun.ContainsKey(lType))
        {
            CallFun[lType] = new ArrayList();
        }
        ArrayList arr = CallFun[lType];
        // IndexOf compares delegates by equality, so registering the same method on the same
        // target twice keeps one entry at its first position.
        int index = arr.IndexOf(funName);

        if (index > -1)
        {
            arr[index] = funName;

        }
        else
        {
            arr.Add(funName);
        }
	}
	public bool DelListener(Fun_Call funName,int lType){
        if (!CallFun.ContainsKey(lType))
        {
            return false;
        }
        ArrayList arr = CallFun[lType];
        int index = arr.IndexOf(funName);

        if (index < 0)
        {
            return false;
        }
        arr.RemoveAt(index);
        return true;
	}
	public void CallAllFun(object args,int lType){

        if (!CallFun.ContainsKey(lType))
        {
            return;
        }
        // The loop runs over a copy, so a callback that adds or removes listeners does not change
        // this dispatch. A callback that throws is logged, and the rest still run.
        ArrayList arr = new ArrayList(CallFun[lType]);
        int leng = arr.Count;
        for (int i = 0; i < leng; ++i)
        {
            Fun_Call par = (Fun_Call)arr[i];
            if (par != null)
            {
                try
                {
                    par(args);
                }
                catch (System.Exception e)
                {
                    Client.print("Listener CallAllFun Err! " + e.ToString());
                }
            }
        }
	}
}
