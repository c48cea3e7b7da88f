/// <summary>
/// Turns a shop card back from its info side. If the build button is hidden, it re-shows that
/// button and mInfo. It then plays "zhuandong2" and hides itself.
/// </summary>
public class shop_bulid_info_btn : UnityEngine.MonoBehaviour {
    public UnityEngine.Animation mAnimation;
    public shop_bulid_btn mBtn;
    public UIImageButton mInfo;
    public UIImageButton mInfo2;

    void OnClick()
    {
        if (mBtn.gameObject.activeSelf == false)
        {
            mBtn.gameObject.SetActive(true);
            mInfo.gameObject.SetActive(true);
        }
        mAnimation.Play("zhuandong2");
        gameObject.SetActive(false);
    }
}
