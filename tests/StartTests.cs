/*
 * Checks the messages sent when the app starts and quits, and that stats strings are cut to a
 * fixed field size on the wire.
 */
using System.Linq;
using Pelvevan.DataNet;
using Pelvevan.Main;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartSendsDeviceThenClickAndQuitSendsPlayTime()
    {
        using var player = new Player();
        player.Start();
        Player.Run(99);
        Engine.Quit();

        // Exactly three messages, in order: login info, a button click with ID 0, then play time
        // of type 1 with a value of 2.
        var got = player.Received();
        Assert.Equal(3, got.Count);
        Assert.IsType<LoginUserInfo>(got[0]);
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
        // Encoding takes 2 bytes plus ten fixed-size string fields; 40 characters come back as 32,
        // Chinese text survives and unset fields return empty.
        Assert.Equal(2 + 10 * DataBase.StringSize, data.Length);
        var back = new GamePublicDraw();
        back.FromData(data);
        Assert.Equal(new string('x', 32), back.Params1);
        Assert.Equal("中文", back.Params2);
        Assert.Equal("", back.Params3);
    }
}
