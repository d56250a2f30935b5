/*
 * Runs the lobby against a GameServer on the loopback address, started for each test before the
 * Player is switched to Hall and stepped once. Until steps the engine and sleeps between checks so
 * server replies can arrive, and it fails after ten seconds. Open goes through the Me tab to a
 * button and waits 20 steps for the panel. Tests cover the game list and its tabs, the player
 * card, opening and closing panels, profile changes sent to the server, language and leaving the
 * lobby.
 */
extern alias server;
using System;
using System.Linq;
using System.Net;
using System.Threading;
using Pelvevan.Hall;
using Pelvevan.Login;
using Pelvevan.Main;
using PrireLor.Net;
using PrireLor.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HallTests : IDisposable
{
    readonly Player player = new Player();
    /// <summary>
    /// Built on the Player's game and gateway ports with an empty callback, and stopped before the
    /// Player in Dispose.
    /// </summary>
    readonly server::GameServer srv = new server::GameServer(IPAddress.Loopback, Player.GamePort, Player.GatewayPort, _ => { });
    readonly FenraTra app;
    readonly GameMainHall hall;

    public HallTests()
    {
        srv.Start();
        app = player.Start();
        app.GameCenter.SwitchGame("Hall");
        Engine.Step();
        hall = app.DataCenter.Get<GameMainHall>("Hall");
    }

    public void Dispose()
    {
        srv.Stop();
        player.Dispose();
    }

    /// <summary>Frames at the player's pace, so replies from the server arrive in between.</summary>
    static void Until(Func<bool> done)
    {
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < until) { Engine.Step(); Thread.Sleep(20); }
        // Checked once more after the loop, so running out of time fails the test instead of
        // passing.
        Assert.True(done());
    }

    static string[] Messages() => Finger.Find("UISimpleBoxMgr").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

    static string Text(string path) => Finger.Find(path).GetComponent<Text>().text;

    T Open<T>(string button) where T : UILBBase
    {
        Finger.Tap("MainTab/Me");
        Finger.Tap("Me/" + button);
        Player.Run(20);
        // Returns the first panel of type T in the scene, so a reused panel comes back as the same
        // instance, which the panel test asserts.
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void TheLobbyListsTheGamesAndThePlayerCardOnTheSettingsAddress()
    {
        string[] Names() => Finger.Find("Games/Content").GetComponentsInChildren<UIJoinGameButton>().Select(b => b.tex_GameName.text).ToArray();
        Assert.Equal(new[] { "BallColliderBall", "GouFei", "Shuttlecock", "FireRides" }, Names());
        // A fresh card shows 0 for level, coin and ID.
        Assert.Equal(("0级", "0", "0"), (Text("Card/Level"), Text("Card/Coin"), Text("Card/ID")));
        Assert.NotNull(Finger.Find("Card/Head").GetComponent<Image>().sprite);
        Assert.NotNull(hall.NetMgr.GetSession(enSocketType.Login));

        Finger.Tap("Games/Tabs/Portrait");
        // Portrait lists three games and Landscape only Shuttlecock. Going to Me and back to Games
        // then lists BallColliderBall and Shuttlecock.
        Assert.Equal(new[] { "BallColliderBall", "GouFei", "FireRides" }, Names());
        Finger.Tap("Games/Tabs/Landscape");
        Assert.Equal(new[] { "Shuttlecock" }, Names());
        Finger.Tap("MainTab/Me");
        Finger.Tap("MainTab/Games");
        Assert.Equal(new[] { "BallColliderBall", "Shuttlecock" }, Names());
    }

    [Fact]
    public void PanelsOpenFromTheirButtonsAndCloseByBackKeyOrCloseButton()
    {
        Finger.Tap("MainTab/Me");
        Finger.Tap("Me/Rule");
        var rule = UnityEngine.Object.FindObjectOfType<UILBRule>();
        var rect = rule.GetComponent<RectTransform>();
        // The rule panel starts at x 300 and slides in. It is partway after 8 steps and at 0 after
        // 18.
        Assert.Equal(300f, rect.anchoredPosition.x);
        Player.Run(8);
        Assert.InRange(rect.anchoredPosition.x, 1f, 299f);
        Player.Run(10);
        Assert.Equal(0f, rect.anchoredPosition.x);
        Finger.Tap("Me/Shop");
        Assert.Contains("暂未开放", Messages());

        // Escape slides the panel out: it is still active two steps on and inactive 20 steps
        // later.
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Engine.Step();
        Assert.True(rule.gameObject.activeSelf);
        Player.Run(20);
        Assert.False(rule.gameObject.activeSelf);

        Assert.Same(rule, Open<UILBRule>("Rule"));
        Finger.Tap(rule.closeButton.gameObject);
        Player.Run(20);
        Assert.False(rule.gameObject.activeSelf);
    }

    [Fact]
    public void NicknameIsCheckedThenChangedByTheServer()
    {
        var panel = Open<UILBNickName>("NickName");
        // Both an empty name and a 13-character name are refused with a message.
        Finger.Tap(panel.btn_Save.gameObject);
        Assert.Contains("请输入昵称", Messages());
        panel.text_NameInput.Type("一二三四五六七八九十一二三");
        Finger.Tap(panel.btn_Save.gameObject);
        Assert.Contains("名字长度超出限制", Messages());

        panel.text_NameInput.Type("小明");
        Finger.Tap(panel.btn_Save.gameObject);
        // The valid name goes to the server, and the test waits until the card shows it.
        Until(() => Text("Card/NickName") == "小明");
        Assert.Equal("小明", hall.PersonalData.NickName);
        Assert.Contains("修改成功", Messages());
    }

    [Fact]
    public void SexCityAndIDCardAreChangedByTheServer()
    {
        var sex = Open<UILBSex>("Sex");
        Finger.Tap(sex.btn_Boy.gameObject);
        // Each change is awaited through PersonalData, which updates once the server replies.
        Until(() => hall.PersonalData.Gender == 1);
        Assert.Contains("修改成功", Messages());

        Open<UILBCity>("City");
        var items = Finger.Find("UILBCity/List").GetComponentsInChildren<Button>();
        // The list first shows three entries. Tapping the second shows its two cities, and the
        // first city is picked and confirmed.
        Assert.Equal(3, items.Length);
        Finger.Tap(items[1].gameObject);
        var cities = Finger.Find("UILBCity/List").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        Assert.Equal(new[] { "杭州", "宁波" }, cities);
        Finger.Tap(Finger.Find("UILBCity/List").GetComponentsInChildren<Button>()[0].gameObject);
        Finger.Tap(UnityEngine.Object.FindObjectOfType<UILBCity>().btn_Sure.gameObject);
        Until(() => hall.PersonalData.City == "杭州");

        var id = Open<UILBIDCard>("IDCard");
        id.input_IDCard.Type("330102199001011234");
        id.input_ReadName.Type("王五");
        Finger.Tap(id.btn_SureBtn.gameObject);
        Until(() => hall.PersonalData.IDCard == "330102199001011234");

        var personal = Open<UILBPersonal>("Personal");
        // The personal panel then shows the city, gender and ID set above.
        Assert.Equal(("杭州", "男", "330102199001011234"), (personal.tex_City.text, personal.tex_Gender.text, personal.tex_IDCard.text));
    }

    [Fact]
    public void LobbyTextsFollowTheChosenLanguage()
    {
        Assert.Equal("游戏", Text("MainTab/Games/Label"));
        LanguageScriptObject.LanguageIndex = 1;
        // After LanguageIndex changes, Hall is switched to again so its labels are built in the
        // new language.
        app.GameCenter.SwitchGame("Hall");
        Engine.Step();
        Assert.Equal("Games", Text("MainTab/Games/Label"));
    }

    [Fact]
    public void JoiningAGameEndsTheLobby()
    {
        // The root is kept before joining so its destruction can be checked. The last game button
        // is the one used.
        var lobbyRoot = hall.UIMgr.GetUIParent(UIType.SceneUI).root.gameObject;
        var join = Finger.Find("Games/Content").GetComponentsInChildren<UIJoinGameButton>().Last();
        Finger.Tap(join.gameObject);
        Engine.Step();
        Assert.True(hall == null && lobbyRoot == null);
        Assert.Null(app.DataCenter.Get<GameMainHall>("Hall"));
        // Leaving also removes the lobby's login session.
        Assert.Null(hall.NetMgr.GetSession(enSocketType.Login));
    }

    [Fact]
    public void TheLoginModuleRunsItsSessionAndClearsItOnLeaving()
    {
        app.GameCenter.SwitchGame("Login");
        var login = app.DataCenter.Get<GameMainLogin>("Login");
        Assert.NotNull(Finger.Find("UILogin"));
        Assert.NotNull(login.NetMgr.GetSession(enSocketType.Login));
        app.GameCenter.SwitchGame("Hall");
        // Switching from Login to Hall removes the login module's session.
        Assert.Null(login.NetMgr.GetSession(enSocketType.Login));
    }
}
