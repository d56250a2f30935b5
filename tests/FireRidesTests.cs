/*
 * Drives the FireRides game through a fresh Player for each test. The constructor starts the app,
 * switches to FireRides and runs two steps, then looks up the one FireRidesGameMgr that every test
 * inspects. Tests act through taps, mouse presses and trigger messages sent straight to
 * components. They check the manager's fields, UI texts and saved PlayerPrefs, and Dispose ends
 * the Player after each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FireRidesTests : System.IDisposable
{
    readonly Player player = new Player();
    /// <summary>
    /// Looked up only after the constructor's two steps and kept for the whole test.
    /// </summary>
    readonly FireRidesGameMgr mgr;

    public FireRidesTests()
    {
        var app = player.Start();
        app.GameCenter.SwitchGame("FireRides");
        Player.Run(2);
        mgr = Object.FindObjectOfType<FireRidesGameMgr>();
    }

    public void Dispose() => player.Dispose();

    /// <summary>
    /// Finger.Find gives null for a missing path, as the settings test relies on, so a missing
    /// label ends the test with an exception here.
    /// </summary>
    static string Text(string path) => Finger.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Sends the named trigger callback to the FllowSphere component with the given collider, as if
    /// the ball had touched it.
    /// </summary>
    static void Touch(Collider other, string message = "OnTriggerEnter") => Engine.Message(Finger.Find("FllowSphere").GetComponent<FllowSphere>(), message, other);
    /// <summary>
    /// Gate("Perfect") finds Score/Perfect.
    /// </summary>
    static Collider Gate(string name) => Finger.Find("Score/" + name).GetComponent<Collider>();

    [Fact]
    public void EnteringBuildsTheTunnelAndTheBeginView()
    {
        // Entering builds 45 children under mapCon, and the best score starts at 0.00, with two
        // decimals.
        Assert.Equal(45, mgr.mapCon.transform.childCount);
        Assert.Equal("Fire Rides", Text("UIBeginFRView/_name"));
        Assert.Equal("0.00", Text("UIBeginFRView/topScore"));
        Assert.False(mgr.back.gameObject.activeSelf);
        // The ball starts on a hinge, which the play test expects to be gone once the touch is let
        // go.
        Assert.NotNull(mgr.fireSphere.GetComponent<HingeJoint>());
    }

    [Fact]
    public void PlayShowsTheBeginButtonThenTheBallGrabsAndLetsGo()
    {
        Finger.Tap("UIBeginFRView/playerGame");
        // setOver is still false after 9 more steps and true after 11, when the begin button
        // exists.
        Player.Run(9);
        Assert.False(mgr.setOver);
        Player.Run(2);
        Assert.True(mgr.setOver && Finger.Find("UIBeginFRView/beginGame") != null);

        // Pressing hides the begin view and sets cameraFoll in one step. Releasing removes the
        // hinge and hides lr.
        Input.Press(KeyCode.Mouse0, false);
        Engine.Step();
        Assert.False(mgr.uiBeginView.gameObject.activeSelf);
        Assert.True(mgr.cameraFoll);
        Input.Release(KeyCode.Mouse0);
        Engine.Step();
        Assert.Null(mgr.fireSphere.GetComponent<HingeJoint>());
        Assert.False(mgr.lr.gameObject.activeSelf);
    }

    /// <summary>The ball flies one pillar on and leaves the one it was in, as the physics engine reports.</summary>
    void FlyOn()
    {
        var ball = mgr.fireSphere.transform;
        // The pillar nearest the ball on x is taken as the one it is in. The ball moves one unit
        // right, and then that pillar gets the exit message with the FllowSphere collider.
        var pillar = mgr.mapCon.transform.Cast<Transform>().OrderBy(p => Mathf.Abs(p.position.x - ball.position.x)).First();
        ball.position += Vector3.right;
        Engine.Message(pillar.GetComponent<PillarItem>(), "OnTriggerExit", Finger.Find("FllowSphere").GetComponent<Collider>());
    }

    /// <summary>Holds the touch until the rope is on, and lets go: the hold the rope took.</summary>
    Transform Rope()
    {
        Input.Press(KeyCode.Mouse0, false);
        // Without these five held steps there may be no hinge yet, and reading connectedBody would
        // throw.
        Player.Run(5);
        var hold = mgr.fireSphere.GetComponent<HingeJoint>().connectedBody.transform;
        Input.Release(KeyCode.Mouse0);
        Engine.Step();
        return hold;
    }

    [Fact]
    public void GatesLevelLinesAndPillarExitsScore()
    {
        // The first Perfect scores 2, as the death test's saved best shows, and the second scores
        // 3. This leaves conCount at 3, the third skin child shown and the Good gate disabled.
        Touch(Gate("Perfect"));
        Touch(Gate("Perfect"));
        Assert.Equal(3, mgr.fireSphere.conCount);
        Assert.Equal("+3", mgr.txt_addScore.text);
        Assert.True(mgr.fireSphere.fllowSphere.skin.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(Gate("Good").enabled);

        Finger.Tap("UIBeginFRView/playerGame");
        Player.Run(11);
        var ball = mgr.fireSphere.transform;
        // There are 200 pillar exits. On exits 1, 26, 51 and so on up to 176, a rope is thrown,
        // and its hold must lie ahead of the ball on x.
        for (int exits = 0; exits < 200; exits++)
        {
            if (exits % 25 == 1) Assert.True(Rope().position.x > ball.position.x);
            FlyOn();
        }
        Engine.Step();
        Assert.Equal("+10", mgr.txt_addScore.text);
        Assert.True(mgr.fireSphere.huangEffect.activeSelf);
        Assert.True(mgr.conScore > 10);
        // The label is 2 + 3 + 10 + conScore in two decimals. For example, a conScore of 12 shows
        // "27.00".
        Assert.Equal((2 + 3 + 10 + mgr.conScore).ToString("f2"), Text("UI/Score"));
    }

    [Fact]
    public void DyingOnAWallCountsDownSavesTheBestAndRestartResets()
    {
        Touch(Gate("Perfect"));
        // One Perfect gives 2, and the wall then kills the ball, so 2 is saved under BASTSCORE at
        // once.
        Touch(Finger.Find("Up/Wall").GetComponent<Collider>());
        Assert.True(mgr.fireSphere.isDie);
        Assert.True(mgr.uiDie.gameObject.activeSelf);
        Assert.Equal(2f, PlayerPrefs.GetFloat(mgr.BASTSCORE), 3);
        Assert.True(Finger.Find("UIFireRidesDie/tvGo") != null);

        Finger.Tap("UIFireRidesDie/revive");
        // After revive is tapped, the die view is still up 240 steps on, and the restart view is
        // up 20 steps later.
        Player.Run(240);
        Assert.True(mgr.uiDie.gameObject.activeSelf);
        Player.Run(20);
        Assert.True(mgr.uiRestGame.gameObject.activeSelf);

        Finger.Tap("UIRestGame/againStart");
        // A restart clears isDie and conScore and sets CurDif to 1, while the begin view keeps the
        // saved best of 2.00.
        Player.Run(12);
        Assert.True(mgr.uiBeginView.gameObject.activeSelf);
        Assert.False(mgr.fireSphere.isDie);
        Assert.Equal(0, mgr.conScore);
        Assert.Equal(1, mgr.CurDif);
        Assert.Equal("2.00", Text("UIBeginFRView/topScore"));
    }

    [Fact]
    public void ChoosingASkinChangesTheBallAndRopeAndIsSaved()
    {
        Finger.Tap("UIBeginFRView/shop");
        var items = Finger.Find("UIFRSkin/Grid").GetComponentsInChildren<UIFRSkinItem>();
        Assert.Equal(3, items.Length);
        Engine.Step();
        Finger.Tap(items[1].gameObject);
        Finger.Tap("UIFRSkin/back");
        Engine.Step();
        // Picking the second of the three skins sets index 1, makes lr the second of lrs and saves
        // 1 under SELECTSPHERE.
        Assert.Equal(1, mgr.fireSphere.fllowSphere.skin.indexId);
        Assert.Same(mgr.lrs[1], mgr.lr);
        Assert.Equal(1, PlayerPrefs.GetInt(mgr.SELECTSPHERE));

        Finger.Tap("UIBeginFRView/playerGame");
        Player.Run(11);
        // A rope and a wall hit with the new skin still reach the die view.
        Rope();
        Touch(Finger.Find("Up/Wall").GetComponent<Collider>());
        Assert.True(mgr.uiDie.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsIconsFlipAndAreSaved()
    {
        Finger.Tap("UIBeginFRView/set");
        Engine.Step();
        var icon = Finger.Find("UIFRSet/music/Icon").GetComponent<Image>();
        // The sprite is kept so the tap can be seen to swap it. The tap also saves 1 under
        // FRMUSIC.
        var off = icon.sprite;
        Finger.Tap("UIFRSet/music");
        Assert.Equal(1, PlayerPrefs.GetInt("FRMUSIC"));
        Assert.NotSame(off, icon.sprite);
        Finger.Tap("UIFRSet/close");
        Assert.Null(Finger.Find("UIFRSet"));
    }
}
