/*
 * Fills one row of a building's soldier training list. It reads the soldier's level-specific data
 * row to get the full training time and the icon, then shows the count and the progress. It passes
 * the ids and the count to the row's cancel button. Last, it registers a timer that calls
 * SetCutDownTime to refresh the slider.
 */
using System.Text;

public class BulidSoldIer_BulidList : UnityEngine.MonoBehaviour {
    public UILabel mNum;
    public UnityEngine.GameObject mIcon;
    public UnityEngine.GameObject mCutDown;
    public UISlider mSlider;
    private int iNeedTime;

    private UnityXml mSoldierDB;

    #region 加载士兵数据
    UnityXmlNote GetSoldierInDB(long defId)
    {
        UnityXmlNote node = mSoldierDB.Get(defId);
        if (node == null)
        { return null; }
        return node;
    }
    #endregion

    public void SetSoldierData(int bulidId, long defId, int num, int time)
    {
        int lv = Client.GetUser().GetUserData().GetSoldierData().GetSoldierLvById(defId);

        mSoldierDB = Client.GetDB().CHARACTERSR;
        // Data rows are keyed by the soldier id with the level in the last two digits, so defId
        // 30201 at level 3 gives 3020103.
        long sDef = defId * 100 + lv;
        UnityXmlNote node = GetSoldierInDB(sDef);
        // The row must exist: GetSoldierInDB returns null for a missing key, and GetInt is then
        // called on that null.
        iNeedTime = node.GetInt("TrainingTime");
        string icon = node.GetString("SWF");

        if (icon != string.Empty && icon != null)
        {
            string iPath = Client.GetSoldierIcon() + icon +"_xiao";
            UnityEngine.Texture txr = (UnityEngine.Texture)UnityEngine.Resources.Load(iPath);
            mIcon.renderer.material.mainTexture = txr;
        }
        SetCutDownTime(time);
        mNum.text = num.ToString();
        mCutDown.GetComponent<BulidList_cut_btn>().SetCutBtnData(bulidId, defId, num);
        Client.GetTimerMgr().SetTimer(time, SetCutDownTime, 1);
    }

    void SetCutDownTime(float time)
    {
        // Progress is the remaining time over the full training time, kept between 0 and 1, so 30
        // of 60 gives 0.5. The value is shown on the slider.
        float f = time / iNeedTime;
        if (f > 1)
        {
            f = 1;
        }
        if (f < 0)
        {
            f = 0;
        }
        mSlider.sliderValue = f;
        Client.print("SetCutDownTime" + time);

    }
}
