/*
 * Shows one soldier entry in the fight UI: its small icon texture, remaining count, level and a
 * selection halo. SetSoldierData derives the lookup key from the def id and level, loads the icon
 * and starts the entry unselected. MyOnMouseDown, also run from Start, asks the FiightUI panel to
 * deselect the soldiers before selecting this one. CutSoldierNum lowers the shown count, stopping
 * at zero.
 */
using UnityEngine;

public class FightUI_Soldier_icon : MonoBehaviour {
	public UILabel mNum;
	public GameObject mIcon;
	public GameObject mLight; //选中光环
	public UILabel mLv;
	public GameObject mBtn;
	public bool bIsSelect = false;
	
	private int iNumm;
	private long iSoldierId;
	private int iLv;
	void Start () 
	{
	
		MyOnMouseDown();
	}
	
	private UnityXmlNote GetSoldierInDB(long defId)
	{
		UnityXmlNote soldier = Client.GetDB().CHARACTERSR.Get(defId);
		if(soldier == null)
		{
			return null;
		}
		
		return soldier;
	}
	
	public void SetSoldierData(long defId,int num,int lv)
	{
		
		if (defId == 101) {
			mBtn.AddComponent<GuideObject>().SetMyGuideId(28);
			mBtn.tag = "guide";
		}
		iLv = lv;
		UnOnSelect();

		// The table key is def id times 100 plus level, e.g. defId 101 at level 3 gives 10103.
		long tmpSoldierid = defId*100+lv;
		
		iNumm = num;
		iSoldierId = tmpSoldierid;
		UnityXmlNote soldier = GetSoldierInDB(tmpSoldierid);
		
		string icon = soldier.GetString("SWF");
		
		string url = Client.GetSoldierIcon() + icon + "_xiao";
		
		Texture texture = (Texture)Resources.Load(url);
		
		mIcon.renderer.material.mainTexture = texture;
		SetNumData(num);
		
		mLv.text = "" + iLv;
	}
	
	private void SetNumData(int num)
	{
		mNum.text = num.ToString();
	}
	public void OnSelect()
	{
		mLight.SetActive(true);
		
		bIsSelect = true;
	}
	
	public bool GetSelect()
	{
		return bIsSelect;
	}
	
	public long GetSoldierId()
	{
		return iSoldierId;
	}
	
	public int GetSoldierLv()
	{
		return iLv;
	}
	
	public void UnOnSelect()
	{
		mLight.SetActive(false);
		bIsSelect = false;
	}
	
	public void CutSoldierNum()
	{
		// The count never goes below zero; calls at zero change nothing.
		if(iNumm <= 0)
		{
			return ;
		}
		
		iNumm --;
		SetNumData(iNumm);

	}
	
	public void MyOnMouseDown()
	{
	    // An already selected icon returns at once, so the other icons are not deselected again.
	    if (bIsSelect){ return;}
		Client.Find("FiightUI").GetComponent<FiightUI>().SetAllSoldierUnSoldier();
		OnSelect();
	}
	
	public int GetSoliderNum()
	{
		return iNumm;
	}
}
