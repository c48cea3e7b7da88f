/*
 * Lets the player pick up a building, drag it across the map grid and put it down, while tinting
 * its base to show whether the spot is free. Update watches mouse-button edges while this object
 * is hovered. A press and release within 500 ms counts as a click and goes to MyOnMouseDown and
 * MyOnMouseUp; a press on a building not in drag mode starts a camera pan instead. OnDrag then
 * either moves the building or pans the camera. m_pInfo holds the cell being tried and m_pOldInfo
 * the last placed cell, and OnMouseUpFun or PutDownThisPos either commits the move through
 * BaseBuild or restores the old cell.
 */
using UnityEngine;

public class DragBuild : MonoBehaviour
{
    /// <summary>
    /// Awake and PutDownThisPos make m_pInfo and m_pOldInfo the same object, so calling Init on one
    /// also changes the other until one of them is reassigned.
    /// </summary>
    private UntilInfo m_pInfo;
    private UntilInfo m_pOldInfo;
    private bool m_bSelected;
    private bool m_bLocked;
    /// <summary>
    /// True when MapManager.CheckBulidFlag rejects the current cell for this land length. It stops
    /// selection from toggling and makes a release fall back to the old cell.
    /// </summary>
    private bool m_bMapUnEable;
    /// <summary>
    /// Set while the building is newly created and not yet placed. Most input handlers return early
    /// while it holds, and PutDownThisPos clears it.
    /// </summary>
    private bool m_bIsCreate;
    /// <summary>
    /// When set, a press is ignored and the next release collects resources instead of moving the
    /// building.
    /// </summary>
    private bool m_bCanGain;
    private Vector3 m_vCurPos;
    /// <summary>
    /// Offset from the ray hit point to the building's flat centre, taken at press time and added
    /// back while dragging so the building does not jump to the cursor.
    /// </summary>
    private Vector3 m_vMouseOffset;
    private BaseBuild m_pBaseBuild;
    private Material m_pSprite;
    private Material m_pAniSprite;
    private MoveArrows m_gArrows;
    private MoveCamera m_pMoveCamera;
    private BuildAttRange m_pBuildRange;
    private tk2dTiledSprite m_pGrassSprite;
    //建筑动画
    public float m_fOffsetDistance = 200;  //浮动距离
    public float m_fAniMoveDistance = 20;  //动画移动距离
    public float m_fAniMoveSpeed;      //动画速度
    public float m_fAniMoveTime = 100;     //动画移动时间
    private bool m_bIsAnimation;
    /// <summary>
    /// +1 while the lift animation rises, -1 once it reaches the top.
    /// </summary>
    private int m_iAniChangFlag = 1;
    private UICamera m_pUICamera;
    /// <summary>
    /// Rest local position of this object, captured in Init. The lift animation returns to it.
    /// </summary>
    private Vector3 m_pBuildLocalPos;
    private Vector3 m_pAniLocalPos;
    //鼠标相关
    private float m_fMouseDownTm;
    /// <summary>
    /// When true, presses and drags act on the building; when false they pan the camera.
    /// </summary>
    private bool m_bDragSelf;
    /// <summary>
    /// Makes sure a release is only handled after a press on this object was seen. OnMouseUpFun
    /// clears it.
    /// </summary>
    private bool m_bMouseDownInit;

    public bool GetMapUnEable()
    {
        return m_bMapUnEable;
    }

    //初始化
    void Awake()
    {
        // Both infos start as one shared object at cell (0, 0) until Init sets the real cell.
        m_pInfo = m_pOldInfo = new UntilInfo().Init(0, 0);
        // renderer.material gives this renderer its own material instance, so the selection tint
        // does not spread to other buildings.
        m_pSprite = renderer.material;
        m_gArrows = Client.Find("MoveArrows").GetComponent<MoveArrows>();
        m_pBuildRange = Client.Find("bulidRange").GetComponent<BuildAttRange>();
        m_pUICamera = Client.GetMainCameraGo().GetComponent<UICamera>();
        m_pMoveCamera = Client.GetMainCamera().GetComponent<MoveCamera>();
    }

    void OnDestroy()
    {
        if (m_gArrows != null)
        {
            m_gArrows.HideArrows();
        }

        if (m_pBuildRange != null)
        {
            m_pBuildRange.Hide();
        }
    }

