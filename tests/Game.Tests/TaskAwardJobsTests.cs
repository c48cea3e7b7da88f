extern alias gs;
using System.Collections;
using UnityEngine;
using Xunit;
using static World;

// Tasks, awards, the activity, ranking, notices, tips,
// the HUD pushes and the tutorial, from the Host's scene against the server stand-in.
public class TaskAwardJobsTests
{
    // Building the elixir mine finishes task 100001: TASK_MODIFY {3, 2, 1 100002}; the finished
    // and the new task each wait in TaskInform until it is closed.
    [Fact]
    public void TaskChangesArriveThroughTaskInform()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            TaskData tasks = Data().GetTaskData();
            w.Until(() => tasks.TaskDataMap.ContainsKey(100001), "tasks synced");
            Client.GetIO().BuildCreate(20202, 10, 10);
            w.Until(() => Shown("TaskInform") && tasks.TaskDataMap[100001].bEnd, "task 100001 finished");
            Assert.Equal(Tid(858), Text("TaskInform/Title"));
            w.Do("TaskInform/Leave OnClick");
            w.Until(() => Shown("TaskInform") && tasks.TaskDataMap.ContainsKey(100002), "task 100002 added");
            Assert.False(tasks.TaskDataMap.ContainsKey(100001));
            Assert.Equal(Tid(857), Text("TaskInform/Title"));
            Assert.Equal(Tid(1403), Text("mainUI/taskList/Info/Name"));
            w.Do("TaskInform/Leave OnClick");
            w.Until(() => !Shown("TaskInform"), "TaskInform closed");
            Assert.Contains(w.Account("player01").Tasks, t => t.Id == 100002);
            Assert.DoesNotContain(w.Account("player01").Tasks, t => t.Id == 100001);
        }
    }

    // The daily list holds a row per daily task; the task list folds and unfolds.
    [Fact]
    public void DailyListAndTaskListFold()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            w.Until(() => Data().GetTaskData().TaskDataMap.ContainsKey(200001), "tasks synced");
            w.Do("mainUI/left_tipbtn OnClick");
            w.Until(() => Shown("TaskDaily"), "daily panel");
            Transform rows = GameObject.Find("TaskDaily/TaskDaily_List_parent").transform;
            int n = 0;
            foreach (int id in Data().GetTaskData().TaskDataMap.Keys)
            {
                n++;
                Assert.NotNull(rows.Find("TaskDaily_List" + id));
            }
            Assert.Equal(n, rows.childCount);
            Assert.Equal(Client.GetMoney() + "/500", rows.Find("TaskDaily_List200001/Count").GetComponent<UILabel>().text);
            w.Do("TaskDaily/Close OnClick");
            Assert.False(Shown("TaskDaily"));

            w.Do("mainUI/taskList/Jia OnClick");
            Assert.Null(GameObject.Find("mainUI/taskList/Jia"));
            Assert.Equal(0f, GameObject.Find("mainUI/taskList/Info").transform.localPosition.z);
            w.Do("mainUI/taskList/Jian OnClick");
            Assert.NotNull(GameObject.Find("mainUI/taskList/Jia"));
            Assert.Equal(20000f, GameObject.Find("mainUI/taskList/Info").transform.localPosition.z);
        }
    }

    // The day's award is claimed once: the index turns negative, the award's gold arrives;
    // a second claim gets 90001201 and nothing more.
    [Fact]
    public void DailySignInAwardOnce()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            int day = Data().GetUserFlag().iDayAwardID;
            Assert.True(day > 0);
            int gold = Client.GetMoney();
            w.Do("mainUI/role/Prize_Login_btn OnClick");
            w.Until(() => Shown("qiandao"), "sign-in panel");
            w.Do("qiandao ClickCall");
            w.Until(() => w.Account("player01").DayAwardId == -day, "claimed on the server");
            int awardGold = Client.GetDB().Award.Get(Client.GetDB().DAYAWARD.Get(day).GetInt("Awardid")).GetInt("Gold");
            w.Until(() => Client.GetMoney() == gold + awardGold, "award gold pushed");
            Assert.False(GameObject.Find("qiandao/LoginPrize_ui/Day" + day + "/Word") == null);
            Assert.False(GameObject.Find("mainUI/role/Prize_Login_btn/Effect") != null);

            w.Do("qiandao ClickCall");
            w.Until(() => TipShown(Tid(70001201)), "already claimed tip");
            Assert.Equal(gold + awardGold, Client.GetMoney());
            Assert.Equal(-day, w.Account("player01").DayAwardId);
        }
    }

    // The first timed award after its countdown, then the next one's countdown; a claim before
    // the time is refused by the button and, when sent, by the server.
    [Fact]
    public void TimedAwardAfterItsCountdown()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            Assert.Equal(1, Data().GetUserFlag().iCountAwardID);
            int gold = Client.GetMoney();
            w.Do("mainUI/role/Prize_time_btn OnClick");
            w.Until(() => Shown("jishijiangli"), "timed award panel");
            w.Do("jishijiangli ClickGetPrize");
            w.Wait(0.3f);
            Assert.Equal(1, w.Account("player01").CountAwardId);

            w.Server.Advance(60);
            Engine.RunFrame(61f);
            w.Until(() => Text("mainUI/role/Prize_time_btn/CutTime") == Tid(2040), "countdown over");
            w.Do("mainUI/role/Prize_time_btn OnClick");
            w.Do("jishijiangli ClickGetPrize");
            w.Until(() => w.Account("player01").CountAwardId == 2, "claimed on the server");
            w.Until(() => Client.GetMoney() == gold + 100, "award gold pushed");
            Assert.False(GameObject.Find("jishijiangli/Button").GetComponent<UIImageButton>().isEnabled);
            // The next award's countdown (300 s) shows from its first tick, one second on.
            Engine.RunFrame(1f);
            Assert.Equal(Client.GetTimeShowType(299, true), Text("mainUI/role/Prize_time_btn/CutTime"));
        }
    }

    // A code is exchanged once; an unknown or used code gets 90000320.
    [Fact]
    public void ExchangeCodeOnce()
    {
        using (World w = new World())
        {
            Assert.True(gs::GameServer.Program.Options(w.Server, new[] { "--code", "GIFT2024=3001" }, 0));
            w.EnterHome("player01", "secret1", "Hero");
            int gold = Client.GetMoney();
            w.Do("mainUI/role/Prize_Login_btn OnClick");
            w.Do("qiandao/GameObject/qiandao_Radio_parent/Radio1 OnClick");
            w.Do("qiandao/Ma_reward_ui/Ma_Input OnInput GIFT2024");
            w.Do("qiandao ExchangeClick");
            w.Until(() => !Shown("qiandao"), "page closed on success");
            Assert.Contains("GIFT2024", w.Account("player01").UsedCodes);
            int awardGold = Client.GetDB().Award.Get(3001).GetInt("Gold");
            w.Until(() => Client.GetMoney() == gold + awardGold, "award gold pushed");

            w.Do("mainUI/role/Prize_Login_btn OnClick");
            w.Do("qiandao/GameObject/qiandao_Radio_parent/Radio1 OnClick");
            w.Do("qiandao/Ma_reward_ui/Ma_Input OnInput GIFT2024");
            w.Do("qiandao ExchangeClick");
            w.Until(() => TipShown(Tid(70000320)), "used code tip");
            Assert.True(Shown("qiandao"));
            Assert.Equal(gold + awardGold, Client.GetMoney());
        }
    }

    // The activity tab shows the server's bars; bar 0 (5 of material 8001) is exchanged for
    // award 9001 (its gold and its material column in the reward popup), the material push empties
    // the count; a second try is short of material (tip 90009014, nothing taken).
    [Fact]
    public void ActivityViewAndExchange()
    {
        using (World w = new World())
        {
            // The third bar has no first material, so its slots show the second and the third.
            w.Server.Activities[0].Bars[2] = new[] { 0, 0, 8002, 2, 8003, 1, 9001 };
            w.EnterHome("player01", "secret1", "Hero", a => { a.Materials[0] = 5; a.Materials[1] = 1; });
            Assert.Equal(5, Data().GetUserFlag().iMaterial1);
            int gold = Client.GetMoney();
            w.Do("mainUI/role/Prize_Login_btn OnClick");
            w.Do("qiandao/GameObject/qiandao_Radio_parent/Radio2 OnClick");
            w.Until(() => GameObject.Find("qiandao/Prize_Activity/Bar2") != null, "three bars shown");
            Assert.Equal(1, Data().GetExchangeData().GetVersion());
            Assert.Equal("5/5", Text("qiandao/Prize_Activity/Bar0/Show01/Num"));
            Assert.True(GameObject.Find("qiandao/Prize_Activity/Bar0/Button").GetComponent<UIImageButton>().isEnabled);
            Assert.False(GameObject.Find("qiandao/Prize_Activity/Bar1/Button").GetComponent<UIImageButton>().isEnabled);
            Assert.Equal("1/2", Text("qiandao/Prize_Activity/Bar2/Show01/Num"));
            Assert.Equal(Tid(8002), Text("qiandao/Prize_Activity/Bar2/Name1"));

            w.Do("qiandao/Prize_Activity/Bar0 ClickButton");
            w.Until(() => Shown("huanqujiangli") && Data().GetUserFlag().iMaterial1 == 0, "reward shown, material spent");
            UnityXmlNote award = Client.GetDB().Award.Get(9001);
            int back = award.GetInt("Material_Number1");
            w.Until(() => Data().GetUserFlag().iMaterial1 == back, "the award's material pushed");
            Assert.Equal(back, w.Account("player01").Materials[0]);
            Assert.Equal(award.GetString("Gold"), Text("huanqujiangli/Gain0/Num"));
            w.Until(() => Client.GetMoney() == gold + award.GetInt("Gold"), "award gold pushed");
            Assert.Equal(back + "/5", Text("qiandao/Prize_Activity/Bar0/Show01/Num"));
            w.Do("huanqujiangli ClickClose");

            w.Do("qiandao/Prize_Activity/Bar0 ClickButton");
            w.Until(() => TipShown(Tid(70009014)), "short of material tip");
            Assert.False(Shown("huanqujiangli"));
            Assert.Equal(gold + award.GetInt("Gold"), Client.GetMoney());
        }
    }

    // The ranking lists the named players by cups, one row each.
    [Fact]
    public void ArenaRanking()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            w.Do("mainUI/left_btn2 OnClick");
            w.Until(() => Data().GetRankData().m_ArenaRankData.Count == 1, "ranking received");
            Assert.True(Shown("Ranking"));
            RankData.UserRankData r = (RankData.UserRankData)Data().GetRankData().m_ArenaRankData[0];
            Assert.Equal(w.Account("player01").UserId, r.m_i64UserId);
            Assert.Equal("Hero", r.m_sUserName);
            w.Until(() => Object.FindObjectsOfType(typeof(RankingList)).Length == 1, "row shown");
            Assert.Equal("Hero", ((RankingList)Object.FindObjectsOfType(typeof(RankingList))[0]).mName.text);
            w.Do("Ranking/Close OnClick");
            Assert.False(Shown("Ranking"));
        }
    }

    // A drag on the ranking moves the view camera that shows its rows against the drag.
    [Fact]
    public void ScrollTheRanking()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");
            w.Do("mainUI/left_btn2 OnClick");
            w.Until(() => Object.FindObjectsOfType(typeof(RankingList)).Length == 1, "row shown");
            w.Wait(0.3f);   // the list puts the view at its top in the frames after its rows
            Transform view = Client.GetViewUICamera().transform;
            Vector3 start = view.localPosition;
            w.Do("Ranking OnDrag 0,-50");
            Assert.Equal(start + new Vector3(0f, 50f, 0f), view.localPosition);
        }
    }

    // The saved step 26 is shown on the first stage's button once the campaign menu
    // makes it: the step goes to the server and input is locked to it (another button is
    // ignored); its click moves on to step 28 and unlocks.
    [Fact]
    public void TutorialStepShownSavedAndLocking()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero", a => a.Guide = 26);
            Assert.Equal(26, Data().GetUserFlag().iGuide);
            w.Do("mainUI/left_fight_btn OnClick");
            UICamera cam = Client.GetUICameraGo().GetComponent<UICamera>();
            w.Until(() => cam.Guide, "step shown, input locked");
            GameObject btn = GameObject.Find("MapMenu_pve_map1/Btn");
            Assert.Equal(26, w.Account("player01").Guide);
            Assert.Same(btn, cam.guideObject);
            w.Do("mainUI/left_btn2 OnClick");
            Assert.False(Shown("Ranking"));

            w.Do("MapMenu_pve_map1/Btn OnClick");
            Assert.Equal(28, Guide_UI.m_iCurGuideId);
            Assert.False(cam.Guide);
            Assert.Null(cam.guideObject);
        }
    }
}
