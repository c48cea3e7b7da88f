/*
 * Panel for sweep rewards. Closing it hides the panel and resets the user's stored sweep data
 * through ReSetMopUpData.
 */
using UnityEngine;

public class MapMopReward : MonoBehaviour {

	public UILabel mInfo;
	public UILabel mMoney;
	public UILabel mJade;
	public UILabel mPrestige;
	public UILabel mExp;

    /// <summary>
    /// Both lookup helpers query the PVEMAP table by id and return null when the table has no entry
    /// for it.
    /// </summary>
    private UnityXmlNote GetDataInMapDB(int defId)
    {
        UnityXmlNote _structXmlNote = Client.GetDB().PVEMAP.Get(defId);
        if (_structXmlNote == null)
        {
            return null;
        }
		
        return _structXmlNote;
    }

    private UnityXmlNote GetDataInDropDB(int defId)
    {
        UnityXmlNote _structXmlNote = Client.GetDB().PVEMAP.Get(defId);
        if (_structXmlNote == null)
        {
            return null;
        }
		
        return _structXmlNote;
    }


	public void ClickClose()
	{
		Client.HidePanel("MapMopReward");
		Client.GetUser().GetUserData().GetMapData().ReSetMopUpData();
	}


	public void SetRewardData(MapData.PveEndMopData _PveEndMopData)
	{

	}

	public void GetRewardData()
	{

	}
}
