/*
 * Drives a panel for buying extra runs of a daily activity map. SetCountData must run first: it
 * stores the activity id and the remaining purchasable count (limit minus already bought), and
 * every later clamp reads that count. The plus, minus and submit handlers keep the input label
 * between 1 and that count. AddCount sends the clamped number with the activity id to
 * GameMapManager, or just closes the panel when nothing is left to buy.
 */
using UnityEngine;
using System;

public class MapDailyAddCount : MonoBehaviour 
{

	public UILabel mCost;
	public UISprite mCostIcon;
	public UIInput mInput;
	public UILabel mBuyMax;

	private int iShowMaxCount;
	private int iMaxCOunt;
	private int iBuyCount;
	
	private int iDefId;

    private UnityXmlNote GetDataInActivityDB(int defId)
    {
        UnityXmlNote _structXmlNote = Client.GetDB().PVEECTIVITYMAP.Get(defId);
        if (_structXmlNote == null)
        {
            return null;
        }
		
        return _structXmlNote;
    }

	public void SetCountData(int defId,int maxCount,int buyCount)
	{
		iDefId = defId;
		// Example: maxCount 5 with buyCount 2 gives 3, and the input starts at that maximum;
		// mBuyMax still shows the full 5.
		iShowMaxCount = maxCount-buyCount;
		mInput.label.text = iShowMaxCount.ToString();
		UnityXmlNote _note = GetDataInActivityDB(iDefId);
		int cost = _note.GetInt("expense");
		mBuyMax.text = maxCount.ToString();
		mCost.text = cost.ToString();
	}

	public void SetInputMax()
	{
		mInput.label.text = iShowMaxCount.ToString();
	}

	public void ClickClose()
	{
		Client.HidePanel("MapDailyAddCount");
	}

	public void AddCountShow()
	{
		string str = mInput.label.text;
		int result;
		// Text that fails to parse leaves result at 0, which the increment below turns into 1 when
		// at least one purchase remains.
		Int32.TryParse(str,out result);
		if(result >= iShowMaxCount)
		{
			result = iShowMaxCount;
		}
		else
		{
			result++;
		}
		mInput.label.text = result.ToString();
	}
	
	public void CutCountShow()
	{
		string str = mInput.label.text;
		int result;
		Int32.TryParse(str,out result);
		// Unparsable text also yields 0 here, so it is reset to 1 like any other value at or below
		// 1.
		if(result <= 1)
		{
			result = 1;
		}
		else
		{
			result--;
		}
		mInput.label.text = result.ToString();
	}

	public void AddCount()
	{
		if(iShowMaxCount == 0)
		{
			ClickClose();
			return;
		}
		string str = mInput.label.text;
		int result;
		Int32.TryParse(str,out result);
		
		// A non-positive or unparsable entry is raised to 1 and anything above the remaining count
		// is lowered to it, e.g. 7 with 3 remaining sends 3.
		if(result <= 0)
		{
			result = 1;
		}
		if(result > iShowMaxCount)
		{
			result = iShowMaxCount;
		}
		Client.GetOpMap().GetComponent<GameMapManager>().AddActivtityCount(iDefId,result);
	}

	public void OnSubmit(string str)
	{
		string _str = str;
		int result;
		Int32.TryParse(_str,out result);
		// Values already in range are left untouched; an out-of-range entry is replaced by the
		// nearer bound.
		if(result>0 && result <= iShowMaxCount)
		{
			return;
		}
		if(result <= 0)
		{
			mInput.label.text = "1";
		}
		if(result > iShowMaxCount)
		{
			mInput.label.text =  iShowMaxCount.ToString();
		}

	}
}