    /// <summary>
    /// Binds the building, places it at (iX, iY) with the hover offset, and checks whether that
    /// cell is free. A newly created building starts selected and in drag mode with its base
    /// tinted. Returns this so the call can be chained.
    /// </summary>
    public DragBuild Init(BaseBuild pBaseBuild,int iX, int iY, bool bIsCreate)
    {
        m_pBaseBuild = pBaseBuild;
        m_pInfo.Init(iX, iY);
        m_pOldInfo.Init(iX, iY);
        SetOffsetPos(iX, iY);
        m_pGrassSprite = GetGrass().GetComponent<tk2dTiledSprite>();
        // Must run after the grass sprite is fetched and before ChangeGrassColor, which reads both
        // the sprite and m_bMapUnEable.
        CheckBuildFlag(iX, iY, GetLandLength());
        m_bIsCreate = bIsCreate;
        if (bIsCreate)
        {
            m_bSelected = true;
            m_bDragSelf = true;
            OnSelected();
            ChangeGrassColor(true);
        }
        // Gives units per millisecond. With the defaults, 20 / 100 = 0.2.
        m_fAniMoveSpeed = m_fAniMoveDistance / m_fAniMoveTime;
        // SetOffsetPos moves the parent, so this child's local position read here stays the rest
        // position.
        m_pBuildLocalPos = this.transform.localPosition;
        //动画
        if (pBaseBuild.m_gAnimation != null)
        {
            m_pAniSprite = pBaseBuild.m_gAnimation.renderer.material;
            m_pAniLocalPos = pBaseBuild.m_gAnimation.transform.localPosition;
        }
        return this;
    }

    public int GetBulidId()
    {
        return m_pBaseBuild.GetBuildId();
    }

    public long GetBulidDefId()
    {
        return m_pBaseBuild.GetBuildDefId();
    }

    public UntilInfo GetInfo()
    {
        return m_pInfo;
    }

    public bool GetSelect()
    {
        return m_bSelected;
    }

    private int GetLandLength()
    {
        return m_pBaseBuild.GetLandLength();
    }

    private int GetRealLength()
    {
        return m_pBaseBuild.GetRealLength();
    }

    private GameObject GetGrass()
    {
        return m_pBaseBuild.GetGrass();
    }

    public void SetLock(bool l)
    {
        m_bLocked = l;
    }

    public void SetCanGain(bool bCanGain)
    {
        m_bCanGain = bCanGain;
    }

    /// <summary>
    /// Places the building flat on the cell with no hover offset and tells BaseBuild the new cell.
    /// </summary>
    public void SetPos(int iX, int iY)
    {
        SetPos(GetPeakToCenter(iX, iY));
        m_pBaseBuild.UpdataPos(iX, iY);
    }

    //单击时，有浮于上方的效果
    public void SetOffsetPos(int iX, int iY)
    {
        Vector3 pos = GetPeakToCenter(iX, iY);
        // m_vCurPos keeps the flat centre, not the lifted one, so the press offset in
        // MyOnMouseDown is measured from the ground position.
        m_vCurPos = pos;
        pos.y += m_fOffsetDistance;
        // With the default 200, the building rises 200 on y and shifts about 142.86 (200 -
        // 200/3.5) toward negative x and z.
        pos.x -= m_fOffsetDistance - (m_fOffsetDistance / 3.5f);
        pos.z -= m_fOffsetDistance - (m_fOffsetDistance / 3.5f);
        m_pBaseBuild.UpdataPos(iX, iY);
        this.transform.parent.localPosition = pos;
        if (m_bSelected)
        {
            m_gArrows.FollowMe(pos);
            m_pBuildRange.FollowMe(pos);
        }
    }

    //设置位置
    public void SetPos(Vector3 vPos)
    {
        m_vCurPos = vPos;
        this.transform.parent.localPosition = vPos;
        if (m_bSelected)
        {
            m_gArrows.FollowMe(vPos);
            m_pBuildRange.FollowMe(vPos);
        }
    }

