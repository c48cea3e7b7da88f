/*
 * Close button that destroys the upgrade panel's progress bars, then hides it.
 */
using UnityEngine;

/// <summary>
/// 关闭升级按钮
/// </summary>
public class LevelUpClose : MonoBehaviour {

	void OnClick() {
		Client.Find("LevelUpUI").GetComponent<LevelUpUI>().DeleteAllProgress();
		Client.HidePanel("LevelUpUI");
	}
}
