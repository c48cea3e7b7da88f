using UnityEngine;

public class shop_Pay_button : MonoBehaviour {

    public int mIndex;
    public GameObject mParentManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
        
        // A negative index is dropped here, and an index above 4 is dropped by Shop_Pay.
        if (mParentManager == null || mIndex < 0)
        {
            return;
        }
        // Goes by SendMessage, so the receiver must have a method named ButtonClick that takes an
        // int.
        mParentManager.SendMessage("ButtonClick", mIndex);
    }

}