    //放置到此处
    public void PutDownThisPos(int iX, int iY, bool bIsMoveBack)  //是否是返回原处 ，这个指定的地址有可能是原地址
    {
        m_bIsCreate = false;//创建完成
        // Removes the occupancy at the current cell so that SetBulidInMap can re-add it at the new
        // one.
        ClearBulidInMap();
        if (!bIsMoveBack || !this.m_pInfo.EqualsPos(iX, iY))
        {
            if (bIsMoveBack)    //移动失败，清除当前放置区域
            {
                m_pBaseBuild.ClearFlagInMapBlock(m_pInfo.x, m_pInfo.y);
            }
            m_pBaseBuild.SetFlagInMapBlock(iX, iY);
        }
        CheckBuildFlag(iX, iY, GetLandLength());
        m_pInfo.Init(iX, iY);
        SetBulidInMap();
        // Neighbouring walls are told about the previous placed cell before m_pOldInfo is
        // replaced.
        m_pBaseBuild.NoticeOtherWall(m_pOldInfo.x, m_pOldInfo.y);
        // From here m_pOldInfo and m_pInfo are the same object.
        m_pOldInfo = m_pInfo;
        SetPos(iX, iY);
        m_bSelected = false;
        OnUnSelected();
        ChangeGrassColor(false);
    }

    public void PlayAnimation()
    {
        m_iAniChangFlag = 1;
        m_bIsAnimation = true;
    }

    //动画循环
    public void AnimationCallBack()
    {
        Vector3 pBuildPos = this.transform.localPosition;
        
        // At 60 fps deltaTime is about 0.0167, so with the default speed the step is 0.2 * 16.7,
        // about 3.3 units.
        float fFrameDistance = m_fAniMoveSpeed * Time.deltaTime * 1000;
        // The test uses the position after this step, so the direction flips before the top is
        // passed, and this frame's step already goes down.
        if ((fFrameDistance + pBuildPos.y) >= (m_pBuildLocalPos.y + m_fAniMoveDistance))
        {
            m_iAniChangFlag = -1;
        }
        pBuildPos.y += fFrameDistance * m_iAniChangFlag;
        this.transform.localPosition = pBuildPos;

        //动画
        if (m_pBaseBuild.m_gAnimation != null)
        {
            Vector3 pAniPos = m_pBaseBuild.m_gAnimation.transform.localPosition;
            pAniPos.y += fFrameDistance * m_iAniChangFlag;
            m_pBaseBuild.m_gAnimation.transform.localPosition = pAniPos;
        }
        // The snap removes any overshoot below the rest height left by the last step.
        if (this.transform.localPosition.y <= m_pBuildLocalPos.y)
        {
            this.transform.localPosition = m_pBuildLocalPos;
            if (m_pBaseBuild.m_gAnimation != null)
            {
                m_pBaseBuild.m_gAnimation.transform.localPosition = m_pAniLocalPos;
            }
            m_bIsAnimation = false;
        }
    }

    //放置到地图
    private void SetBulidInMap()
    {
        m_pBaseBuild.SetBulidInMap(m_pInfo.x, m_pInfo.y);
    }

    private void ClearBulidInMap()
    {
        m_pBaseBuild.ClearBulidInMap(m_pInfo.x, m_pInfo.y);
    }

    //循环
    void Update()
    {
        // Input is only taken while NGUI reports this object as hovered and fewer than two touches
        // are active.
        if (this.gameObject.Equals(UICamera.hoveredObject) && Input.touchCount < 2)
        {
            if (Input.GetMouseButtonDown(0) && !m_pUICamera.CheckCameraGuide())
            {
                m_bMouseDownInit = true;

                // In drag mode a press acts on the building at once. Otherwise the time is
                // recorded and the camera starts a pan, so a short press can still become a click.
                if (m_bDragSelf)
                {
                    MyOnMouseDown();
                }
                else
                {
                    m_fMouseDownTm = Time.time;
                    m_pMoveCamera.OnMouseDownFun();
                }
            }

            if (Input.GetMouseButtonUp(0) && m_bMouseDownInit)
            {
                if (!m_bDragSelf)
                {
                    // A release within 500 ms runs the full press-and-release pair on the building
                    // and switches to drag mode, so the next press drags the building.
                    if (m_fMouseDownTm > 0 && (Time.time - m_fMouseDownTm) * 1000 < 500)//是点击
                    {
                        MyOnMouseDown();
                        MyOnMouseUp();
                        m_bDragSelf = true;
                    }
                    m_fMouseDownTm = 0;
                }
                else
                {
                    MyOnMouseUp();
                    if (!m_bSelected)
                    {
                        // Once the building is deselected, later presses pan the camera again.
                        m_bDragSelf = false;
                    }
                }
            }
        }

        if (m_bSelected)
		{
            float duration = m_pBaseBuild.m_fDuration; /* 动画持续时间 */
			// PingPong runs from 0 to duration and back, so F sweeps 0 to 1 to 0 and the tint
			// pulses between the two colours while selected.
			float F = Mathf.PingPong(Time.time, duration) / duration;
			Color c2 = Color.Lerp (m_pBaseBuild.m_cStartColor, m_pBaseBuild.m_cEndColor, F);
			m_pSprite.color = c2;
            if (m_pAniSprite != null)
            {
                m_pAniSprite.color = c2;
            }
		}

        if (m_bIsAnimation)
        {
            AnimationCallBack();
        }
    }

