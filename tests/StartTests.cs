using System.Linq;
using Pelvevan.DataNet;
using Pelvevan.Main;
using PrireLor;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartSendsDeviceThenClickAndQuitSendsPlayTime()
    {
        using var player = new Player();
        player.Start();
        Engine.Run(99);
        Engine.Quit();

        var got = player.Received();
        Assert.Equal(3, got.Count);
        var login = Assert.IsType<LoginUserInfo>(got[0]);
        Assert.Equal(CommonTool.LocalIPAddress(), login.IP);
        Assert.Equal(CommonTool.GetOsVersion(), login.SystemBuild);
        Assert.Equal(0, Assert.IsType<ButtonClick>(got[1]).ButtonID);
        var time = Assert.IsType<StaticTime>(got[2]);
        Assert.Equal(1, time.TimeType);
        Assert.Equal(2, time.Times);
    }

    [Fact]
    public void StatsStringsAreCutToTheirFieldSize()
    {
        var sent = new GamePublicDraw { Params1 = new string('x', 40), Params2 = "中文" };
        sent.ToData(out byte[] data);
        Assert.Equal(2 + 10 * DataBase.StringSize, data.Length);
        var back = new GamePublicDraw();
        back.FromData(data);
        Assert.Equal(new string('x', 32), back.Params1);
        Assert.Equal("中文", back.Params2);
        Assert.Equal("", back.Params3);
    }

    [Fact]
    public void DataCenterReportsEachChangeAndDefaultsUnknownKeys()
    {
        var dc = new DataCenter();
        var seen = new System.Collections.Generic.List<(string, object, DataCenter.ChangeType)>();
        dc.OnChange += (k, v, t) => seen.Add((k, v, t));
        Assert.Equal(0L, dc.Get<long>("nScore"));
        dc.Set("nScore", 5L);
        dc.Set("nScore", 7L);
        Assert.Equal(0, dc.Get<int>("nScore"));
        dc.Remove("nScore");
        dc.Remove("nScore");
        Assert.Equal(new[] { DataCenter.ChangeType.Add, DataCenter.ChangeType.Modify, DataCenter.ChangeType.Remove }, seen.Select(s => s.Item3));
        Assert.Equal(0L, dc.Get<long>("nScore"));
    }
}
