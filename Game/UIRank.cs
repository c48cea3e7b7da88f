/*
 * Forwards the Ranking panel's show and hide events to its RankDataSet.
 */
using UnityEngine;

public class UIRank : MonoBehaviour {

	public RankDataSet pRankDataSet;


    public void OnPanelShow()
    {
        pRankDataSet.OnPanelShow();
    }

    public void OnPanelHide()
    {
        pRankDataSet.OnPanelHide();
    }
}
