/*
 * Recharge panel. A button index picks one of five fixed amounts in PayType, and that amount is
 * passed as a string to the game SDK's Pay. CloseClick hides the Shop_yuanbao panel.
 */
using UnityEngine;

public class Shop_Pay : MonoBehaviour {

    public class PayType
    {
        public const int type01 = 10;
        public const int type02 = 50;
        public const int type03 = 100;
        public const int type04 = 200;
        public const int type05 = 500;
    }

    public UILabel[] mLabels;
    private int mClickIndex;
    
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private int GetMoneyType(int iIndex)
    {

        // Indexes 0 to 4 map in order to 10, 50, 100, 200 and 500. Any other index gives -1.
        switch (iIndex)
        {
            case 0:
                return PayType.type01 ;
            case 1:
                return PayType.type02 ;
            case 2:
                return PayType.type03 ;
            case 3:
                return PayType.type04 ;
            case 4:
                return PayType.type05 ;
            default:
                return -1;
        }
    }


    public void ButtonClick(int iIndex)
    {
        // The index is kept even when it is out of range and no payment follows, so GetIndex
        // returns the last index clicked.
        mClickIndex = iIndex;
        int iMon = GetMoneyType(iIndex);
        if (iMon < 0) {
            return;
        }
        Pay(iMon.ToString());
    }

    public int GetIndex()
    {
        return mClickIndex;
    }


    public void Pay(string money)
    {
        Client.GetGameSDK().Pay(money);
    }

    public void CloseClick()
    {
        Client.HidePanel("Shop_yuanbao");
    }
}
