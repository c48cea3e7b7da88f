/// <summary>
/// Turns a shop card to its info side. It makes mInfoBtn visible, plays the "zhuandong" animation,
/// and hides the build button and both info image buttons. shop_bulid_info_btn does the reverse
/// turn.
/// </summary>
public class Bulid_info_btn : UnityEngine.MonoBehaviour
{
    public UnityEngine.Animation mAnimation;
    public UIImageButton mInfoBtn;
    public shop_bulid_btn mBtn;
    public UIImageButton mInfo;
    public UIImageButton mInfo2;

    public void OnClick()
    {
        if (mInfoBtn.gameObject.activeSelf == false)
        {
            mInfoBtn.gameObject.SetActive(true);
        }
       mAnimation.Play("zhuandong");
       mBtn.gameObject.SetActive(false);
       if (mInfo.gameObject.activeSelf)
       {
           mInfo.gameObject.SetActive(false);
       }
       if (mInfo2.gameObject.activeSelf)
       {
           mInfo2.gameObject.SetActive(false);
       }
    }

}