    //实际对应函数OnMouseDown
    public void MyOnMouseDown()
    {
        if (m_bLocked)
        {
            return;
        }
        if (CheckIsBuildCreating() == true)
        {
            return;
        }

        if (m_bCanGain)
        {
            return;
        }
        //得到点击处相关信息
        Ray ray = Client.GetMainCamera().ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The raycast hits only the map layer, up to 10000 units away.
        LayerMask layer = (int)EnumGameLayer.MapLayer;
        if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000, layer.value))
        {
            m_vMouseOffset = m_vCurPos - hit.point;
        }
        if (m_bIsCreate)
        {
            return;
        }
        if (!m_bMapUnEable)
        {
            if (!m_bSelected)
            {
                m_bSelected = true;
                // Removes this building's occupancy so it does not block itself while being
                // dragged.
                ClearBulidInMap();
                OnSelected();
                PlayAnimation();
            }
            else
            {
                m_bSelected = false;
            }
        }
    }

    //鼠标离开时候，物体移动到此
    public void MyOnMouseUp()
    {
        if (m_bLocked)
        {
            return;
        }
        if (CheckIsBuildCreating() == true)
        {
            return;
        }
        if (m_bIsCreate)
        {
            //创建者不能进行操作
            return;
        }
        // Consumes the flag after sending the collect request, so the next release acts normally.
        if (m_bCanGain)
        {
            m_bCanGain = false;
            m_pBaseBuild.SendGainResource();
            return;
        }
        if (!m_bSelected)
        {
            if (!m_bMapUnEable)
            {
                OnUnSelected();
                OnMouseUpFun();
                m_pBaseBuild.PlayAudioEffect("Takedown");
            }
        }
        else
        {   //相当于选中了自己，放下后就不是选中，则通知边角
            if (!m_pOldInfo.EqualsPos(m_pInfo))
            {
                m_pBaseBuild.NoticeOtherWall(m_pOldInfo.x, m_pOldInfo.y);
                m_pBaseBuild.ChangeAndNoticeWall();
            }
            
        }
        // Drops the building from the hover offset to the flat cell position. This is skipped on
        // an invalid cell.
        if (!m_bMapUnEable)
        {
            SetPos(m_pInfo.x, m_pInfo.y);
        }
        ChangeGrassColor(false);
    }

    //放下当前
    public void PutDownCurPos()
    {
        if (this.gameObject.Equals(UICamera.hoveredObject))
        {
            return;
        }
        if (CheckIsBuildCreating() == true)
        {
            return;
        }
        if (m_bIsCreate)
        {
            return;
        }
        if (m_bSelected)
        {
            m_bSelected = false;
            OnUnSelected();
            OnMouseUpFun();
        }
        ChangeGrassColor(false);
    }

    //设置选中为否
    public void OnSetSelectToFalse()
    {
        m_bSelected = false;
    }

    //选中时调用
    private void OnSelected()
    {
        m_gArrows.Init(GetLandLength());
        m_gArrows.FollowMe(this.transform.parent.position);
        m_pBuildRange.Init(GetBulidDefId());
        m_pBuildRange.FollowMe(this.transform.parent.position);
        m_pBaseBuild.OnSelected();
        m_pBaseBuild.PlayAudioEffect("Takeup");
    }

    //不选中时调用
    private void OnUnSelected()
    {
        ChangeGrassColor(false);
        m_pSprite.color = Color.white;
        if (m_pAniSprite != null)
        {
            m_pAniSprite.color = Color.white;
        }
        m_gArrows.HideArrows();
        m_pBuildRange.Hide();
        m_pBaseBuild.OnUnSelect();
    }

    //修改基座颜色 
    private void ChangeGrassColor(bool bIsChange)
    {
        if (!GetSelect() || !bIsChange)
        {
            if (!m_bMapUnEable && !m_bIsCreate)
            {
                m_pBaseBuild.SetGrassActive(false);
                m_pGrassSprite.color = Color.white;
                return;
            }
        }
        if (m_bMapUnEable)
        {
            m_pBaseBuild.SetGrassActive(true);
            m_pGrassSprite.color = Color.red;
        }
        else
        {
            m_pBaseBuild.SetGrassActive(true);
            m_pGrassSprite.color = Color.green;
        }
    }
    //改变选中后的东西
    private void OnPosChanged(UntilInfo pInfo)
    {
        m_bSelected = true;

        m_pInfo = pInfo;

        //检测是不是碰到障碍物来改变颜色
        CheckBuildFlag(m_pInfo.x, m_pInfo.y, GetLandLength());
        ChangeGrassColor(true);
    }
    //鼠标弹出的响应
    public void OnMouseUpFun()
    {
        if (m_bIsCreate)
        {
            return;
        }
        m_bMouseDownInit = false;
        //如果不可放置，则还是放到原来的地方
        if (!m_bMapUnEable)
        {
            if (!m_pInfo.EqualsPos(m_pOldInfo))
            {
                m_pBaseBuild.SendMoveMsg(m_pInfo.x, m_pInfo.y);
                m_pBaseBuild.ClearFlagInMapBlock(m_pOldInfo.x, m_pOldInfo.y);
                m_pBaseBuild.SetFlagInMapBlock(m_pInfo.x, m_pInfo.y);
                m_pBaseBuild.m_pMapEnableShow.Show(true);
            }
        }
        else
        {
            // From here m_pInfo and m_pOldInfo are the same object.
            m_pInfo = m_pOldInfo;
            CheckBuildFlag(m_pInfo.x, m_pInfo.y, GetLandLength());
            SetPos(m_pInfo.x, m_pInfo.y);
        }
        //放置以后，更改地图中block的占用情况
        SetBulidInMap();
    }

    //检测当前是否有建造的物体
    private bool CheckIsBuildCreating()
    {
        if (m_pBaseBuild.GetBuildMgr().gCurCreateBuil != null && m_pBaseBuild.GetBuildMgr().gCurCreateBuil.Equals(this.gameObject.transform.parent.gameObject) == false)
        {
            //没有创建新的对象时才可以使用当前对象            
            return true;
        }
        return false;
    }

    //检查当前布局是否有障碍
    private void CheckBuildFlag(int iX, int iY, int iLandLength)
    {
        if (!m_pBaseBuild.GetMapMgr().CheckBulidFlag(iX, iY, iLandLength))
        {
            m_bMapUnEable = true;
        }
        else
        {
            m_bMapUnEable = false;
        }
        m_pBaseBuild.OnMapEnable(m_bMapUnEable);
    }

    //鼠标拖动时-资源建筑
    private void OnDrag()
    {
        if (m_bLocked)
        {
            return;
        }

        if (CheckIsBuildCreating() == true)
        {
            return;
        }

        if (m_bDragSelf)
        {
            //得到点击处相关信息
            Ray ray = Client.GetMainCamera().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            LayerMask layer = (int)EnumGameLayer.MapLayer;
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000, layer.value))
            {
                Vector3 vPos = hit.point;
                vPos = GetCenterToPeak(vPos + m_vMouseOffset);   //返回建筑基于大地皮的坐标
                //修正拉动时会偏左下的问题,不是参考单位，纯粹为了视觉上好看，完全依照策划要求
                vPos.x += 32;
                vPos.z -= 32;
                //判定
                UntilInfo pInfo = m_pBaseBuild.GetMapMgr().PosToUntil(vPos);

                OnPosChanged(pInfo);
                SetOffsetPos(pInfo.x, pInfo.y);
            }
        }
        else
        {
            m_fMouseDownTm = 0;
            m_pMoveCamera.OnMouseDragFun();
        }
    }

    //基于地皮中心点定位
    private Vector3 GetCenterToPeak(Vector3 pos)
    {
        return m_pBaseBuild.GetMapMgr().GetCenterToPeak(pos, GetLandLength());
    }

    private Vector3 GetPeakToCenter(int x, int y)
    {
        return m_pBaseBuild.GetPeakToCenter(x, y);
    }
}
