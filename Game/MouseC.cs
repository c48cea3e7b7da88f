/*
 * Sends every NavMeshAgent that existed at Start to the ground point clicked on this object's
 * collider, and moves a marker above that point.
 */
using UnityEngine;

public class MouseC : MonoBehaviour {


    //使当前的点与目标点相差10个像素单位
    public Transform tra;

    //声明NavMeshAgent变量，使本次的脚本与导航网格关联起来
    NavMeshAgent[] angs;
    
    //接收主摄像头
    public Camera cam;
    
	void Start () {
        //获得所有的导航网格
        angs = FindObjectsOfType(typeof(NavMeshAgent)) as NavMeshAgent[];

        // Requires a scene object named targetPoint; the agents above are gathered only once, so
        // ones spawned later are not steered.
        tra = GameObject.Find("targetPoint").transform; 

		if(cam == null)
		{
			cam = Client.GetMainCamera();
		}

    }
    
    void UdateAgentTargets(Vector3 targetPosition)
    {
        // 把人物所需的位移向量赋值给导航摄像机
        foreach(NavMeshAgent ang in angs)
        {
            ang.destination = (targetPosition); 
		}
    }

	public Vector3 lPoint;

    /// <summary>
    /// Unity calls this when the pointer is pressed over this object's collider; if the ray hits
    /// nothing, no agent or marker changes.
    /// </summary>
    void OnMouseDown()
    {
        //调用射线，发射一条射线到点击的地点上
        Ray targetRay = cam.ScreenPointToRay(Input.mousePosition);
		
        //调用射线源，获得射线的起点
        RaycastHit rayHit;

        //判断射线与地图是否相交，如果相交，返回true，并且把射线源的方向信息赋值给rayHit
        if (Physics.Raycast(targetRay.origin, targetRay.direction, out rayHit))
        {

            //定义目标点
            Vector3 targetPos = rayHit.point;

            //使y等于0，免得出现飞天的情况
			targetPos.y = 0f;

            //调用导航摄像头的方法，把目标点传给导航摄像头
            UdateAgentTargets(targetPos);

            //目标点周围的偏移量
            Vector3 offsetWay = new Vector3(0f, 10f, 0f);

            //把目标点赋值给通过射线的方向获取的点
            tra.position = targetPos + offsetWay;
        }
    }



}
