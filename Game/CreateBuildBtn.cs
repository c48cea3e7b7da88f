/*
 * Keeps a confirm-or-close control hovering near a target object: Init sets the target and Update
 * moves this object after it every frame. SetState enables or disables the confirm button. PressOk
 * sends the target's BaseBuild create message and removes the control only while that button is
 * enabled, and PressClose destroys both the target and the control.
 */
using UnityEngine;

public class CreateBuildBtn : MonoBehaviour {

    GameObject targetGo;
    public GameObject m_gSureGo;
    UIImageButton m_gImageBtn;
    public float staticY = 640f;
    void Awake()
    {
        if (m_gSureGo != null)
        {
            m_gImageBtn = m_gSureGo.GetComponent<UIImageButton>();
        }
    }
    //指定跟随的物品
    public void Init(GameObject go)
    {
        targetGo = go;
    }

    void Update()
    {
        if (targetGo != null)
        {
            SetPos(targetGo.transform.position);
        }
    }

    public void SetPos(Vector3 pos)
    {
        // The control is offset 300 from the target in x and z at a fixed height, e.g. a target at
        // (1000, 0, 500) with staticY 640 puts it at (700, 640, 200).
        Vector3 newPos = new Vector3(pos.x - 300,staticY,pos.z - 300);
        transform.position = newPos;
    }

    //传入bool值 决定是否可用
    public void SetState(bool iState)
    {
        if (m_gImageBtn != null)
        {
            m_gImageBtn.isEnabled = iState;
        }
    }

    // 点击关闭
	public void PressClose () {
        if (targetGo)
        {
            Destroy(targetGo);
        }

        Destroy(gameObject);
	}

    // 点击确认
    public void PressOk()
    {
        // A missing or disabled button makes PressOk do nothing, so the control stays open.
        if (m_gImageBtn != null&&m_gImageBtn.isEnabled)
        {
            if (targetGo)
            {
                BaseBuild bbc = targetGo.GetComponent<BaseBuild>();
                bbc.SendCreateBuildMsg();
            }
            Destroy(gameObject);
        }
    }
}
