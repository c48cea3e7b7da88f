using UnityEngine;
using Xunit;

// A: the account jobs, from the Host's scene against the server stand-in.
public class AccountJobsTests
{
    [Fact]
    public void RegisterLogInNameAndEnterTheHomeBase()
    {
        using (World w = new World())
        {
            w.EnterHome("player01", "secret1", "Hero");

            UserData data = Client.GetUser().GetUserData();
            w.Until(() => data.GetBulidData().BuildDataMap.Count == 1, "buildings synced");
            Assert.Equal("Hero", data.GetUserBaseData().szNkName);
            Assert.Equal("Hero", w.Account("player01").NickName);
            foreach (var b in w.Account("player01").Buildings.Values)
            {
                Assert.Equal(b.DefId, data.GetBulidData().BuildDataMap[b.Id].i64DefID);
            }
            Assert.Equal(3, data.GetHeroData().m_HeroAllData.dHeroBaseInfoData.dHeroBaseSaveData.dHeroUpdateQueueData.dHeroUpdateQueueDataMap.Count);
            Assert.Null(GameObject.Find("UILoading"));
        }
    }
}
