/*
 * A click sends clear requests for all timed queues of the panel's selected type.
 */
using UnityEngine;

public class Queue_ClearCD : MonoBehaviour {
	private QueueParentUI mQueueParentUI;

	void Start ()
	{
		mQueueParentUI = Client.Find ("QueueParentUI").GetComponent<QueueParentUI> ();
	}

	public void OnClick()
	{
		mQueueParentUI.ClearAllUsedQueue ();
	}

}
