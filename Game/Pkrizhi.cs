/*
 * Fills up to three battle log rows from a binary message. SetRiZhiData reads a leading int, then
 * repeats three steps: read one SynMailData entry, show it in the row for its index through
 * SetMailData, and read past the soldier records that follow. It stops once fewer bytes remain
 * than one entry's marshalled size. The reads must keep the field order of the message.
 */
using System.Runtime.InteropServices;

using UnityEngine;
using synData;
public class Pkrizhi : MonoBehaviour
{
    public Pkrizhi_list_parent m_rizhi1;
    public Pkrizhi_list_parent m_rizhi2;
    public Pkrizhi_list_parent m_rizhi3;


    public SynMailData _SynMailData;

   

    public void SetRiZhiData(byte[] b)
    {
        int iNum = 0;
        MemClass _Mem = new MemClass(b);
        int iIsNew = _Mem.getInt();
		Client.print("SetRiZhiData isNew = " + iIsNew);
        while (true)
        {
            // The fields are reset on every pass, so after the final pass the shared field holds
            // cleared values.
            _SynMailData.i64EnermyID = 0;
            _SynMailData.iAttTm = 0;
            _SynMailData.iCup = 0;
            _SynMailData.szNickName = string.Empty;
            _SynMailData.iStar = 0;
            _SynMailData.iDeadper = 0;
            _SynMailData.iGold = 0;
            _SynMailData.iElixir = 0;

            // Compares the remaining bytes with the marshalled size of the whole struct. The loop
            // has no other exit.
            if (!_Mem.isEnoughRead(Marshal.SizeOf(_SynMailData.GetType())))
            {
                break;
            }
            _SynMailData.i64EnermyID = _Mem.getInt64();
            _SynMailData.iAttTm = _Mem.getInt();

            _SynMailData.iCup = _Mem.getInt();
            _SynMailData.iAttCup = _Mem.getInt();
            _SynMailData.szNickName = _Mem.getString();
            _SynMailData.iStar = _Mem.getInt();
            _SynMailData.iDeadper = _Mem.getInt();
            _SynMailData.iGold = _Mem.getInt();
            _SynMailData.iElixir = _Mem.getInt();

    

            // The first entry gets index 0, which also hides all three rows before row one is
            // shown.
            SetMailData(iNum, _SynMailData);

            iNum++;


            SynMailSoldierData soldierdata = new SynMailSoldierData();

            soldierdata.i64DefID = 0;
            soldierdata.iCount = 0;
            soldierdata.iLv = 0;
            // The block length in bytes is divided by the marshalled soldier size. If that size
            // were 12, a length of 36 would give 3 records. The records are read only to advance
            // through the buffer, and the loop stops early when too few bytes remain.
            int iCount = _Mem.getInt()/Marshal.SizeOf(soldierdata.GetType());
            for (int i = 0; i < iCount; )
            {
                if (!_Mem.isEnoughRead(Marshal.SizeOf(soldierdata.GetType())))
                {
                    break;
                }

                soldierdata = (SynMailSoldierData)_Mem.getObject(soldierdata.GetType());
                i++;
            }

            
         
        }
    }

    /// <summary>
    /// Index 0 hides all three rows first; each call then shows the row for index, and indexes
    /// above 2 show no row. The entries are shown in separate calls, so after parsing every row
    /// read (up to three) is left visible.
    /// </summary>
    public void SetMailData(int index, SynMailData _SynMailData22)
    {
        if (index == 0)
        {
            m_rizhi1.gameObject.SetActive(false);
            m_rizhi2.gameObject.SetActive(false);
            m_rizhi3.gameObject.SetActive(false);
        }
        switch (index)
        {
            case 0:
                m_rizhi1.gameObject.SetActive(true);
                m_rizhi1.SetPkrizhiListData(_SynMailData22);
                
                break;
            case 1:
                m_rizhi2.gameObject.SetActive(true);
                m_rizhi2.SetPkrizhiListData(_SynMailData22);
                
                break;
            case 2:
                m_rizhi3.gameObject.SetActive(true);
                m_rizhi3.SetPkrizhiListData(_SynMailData22);
               
                break;
        }
    }


    

    #region 遥控器
    public void ClickClose()
    {
        Client.HidePanel("Pkrizhi");
    }
    #endregion

}
