/*
 * Tests the client's own A* search, countdown timers, string codec and table loader on their own,
 * without a World. The constructor calls Engine.Reset before every test, and the assembly
 * attribute turns off parallel runs because every test works on the static Engine. Path results
 * reach the test through a receiver component whose GameObject carries the name the search
 * delivers to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The project's own classes that the jobs rest on: the A* search, the countdowns, the tables.
public class OwnClassesTests
{
    // Catches what OptimizeAStar hands to the fight map area, as FightManager.OnFindPathEnd would.
    public class PathReceiver : MonoBehaviour
    {
        public List<OptimizeAStar.ClassFindPathEnd> m_aEnd = new List<OptimizeAStar.ClassFindPathEnd>();
        /// <summary>
        /// Called by name with the search's result object; each call is kept so the test can count
        /// them.
        /// </summary>
        void OnFindPathEnd(object data)
        {
            m_aEnd.Add((OptimizeAStar.ClassFindPathEnd)data);
        }
    }

    public OwnClassesTests()
    {
        Engine.Reset();
    }

    private static OptimizeAStar.ClassFindPathEnd Find(int[,] map, Point start, Point end)
    {
        // The receiver's GameObject must be named "FightOpMapArea" for the result to reach it.
        PathReceiver receiver = new GameObject("FightOpMapArea").AddComponent<PathReceiver>();
        OptimizeAStar star = new OptimizeAStar();
        star.FindPath(7, map, start, end);
        Assert.Empty(receiver.m_aEnd);   // queued, answered on the owner's Update
        star.Update();
        Assert.Single(receiver.m_aEnd);
        // The id 7 passed to FindPath comes back in the result.
        Assert.Equal(7, receiver.m_aEnd[0].m_iId);
        return receiver.m_aEnd[0];
    }

    [Fact]
    public void AStarGoesAroundAWall()
    {
        // The map is indexed [x, y]: a wall at x = 2 for y 0 to 3 leaves only y = 4 open, so the
        // way from (0, 0) to (4, 0) must pass through it.
        int[,] map = new int[5, 5];
        for (int y = 0; y < 4; y++)
        {
            map[2, y] = MapManager.MapFlag.WALL;
        }
        ArrayList path = Find(map, new Point(0, 0), new Point(4, 0)).m_aPath;

        Assert.True(((Point)path[0]).EualsMe(new Point(4, 0)));               // finish first
        Assert.True(((Point)path[path.Count - 1]).EualsMe(new Point(0, 0)));  // start last
        Point prev = null;
        foreach (Point p in path)
        {
            Assert.True(map[p.X, p.Y] <= MapManager.MapFlag.NONE);
            if (prev != null)
            {
                // Consecutive cells differ by at most one in each axis, so diagonal steps are
                // allowed.
                Assert.True(System.Math.Abs(p.X - prev.X) <= 1 && System.Math.Abs(p.Y - prev.Y) <= 1);
            }
            prev = p;
        }
        Assert.Contains(path.ToArray(), o => ((Point)o).Y == 4);  // through the gap
    }

    [Fact]
    public void AStarFindsNoPathToAClosedOffCell()
    {
        int[,] map = new int[5, 5];
        for (int x = 2; x <= 4; x++)
        {
            for (int y = 2; y <= 4; y++)
            {
                // The NOMAL cells ring (3, 3), which alone is NONE; an empty path shows NOMAL
                // cells are not crossed.
                map[x, y] = (x == 3 && y == 3) ? MapManager.MapFlag.NONE : MapManager.MapFlag.NOMAL;
            }
        }
        Assert.Empty(Find(map, new Point(0, 0), new Point(3, 3)).m_aPath);
    }

    [Fact]
    public void TimerCallsBackWithTheRemainingTimeDownToZero()
    {
        TimerManager timer = new GameObject("ClientData").AddComponent<TimerManager>();
        List<float> aStep = new List<float>();
        List<float> aOnce = new List<float>();
        // A 3-second timer with a 1-second step calls back after each of the first three
        // one-second frames with 2, 1 and 0 left; the two later frames add nothing.
        timer.SetTimer(3, new Timer.EventHandler(f => aStep.Add(f)), 1);
        // With no step the 2.5-second timer calls back once, with 0, on the third frame.
        timer.SetTimer(2.5f, new Timer.EventHandler(f => aOnce.Add(f)));
        for (int i = 0; i < 5; i++)
        {
            Engine.RunFrame(1);
        }
        Assert.Equal(new float[] { 2, 1, 0 }, aStep);
        Assert.Equal(new float[] { 0 }, aOnce);
    }

    // The wire's strings: a count, then the text; an empty one keeps its count, so what follows reads right.
    [Fact]
    public void AnEmptyStringReadsBackAndSoDoesWhatFollows()
    {
        MemClass b = new MemClass();
        b.append("");
        b.append("ab");
        b.append(7);
        // Reads the written bytes back in the order they were appended.
        MemClass r = new MemClass(b.getBytes());
        Assert.Equal("", r.getString());
        Assert.Equal("ab", r.getString());
        Assert.Equal(7, r.getInt());
    }

    [Fact]
    public void ClientDBBuildsItsDerivedTablesFromTheShippedTables()
    {
        ClientDB db = new GameObject("ClientData").AddComponent<ClientDB>();
        // One short frame runs before the tables are checked.
        Engine.RunFrame(0.02f);

        foreach (System.Reflection.FieldInfo f in typeof(ClientDB).GetFields())
        {
            if (f.FieldType == typeof(UnityXml))
            {
                Assert.NotEmpty(((UnityXml)f.GetValue(db)).GetXmlMap());   // every table loaded
            }
        }
        // Nineteen vertical rows, each with as many entries as BUILDQUANTITY has records.
        Assert.Equal(19, db.BUILDQUANTITY_VERTICAL.Count);
        Assert.Equal(db.BUILDQUANTITY.GetXmlMap().Count, db.BUILDQUANTITY_VERTICAL[0].Count);
        // Soldier ids are grouped by barrack level: each id in a group has that level as its
        // BarrackLevel in CHARACTERSR.
        foreach (KeyValuePair<int, ArrayList> lv in db.SOLIDERQUANTITY)
        {
            foreach (int id in lv.Value)
            {
                Assert.Equal(lv.Key, db.CHARACTERSR.GetXmlMap()[id].GetInt("BarrackLevel"));
            }
        }
        Assert.Contains(20101, db.SOLIDERQUANTITY[1].ToArray());
    }
}
