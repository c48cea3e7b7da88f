/*
 * Confirm button that sends an upgrade request for the building id given to SetFunId.
 */
using UnityEngine;

public class LevelUpEnsure : MonoBehaviour {
	private int iID;
	void OnClick() {
		Client.GetOpMap().GetComponent<BulidManager>().SendUpLevelMsg(iID);
	}
	public void SetFunId(int id) {
		iID = id;
	}
}
