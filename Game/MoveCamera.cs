/*
 * Controls the orthographic game camera: a two-finger pinch changes its size, a slider sets the
 * size directly, and mouse or touch drags pan it. After every zoom or drag, CameraPosReSet shifts
 * the camera so the map's bounding points do not move inside the screen edges. The bounds come
 * from whichever map object matches the user's current map type. A click handler also raycasts
 * onto layer 10 to place soldiers.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
	
	public Camera cam;
	public Transform gameMap;

	private float curSize;
	public float minSize = 400;
	public float maxSize = 1350;
	
	private Vector3 vTrans;
	private Vector3 vEnd;
	public float perSize = 0.2f;
	public float moveSpeed = 1f;
	
	private Vector2 oldPosition1;
	private Vector2 oldPosition2;
	private float distancePer;
	
	private bool isStart = false;
	public Vector3 moveEndOffset = new Vector3(100,100,100);
	
	public Vector2 mapSize = new Vector2(4096f,4096f);
	public float offset = 128f;
	private bool isMoveStart = true;
	private UICamera m_pUiCamera;

	private void Start () {
		m_pUiCamera = Client.GetMainCameraGo().GetComponent<UICamera>();
		
		if(cam == null)
		{
			cam = Client.GetMainCamera();
		}
        curSize = cam.orthographicSize;

		vEnd = cam.transform.position;
		
		// Overrides the inspector map size with 2816 by 2816.
		int iMin = 2816;
		mapSize.x = iMin;
		mapSize.y = mapSize.x;
		
		CheckIphoneGeneration();
		
		// Starts at 70% of the largest size, 945 with the defaults.
		curSize = maxSize * 0.7f;
		cam.orthographicSize = curSize;
	}
	
	public void CheckIphoneGeneration()
	{		
	}
	
	private Transform GetOpMap()
	{
		// Map types 2 and 3 use their own map objects; any other type uses the default map.
		if(Client.GetUser().GetCurMapType() == 2)
		{
			return Client.GetFightOpMap().transform;
		}
		else if(Client.GetUser().GetCurMapType() == 3)
		{
			return Client.GetPlayOpMap().transform;
		}
		else
		{
			return Client.GetOpMap().transform;
		}
	}
	
	void Update () {
		if(!isStart)
		{
			isStart = true;
		
			// Size change per pixel of pinch, computed once on the first frame: (1350 - 400) * 4 /
			// 1080 is about 3.5 on a 1080-pixel-high screen.
			distancePer = (maxSize - minSize) * 4 / Screen.height;
			curSize = cam.orthographicSize;
		}

		if (Input.touchCount > 1)
		{
			SetCameraSizeForTouch();
		}
		
	}
	
	private void SetCameraSizeForTouch()
	{
	
		// Pinch zoom is ignored while the UI camera's guide check is true.
		if(m_pUiCamera.CheckCameraGuide())
			return;

		
		if ( Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved )
		{
			
			Vector2 tempPosition1 = Input.GetTouch(0).position;
			Vector2 tempPosition2 = Input.GetTouch(1).position;
									
			// The first move after a reset only records touch positions, so no jump is computed
			// from stale ones.
			if(!isMoveStart)
			{
					
	
				float oldDistance = Vector2.Distance(oldPosition1, oldPosition2);
				float newDistance = Vector2.Distance(tempPosition1, tempPosition2);
			
				// Fingers moving together give a positive value and grow the size, zooming out.
				float tempOffsetDistace = oldDistance - newDistance;
				
				curSize = curSize + tempOffsetDistace * distancePer;
			
				if(curSize < minSize)
				{
					curSize = minSize;
				}
				if(curSize > maxSize)
				{
					curSize = maxSize;
				}
			
				cam.orthographicSize = curSize;
				cam.transform.position = CameraPosReSet();

			}
			
			isMoveStart = false;
			
			
			oldPosition1 = tempPosition1;
			oldPosition2 = tempPosition2;
		}
	}
	
	void LateUpdate(){
		if (Input.touchCount > 1){
			if ( Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended ){
				// The next pinch move then starts again from fresh positions.
				isMoveStart = true;
			}
		}
		
		MoveOnMouseUp();
	}
	//地图坐标转屏幕坐标
	private Vector3 getMinMapToScreenPoint(){
		// Low bound point: the map origin moved back by mapSize.x plus offset on x and by offset
		// on z.
		Vector3 tempPos = new Vector3(GetOpMap().position.x - mapSize.x - offset, GetOpMap().position.y, GetOpMap().position.z - offset);
		return cam.WorldToScreenPoint(tempPos);
	}
	//地图坐标转屏幕坐标
	private Vector3 getMaxMapToScreenPoint(){
		Vector3 tempPos = new Vector3(GetOpMap().position.x + mapSize.x + offset, GetOpMap().position.y, GetOpMap().position.z + offset);
		return cam.WorldToScreenPoint(tempPos);
		
	}

	/// <summary>
	/// 制造单位
	/// </summary>
	public void OnClickFun()
	{
		Client.GetOpMap().GetComponent<BulidManager>().OnUnSelectBuild();

		Ray m_screenPos = Client.GetMainCamera().ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;		


		// Only colliders on layer 10 are hit.
		LayerMask m_layer = 1 << 10;

		if(Physics.Raycast(m_screenPos.origin, m_screenPos.direction, out hit, 10000f, m_layer.value) && Client.Find("FiightUI") != null)
		{
			Client.Find("FiightUI").GetComponent<FiightUI>().CreateSoldier(hit.point);
		}

	}
	
	public void OnMouseDownFun()
	{
		OnMouseDownInit(Input.mousePosition.x, Input.mousePosition.y);
	}
	public void OnMouseDownInit(float x, float y)
	{
		Vector3 tempV3 = cam.ScreenToWorldPoint(new Vector3(x,y,0));
		// Remembers the world point under the pointer at press time; drag offsets are measured
		// from it, so this must run before OnMouseDragInit.
		vTrans = tempV3;
		vEnd = cam.transform.position;
	}
	
	public void OnMouseDragFun()
	{
		OnMouseDragInit(Input.mousePosition.x, Input.mousePosition.y);
	}
	
	public void OnMouseDragInit(float x, float y)
	{
		Vector3 tempV3 = cam.ScreenToWorldPoint(new Vector3(x,y,0));

		Vector3 tempOffset = tempV3 - vTrans;

		Vector3 tempCamV3 = cam.transform.position;
		// Moves the camera opposite to the pointer's world movement, so the pressed point follows
		// the finger.
		vEnd = tempCamV3 - tempOffset;

		if(vEnd != cam.transform.position)
			cam.transform.position = vEnd;

		cam.transform.position = CameraPosReSet();
		
	}
	
	public void OnMouseUpFun()
	{

	}
	
	public void MoveOnMouseUp()
	{
	}
	
	private void setCameraSize(float sz)
	{
		
		float dis = maxSize - minSize;
		
		// A slider value of 0 or less keeps the current size; 0.5 gives 400 + 0.5 * 950 = 875.
		if(sz > 0)
		{
			curSize = minSize + sz * dis;
		}
		
		cam.orthographicSize = curSize;
		cam.transform.position = CameraPosReSet();
	}
	
	private Vector3 CameraPosReSet()
	{
		Vector3 minPos = getMinMapToScreenPoint();
		Vector3 maxPos = getMaxMapToScreenPoint();

		Vector3 screenPos = new Vector3(0,0,0);
		Vector3 worldPos = cam.ScreenToWorldPoint(screenPos);
		
		// A bound point already inside the screen on the low side becomes the screen point to move
		// to, pulling that map edge back to the screen's left or bottom.
		if(minPos.x >= 0)
		{
			screenPos.x = minPos.x;
		}
		if(minPos.y >= 0)
		{
			screenPos.y = minPos.y;
		}				
		
		// The high side is checked second, so when both edges are inside on one axis, the high
		// side wins.
		if(maxPos.x - Screen.width <= 0)
		{
			screenPos.x = maxPos.x - Screen.width;
		}
		
		if(maxPos.y - Screen.height <= 0)
		{
			screenPos.y = maxPos.y - Screen.height;
		}
		
		// Shifts the camera by the world distance between the chosen screen point and the screen
		// origin: a minPos.x of 40 moves the camera 40 pixels' worth to the right.
		return cam.transform.position + cam.ScreenToWorldPoint(screenPos) - worldPos;
		
	}
	
	public float GetCurSize(){
		return curSize;
	}
	
	public void OnSliderChange()
	{
		// Reads the slider on the scene object named Slider.
		float tempVaue = GameObject.Find("Slider").GetComponent<UISlider>().sliderValue;
		
		setCameraSize(tempVaue);
	}
	
}
