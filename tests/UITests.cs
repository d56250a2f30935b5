/*
 * Tests the UI layer: switching game modules, opening windows under their layer parents, closing
 * one window or all of them, and the rising simple-message boxes. Each test starts its own Player
 * and disposes it. Most tests build a UIMgr directly on a fresh asset loader rather than through a
 * module. Destruction is checked after one frame by Unity's overloaded null comparison.
 */
using System.Linq;
using Pelvevan.Login;
using Pelvevan.Main;
using PrireLor.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests
{
    const string SimpleBox = "Assets/Games/Hall/Prefabs/UI/UISimpleBoxMgr.prefab";

    [Fact]
    public void SwitchGameEndsTheRunningModuleAndRegistersTheNextBeforeItsInit()
    {
        using var player = new Player();
        var app = player.Start();
        app.GameCenter.SwitchGame("Login");
        var first = app.DataCenter.Get<GameMainLogin>("Login");
        Assert.NotNull(first);
        Assert.NotNull(first.WinMgr.GetUIParent(UIType.SceneUI).Find("UILogin"));

        // Switching to the running module again destroys the first instance, leaving one
        // GameMainLogin and one UIRoot.
        app.GameCenter.SwitchGame("Login");
        Engine.Step();
        var second = app.DataCenter.Get<GameMainLogin>("Login");
        Assert.True(first == null);
        Assert.NotSame(first, second);
        Assert.Single(Object.FindObjectsOfType<GameMainLogin>());
        Assert.Single(Engine.Roots(), r => r.name == "UIRoot");
    }

    [Fact]
    public void WindowsOpenUnderTheirLayerAndCloseOnce()
    {
        using var player = new Player();
        var ui = new UIMgr(new XAsset.Assets());
        // A simple message box is placed under the WarningUI layer.
        var msg = ui.CreateUIByPath<UISimpleMsg>(SimpleBox, true);
        Assert.Same(ui.GetUIParent(UIType.WarningUI), msg.transform.parent);
        msg.ShowSimpleMsg("hi");
        var box = msg.GetComponentsInChildren<Text>().Single().transform.parent.gameObject;

        // A second Close is tolerated; after one frame the window and its box are destroyed.
        msg.Close();
        msg.Close();
        Engine.Step();
        Assert.True(msg == null);
        Assert.True(box == null);
        // A prefab path that does not exist yields null.
        Assert.Null(ui.CreateUIByPath("Assets/Games/Hall/Prefabs/UI/Missing.prefab"));
    }

    [Fact]
    public void CloseAllDestroysEveryWindowAndTheRoot()
    {
        using var player = new Player();
        var ui = new UIMgr(new XAsset.Assets());
        var a = ui.CreateUIByPath(SimpleBox, true);
        var b = ui.CreateUIByPath("Assets/Games/Login/Prefabs/UI/UILogin.prefab", true);
        var root = ui.GetUIParent(UIType.SceneUI).parent.gameObject;
        // CloseAll(true) also destroys the UI root, yet the manager can still create a window
        // afterwards.
        ui.CloseAll(true);
        Engine.Step();
        Assert.True(a == null && b == null && root == null);
        Assert.NotNull(ui.CreateUIByPath(SimpleBox, true));
    }

    [Fact]
    public void SimpleMessagesShowAtMostCountBoxesThatGoAfterTheirRise()
    {
        using var player = new Player();
        var msg = new UIMgr(new XAsset.Assets()).CreateUIByPath<UISimpleMsg>(SimpleBox, true);
        // With a count of 2, the same message shows at most twice; the third and the count-0
        // message add no box.
        msg.ShowSimpleMsg("saved", 2);
        msg.ShowSimpleMsg("saved", 2);
        msg.ShowSimpleMsg("saved", 2);
        msg.ShowSimpleMsg("other", 0);
        Text[] Shown() => msg.GetComponentsInChildren<Text>();
        Assert.Equal(new[] { "saved", "saved" }, Shown().Select(t => t.text));

        // The boxes remain for 99 frames and are gone two frames later.
        Player.Run(99);
        Assert.Equal(2, Shown().Length);
        Player.Run(2);
        Assert.Empty(Shown());

        // A new box starts at y = 0, and the window then holds three children.
        msg.ShowSimpleMsg("again");
        Assert.Equal(0f, Shown().Single().transform.localPosition.y);
        Assert.Equal(3, msg.transform.childCount);
    }
}
