/*
 * Plays the ball game the way a player would, using the test Player harness. Each test starts the
 * app and steps one frame. Tests then tap UI objects by path with Finger, send pointer events, and
 * advance time with Player.Run or Engine.Step. StartMatch starts a round, Collide makes one ball
 * hit another, and Fall drops a ball onto the kill collider, so the match rules run without
 * physics. Assertions read saved prefs, Text values, the spawned BallInput objects and the
 * statistics messages the Player received. Mintegral.TestFill plus 300 frames lets rewarded videos
 * load first.
 */
using System.Linq;
using Pelvevan.BallColliderBall;
using Pelvevan.DataNet;
using Pelvevan.Main;
using PrireLor.AD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BallTests : System.IDisposable
{
    readonly Player player = new Player();
    FenraTra app;
    /// <summary>
    /// Looked up from the data center on every use, so it always returns the manager the game holds
    /// right now.
    /// </summary>
    BallGameManage game => app.DataCenter.Get<GameMainBall>("BallColliderBall").ballGameManage;
    BallPlayerPrefsManage prefs => game.playerPrefsManage;

    public BallTests() { app = player.Start(); Engine.Step(); }
    public void Dispose() => player.Dispose();

    /// <summary>
    /// Returns only the direct children of ShowModelObj, because each kept transform's parent must
    /// be ShowModelObj itself.
    /// </summary>
    static string[] Preview() => Finger.Find("ShowModelObj").GetComponentsInChildren<Transform>().Where(t => t.parent != null && t.parent.name == "ShowModelObj").Select(t => t.name).ToArray();

    SkinInfo[] Cards() => Object.FindObjectsOfType<SkinInfo>();
    /// <summary>
    /// Single throws unless exactly one card carries that sprite name.
    /// </summary>
    SkinInfo Card(string skin) => Cards().Single(c => c.image.sprite.name == skin);

    /// <summary>
    /// After one step, the dictionary must hold keys 0 to 4. Index 0 is the local player and 1 to 4
    /// are AI balls.
    /// </summary>
    BallInput[] StartMatch()
    {
        Finger.Tap("UIBallHall/gameStartBtn");
        Engine.Step();
        return Enumerable.Range(0, 5).Select(i => game.ballInputDict[i]).ToArray();
    }

    /// <summary>
    /// Tells ball that other hit it, with one contact at their midpoint and a normal pointing from
    /// other toward ball. For example, ball at (2,0,0) and other at (0,0,0) give point (1,0,0) and
    /// normal (1,0,0).
    /// </summary>
    static void Collide(BallInput ball, BallInput other)
    {
        Vector3 a = ball.transform.position, b = other.transform.position;
        var hit = new Collision { collider = other.GetComponent<Collider>(), contacts = new[] { new ContactPoint { point = (a + b) / 2, normal = (a - b).normalized } } };
        Engine.Message(ball, "OnCollisionEnter", hit);
    }

    /// <summary>
    /// A ball entering the DieCollider trigger is how the game learns that it fell.
    /// </summary>
    static void Fall(BallInput ball) => Engine.Message(ball, "OnTriggerEnter", Finger.Find("DieCollider").GetComponent<Collider>());

    [Fact]
    public void TheHallShowsTheWornSkinsAndTheFirstRunDefaultsAreKept()
    {
        // The three previews are the worn person, car and tail skins. The first two use the Player
        // layer and the tail uses layer 0.
        Assert.Equal(new[] { "xiongMao(Clone)", "Car(Clone)", "Pre-QZQ-TW-1(Clone)" }, Preview());
        int shadow = LayerMask.NameToLayer("Player");
        Assert.Equal(new[] { shadow, shadow, 0 }, Finger.Find("ShowModelObj").transform.Cast<Transform>().Select(t => t.gameObject.layer).ToArray());
        Assert.True(prefs.isStartOver);
        Assert.Equal(("xiongMao", "CarLevel1", "TwLevel1"), (prefs.GetNowObj(SkinSelectEnum.Person), prefs.GetNowObj(SkinSelectEnum.Car), prefs.GetNowObj(SkinSelectEnum.Tail)));
        Assert.Equal("xiongMao|", prefs.GetOwnObj(SkinSelectEnum.Person));
        Assert.Equal(0, prefs.Gold);
    }

    [Fact]
    public void DraggingOnThePreviewTurnsIt()
    {
        var model = Finger.Find("ShowModelObj").transform;
        var before = model.eulerAngles.y;
        Input.SetAxis("Mouse X", 2f);
        ExecuteEvents.Execute<IDragHandler>(Finger.Find("UIBallHall/rawImage"), new PointerEventData(null), (h, d) => h.OnDrag(d));
        Input.SetAxis("Mouse X", 0f);
        // A Mouse X of 2 turns the preview by -10 degrees about y. Mathf.Repeat wraps the expected
        // value, so a start of 3 expects 353.
        Assert.Equal(Mathf.Repeat(before - 10f, 360f), model.eulerAngles.y, 3);
    }

    [Fact]
    public void TheShopListsCardsInTheirStatesBuysWithGoldAndWears()
    {
        Finger.Tap("UIBallHall/skinBtn");
        Player.Run(2);
        Assert.Equal("0", Finger.Find("UIBallSkin/goldText").GetComponent<Text>().text);
        Assert.Equal(3, Cards().Length);
        Assert.True(Card("xiongMao").tickImage.gameObject.activeSelf);
        Assert.Equal("100", Card("haShiQi").goldButton.GetComponentInChildren<Text>().text);

        // With 0 gold, tapping a priced card must not buy it.
        Finger.Tap(Card("haShiQi").gameObject);
        Assert.False(prefs.GetExist("haShiQi"));

        prefs.Gold = 250;
        // At 250 gold, the 100-gold card leaves 150, shows its use button and sends statistics
        // button 121100.
        Finger.Tap(Card("haShiQi").gameObject);
        Assert.Equal(150, prefs.Gold);
        Assert.True(prefs.GetExist("haShiQi"));
        Assert.Equal("150", Finger.Find("UIBallSkin/goldText").GetComponent<Text>().text);
        Assert.True(Card("haShiQi").useButton.activeSelf);
        Assert.Contains(player.Received(), m => m is ButtonClick c && c.ButtonID == 121100);

        // Tapping an owned card wears it. The tick moves off the old skin, which then shows its
        // use button.
        Finger.Tap(Card("haShiQi").gameObject);
        Assert.Equal("haShiQi", prefs.GetNowObj(SkinSelectEnum.Person));
        Assert.True(Card("haShiQi").tickImage.gameObject.activeSelf);
        Assert.False(Card("xiongMao").tickImage.gameObject.activeSelf);
        Assert.True(Card("xiongMao").useButton.activeSelf);

        Finger.Tap("Panel/Tabs/Car");
        Player.Run(2);
        Assert.Equal(4, Cards().Length);
        Assert.True(Card("CarLevel4").videoButton.activeSelf);
        Finger.Tap("Panel/Tabs/Tail");
        Engine.Step();
        Assert.Equal(4, Cards().Length);

        // Closing the shop destroys it and puts the newly worn skin into the preview.
        Finger.Tap("UIBallSkin/closeBtn");
        Engine.Step();
        Assert.Contains("haShiQi(Clone)", Preview());
        Assert.Null(Finger.Find("UIBallSkin"));
    }

    [Fact]
    public void AVideoCardCountsWatchedVideosAndIsOwnedAtItsNumber()
    {
        Mintegral.TestFill(true);
        Player.Run(300);
        Finger.Tap("UIBallHall/skinBtn");
        Player.Run(2);
        // The first watched video only raises the card's count to 1. The second makes the skin
        // owned.
        Finger.Tap(Card("niuNiu").gameObject);
        Player.Run(5);
        Assert.Equal("1", Card("niuNiu").videoButton.GetComponentInChildren<Text>().text);
        Assert.False(prefs.GetExist("niuNiu"));
        Finger.Tap(Card("niuNiu").gameObject);
        Player.Run(5);
        Assert.True(prefs.GetExist("niuNiu"));
        Assert.True(Card("niuNiu").useButton.activeSelf);
    }

    [Fact]
    public void SettingsAreSavedAndTheirButtonShowsThem()
    {
        var buttons = Finger.Find("Setting/Buttons", true);
        Finger.Tap("Setting/settingToggle");
        Assert.True(buttons.activeSelf);
        // Turning sound off is saved in PlayerPrefs as the string "False".
        Finger.Tap("Buttons/Sound");
        Assert.False(prefs.isOnSound);
        Assert.Equal("False", PlayerPrefs.GetString("isOnSound"));
        Finger.Tap("Setting/settingToggle");
        Assert.False(buttons.activeSelf);
    }

    [Fact]
    public void AMatchBuildsTheSceneAndStartsAfterReadyGo()
    {
        var balls = StartMatch();
        Assert.NotNull(Finger.Find("UIBallGame"));
        Assert.Null(Finger.Find("UIBallHall"));
        // Exactly one active child whose name starts with Map, so a match shows a single map.
        Assert.Single(Finger.Find("BallGameScene(Clone)").transform.Cast<Transform>(), t => t.name.StartsWith("Map") && t.gameObject.activeSelf);
        Assert.True(balls[0].isLocalPlayer);
        Assert.All(balls.Skip(1), b => Assert.NotNull(b.GetComponent<BallAI>()));
        Assert.Equal("Me", balls[0].dataSystem.selfName);
        var names = "Tom,Lucy,Jack,Mia,Leo,Zoe,Max,Amy,Sam,Eva".Split(',');
        Assert.All(balls.Skip(1), b => Assert.Contains(b.dataSystem.selfName, names));
        // Each AI name comes from the list above, and the four AIs never share a name.
        Assert.Equal(4, balls.Skip(1).Select(b => b.dataSystem.selfName).Distinct().Count());
        Assert.Equal(1, prefs.gamesNumber);
        Assert.True(game.isPause);
        // The ready-go pause lasts more than 84 frames and ends by frame 87.
        Player.Run(84);
        Assert.True(game.isPause);
        Player.Run(3);
        Assert.False(game.isPause);
        Assert.Contains(player.Received(), m => m is ButtonClick c && c.ButtonID == 120000);
    }

    [Fact]
    public void TheStickSteersThePlayerAndAIsFollowTheirPaths()
    {
        var balls = StartMatch();
        Player.Run(90);
        var stick = Finger.Find("UIBallGame/Joystick");
        // Dragging 60 pixels right of the press point must give exactly Vector3.right within one
        // step. The ball must turn to face it and gain positive x velocity.
        var e = new PointerEventData(null) { pressPosition = new Vector2(100, 100), position = new Vector2(100, 100) };
        ExecuteEvents.Execute<IPointerDownHandler>(stick, e, (h, d) => h.OnPointerDown(d));
        e.position = new Vector2(160, 100);
        ExecuteEvents.Execute<IDragHandler>(stick, e, (h, d) => h.OnDrag(d));
        Engine.Step();
        Assert.True(balls[0].joystickDir == Vector3.right);
        Assert.True(balls[0].transform.forward == Vector3.right);
        Assert.True(balls[0].rigbody.velocity.x > 0);

        var ai = balls[1].GetComponent<BallAI>();
        Player.Run(2);
        Assert.NotNull(ai.path);
        // The AI steers toward its current waypoint. The flattened, normalized offset to
        // vectorPath[pathSub] must equal its joystick direction.
        var target = ai.path.vectorPath[ai.pathSub] - balls[1].transform.position;
        target.y = 0;
        Assert.True(target.normalized == balls[1].joystickDir);
    }

    [Fact]
    public void KillsGrowTheKillerAndTheLastBallWinsTheFinishScreenAndGold()
    {
        var balls = StartMatch();
        Player.Run(90);
        Collide(balls[1], balls[0]);
        // After the collision, balls[0] records balls[1]'s name. When balls[1] then falls,
        // balls[0] gets the kill and grows to 1.06, and the dead ball ranks 5th of 5.
        Assert.Equal(balls[1].dataSystem.selfName, balls[0].dataSystem.murdererName);
        Assert.NotEqual(Vector3.zero, balls[1].rigbody.velocity);
        Fall(balls[1]);
        Assert.True(balls[1].dataSystem.isDead);
        Assert.Equal(1, balls[0].dataSystem.killNum);
        Assert.Equal(1.06f, balls[0].dataSystem.diameter, 3);
        Assert.Equal(5, balls[1].dataSystem.ranking);
        Assert.Equal(1, balls[0].dataSystem.ranking);
        Assert.Equal("Me", Finger.Find("UIBallGame/firstRankingText").GetComponent<Text>().text);

        foreach (var b in balls.Skip(2)) Fall(b);
        // When the last three fall, ball 0 is the only one left. That gives a win streak of 1 and
        // 10 + 100 gold.
        Assert.Equal(1, prefs.continuousWin);
        Assert.Equal(10 + 100, balls[0].dataSystem.addGoldNum);
        // The finish screen appears between frame 171 and frame 180 after the last fall.
        Player.Run(170);
        Assert.Null(Finger.Find("UIBallFinish"));
        Player.Run(10);
        Assert.Equal("X110", Finger.Find("UIBallFinish/goldNumText").GetComponent<Text>().text);
        Assert.Equal("1", Finger.Find("UIBallFinish/killNumText").GetComponent<Text>().text);
        Assert.True(Finger.Find("UIBallFinish/trophyImage").activeSelf);
        Assert.False(Finger.Find("UIBallFinish/videoButton", true).activeSelf);
        var stats = player.Received();
        Assert.Contains(stats, m => m is GamePublicDraw d && d.Params2 == "1" && d.Params3 == "1" && d.Params4 == "110");
        Assert.Contains(stats, m => m is StaticTime t && t.TimeType == 1);

        // Continue banks the match gold, tears down the scene and the finish screen, and reopens
        // the hall.
        Finger.Tap("UIBallFinish/continueButton");
        Engine.Step();
        Assert.Equal(110, prefs.Gold);
        Assert.NotNull(Finger.Find("UIBallHall"));
        Assert.Null(Finger.Find("BallGameScene(Clone)"));
        Assert.Null(Finger.Find("UIBallFinish"));
    }

    [Fact]
    public void AWinnerNoBallHitIsShownNoCause()
    {
        var balls = StartMatch();
        Player.Run(90);
        foreach (var b in balls.Skip(1)) Fall(b);
        Player.Run(180);
        // When the winner was never hit, the cause text stays empty.
        Assert.Equal("", Finger.Find("UIBallFinish/text").GetComponent<Text>().text);
    }

    [Fact]
    public void ThePlayersFallLosesAndAWatchedVideoTriplesTheGold()
    {
        Mintegral.TestFill(true);
        Player.Run(300);
        var balls = StartMatch();
        Player.Run(90);
        Fall(balls[0]);
        Assert.Equal(1, prefs.continuousLose);
        Player.Run(30);
        var video = Finger.Find("UIBallFinish/videoButton");
        Assert.True(video.activeSelf);
        Assert.Equal("Suicide", Finger.Find("UIBallFinish/text").GetComponent<Text>().text);
        int gold = balls[0].dataSystem.addGoldNum;
        Finger.Tap(video);
        Player.Run(5);
        // Gold starts at 0, so watching the video must leave exactly three times the match gold.
        Assert.Equal(gold * 3, prefs.Gold);
        Assert.NotNull(Finger.Find("UIBallHall"));
    }

    [Fact]
    public void AFreeTrialSkinIsWornForThreeMatchStartsThenReverts()
    {
        Mintegral.TestFill(true);
        Player.Run(300);
        UiBallFreeTrial trial = null;
        // Loses up to 40 matches in a row, returning to the hall each time, until a free-trial
        // offer appears.
        for (int i = 0; i < 40 && trial == null; i++)
        {
            var balls = StartMatch();
            Player.Run(90);
            Fall(balls[0]);
            Player.Run(30);
            Finger.Tap("UIBallFinish/continueButton");
            Engine.Step();
            trial = Object.FindObjectOfType<UiBallFreeTrial>();
        }
        var kind = trial.skinSelectEnum;
        string worn = prefs.GetNowObj(kind), offered = trial.image.sprite.name;
        Finger.Tap(trial.GetComponentsInChildren<Button>().First(b => b.name == "freeTrialButton").gameObject);
        Player.Run(5);
        // The offered skin is worn at each of the next three match starts, and each match is left
        // with backBtn. After the third, the previously worn skin comes back.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(offered, prefs.GetNowObj(kind));
            StartMatch();
            Finger.Tap("UIBallGame/backBtn");
            Engine.Step();
        }
        Assert.Equal(worn, prefs.GetNowObj(kind));
    }

    [Fact]
    public void BackFromTheMatchReturnsToTheHallAndBackFromTheHallQuits()
    {
        StartMatch();
        Finger.Tap("UIBallGame/backBtn");
        Engine.Step();
        Assert.NotNull(Finger.Find("UIBallHall"));
        Assert.Null(Finger.Find("UIBallGame"));
        Assert.Null(Finger.Find("BallGameScene(Clone)"));
        // Back in the hall does not load another screen; it asks the engine to quit.
        Finger.Tap("UIBallHall/backBtn");
        Assert.True(Engine.QuitRequested);
    }
}
