/// <summary>
/// Holds one shop card's build button and info panel, with two methods that each re-activate one of
/// them.
/// </summary>
public class Shop_Bulid_btn_parent : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject BulidBtn;
    public UnityEngine.GameObject BulidInfo;

    void SetBuildInfoShow()
    {
        BulidInfo.gameObject.SetActive(true);
    }

    void SetBuildShow()
    {
        BulidBtn.gameObject.SetActive(true); 
    }
}
