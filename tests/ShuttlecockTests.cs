/*
 * Drives the shuttlecock mini-game end to end through a simulated player. xUnit builds a new
 * instance per test, so the constructor starts a fresh app, switches to the "Shuttlecock" module
 * and runs a couple of frames, and Dispose tears it down. Tests feed keys, taps and UI pointer
 * events, advance time with Player.Run or Engine.Step, then read state through static accessors on
 * the manager singleton. Kick and PlayMatch fire the animation events that open and close a kick's
 * hit window, in the order press, enter, step, over. PlayerPrefs values persist between matches
 * within a test.
 */
using System.Linq;
using MiniShuttlecock;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ShuttlecockTests : System.IDisposable
{
    readonly Player player = new Player();
    readonly FenraTra app;
    /// <summary>
    /// These accessors re-read the singleton on every use, so they only work after SwitchGame has
    /// run; the casts assume both sides are ShuttlePlayer.
    /// </summary>
    static MiniShuttleGameMgr Mgr => MiniShuttleGameMgr.Instance;
    static MiniShuttlecockData Data => Mgr.GameData;
    static ShuttlePlayer Me => (ShuttlePlayer)Data.my;
    static ShuttlePlayer Ai => (ShuttlePlayer)Data.enemy;

    public ShuttlecockTests()
    {
        app = player.Start();
        app.GameCenter.SwitchGame("Shuttlecock");
        Player.Run(2);
    }

    public void Dispose() => player.Dispose();

    /// <summary>
    /// Reads the label of the Text component at a UI path, used for most menu, banner and score
    /// checks.
    /// </summary>
    static string Text(string path) => Finger.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// The three frames after tapping Start let the match set up players and banner before any
    /// assertion.
    /// </summary>
    static void StartMatch()
    {
        Finger.Tap("UI/Main/Start");
        Player.Run(3);
    }

    /// <summary>Kicks with a key and opens the kick's hit window, as the kick animation's events would.</summary>
    static void Kick(ShuttlePlayer who, KeyCode key)
    {
        // Only the human side goes through the keyboard, with one frame so the press is read; the
        // AI side is made to attack directly.
        if (who == Me) { Input.Press(key); Engine.Step(); }
        else who.Attack();
        who.m_MiniAnimEventFind.AnimKey("Skill_Enter_Collider");
        // One frame with the window open lets hit detection run before the window is closed.
        Engine.Step();
        who.m_MiniAnimEventFind.AnimKey("Skill_Over_Collider");
    }

    [Fact]
    public void EnteringLoadsTheConfigAndShowsTheMenu()
    {
        Assert.Equal(10f, ShuttleConfigMgr.GameData.length);
        Assert.Equal("0 : 0", Finger.Find("UI/Score/Time", true).GetComponent<Text>().text);
        Assert.Equal("0", Text("UI/Main/Gold"));
        Assert.Equal("Bronze", Text("UI/Main/Grading/Name"));

        // Loads the config under German culture, where the decimal separator is a comma, to check
        // that 0.5 still parses; finally restores the culture so other tests are unaffected.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { ShuttleConfigMgr.LoadConfig(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        Assert.Equal(0.5f, ShuttleConfigMgr.GetRoleConfig(10000).role.width);
    }

    [Fact]
    public void AMatchPutsThePlayersAtTheirSidesUnderTheBanner()
    {
        StartMatch();
        // My side is checked to three decimal places, the AI only within 1.6 of x = 4.
        Assert.Equal(-4f, Me.transform.position.x, 3);
        Assert.Equal(4f, Ai.transform.position.x, 1.6);
        Assert.Equal("Game 1 of the first set", Text("UI/Banner/Game"));
        Assert.Equal("Your serve", Text("UI/Banner/Server"));
        // After 110 frames the banner object no longer exists.
        Player.Run(110);
        Assert.Null(Finger.Find("UI/Banner"));
    }

    [Fact]
    public void KeysMoveAndKickAndTheHitSendsTheShuttleAlongItsPath()
    {
        StartMatch();
        Input.Press(KeyCode.A, false);
        Player.Run(10);
        Input.Release(KeyCode.A);
        float x = Me.transform.position.x;
        Assert.True(x < -4f);
        var touch = Finger.Find("UI/Touch");
        // A rightward drag of 60 pixels on the touch area, held for five frames, must move the
        // player right.
        var e = new PointerEventData(null) { pressPosition = new Vector2(100, 100), position = new Vector2(100, 100) };
        ExecuteEvents.Execute<IBeginDragHandler>(touch, e, (h, d) => h.OnBeginDrag(d));
        e.position = new Vector2(160, 100);
        ExecuteEvents.Execute<IDragHandler>(touch, e, (h, d) => h.OnDrag(d));
        Player.Run(5);
        ExecuteEvents.Execute<IEndDragHandler>(touch, e, (h, d) => h.OnEndDrag(d));
        Assert.True(Me.transform.position.x > x);
        x = Me.transform.position.x;
        var left = Finger.Find("UI/Move/Left");
        ExecuteEvents.Execute<IPointerDownHandler>(left, e, (h, d) => h.OnPointerDown(d));
        Player.Run(5);
        ExecuteEvents.Execute<IPointerUpHandler>(left, e, (h, d) => h.OnPointerUp(d));
        Assert.True(Me.transform.position.x < x);
        x = Me.transform.position.x;
        // Once the left button is released, five idle frames must leave the position unchanged.
        Player.Run(5);
        Assert.Equal(x, Me.transform.position.x);
        Player.Run(20);

        // A Q kick costs at least 5 power, and because this side serves, it flags a serve in
        // flight.
        float power = Me.GetPowerValue();
        Kick(Me, KeyCode.Q);
        Assert.True(Me.GetPowerValue() <= power - 5);
        Assert.True(Data.IsServeBall);
        var shuttle = Data.Shuttle.transform;
        var start = shuttle.position;
        // Within 20 frames the hit shuttle must travel more than 1 unit right and rise.
        Player.Run(20);
        Assert.True(shuttle.position.x > start.x + 1);
        Assert.True(shuttle.position.y > start.y);
    }

    [Fact]
    public void AreasCellsPathPointsAndGradesHoldAtTheirEdges()
    {
        StartMatch();
        // The AI's back-foot area accepts a point up and to the right of its origin but not one up
        // and to the left.
        var back = Ai.AreaToolDic["HarmArea_BackFoot"];
        var at = back.transform.position + back.posOffset;
        Assert.NotNull(back.Intersect(at + new Vector3(1, 1, 0)));
        Assert.Null(back.Intersect(at + new Vector3(-1, 1, 0)));
        var front = Me.AreaToolDic["HarmArea_FrontFoot"];
        // An angle range from 300 to 30 wraps through zero: two points above the origin fall
        // inside, one level to the right falls outside.
        front.minAngle = 300;
        front.maxAngle = 30;
        var from = front.transform.position + front.posOffset;
        Assert.NotNull(front.Intersect(from + new Vector3(0.2f, 1, 0)));
        Assert.NotNull(front.Intersect(from + new Vector3(-0.5f, 1, 0)));
        Assert.Null(front.Intersect(from + new Vector3(1, 0, 0)));

        // x = -4.5 and x = 4.5 map to columns 0 and 9, the grid's two edges.
        Assert.Equal((0, 9), (Mgr.GridData.GetHorizontalIndex(new Vector3(-4.5f, 0, 0)), Mgr.GridData.GetHorizontalIndex(new Vector3(4.5f, 0, 0))));

        var shuttle = (MiniShuttlecockBehaviour)Data.Shuttlecock;
        // Before any hit, the predicted attack point is the shuttle's own position; after a kick,
        // a large argument is only required not to throw.
        Assert.Equal((Vector2)shuttle.transform.position, shuttle.AIPerfectAttackTime(1));
        Player.Run(20);
        Kick(Me, KeyCode.Q);
        shuttle.AIPerfectAttackTime(1000);

        // Levels 8 and 9 sit on either side of the Bronze to Silver step, with their grading and
        // star counts.
        Assert.Equal(("Bronze", 1, 2), (Data.GetLocalGameData(8).Level_Name, Data.GetLocalGameData(8).GradingCount, Data.GetLocalGameData(8).StarsCount));
        Assert.Equal(("Silver", 3, 0), (Data.GetLocalGameData(9).Level_Name, Data.GetLocalGameData(9).GradingCount, Data.GetLocalGameData(9).StarsCount));
    }

    [Fact]
    public void StaminaDrainsOnAKickRecoversAtRestAndTheBarFollows()
    {
        StartMatch();
        // An E kick plus ten frames must drop power below 95; sixty idle frames must raise it
        // again.
        Kick(Me, KeyCode.E);
        Player.Run(10);
        float tired = Me.GetPowerValue();
        Assert.True(tired < 95);
        Player.Run(60);
        Assert.True(Me.GetPowerValue() > tired);
        // The bar's fill is power over 100, compared to two decimals.
        Assert.Equal(Me.GetPowerValue() / 100f, Finger.Find("UI/Power/Left").GetComponent<Image>().fillAmount, 2);
    }

    [Fact]
    public void APointEndsWhenTheShuttleLandsAndTheNextStartsAfterTwoSeconds()
    {
        StartMatch();
        Kick(Me, KeyCode.Q);
        // Two hundred frames let the served shuttle land: the server scores, the serve passes to
        // the AI, the state returns to Start and the serve flag clears.
        Player.Run(200);
        Assert.Equal(1, Data.curLeftScore);
        Assert.Same(Ai, Data.ServeBallPlayer);
        Assert.Equal("1", Text("UI/Score/Left"));
        Assert.Equal(EGameState.Start, Mgr.GetGameState);
        Assert.False(Data.IsServeBall);
    }

    [Fact]
    public void TheAIInterceptsAfterAHitAndServesOnItsTurn()
    {
        StartMatch();
        var ai = Ai.GetComponent<ShuttlePlayerAi>();
        Kick(Me, KeyCode.Q);
        // Right after my kick the AI is not yet attacking but already has a move target with a
        // non-zero x.
        Assert.False(ai.IsAttackBall);
        Assert.NotEqual(0f, ai.PerfectMovePoint.x);
        Player.Run(200);
        Assert.Same(Ai, Data.ServeBallPlayer);
        // Steps at most 400 frames until the AI leaves standby to serve, so the test cannot hang.
        for (int i = 0; i < 400 && Ai.IsStandby; i++) Engine.Step();
        Assert.False(Ai.IsStandby);
        Ai.m_MiniAnimEventFind.AnimKey("Skill_Enter_Collider");
        Engine.Step();
        Assert.True(Data.IsServeBall);
    }

    /// <summary>
    /// Plays until the match ends. The player serves with Q and, if told to, kicks a shuttle over
    /// its head back with the HangUpsideDown skill (Space). The AI's kicks get the animation events the engine would send: all of
    /// them, or only its serves.
    /// </summary>
    static void PlayMatch(bool iReturn, bool aiReturns)
    {
        var reach = Me.AreaToolDic["HarmArea_HangUpsideDown"];
        bool aiKicking = false;
        // Bounded at 20000 frames so a match that never ends still returns.
        for (int f = 0; f < 20000 && Mgr.GetGameState != EGameState.GameOver; f++)
        {
            // Serves only on my turn, in Start, with no serve in flight and the player idle, so Q
            // fires once per point.
            if (Mgr.GetGameState == EGameState.Start && Data.ServeBallPlayer == Me && !Data.IsServeBall && Me.IsStandby) Kick(Me, KeyCode.Q);
            // Returns only while the shuttle lies inside the HangUpsideDown reach.
            if (iReturn && Data.IsServeBall && Me.IsStandby && reach.Intersect(Data.Shuttle.transform.position) != null) Kick(Me, KeyCode.Space);
            // aiKicking keeps the enter and over events paired, one of each per AI kick; with
            // aiReturns false, a kick begun while a shuttle is in flight gets no events, so only
            // the AI's serves can hit.
            if (!aiKicking && !Ai.IsStandby && (aiReturns || !Data.IsServeBall)) { Ai.m_MiniAnimEventFind.AnimKey("Skill_Enter_Collider"); aiKicking = true; }
            else if (aiKicking && Ai.IsStandby) { Ai.m_MiniAnimEventFind.AnimKey("Skill_Over_Collider"); aiKicking = false; }
            Engine.Step();
        }
    }

    [Fact]
    public void WinningTheMatchShowsTheSettleScreenAndTheMenuKeepsRankAndGold()
    {
        StartMatch();
        // Since the AI's returns never open a hit window, the player wins.
        PlayMatch(true, false);
        Assert.NotNull(Finger.Find("UI/Settle/Win"));
        Assert.Equal("+200", Text("UI/Settle/Score/Gold"));
        Assert.Equal("+1", Text("UI/Settle/Score/Grading"));
        // After TryAgain the gold and the grading gained persist and the menu shows them.
        Finger.Tap("UI/Settle/TryAgain");
        Engine.Step();
        Assert.Equal(200, Data.GetMyGold);
        Assert.Equal(1, Data.GetGradingLevel());
        Assert.Equal("200", Text("UI/Main/Gold"));

        // Starting from grading level 0, a loss shows "+0", so the rank does not fall below zero;
        // the 260 frames run past the revival offer.
        PlayerPrefs.SetInt("ShuttlecockGradingLevel", 0);
        StartMatch();
        PlayMatch(false, true);
        Player.Run(260);
        Assert.Equal("+0", Text("UI/Settle/Score/Grading"));
    }

    [Fact]
    public void LosingTheMatchOffersARevivalThenTheLoseScreenAndLowersTheRankOnce()
    {
        // Starting at level 30, both the revival screen and the lose screen appear, yet the rank
        // falls by exactly one.
        PlayerPrefs.SetInt("ShuttlecockGradingLevel", 30);
        StartMatch();
        PlayMatch(false, true);
        Assert.NotNull(Finger.Find("UI/Settle/Revive"));
        Player.Run(260);
        Assert.NotNull(Finger.Find("UI/Settle/Lose"));
        Assert.Equal("-1", Text("UI/Settle/Score/Grading"));
        Finger.Tap("UI/Settle/TryAgain");
        Engine.Step();
        Assert.Equal(29, Data.GetGradingLevel());
    }

    [Fact]
    public void SettingsAreSavedTheLayoutEditorMovesSavesAndResetsAndExitGoesToTheLobby()
    {
        // Tapping music switches the saved music setting off.
        Finger.Tap("UI/Main/MenuList/music");
        Assert.False(UIViewLocalData.GetSetMusic);

        Finger.Tap("UI/Main/OpenSetting");
        Finger.Tap("UI/Main/SettingMenu/Layout");
        var attack = Finger.Find("UI/Layout/Attack");
        // Drags the attack button from (0, 0) to (30, 40) in the layout editor.
        var e = new PointerEventData(null) { pressPosition = new Vector2(0, 0), position = new Vector2(0, 0) };
        ExecuteEvents.Execute<IPointerDownHandler>(attack, e, (h, d) => h.OnPointerDown(d));
        ExecuteEvents.Execute<IBeginDragHandler>(attack, e, (h, d) => h.OnBeginDrag(d));
        e.position = new Vector2(30, 40);
        ExecuteEvents.Execute<IDragHandler>(attack, e, (h, d) => h.OnDrag(d));
        var moved = attack.GetComponent<RectTransform>().anchoredPosition;
        Finger.Tap("UI/Layout/Save");
        // Saving stores only the moved button: the move pad keeps its default, and the in-game
        // attack button takes the saved position.
        Assert.Equal(moved, UIViewLocalData.GetAttackBTPos);
        Assert.Equal(new Vector2(-385, -188), UIViewLocalData.GetMoveTouchPos);
        Assert.Equal(moved, Finger.Find("UI/Skill/Attack", true).GetComponent<RectTransform>().anchoredPosition);
        // Reset puts the attack button back, away from the saved spot.
        Finger.Tap("UI/Layout/Reset");
        Assert.NotEqual(moved, UIViewLocalData.GetAttackBTPos);
        Finger.Tap("UI/Layout/Exit");
        Assert.NotNull(Finger.Find("UI/Main/Start"));

        // Exit leaves the game and registers the Hall module.
        Finger.Tap("UI/Main/Exit");
        Engine.Step();
        Assert.NotNull(app.DataCenter.Get<Pelvevan.Hall.GameMainHall>("Hall"));
    }
}
