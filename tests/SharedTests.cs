/*
 * Checks shared runtime pieces one at a time, each test under a fresh Player. The pieces are
 * config loading, a web channel against a local HttpListener, the Timer, the LogicBlockMgr state
 * machine, an object pool, number widgets, the HUD follower, tweens, the circle mask and small
 * screen and asset helpers. On adds a component to a new GameObject so widgets can be built in
 * code without a scene. Objects with components that act on enable are built inactive and enabled
 * only once their fields are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Thread = System.Threading.Thread;
using Timer = PrireLor.Common.Timer;
using LitJson;
using Pelvevan.Hall;
using PrireLor.Common;
using PrireLor.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SharedTests : IDisposable
{
    readonly Player player = new Player();
    public void Dispose() => player.Dispose();

    /// <summary>
    /// The name defaults to Thing.
    /// </summary>
    static T On<T>(string name = "Thing") where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void ConfigsLoadOnceThroughTheirClassAndAMissingOneIsNotCached()
    {
        // Configs are read from the Hall config folder through an XAsset.Assets loader.
        var configs = new ConfigManager("Assets/Games/Hall/Prefabs/Config", new XAsset.Assets());
        var provinces = configs.Get<UILBCity.ProvincesData>("ProvincesConfig");
        Assert.Equal(new[] { "北京", "浙江", "广东" }, provinces.provincesCFGs.Select(p => p.name));
        // A second Get for the same name returns the same object.
        Assert.Same(provinces, configs.Get<UILBCity.ProvincesData>("ProvincesConfig"));
        Assert.Equal("33", configs.Get<UILBCity.CityData>("CityConfig").citysCFGs[0].provinceCode);
        Assert.Throws<KeyNotFoundException>(() => configs.Get<UILBCity.CityData>("Missing"));
        var capital = new UILBCity.ProvincesCFG();
        // Safe2Value fills the ref value from the named key. Here capital gets code 11 and its
        // name.
        ConfigTool.Safe2Value(JsonMapper.ToObject("{\"capital\":{\"code\":\"11\",\"name\":\"北京\"}}"), "capital", ref capital);
        Assert.Equal(("11", "北京"), (capital.code, capital.name));
    }

    [Fact]
    public void TheWebChannelDeliversRepliesAndErrorsOnItsUpdate()
    {
        int port = Player.FreePort();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // The thread answers one request only, wrapping its body in JSON, so a body of hi comes
        // back as {"echo":"hi"}.
        new Thread(() =>
        {
            var ctx = listener.GetContext();
            var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            var reply = System.Text.Encoding.UTF8.GetBytes("{\"echo\":\"" + body + "\"}");
            ctx.Response.OutputStream.Write(reply);
            ctx.Response.Close();
        }) { IsBackground = true }.Start();

        var web = new WebChannel();
        var got = new List<(string error, byte[] data)>();
        web.Send($"http://127.0.0.1:{port}/post", System.Text.Encoding.UTF8.GetBytes("hi"), (e, d) => got.Add((e, d)));
        // The second send targets a port with no listener, so it fails.
        web.Send($"http://127.0.0.1:{Player.FreePort()}/none", new byte[] { 1 }, (e, d) => got.Add((e, d)));
        UnityEngine.Networking.UnityWebRequest.WaitPending(5000);
        // Nothing is delivered while the requests finish. Both callbacks run inside the one
        // OnUpdate call.
        Assert.Empty(got);
        web.OnUpdate();
        listener.Close();
        Assert.Equal(2, got.Count);
        var ok = got.Single(g => g.error == null);
        var failed = got.Single(g => g.error != null);
        // The failed reply has an error and null data.
        Assert.Null(failed.data);

        JsonData json = null;
        string text = null;
        // WebCallBackJS hands on the reply parsed as JSON, and WebCallBackSS hands it on as a
        // string.
        new WebCallBackJS((u, d) => json = d, null).Send("u", ok.data);
        new WebCallBackSS((u, d) => text = d, null).Send("u", ok.data);
        Assert.Equal("hi", (string)json["echo"]);
        Assert.Equal("{\"echo\":\"hi\"}", text);
    }

    [Fact]
    public void TimersCountWholeSecondsDownAndFinishOnce()
    {
        // Timer.Update is static, so existing timers are cleared before this one is made.
        Timer.ClearAll();
        var timer = new Timer("t");
        var seconds = new List<int>();
        int overs = 0;
        timer.OnSecond = s => seconds.Add(s);
        timer.OnOver = () => overs++;
        timer.SetTime(2);
        for (int i = 0; i < 150; i++) { Engine.Step(); Timer.Update(); }
        // SetTime(2) reports seconds 2, 1 and 0 and calls OnOver only once.
        Assert.Equal(new[] { 2, 1, 0 }, seconds);
        Assert.Equal(1, overs);
        timer.Dispose();
    }

    /// <summary>
    /// Logs every enter and end by Id, and OnEnd runs the base first.
    /// </summary>
    class Block : LogicBlockBase
    {
        public readonly List<string> log = new List<string>();
        public Block(string id) : base(id) { }
        public override void OnEnter() => log.Add("enter " + Id);
        public override void OnEnd() { base.OnEnd(); log.Add("end " + Id); }
    }

    [Fact]
    public void StateMachinesEnterAndLeaveStatesByIdAndIgnoreTheCurrentOne()
    {
        var a = new Block("a");
        var b = new Block("b");
        LogicBlockMgr.AddState(a);
        LogicBlockMgr.AddState(b);
        Assert.Same(a, LogicBlockMgr.Goto("a"));
        // Going to the current state returns it without calling OnEnd or OnEnter. Going to b ends
        // a and then enters b.
        Assert.Same(a, LogicBlockMgr.Goto("a"));
        Assert.Same(b, LogicBlockMgr.Goto("b"));
        Assert.Equal(new[] { "enter a", "end a" }, a.log);
        Assert.Equal(new[] { "enter b" }, b.log);
    }

    [Fact]
    public void PoolsReuseWhatTheirRuleFreesAndClearHandsAllOver()
    {
        var pool = new ObjectPoolFactroy<List<int>>();
        int made = 0;
        // The pool makes objects through OnSpawning. It reuses one only when OnIfSpawn accepts it,
        // here an empty list, and runs OnCycleSpawning on the reused one.
        pool.OnSpawning += () => { made++; return new List<int>(); };
        pool.OnIfSpawn += l => l.Count == 0;
        pool.OnCycleSpawning += l => l.Add(-1);
        var first = pool.SpawnObject();
        first.Add(1);
        // first holds an item and is not free, so a second list is made and made becomes 2.
        var second = pool.SpawnObject();
        Assert.NotSame(first, second);
        Assert.Equal(2, made);
        second.Clear();
        // Once cleared, second is reused and OnCycleSpawning adds -1 to it.
        Assert.Same(second, pool.SpawnObject());
        Assert.Equal(new[] { -1 }, second);
        List<List<int>> cleared = null;
        pool.OnClearAll += l => cleared = new List<List<int>>(l);
        // ClearPools hands both pooled lists to OnClearAll and leaves the pool empty.
        pool.ClearPools();
        Assert.Equal(2, cleared.Count);
        Assert.Empty(pool.GetPool());
    }

    static NumFont Font()
    {
        var font = On<NumFont>("Font");
        // Each digit's sprite is named d plus the digit, so shown digits can be read back by name.
        for (int i = 0; i < 10; i++) font.SetSprite(i.ToString(), new Sprite { name = "d" + i });
        return font;
    }

    [Fact]
    public void NumberWidgetsShowDigitSpritesAndRollTowardTheirEnd()
    {
        var number = On<UINumber>("Number");
        number.font = Font();
        number.numbers = Enumerable.Range(0, 4).Select(i => On<Image>("n" + i)).ToList();
        number.align = UINumber.AlignType.rihgt;
        number.Value = 305;
        // With right alignment and four images, 305 fills the last three with 3, 0 and 5 and hides
        // the first.
        Assert.Equal(new[] { false, true, true, true }, number.numbers.Select(n => n.gameObject.activeSelf));
        Assert.Equal(new[] { "d3", "d0", "d5" }, number.numbers.Skip(1).Select(n => n.sprite.name));

        var x = On<UINumberX>("NumberX");
        x.font = number.font;
        x.space = 10;
        x.Value = 42;
        // UINumberX builds its own child images, one per digit, so 42 gives d4 and d2.
        Assert.Equal(new[] { "d4", "d2" }, x.GetComponentsInChildren<Image>().Select(i => i.sprite.name));

        var gun = On<UINumGun>("Gun");
        gun.num = x;
        gun.SetData(0, 100, 1);
        // After SetData(0, 100, 1) and GunDong, x is between 40 and 60 after 25 steps and exactly
        // 100 after 55.
        gun.GunDong();
        Player.Run(25);
        Assert.InRange(x.Value, 40, 60);
        Player.Run(30);
        Assert.Equal(100, x.Value);
    }

    [Fact]
    public void TheHudKeepsItsFollowerOverTheTarget()
    {
        var cam = On<Camera>("Cam");
        var target = new GameObject("Target").transform;
        var hud = new GameObject("Hud").transform;
        target.position = new Vector3(0, 0, 10);
        hud.position = new Vector3(0, 0, 10);
        // The follower starts where the target is. After the target moves and one step, hud is
        // within 0.01 of it.
        HUDMgr.Instance.Add("t", cam, target, cam, hud);
        target.position = new Vector3(2, 1, 10);
        Engine.Step();
        Assert.True(Vector3.Distance(new Vector3(2, 1, 10), hud.position) < 0.01f);
    }

    [Fact]
    public void TweenComponentsPlayFromStartToEndAndAreFound()
    {
        var g = new GameObject("Tweened");
        // Left inactive so the tweens are set up before enabling starts them.
        g.SetActive(false);
        g.AddComponent<RectTransform>();
        var scale = g.AddComponent<DoScale>();
        scale.startValue = Vector3.one * 2;
        scale.endValue = Vector3.one * 3;
        scale.time = 0.5f;
        var move = g.AddComponent<DoMove>();
        move.startValue = new Vector3(0, 0, 0);
        move.endValue = new Vector3(10, 0, 0);
        move.time = 1f;
        var w = new GameObject("World");
        w.SetActive(false);
        w.AddComponent<RectTransform>();
        var world = w.AddComponent<DoMove>();
        // This move is in world space with no start value set, and it ends at y 10.
        world.space = GameTweenBase.Space.World;
        world.endValue = new Vector3(0, 10, 0);
        g.SetActive(true);
        w.SetActive(true);
        // Enabling jumps scale to its start of 2. After 13 steps the 0.5 s scale is between 2.1
        // and 2.99, and the 1 s move is between 1 and 5. After 53 steps both sit at their ends.
        Assert.Equal(2f, g.transform.localScale.x);
        Player.Run(13);
        Assert.InRange(g.transform.localScale.x, 2.1f, 2.99f);
        Assert.InRange(g.transform.localPosition.x, 1f, 5f);
        Player.Run(40);
        Assert.Equal(3f, g.transform.localScale.x, 3);
        Assert.Equal(10f, g.transform.localPosition.x, 3);
        // Toggling the objects off and on replays each tween from its start, including the
        // world-space rise in y.
        g.SetActive(false);
        g.SetActive(true);
        w.SetActive(false);
        w.SetActive(true);
        Player.Run(13);
        Assert.InRange(g.transform.localScale.x, 2.1f, 2.99f);
        Assert.InRange(w.transform.position.y, 1f, 5f);
        Player.Run(40);
        Assert.Equal(10f, g.transform.localPosition.x, 3);
        // GetTween gives the DoScale added first, and GetTweens gives both.
        Assert.Same(scale, g.transform.GetTween());
        Assert.Equal(2, g.transform.GetTweens().Length);
    }

    [Fact]
    public void TheCircleMaskBuildsItsShapeAndAnswersRaycastsInsideIt()
    {
        var g = new GameObject("Mask");
        g.SetActive(false);
        var image = g.AddComponent<Image>();
        // The image is 200 by 200 with 30 segments, and points are tested around its centre. That
        // makes (50, 20) inside and (95, 95), about 134 out, outside.
        image.rectTransform.sizeDelta = new Vector2(200, 200);
        image.sprite = new Sprite();
        var mask = g.AddComponent<CircleMask>();
        mask.segements = 30;
        g.SetActive(true);
        Assert.True(mask.IsRaycastLocationValid(new Vector2(50, 20), null));
        Assert.False(mask.IsRaycastLocationValid(new Vector2(95, 95), null));

        mask.fill = false;
        // After fill is turned off and the vertices are marked dirty, the centre no longer answers
        // but (97, 0) near the edge does.
        image.SetVerticesDirty();
        Assert.False(mask.IsRaycastLocationValid(new Vector2(0, 0), null));
        Assert.True(mask.IsRaycastLocationValid(new Vector2(97, 0), null));
    }

    [Fact]
    public void HelperComponentsDoTheirPartWhenPlaced()
    {
        Screen.SetResolution(2400, 1080, true);
        var scaler = new GameObject("Canvas", typeof(CanvasScaler)).AddComponent<CanvasScalerAdaptive>();
        // At 2400 by 1080 the adaptive scaler sets matchWidthOrHeight to 1.
        Assert.Equal(1f, scaler.GetComponent<CanvasScaler>().matchWidthOrHeight);

        PlayerPrefs.SetInt("width", 1000);
        PlayerPrefs.SetInt("height", 2000);
        On<SimplifyScreen>();
        Engine.Step();
        // With 1000 by 2000 saved, one step gives a 700 by 1400 screen, which is 0.7 of each.
        Assert.Equal((700, 1400), (Screen.width, Screen.height));

        var view = new GameObject("View", typeof(RectTransform)).AddComponent<ScrollRect>();
        view.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 300);
        var content = new GameObject("Content");
        content.SetActive(false);
        content.transform.SetParent(view.transform);
        content.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 900);
        content.AddComponent<SizeToDragMode>();
        content.SetActive(true);
        // Content 900 high in a 300-high view leaves only vertical dragging on.
        Assert.False(view.horizontal);
        Assert.True(view.vertical);

        var assets = new XAsset.Assets();
        var holder = new GameObject("Holder");
        var sprite = XAsset.ReleaseAssetOnDestroy.Load<Sprite>(holder, "Assets/Games/Hall/Sprites/GouFei.png", assets);
        // The same path on the same holder returns the same sprite, and a missing path returns
        // null.
        Assert.Same(sprite, XAsset.ReleaseAssetOnDestroy.Load<Sprite>(holder, "Assets/Games/Hall/Sprites/GouFei.png", assets));
        Assert.Null(XAsset.ReleaseAssetOnDestroy.Load<Sprite>(holder, "Assets/Missing.png", assets));
    }
}
