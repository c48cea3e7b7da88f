/*
 * Manages the row of function buttons in the main footer. Buttons are kept by slot index: a slot's
 * button is created from the FunctionBtn_parent prefab the first time the slot is used and given a
 * new type afterwards. After each change, the parent is shifted left so the visible buttons stay
 * centred. A label showing a building's name and level is also shown or hidden here, using
 * BUILDDATADB.
 */
using UnityEngine;
using System.Collections.Generic ;

public class FunctionBtnManager : MonoBehaviour {
	UIGrid grid;
	GameObject	mFunbtnParent;
	UILabel		mBuildNameAndLv;
	/// <summary>
	/// Slot index to button object; entries are never removed, only hidden.
	/// </summary>
	Dictionary<int,GameObject> mFunBtnList = new Dictionary<int, GameObject>();
	/// <summary>
	/// Half of one button's width, set in the inspector; it drives the centring offset.
	/// </summary>
	public float fHalfFunBtnWidth;
	// Use this for initialization
	void Start () {
		grid = Client.Find ("mainfoot_fun_btn_parent").GetComponent<UIGrid> ();
		mFunbtnParent=Client.Find("mainfoot_fun_btn_parent");
		mBuildNameAndLv=Client.Find("BuildNameAndLv").GetComponent<UILabel>();
		// The label stays hidden until SetBuildNameAndLv is called.
		mBuildNameAndLv.gameObject.SetActive(false);
	}
	void UpDate () {
		grid.repositionNow = true;
		SetFunBtnPos ();
	}
	/// <summary>
	/// 添加功能建立按键。在固定功能按键库中添加。
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="type">Type.</param>
	/// <param name="index">Index.</param>
	public void AddFunBtn(int id, int type, int index){
		GameObject pFunBtn = null;
		// An existing slot only gets the new id and type.
		if(mFunBtnList.ContainsKey(index)){
			pFunBtn = mFunBtnList[index];
			pFunBtn.GetComponentInChildren<FunctionBtn>().SetType(id,type);
		}else{
			AddPreinstall(id,type,index);
		}
		SetFunBtnPos ();
	}
	/// <summary>
	/// 添加初始化系统自带的按键。
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="type">Type.</param>
	/// <param name="index">Index.</param>
	public void AddPreinstall(int id, int type, int index)
	{
		Vector3 vPos=new Vector3(0,0,0);
		mFunbtnParent.transform.localPosition=vPos;
		Transform tParent=mFunbtnParent.transform;
		GameObject	pChild=Client.LoadPrefab(tParent,Client.GetUIPath()+"FunctionBtn_parent",vPos,tParent.rotation);
		pChild.name="FunctionBtn"+index;
		pChild.transform.localPosition=vPos;
		pChild.transform.localScale=new Vector3(1,1,1);
		pChild.GetComponentInChildren<FunctionBtn>().SetType(id,type);
	    grid.repositionNow = true;
	    // Dictionary.Add throws on a repeated index, so callers go through AddFunBtn, which checks
	    // for the slot first.
	    mFunBtnList.Add(index,pChild);
   
	}
	/// <summary>
	/// 更新按键位置
	/// </summary>
	private void SetFunBtnPos(){
		if(mFunbtnParent==null) {
			return ;
		}
		if (mFunBtnList == null) {
			return ;
		}
		Vector3 pos = new Vector3(0,0,0);
		int count = 0;//显示按钮计数
		mFunbtnParent.transform.localPosition=pos;
		foreach (GameObject fBtn in  mFunBtnList.Values) {
			bool bIsShow = fBtn.GetComponentInChildren<FunctionBtn>().bIsShow;
			if(bIsShow) count++;

		}
		// Offset is half a width per visible button beyond the first: three visible with half
		// width 50 give x = -100. With none visible, count becomes -1 and x = +50.
		count -= 1;
		float DeltaX = 0;

		DeltaX = -fHalfFunBtnWidth*count;
		pos.x = pos.x + DeltaX;
		mFunbtnParent.transform.localPosition=pos;
	}
	/// <summary>
	/// 将仓库中的建筑建造按键均设置为隐藏。
	/// </summary>
	public void SetAllFunBtnHide(){
		if(mFunBtnList == null) {
			return ;
		}
		foreach (GameObject fBtn in  mFunBtnList.Values) {
			fBtn.GetComponentInChildren<FunctionBtn>().SetHide();
		}
		mBuildNameAndLv.text=string.Empty;
		mBuildNameAndLv.gameObject.SetActive(false);
	}

	public void SetBuildNameAndLv(long defId,int lv)
	{
		// Building ids for the lookup are def*100+lv; for example, 103 at level 5 gives 10305.
		defId=(defId*100)+lv;
		mBuildNameAndLv.gameObject.SetActive(true);

		string name=string.Empty;
		UnityXmlNote buildNote = Client.GetDB().BUILDDATADB.Get(defId);
		int iTid=buildNote.GetInt("TID");
		name = Client.GetLanguageById(iTid);
		// Text is the name, then "(", the level, language text 527 and ")".
		mBuildNameAndLv.text=name+"("+lv+string.Empty+Client.GetLanguageById(527)+")";
	}
}
