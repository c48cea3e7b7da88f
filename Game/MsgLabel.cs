/*
 * When the object starts, sets the UILabel on it to the language text for m_Tid; without a UILabel
 * it does nothing.
 */
using UnityEngine;


public class MsgLabel : MonoBehaviour
{
	public int m_Tid;

	void Start()
	{
		UILabel mlabel = gameObject.GetComponent<UILabel> ();
		if (mlabel != null)
		{
			mlabel.text = Client.GetLanguageById(m_Tid);
		}

	}
}
