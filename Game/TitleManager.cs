using UnityEngine;
using static Protocol;
using static Protocol.User;

/// <summary>
/// Forwards drags on this object to the view camera so the title list scrolls.
/// </summary>
public class TitleManager : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrag(Vector2 delta)
	{
		Client.GetViewUICamera().GetComponent<UIDraggableCamera>().Drag(delta);
	}
}
