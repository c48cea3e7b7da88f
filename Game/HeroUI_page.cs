using UnityEngine;

/// <summary>
/// 侠客界面各页 (属性, 装备, 修炼, 技能) 的共同部分: 当前侠客, 侠客数据, 隐藏和显示
/// </summary>
public class HeroUI_page : MonoBehaviour
{
    protected HeroManager mHeroManager;
    protected int iHeroId = 0;

    void Start()
    {
        mHeroManager = Client.GetOpMap().GetComponent<HeroManager>();
    }

    protected HeroData GetHeroData()
    {
        return Client.GetUser().GetUserData().GetHeroData();
    }

    //隐藏
    public void SetHide()
    {
        transform.localPosition = new Vector3(10000f, 0, 0);
    }

    //显示
    public void SetShow()
    {
        transform.localPosition = new Vector3(0f, 0, 0);
    }
}
