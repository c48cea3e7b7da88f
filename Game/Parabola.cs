/*
 * Flies the object in a straight line to targetPosition, then calls the completion delegate with
 * the fight and the target and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Parabola : MonoBehaviour {

	private float speed = 2000f;
	public YtFight m_pFight;

	public delegate void FlyCompleteDelegate(YtFight pFight,Vector3 vEndPos);

	public struct FlyTypeDef{
	
		public const int  LINE = 1;
		
		public const int  PARABOLA = 2;
	}

	bool move = true;//开关	
	//抛物飞行目标
	public Vector3 targetPosition;
	//目标与出发点的距离
	private float distanceToTarget;

	private int m_iCallbackCount = 0;

	public FlyCompleteDelegate m_pFlyCompleteDelegate;

	private int flyType = FlyTypeDef.LINE;

	private float m_iMoveSpeed;

	public float Speed{
		
		set{ speed = value;}
		get{ return speed;}
	}
	public int FlyType{
		
		set{ flyType = value;}
		get{ return flyType;}
	}

	void Start () {
		distanceToTarget = Vector3.Distance (transform.position, targetPosition);

		// Scales the rate with distance, so travel takes about speed / 2000 seconds whatever the
		// distance: 1 second by default, 0.5 for Speed 1000; Speed must be set before Start.
		m_iMoveSpeed = distanceToTarget * 2000f / speed;
		StartCoroutine(Shoot());
	}
	
	void Update () {
		if (move == false && m_iCallbackCount == 0) {

			// The counter keeps the callback to a single call.
			m_iCallbackCount ++;

			OnMoveEnd();

		}
	}

	void OnMoveEnd(){
		if (m_pFlyCompleteDelegate != null) {
			
			m_pFlyCompleteDelegate(m_pFight, targetPosition);
		}

		Destroy (this.gameObject);
	}
	//直线运动
	IEnumerator Shoot () {
		 
		while (move == true){
	
			Vector3 backV3 = targetPosition;

			float currentDist = Vector3.Distance (transform.position, targetPosition);
			// Once within 0.5 units the loop still makes this frame's move and then ends; Update
			// fires the callback afterwards.
			if (currentDist < 0.5f) {
				move = false;
			}
			//让子弹向目标运动		
			 transform.position = Vector3.MoveTowards (transform.position, backV3, Time.deltaTime * m_iMoveSpeed);
			
			// 等待下一帧
			yield return null;
		}
		
	}

	
}
