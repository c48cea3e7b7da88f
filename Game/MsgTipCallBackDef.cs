/*
 * A set of parameterless actions that reach into other game objects. They cover disconnecting back
 * to the login scene, quitting, buying fight signs, queue slots and shields, opening the shop on
 * recharge, and skill study. They also fire or stop the practice of the hero on show, add a hero
 * site and quick-build soldiers. Each finds its target through Client when called and holds no
 * state of its own.
 */
using UnityEngine;
public class MsgTipCallBackDef {

	public void Test1()
	{
        Client.print("10000 callback succ!");
	}

    /// <summary>
    /// The client, UI, view UI and top menu objects are destroyed only when the client object
    /// exists. The login scene is loaded either way.
    /// </summary>
    public void OneButtonDisConnect()
    {
        GameObject strCli = Client.GetClient();
        if (strCli != null)
        {
            MonoBehaviour.Destroy(strCli);
            MonoBehaviour.Destroy(Client.GetUI().gameObject);
            MonoBehaviour.Destroy(Client.GetViewUI().gameObject);
            MonoBehaviour.Destroy(Client.GetTopMenuUI().gameObject);
        }
        Application.LoadLevelAsync("login");
    }

    public void OnQuteGame()
    {
        Client.Exit();
    }
    /// <summary>
    /// Cancelling does nothing except clear the user's Android exit flag.
    /// </summary>
    public void OnQuteGamePressCancel()
    {
        Client.GetUser().SetAndroidExitFlag(false);
    }

    public void OnBuyFightSign()
    {  
        Client.GetOpMap().GetComponent<GameMapManager>().SetBuyFightSign(1);
    }

    /// <summary>
    /// Hides every panel first. If the soldier panel is present, it clears that panel's soldier and
    /// build lists. It then shows the shop with recharge open and sets SoldierManager.isCanBuy.
    /// </summary>
    public void OpenBuyMoney()
    {
        Client.GetUIMgr().HideAllPanel();
        if (Client.Find("BulidSoldier") != null)
        {
            //请求返回用BulidSoldier的DelAllSoldierList
            Client.Find("BulidSoldier").GetComponent<BulidSoldier>().DelAllSoldierList();
            Client.Find("BulidSoldier").GetComponent<BulidSoldier>().DelAllBulidList();
        }
        Client.GetUIMgr().ShowPanel("Shop_ClassUI", true);
        Client.Find("Shop_ClassUI").GetComponent<shop_main>().SetRechargeOpen();
        Client.GetOpMap().GetComponent<SoldierManager>().isCanBuy = true;
       
        
    }

    public void SetShowTipOK()
    {
        Client.GetOpMap().GetComponent<SoldierManager>().isCanBuy = true;
    }
    /// <summary>
    /// Sends the buy first, then resets m_iBuyResId to -1.
    /// </summary>
    public void EnSureBuyRes()
    {
        Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().Tip_BuyRespack();
        Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().m_iBuyResId = -1;
    }

    public void ClearQueue()
    {
        Client.Find("QueueParentUI").GetComponent<QueueParentUI>().TipClearQueue();
    }

    public void BuyQueue()
    {
        Client.Find("QueueParentUI").GetComponent<QueueParentUI>().SendAddQueue(1);
    }

    /// <summary>
    /// Opens a fixed map id through GameMapManager with 0 as the second argument.
    /// </summary>
    public void ShowPvpTipRrotected()
    {
        int iMapId = 30001;
        Client.GetOpMap().GetComponent<GameMapManager>().OpenMap(iMapId, 0);
    }

    /// <summary>
    /// Uses the hero and skill ids HeroManager currently holds, so those must be set before this
    /// runs.
    /// </summary>
    public void StudySkill()
    {
        int iHeroId = Client.GetOpMap().GetComponent<HeroManager>().iNowShowHeroId;
        int iSkillId = Client.GetOpMap().GetComponent<HeroManager>().iStudySkillId;
        Client.GetOpMap().GetComponent<HeroManager>().HeroSkillLevelUp(iHeroId, iSkillId);
    }

    public void ShowFireHero()
    {
        int iHeroId = Client.GetOpMap().GetComponent<HeroManager>().iNowShowHeroId;
        Client.GetOpMap().GetComponent<HeroManager>().FireHero(iHeroId);
    }

    public void QuickBulidSolider()
    {
        Client.Find("BulidSoldier").GetComponent<BulidSoldier>().FastCreateSoldier();
    }
    public void AddHeroSite()
    {
        Client.GetOpMap().GetComponent<HeroManager>().AddSite();
    }
    public void BuyShield()
    {
        Client.Find("Shop_Item_parent").GetComponent<shop_item_parent>().BuyShieldTip();
    }

    public void StopHeroPractice()
    {
        Client.Find("HeroUI").GetComponent<HeroUI>().mIntensify.GetComponent<HeroUI_exerciseUI>().StopHeroPracticeTip();
    }
}
