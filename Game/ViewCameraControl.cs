/*
 * Saves the camera's local position into a ViewCameraPosition and restores it later. When nothing
 * was saved, it falls back to the position captured in Start.
 */
using UnityEngine;

public class ViewCameraControl : MonoBehaviour {

	private Vector3 m_vInitPosition;

	// Use this for initialization
	void Start () {
		m_vInitPosition = transform.localPosition; 
	}
	public void GetPosition(ViewCameraPosition vPosition)
	{
		vPosition.SetPosition(transform.localPosition);
	}
	public void ResetPosition(ViewCameraPosition vPosition)
	{
		if(vPosition.IsSet())
		{
			transform.localPosition = vPosition.GetPosition();
		}
		else
		{
			transform.localPosition = m_vInitPosition;
		}
	}
	
}
