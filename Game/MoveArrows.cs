/*
 * Places four direction arrows on the four sides of a unit and moves the whole group to follow the
 * unit or far out of view.
 */
using UnityEngine;

public class MoveArrows : MonoBehaviour {

	public GameObject arrow1;
	public GameObject arrow2;
	public GameObject arrow3;
	public GameObject arrow4;

	Vector3 outPos = new Vector3(10000f, 10000f, 10000f);

	public float staticDis = 30f; //方向箭头离单位距离

	int m_iUntilx = 64;

	public void Init(int iLength)
	{
				
		// Half the footprint plus half a cell, in cells: iLength 2 gives 1.5 * 64 + 30 = 126 units
		// from the centre.
		float distance = (iLength + 1) * 0.5f;

		arrow1.transform.localPosition = new Vector3(0f, 0f, distance * m_iUntilx + staticDis);
		arrow2.transform.localPosition = new Vector3(distance * m_iUntilx + staticDis, 0f, 0f);
		arrow3.transform.localPosition = new Vector3(0f, 0f, -distance * m_iUntilx - staticDis);
		arrow4.transform.localPosition = new Vector3(-distance * m_iUntilx - staticDis, 0f, 0f);
	}

	public void FollowMe(Vector3 pos)
	{
		this.transform.position = pos;
	}

	public void HideArrows()
	{
		// Hides by moving far away instead of deactivating, so FollowMe alone brings it back.
		this.transform.position = outPos;

	}
}
