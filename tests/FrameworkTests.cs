/*
 * Exercises the framework parts the game uses: the pooling master and its spawn and despawn
 * extensions, and the message dispatcher with priorities and delayed sends. It also covers the
 * samples scene driven by keys and clicks, utility extensions, UI screen and popup extensions, and
 * I2 localization with global variables. Each test builds its objects through the engine host and
 * reads results from the hierarchy, components, logs and Host.Screen text. Timed behaviour is
 * checked by running EngineHost.Run to just short of a deadline and then just past it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using garlavio;
using garlavio.pooling;
using garlavio.ui;
using GarlavioStart;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameworkTests : GameTest
{
    /// <summary>
    /// Matches direct children only, by name, through the Transform enumerator.
    /// </summary>
    static List<Transform> Kids(Component parent, string name)
    {
        return parent.transform.Cast<Transform>().Where(t => t.name == name).ToList();
    }

    static T Only<T>() where T : Component
    {
        // Returns the first component of type T on any host object; First throws when there is
        // none.
        return EngineHost.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    [Fact]
    public void PoolSpawnsByPrefabAndNameAndKeepsOnlyThePoolSizeIdle()
    {
        EngineHost.BeginScene();
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject box = new GameObject("Box"), ball = new GameObject("Ball"), fx = new GameObject("Fx");
        foreach (GameObject p in new[] { box, ball, fx }) p.transform.SetParent(prefabs.transform, false);
        fx.AddComponent<DespawnTimer>().delayForDespawn = 1;
        var settings = ScriptableObject.CreateInstance<PoolingMasterSetting>();
        settings.PrefabProfiles.Add(new PrefabProfile { name = "Box", Prefab = box, PreloadQty = 2 });
        PoolingMaster master = new GameObject("PoolingMaster").AddComponent<PoolingMaster>();
        master.settings = settings;
        MonoBehaviour user = new GameObject("User").AddComponent<SampleAttributes>();
        EngineHost.EndScene();
        // Ending the scene lets the master preload, and the Box profile's PreloadQty of 2 gives
        // two idle clones.
        Assert.Equal(2, Kids(master, "Box(Clone)").Count(t => !t.gameObject.activeSelf));

        GameObject a = user.Spawn("Box", user.transform), b = box.Spawn(), c = master.Spawn(box);
        Assert.Same(user.transform, a.transform.parent);
        Assert.True(a.activeSelf);
        // Spawning by name with a parent, by the prefab extension and through the master gives
        // three distinct objects from the Box pool.
        Assert.Equal(3, new[] { a, b, c }.Distinct().Count());
        a.Despawn(); b.Despawn(); c.Despawn();
        // Box sets no pool size, and all three objects return as idle clones under the master.
        Assert.Equal(3, Kids(master, "Box(Clone)").Count(t => !t.gameObject.activeSelf));
        // An unknown name returns null and logs an error that names it.
        Assert.Null(master.Spawn("Nope"));
        Assert.Contains(Logs, l => l.StartsWith("Error") && l.Contains("Nope"));

        // Ball's profile keeps at most one idle object.
        PrefabProfile profile = PrefabProfile.Build(ball).SetPoolSize(1);
        profile.name = "Ball";
        user.AddProfile(ball, profile);
        GameObject x = master.Spawn("Ball"), y = ball.Spawn(null, false);
        x.Despawn(); y.Despawn();
        // Of the two objects returned, one stays idle and the other is destroyed; the frame lets
        // the destroy finish, after which y compares equal to null as a destroyed Unity object
        // does.
        EngineHost.Frame();
        Assert.Single(Kids(master, "Ball(Clone)"));
        Assert.True(y == null);

        GameObject f = fx.Spawn(), d = box.Spawn();
        // d is told to despawn after 0.5 s, while f despawns through its own DespawnTimer after 1
        // s.
        d.Despawn(0.5f);
        EngineHost.Run(0.9f);
        Assert.True(f.activeSelf);
        Assert.False(d.activeSelf);
        // At 1.1 s the timer has fired, and f is inactive and back under the master.
        EngineHost.Run(0.2f);
        Assert.False(f.activeSelf);
        Assert.Same(master.transform, f.transform.parent);
    }

    [Fact]
    public void MessagesGoByPriorityAndEachRegistrationNeedsItsOwnRemoval()
    {
        new GameObject("DefaultDispatcher").AddComponent<DefaultDispatcher>();
        MonoBehaviour user = new GameObject("User").AddComponent<SampleAttributes>();
        GameObject go = user.gameObject;
        var calls = new List<string>();
        // Each listener records its own name and the sender it was called with.
        OnHandledMessage<SampleMessage> Listener(string n) { return (m, s) => calls.Add(n + " " + s); }
        OnHandledMessage<SampleMessage> plain = Listener("plain"), low = Listener("low"), high = Listener("high");
        user.AddListener(plain);
        go.AddListener(low, 0);
        user.AddListener(high, 5);

        user.SendMessage(new SampleMessage());
        // Higher priority runs first: high at 5, then low at 0, then plain, which was added
        // without a priority.
        Assert.Equal(new[] { "high User", "low User", "plain User" }, calls);

        // A GameObject and its component register on the same target, so adding plain again makes
        // a second registration; it runs twice, and the sender is still User.
        go.AddListener(plain);
        calls.Clear();
        go.SendMessage(new SampleMessage());
        Assert.Equal(new[] { "high User", "low User", "plain User", "plain User" }, calls);
        // One removal takes away one of the two plain registrations, and high is removed as well.
        user.RemoveListener(plain);
        go.RemoveListener(high);
        calls.Clear();
        user.SendMessage(new SampleMessage());
        Assert.Equal(new[] { "low User", "plain User" }, calls);
        go.RemoveListener(plain);
        go.RemoveListener(low);

        user.AddListener(plain);
        // With delays of 1 s and 2 s, nothing arrives by 0.9 s, the first send arrives by 1.1 s
        // and the second by 2.1 s.
        user.SendMessageDelay(new SampleMessage(), 1f);
        go.SendMessageDelay(new SampleMessage(), 2f);
        calls.Clear();
        EngineHost.Run(0.9f);
        Assert.Empty(calls);
        EngineHost.Run(0.2f);
        Assert.Single(calls);
        EngineHost.Run(1f);
        Assert.Equal(2, calls.Count);

        OnHandledMessage<SampleMessage> once = null;
        // once removes itself while the send is under way; it still runs this once, and the
        // listeners after it in the same send still run.
        once = (m, s) => { calls.Add("once"); user.RemoveListener(once); };
        user.AddListener(once, 5);
        user.AddListener(low, 0);
        calls.Clear();
        user.SendMessage(new SampleMessage());
        Assert.Equal(new[] { "once", "low User", "plain User" }, calls);
    }

    [Fact]
    public void SamplesSceneRunsItsKeysBulletsAndScreens()
    {
        SamplesScene.Build();
        EngineHost.Run(Host.SettleSeconds);

        Host.Key(KeyCode.Q);
        // Q makes listener 2 log before listener 1.
        Assert.True(Logs.IndexOf("I'm listener 2") >= 0 && Logs.IndexOf("I'm listener 2") < Logs.IndexOf("I'm listener 1"));
        Host.Key(KeyCode.S);
        Assert.Contains(Logs, l => l.StartsWith("[MessageDispatcherSample] Sent 100 messages"));
        var senders = new List<object>();
        DefaultDispatcher.Instance.AddListener<NewScoreMessage>((m, s) => senders.Add(s));
        Host.Key(KeyCode.D);
        // D's message reaches a listener added from outside between 2 and 3 seconds after the key,
        // with the sample as sender.
        EngineHost.Run(2f);
        Assert.Empty(senders);
        EngineHost.Run(1f);
        Assert.Same(Only<MessageDispatcherSample>(), Assert.Single(senders));

        MyWeapon weapon = Only<MyWeapon>();
        PoolingMaster master = PoolingMaster.Instance;
        Host.Key(KeyCode.Space);
        // Space fires one Bullet1 clone as a child of the weapon, and the screen lists it with its
        // position.
        Assert.Single(Kids(weapon, "Bullet1(Clone)"));
        Assert.Contains("Weapon: Bullet1(Clone) (0.00, 1.00, ", Host.Screen());
        EngineHost.Run(0.6f);
        // Within 0.6 s the bullet is back in the pool: gone from the weapon, idle under the
        // master, and the weapon line is empty.
        Assert.Empty(Kids(weapon, "Bullet1(Clone)"));
        Assert.Contains("Weapon: " + Environment.NewLine, Host.Screen());
        Assert.False(Assert.Single(Kids(master, "Bullet1(Clone)")).gameObject.activeSelf);
        Host.Key(KeyCode.F);
        Host.Key(KeyCode.H);
        Assert.Equal(2, Kids(weapon, "Bullet2(Clone)").Count);
        EngineHost.Run(1f);
        Assert.Empty(Kids(weapon, "Bullet2(Clone)"));
        // MyWeapon.Awake gave BulletPrefab2 a pool of one: the second bullet back is destroyed.
        Assert.Single(Kids(master, "Bullet2(Clone)"));

        Host.Click("Shop");
        Assert.Equal("ShopScreen", UIMaster.Instance.CurrentScreenName);
        Host.Click("Back");
        // Back switches to home over a transition that 0.1 s covers, after which the shop screen
        // is inactive.
        EngineHost.Run(0.1f);
        Assert.Equal("HomeScreen", UIMaster.Instance.CurrentScreenName);
        Assert.False(Host.Find("ShopScreen").activeSelf);
        Host.Click("Help");
        Assert.Contains("popups: HelpPopup", Host.Screen());
        Host.Click("CloseHelp");
        // The help popup is still listed 2 s after closing and is gone after 3 s.
        EngineHost.Run(2f);
        Assert.Contains("popups: HelpPopup", Host.Screen());
        EngineHost.Run(1f);
        Assert.DoesNotContain("popups", Host.Screen());

        // Quitting ends the scene: OnDestroy removes the sample's listeners.
        Assert.False(Host.Execute("quit"));
        Assert.Contains(Logs, l => l.StartsWith("[MessageDispatcherSample] Remove 100 listeners"));
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }

    [Fact]
    public void UtilitiesKeepTheirPromises()
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.MatchObjectBySize(400, 600);
        Assert.Equal(3.5556f, camera.orthographicSize, 3);
        camera.MatchObjectBySize(400, 600, 1f, 0.5f);
        Assert.Equal(6f, camera.orthographicSize, 3);

        // Next wraps from Saturday back to Sunday; an int is not an enum, so calling Next on it
        // throws.
        Assert.Equal(DayOfWeek.Sunday, DayOfWeek.Saturday.Next());
        Assert.Equal(DayOfWeek.Monday, DayOfWeek.Sunday.Next());
        Assert.Throws<ArgumentException>(() => 5.Next());

        // 32 is 1 << 5, so it holds layer 5 but not layer 4; adding layer 3 gives 32 | 8 = 40.
        Assert.True(LayerMaskUtil.ContainLayer(32, 5));
        Assert.False(LayerMaskUtil.ContainLayer(32, 4));
        Assert.Equal(40, (int)LayerMaskUtil.AddLayer(32, 3));

        var list = new List<string> { "a", "b" };
        // Pop takes from the front of the list and gives null once the list is empty.
        Assert.Equal("a", list.Pop());
        Assert.Equal("b", list.Pop());
        Assert.Null(list.Pop());

        GameObject near = new GameObject("Near"), far = new GameObject("Far");
        near.transform.position = new Vector3(3, 0, 0);
        far.transform.position = new Vector3(6, 0, 0);
        near.layer = far.layer = 8;
        near.AddComponent<BoxCollider2D>();
        far.AddComponent<BoxCollider2D>();
        // Near, at x = 3, is hit first on mask 1 << 8; mask 1 << 9 matches neither collider, and a
        // length of 2 stops short of near; RayCastAll lists both, nearest first.
        Assert.Same(near, RayCastUtil.RayCast(Vector2.zero, Vector2.right, 10, 1 << 8, Color.white, true).collider.gameObject);
        Assert.Null(RayCastUtil.RayCast(Vector2.zero, Vector2.right, 10, 1 << 9, Color.white).collider);
        Assert.Null(RayCastUtil.RayCast(Vector2.zero, Vector2.right, 2, 1 << 8, Color.white).collider);
        Assert.Equal(new[] { near, far }, RayCastUtil.RayCastAll(Vector2.zero, Vector2.right, 10, 1 << 8, Color.white).Select(h => h.collider.gameObject));

        // Both helpers create a stretched child under the given parent, with anchors from 0 to 1
        // and no size offset.
        foreach (RectTransform rt in new[] { RectTransformUtil.CreateFullUIObject("Full", camera.transform), UIMasterUtil.CreateFullUIObject("Full", camera.transform) })
        {
            Assert.Same(camera.transform, rt.parent);
            Assert.Equal((Vector2.zero, Vector2.one, Vector2.zero), (rt.anchorMin, rt.anchorMax, rt.sizeDelta));
        }

        SingleLayer layer = SingleLayer.From(5);
        layer.LayerIndex = 0;
        layer.LayerIndex = 32;
        Assert.Equal(5, layer.LayerIndex);
        Assert.Equal(0, SingleLayer.From(32).LayerIndex);

        double seconds = TimeUtil.SecondsFrom(DateTime.Now.AddSeconds(-10));
        // A time ten seconds ago reads back as 10 to 11 seconds, which leaves room for the time
        // the run itself takes.
        Assert.InRange(seconds, 10, 11);

        var ints = new WeightsIntRandom(1, 3);
        var floats = new WeightsFloatRandom(0f, 1f, 3f);
        // Weights 1 and 3 pick index 0 a quarter of the time, about 500 of 2000, and float weights
        // 0, 1 and 3 pick index 1 just as often; the range from 400 to 600 allows for chance.
        Assert.InRange(Enumerable.Range(0, 2000).Count(_ => ints.Random() == 0), 400, 600);
        Assert.InRange(Enumerable.Range(0, 2000).Count(_ => floats.Random() == 1), 400, 600);
        Assert.Equal(Application.internetReachability != NetworkReachability.NotReachable, NetworkUtil.HasNetworkConnection());

        var red = new Color(1, 0, 0, 1);
        Text text = near.AddComponent<Text>();
        Image image = far.AddComponent<Image>();
        TextMesh mesh = near.AddComponent<TextMesh>();
        SpriteRenderer sprite = far.AddComponent<SpriteRenderer>();
        text.color = image.color = mesh.color = sprite.color = red;
        text.SetAlpha(0.1f);
        mesh.SetAlpha(0.2f);
        sprite.SetAlpha(0.3f);
        image.SetAlpha(0.4f);
        // Each SetAlpha changes only the alpha of its component's colour.
        Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, new[] { text.color.a, mesh.color.a, sprite.color.a, image.color.a });
        image.SetFade(0.5f);
        // SetFade sets the image's alpha to 0.5 and keeps the red.
        Assert.Equal(new Color(1, 0, 0, 0.5f), image.color);
        Assert.Equal(red.r, text.color.r);

        Assert.Same(SimpleSingleton<System.Text.StringBuilder>.Instance, SimpleSingleton<System.Text.StringBuilder>.Instance);
        // MonoSingleton finds the Camera that already exists and returns that same object on each
        // call.
        Assert.Same(camera, MonoSingleton<Camera>.Instance);
        Assert.Same(camera, MonoSingleton<Camera>.Instance);
    }

    [Fact]
    public void UiExtensionsActOnTheCurrentScreen()
    {
        SamplesScene.Build();
        EngineHost.Run(Host.SettleSeconds);
        UScreen shop = Only<SampleShopScreen>();
        UPopup help = Only<HelpPopup>();

        shop.ShowPopup(SamplesScene.HelpPopupId);
        // ActivePopup counts open popups: showing one from the screen makes it 1, and dismissing
        // it from the popup makes it 0.
        Assert.Equal(1, UIMaster.Instance.ActivePopup);
        help.DismissPopup(SamplesScene.HelpPopupId, true);
        Assert.Equal(0, UIMaster.Instance.ActivePopup);
        help.ShowPopup(SamplesScene.HelpPopupId, PopupOptions.Build());
        shop.DismissPopup(SamplesScene.HelpPopupId, true);
        // Showing the popup from itself and dismissing it from the screen works as well.
        Assert.Equal(0, UIMaster.Instance.ActivePopup);

        help.StartScreen(SampleR.Screen.Shop, ScreenOptions.Build().SetDuration(0));
        // With a duration of 0 the switch to the shop is done within 0.1 s, and the default
        // duration back home is done within 0.5 s.
        EngineHost.Run(0.1f);
        Assert.Equal("ShopScreen", UIMaster.Instance.CurrentScreenName);
        shop.StartScreen(SampleR.Screen.Home);
        EngineHost.Run(0.5f);
        Assert.Equal("HomeScreen", UIMaster.Instance.CurrentScreenName);
    }

    [Fact]
    public void LocalizedTextsTakeTheGlobalVariables()
    {
        StartGame();
        GlobalVariable.String = "Stone Age";
        GlobalVariable.IntNumber = 7;
        Text title = Find<Text>("DialogTitle");

        title.SetTerm("term_ChangeAge");
        // The term's text takes GlobalVariable.String in place of its parameter.
        Assert.Equal("Change to Stone Age?", title.text);
        title.SetTerm("term_Unknown");
        // An unknown term leaves the last text in place.
        Assert.Equal("Change to Stone Age?", title.text);

        var globals = Only<I2GlobalVariables>();
        // SkillType maps to the string global, Level and GlobalNumber map to the int global as
        // text, and any other name gives null.
        Assert.Equal(new[] { "Stone Age", "7", "7", null }, new[] { "SkillType", "Level", "GlobalNumber", "Other" }.Select(globals.GetParameterValue));
    }
}
