/*
 * One row in the daily activity list. SetActivityData caches the activity id, the bought count and
 * the remaining count. It then reads the name id, hint id, prize and purchase limit from the
 * PVEECTIVITYMAP table and writes them to the labels as numbers. Its buttons either open the
 * add-count panel seeded with those cached values or ask GameMapManager to open the activity's
 * map.
 */
using UnityEngine;

public class MapDailyList : MonoBehaviour {

	public UILabel mName;
	public UILabel mReward;
	public UILabel mCount;
	public UILabel mExplain;
	public UISprite mIcon;

	private int iDefId;
	private int iButCount;
	private int iCount;
	private int iMaxAddCount;

    private UnityXmlNote GetDataInActivityDB(int defId)
    {
        UnityXmlNote _structXmlNote = Client.GetDB().PVEECTIVITYMAP.Get(defId);
        if (_structXmlNote == null)
        {
            return null;
        }
		
        return _structXmlNote;
    }

	public void SetActivityData(MapData.PveEctivitySingleData _data)
	{
		iDefId = _data.iDefID;
		iButCount = _data.iBuyCount;
		iCount = _data.iCount;

		UnityXmlNote _note = GetDataInActivityDB(iDefId);
		int nameId = _note.GetInt("nameID");
		int PointOut = _note.GetInt("PointOutID");
		int Prize = _note.GetInt("prize");
		// The purchase limit is kept so AddCountShow can pass it on; the add-count panel subtracts
		// iButCount from it.
		iMaxAddCount = _note.GetInt("purchase");

		mName.text = nameId.ToString();
		mReward.text = Prize.ToString();
		mCount.text = iCount.ToString();
		mExplain.text = PointOut.ToString();

	}

	public void AddCountShow()
	{
		Client.ShowPanel("MapDailyAddCount");
		Client.Find("MapDailyAddCount").GetComponent<MapDailyAddCount>().SetCountData(iDefId,iMaxAddCount,iButCount);
	}

	public void JionInActivity()
	{
		GameObject mp = Client.GetOpMap();
		// The activity's definition id is used directly as the map id to open.
		mp.GetComponent<GameMapManager>().OpenMap(iDefId, 0);
	}
	
}
