/*
 * Stores a queue type and prints it when clicked.
 */
using UnityEngine;

public class Queue_add : MonoBehaviour {

	private int iType;
	
	public void SetQueueType(int type){
		iType = type;
	}
	
	void OnClick () {
		Client.print (iType);
	}
}
