/*
 * Plays the GouFei hook game through a fresh Player per test, which is switched to GouFei and
 * stepped twice. The gouFei and game properties fetch the live modules from the DataCenter on
 * every read, so they follow a module that has been removed. StartMatch taps start. Catch stands
 * in for a real throw by calling Attack, sending the hook's trigger message with the prey's
 * collider and ending the attack on the hand. Tests check the map, showcase, settings, match
 * setup, stick control, hook states, damage, bots and the end of a match.
 */
using System.Linq;
using Pelvevan.GouFei;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GouFeiTests : System.IDisposable
{
    readonly Player player = new Player();
    readonly FenraTra app;
    /// <summary>
    /// Because it is read on each use, this gives null after leaving for the lobby, as the exit
    /// test asserts.
    /// </summary>
    GameMainGouFei gouFei => app.DataCenter.Get<GameMainGouFei>("GouFei");
    GF_Game game => app.DataCenter.Get<GF_Game>("GF_Game");

    public GouFeiTests()
    {
        app = player.Start();
        app.GameCenter.SwitchGame("GouFei");
        Player.Run(2);
    }

    public void Dispose() => player.Dispose();

    /// <summary>
    /// Every GF_Player in the scene, the player's own included, and Me is the one the player
    /// controller holds.
    /// </summary>
    GF_Player[] Players() => Object.FindObjectsOfType<GF_Player>();
    GF_Player Me => game.m_playerController.Player;

    void StartMatch()
    {
        Finger.Tap("GF_UIMain/btn_Start");
        Player.Run(2);
    }

    /// <summary>
    /// The txt_Nick texts of the ranking list in order, so index 0 is the top row.
    /// </summary>
    string[] Ranking() => Finger.Find("GF_UIGame/List").GetComponentsInChildren<Text>().Where(t => t.name == "txt_Nick").Select(t => t.text).ToArray();

    [Fact]
    public void EnteringBuildsTheMapShowsTheModelAndOpensTheMenu()
    {
        // Entering builds 36 floor and 28 wall children and shows the Panda model.
        Assert.Equal(36, gouFei.FloorParent.childCount);
        Assert.Equal(28, gouFei.WallParent.childCount);
        Assert.NotNull(Finger.Find("UI_Model(Clone)/Panda"));
        Assert.NotNull(Finger.Find("GF_UIMain/btn_Start"));
    }

    [Fact]
    public void TheShowcaseSwitchesSettingsAreSavedAndExitGoesToTheLobby()
    {
        // Cat replaces Panda in the showcase at once.
        Finger.Tap("GF_UIMain/btn_Cat");
        Assert.NotNull(Finger.Find("UI_Model(Clone)/Cat"));
        Assert.Null(Finger.Find("UI_Model(Clone)/Panda"));

        Finger.Tap("GF_UIMain/btn_Set");
        Engine.Step();
        // Volume saves 1 to VOLUME, and after a step the mask has closed the settings panel.
        Finger.Tap("GF_UISet/Volume");
        Assert.Equal(1f, PlayerPrefs.GetFloat("VOLUME"));
        Finger.Tap("GF_UISet/btn_Mask");
        Engine.Step();
        Assert.Null(Finger.Find("GF_UISet"));

        // Exit leaves a Hall module in the DataCenter and no GouFei one.
        Finger.Tap("GF_UIMain/btn_Exit");
        Engine.Step();
        Assert.NotNull(app.DataCenter.Get<Pelvevan.Hall.GameMainHall>("Hall"));
        Assert.True(gouFei == null);
    }

    [Fact]
    public void AMatchBringsTenPlayersTheRankingAndTheTimer()
    {
        StartMatch();
        Assert.Equal(10, Players().Length);
        Assert.Equal(10, Object.FindObjectsOfType<GF_UI_PlayerTitle>().Length);
        Assert.Equal(10, Ranking().Length);
        // GameTime starts at 120, so a new match shows 1:59. Setting 65.5 shows 1:05, so seconds
        // are cut rather than rounded and are shown with two digits.
        Assert.Equal("1:59", Finger.Find("GF_UIGame/GameTime").GetComponent<Text>().text);
        gouFei.GameTime = 65.5f;
        Engine.Step();
        Assert.Equal("1:05", Finger.Find("GF_UIGame/GameTime").GetComponent<Text>().text);
        // The camera follows GF_Target. After it is moved to (3, 0, 4), the camera is within 0.5
        // of it 60 steps later.
        Me.transform.Find("GF_Target").position = new Vector3(3, 0, 4);
        Player.Run(60);
        Assert.True(Vector3.Distance(game.m_playerController.f_camera.position, new Vector3(3, 0, 4)) < 0.5f);
    }

    [Fact]
    public void TheStickMovesThePlayerAndReleaseThrowsTheHookThatComesBack()
    {
        StartMatch();
        var stick = Finger.Find("GF_UIGame/JoyStick");
        var target = Me.transform.Find("GF_Target");
        var start = target.position;
        // Stick input is fed as pointer events: down at the origin, then a drag 100 to the right.
        // After 30 steps this has moved the target over one unit in +x.
        var e = new PointerEventData(null) { position = Vector2.zero };
        ExecuteEvents.Execute<IPointerDownHandler>(stick, e, (h, d) => h.OnPointerDown(d));
        e.position = new Vector2(100, 0);
        ExecuteEvents.Execute<IDragHandler>(stick, e, (h, d) => h.OnDrag(d));
        Player.Run(30);
        Assert.True(target.position.x > start.x + 1);

        // Lifting the stick throws the hook, whose state turns to Forward.
        ExecuteEvents.Execute<IPointerUpHandler>(stick, e, (h, d) => h.OnPointerUp(d));
        var hand = Me.GetComponentInChildren<GF_Player_Hand>();
        Assert.Equal(Hook_Stage.Forward, hand.m_hook_state);

        // Moving on while the hook is out lays a link at the hand every half unit.
        ExecuteEvents.Execute<IPointerDownHandler>(stick, e, (h, d) => h.OnPointerDown(d));
        e.position = new Vector2(0, 100);
        ExecuteEvents.Execute<IDragHandler>(stick, e, (h, d) => h.OnDrag(d));
        var line = Me.transform.Find("GF_Hand/Cahin_Line").GetComponent<LineRenderer>();
        // Counts the active links under Chain_Parent without the Chain_Prefab template, so the
        // count can be matched with the line's points.
        int Shown() => Me.transform.Find("GF_Hand/Chain_Parent").Cast<Transform>().Count(t => t.gameObject.activeSelf && t.name != "Chain_Prefab");
        Player.Run(60);
        // After 60 steps of moving up, the line has more than 41 points, with one shown link for
        // each.
        Assert.True(line.positionCount > 41);
        Assert.Equal(line.positionCount, Shown());
        ExecuteEvents.Execute<IPointerUpHandler>(stick, e, (h, d) => h.OnPointerUp(d));
        // With the stick lifted again, the hook is back to Idle within 300 steps and no link is
        // shown.
        Player.Run(300);
        Assert.Equal(Hook_Stage.Idle, hand.m_hook_state);
        Assert.Equal(0, Shown());
    }

    static void Catch(GF_Player hunter, GF_Player prey, int times)
    {
        // Each round is Attack, the hook's OnTriggerEnter with the prey's collider, then
        // Attack_End on the hunter's hand, so times is the number of hits.
        var hook = hunter.GetComponentInChildren<GF_Hook>();
        var preyCollider = prey.GetComponentInChildren<GF_Prey>().GetComponent<Collider>();
        for (int i = 0; i < times; i++)
        {
            hunter.Attack();
            Engine.Message(hook, "OnTriggerEnter", preyCollider);
            hunter.GetComponentInChildren<GF_Player_Hand>().Attack_End();
        }
    }

    [Fact]
    public void HookingAPreyHurtsItAndTheFifthCatchKillsAndScores()
    {
        StartMatch();
        var bots = Players().Where(p => p != Me).ToArray();
        var killText = Finger.Find("GF_UIGame/KillText").GetComponent<Text>();
        var prey = bots[0];
        // Each catch takes 20 hp, leaving 80, 60, 40 and 20. The fifth catch kills, and the prey
        // is back at 100 while the hunter has one kill and one score.
        for (int i = 1; i <= 5; i++)
        {
            Catch(Me, prey, 1);
            if (i < 5) Assert.Equal(100 - 20 * i, prey.player_data.hp);
        }
        Assert.Equal(100, prey.player_data.hp);
        Assert.Equal(1, Me.player_data.kill);
        Assert.Equal(1, Me.player_data.score);
        Assert.Equal("1杀", killText.text);
        Assert.Equal("自己", Ranking()[0]);
        // A sixth catch hurts the prey again, down to 80.
        Catch(Me, prey, 1);
        Assert.Equal(80, prey.player_data.hp);

        Player.Run(30);
        // Five catches between two bots give bots[1] a kill, yet the kill text stays faded below
        // 0.1 alpha.
        Catch(bots[1], bots[2], 5);
        Assert.Equal(1, bots[1].player_data.kill);
        Assert.True(killText.color.a < 0.1f);
    }

    [Fact]
    public void BotsRoamAndThrowOnTheirOwn()
    {
        StartMatch();
        var bot = Players().First(p => p != Me);
        var target = bot.transform.Find("GF_Target");
        var start = target.position;
        bool threw = false;
        // Runs up to 500 steps and stops at the first where the bot's hook has left Idle. By then
        // its target must have moved over one unit.
        for (int i = 0; i < 500 && !threw; i++)
        {
            Engine.Step();
            threw = bot.GetComponentInChildren<GF_Player_Hand>().m_hook_state != Hook_Stage.Idle;
        }
        Assert.True(threw);
        Assert.True(Vector3.Distance(start, target.position) > 1);
    }

    [Fact]
    public void TheMatchEndsWithTheResultAndTheMenuStartsAFreshOne()
    {
        StartMatch();
        Assert.Equal(120f, gouFei.GameTime, 0);
        // With GameTime at 1, 55 steps end the match. The result shows 0 kills, no Win and rank
        // 10, and every player has alive false.
        gouFei.GameTime = 1;
        Player.Run(55);
        var result = Finger.Find("GF_UIGame/ResultPanel");
        Assert.NotNull(result);
        Assert.Equal("0", Finger.Find("ResultPanel/Kill").GetComponent<Text>().text);
        Assert.Null(Finger.Find("ResultPanel/Win"));
        Assert.Equal(10, Finger.Find("ResultPanel/San/Rank").GetComponent<PrireLor.UI.UINumberX>().Value);
        Assert.All(Players(), p => Assert.False(p.player_data.alive));

        // Exit and a new start give ten players, ten ranking rows and everyone alive again.
        Finger.Tap("GF_UIGame/btn_Exit");
        Engine.Step();
        StartMatch();
        Assert.Equal(10, Players().Length);
        Assert.Equal(10, Ranking().Length);
        Assert.All(Players(), p => Assert.True(p.player_data.alive));
    }
}
