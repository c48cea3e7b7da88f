/*
 * Holds one saved position, plus a flag that tells a saved value from the unset default.
 */
using UnityEngine;

public class ViewCameraPosition {

	private bool mSet;
	private Vector3 mPosition;

	public bool IsSet()
	{
		return mSet;
	}
	public void SetPosition(Vector3 v)
	{
		mSet = true;
		mPosition = v;
	}
	public Vector3 GetPosition()
	{
		return mPosition;
	}
}
