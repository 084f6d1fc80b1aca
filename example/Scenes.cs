/*
 * Install registers the prefabs as Resources assets and subscribes Build to sceneLoaded, and Build
 * picks a builder by scene name. The builders use three helpers: Child makes a named child, Wire
 * fills a component's unset engine fields with named children, and Button hooks a handler to a
 * named button. Program finds these objects by name, so its lookups and Click depend on the names
 * given here.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Object = UnityEngine.Object;

/// <summary>
/// Unity's part: the scenes are not written, so each scene's objects are built here when
/// SceneManager.sceneLoaded names it, with their fields wired as the scene would wire them; the
/// prefabs are handed to the engine. No game rule lives here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Build switches on these names; a scene loaded under any other name gets no objects.
    /// </summary>
    public const string Garage = "ShopNew 2";
    public const string ShopWindow = "ShopCanvasWindow";
    public const string Race = "Race";

    /// <summary>The level that the race scene holds.</summary>
    public static LevelData Level = new LevelData { mission = LevelData.Mission.Coins, target = 3, reward = 100 };
    /// <summary>
    /// Copied into each race's RaceManager as its total time.
    /// </summary>
    public static float TotalTime = 90f;

    /// <summary>
    /// Build is removed before it is added, so running Install more than once still leaves a single
    /// subscription.
    /// </summary>
    public static void Install()
    {
        for (int i = 0; i < 5; i++)
        {
            var car = new GameObject("Car_Player_" + i, typeof(Rigidbody2D));
            var controller = car.AddComponent<Car2DControllerExample>();
            controller.wheels = new[] { "WheelBack", "WheelFront" }.Select(w => Child(w, car, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>()).ToArray();
            controller.SkinerModule.RocketSkin.rocket = Child("Rocket", car).transform;
            // BuildRace loads the car from this path by RealActiveCar, so that index must lie in 0
            // to 4.
            Resources.AddAsset("Car/NewCars25.11/Car_Player_" + i, car);
        }
        for (int i = 0; i < 2; i++)
        {
            var burst = new GameObject("Burst_" + i);
            Child("Sparks", burst, typeof(ParticleSystem));
            Resources.AddAsset("par2/Burst_" + i, burst);
        }
        Card<UIGoldModelPref>("GoldModelPref");
        Card<UIDiamonModelPref>("DiamonModelPref");
        Card<UIItemsModelPref>("ItemsModelPref");
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
    }

    /// <summary>
    /// T derives from UIGoldModelPref, so the gem and item cards share the gold card's fields. Wire
    /// gives each field a child of the card, such as the BtnBuy that Program invokes.
    /// </summary>
    private static void Card<T>(string name) where T : UIGoldModelPref
    {
        var card = new GameObject(name, typeof(RectTransform));
        Wire(card.AddComponent<T>(), card);
        Resources.AddAsset("UI/" + name, card);
    }

    private static void Build(Scene scene, LoadSceneMode mode)
    {
        switch (scene.name)
        {
            case Garage:
                BuildGarage();
                break;
            case ShopWindow:
                BuildShopWindow();
                break;
            case Race:
                BuildRace();
                break;
        }
    }

    private static void BuildGarage()
    {
        var root = new GameObject("Garage");
        var view = Wire(root.AddComponent<CarSelectView>(), root);
        for (int i = 0; i < 5; i++)
        {
            // Name and Price sit beside SpawnPoint, and Program reaches them through SpawnPoint's
            // parent.
            var panel = Child("Panel_" + i, root);
            Child("Name", panel, typeof(Text));
            Child("Price", panel, typeof(Text));
            // The buy button sits inside the lock, so it hides with the lock once the car is owned.
            var locked = Child("CarLocked", panel);
            view.CarsViews.Add(new CarSelectView.CarViewPanel
            {
                CarSpawnPoint = Child("SpawnPoint", panel).transform,
                CarSellectBtn = Child("Select_" + i, panel, typeof(Button)).GetComponent<Button>(),
                CarBuyBtn = Child("Buy_" + i, locked, typeof(Button)).GetComponent<Button>(),
                UpgradeAvailable = Child("UpgradeAvailable", panel),
                CarUnlocked = Child("CarUnlocked", panel),
                CarLocked = locked
            });
        }
        Button("Back", root, view.OnBack);
        Button("ShopCoins", root, view.OnShowCoinsPanelClick);

        // The bar is wired with root as parent, so its unset fields become children of the garage
        // root rather than of the bar.
        var bar = Wire(Child("ItemsBar", root).AddComponent<UIBottomInstanceItems>(), root);
        var items = Enum.GetValues<ENUMNEWItemsSuport>();
        // Entries follow enum order, so entry n holds the item whose value is n, and the item rows
        // below index by that.
        bar.itemsIntances = items.Select(e => new ItemsIntance { ENUMNEWItemsSuport = e, spriteRenderer = new Sprite("Item_" + e) }).ToArray();
        // The two slots are written into the bar's existing uIBottomInstaces array, which must
        // already hold at least two entries.
        for (int slot = 0; slot < 2; slot++)
        {
            var slotObject = Child("Slot_" + slot, bar.gameObject);
            bar.uIBottomInstaces[slot] = new UIBottomInstace { Block = Child("Block", slotObject), Avatar = Child("Avatar", slotObject, typeof(Image)) };
        }
        // none is skipped, which gives six item rows, health to bigbomb.
        foreach (var item in items.Skip(1))
        {
            var ui = Child("Item_" + item, bar.gameObject).AddComponent<UINEWItems>();
            Wire(ui, ui.gameObject).NEWItemInfo = bar.itemsIntances[(int)item];
        }

        Wire(Child("UpgradePanel", root).AddComponent<UIUpgradedComponentPanel>(), root);

        var physic = Child("ShopPhysic", root).AddComponent<UIUpgradedShopNewPhysic>();
        physic.rigidbody2Ds = new[] { "Box_0", "Box_1" }.Select(n => Child(n, physic.gameObject, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>()).ToArray();
        physic.tableName = Child("Table", physic.gameObject, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
        // All three bodies start kinematic, so nothing moves until the panel's physics are
        // switched on.
        foreach (var body in physic.GetComponentsInChildren<Rigidbody2D>())
            body.bodyType = RigidbodyType2D.Kinematic;

        var particles = Child("Particles", root).AddComponent<UICanvasParticle>();
        // trans is filled with three Spot children before setup is called.
        particles.trans = Enumerable.Range(0, 3).Select(i => Child("Spot_" + i, particles.gameObject).transform).ToArray();
        particles.setup();
        Button("Burst", root, particles.OnActivePar);
    }

    private static void BuildShopWindow()
    {
        var root = new GameObject("ShopWindow");
        var window = root.AddComponent<ShopWindowView>();
        // The prefab fields are set before Wire, which fills only null fields, so the loaded cards
        // are kept rather than replaced by empty children.
        window.GoldModelPref = (GameObject)Resources.Load("UI/GoldModelPref");
        window.DiamonModelPref = (GameObject)Resources.Load("UI/DiamonModelPref");
        window.ItemsModelPref = (GameObject)Resources.Load("UI/ItemsModelPref");
        Wire(window, root);
        foreach (var tab in new[] { window.BtnCoin, window.BtnDiamon, window.BtnItem })
        {
            tab.gameObject.AddComponent<Animator>();
            tab.gameObject.AddComponent<UIBtnCoinsAnimCtrl>();
            Child("Block", tab.gameObject);
        }
        // The avatar panel's fields are wired inside the panel. Init indexes Avatars by the stored
        // Avatar preference, so only 0 and 1 fit these two sprites.
        var avatar = Wire(window.EditAvatarPanel.AddComponent<EditAvatarBehaviourScript>(), window.EditAvatarPanel);
        avatar.Avatars = new[] { new Sprite("Avatar_0"), new Sprite("Avatar_1") };
        window.EditAvatarPanel.SetActive(false);
        // The scroll content is named Content, which is the object Program's Cards reads.
        window.DirectionScrollSnap.AddComponent<ScrollRect>().content = (RectTransform)Child("Content", window.DirectionScrollSnap, typeof(RectTransform)).transform;
        window.DirectionScrollSnap.AddComponent<HorizontalScrollSnap>();
        window.UIShopBuyCoinBot = Child("CoinBot", root, typeof(Animator)).AddComponent<UIShopBuyCoinBotRightAnimator>();
        // The not-enough popup's buttons live inside NotEnoughPanel, so Click can find them only
        // while that panel is active.
        Child("Popup", window.NotEnoughPanel).AddComponent<TweenScale>();
        Button("ExitNotEnough", window.NotEnoughPanel, window.ExitNotEnough);
        Button("AcceptBuyDiamon", window.NotEnoughPanel, window.AcceptBuyDiamon);
        Button("ShopBack", root, window.Back);
        Button("EditAvatar", root, window.EditAvatar_Click);
    }

    private static void BuildRace()
    {
        var race = new GameObject("Race").AddComponent<RaceManager>();
        race.levelData = Level;
        race.totalTime = TotalTime;
        var player = Object.Instantiate((GameObject)Resources.Load("Car/NewCars25.11/Car_Player_" + ProgressManager.instance.game.RealActiveCar));
        player.name = "Player";
        race.car = player.transform;
        race.carController = player.GetComponent<Car2DControllerExample>();
        // The rivals start ahead, the leader first.
        race.carTransforms = Enumerable.Range(1, 3).Reverse()
            .Select(i => Child("Rival_" + i, race.gameObject, typeof(Rigidbody2D)).transform).Append(player.transform).ToList();
        // Rival_3, Rival_2 and Rival_1 take x = 6, 4 and 2 in that order. The player, last in the
        // list, keeps the prefab's position.
        for (int i = 0; i < 3; i++)
            race.carTransforms[i].localPosition = new Vector3(2f * (3 - i), 0f);

        var hud = new GameObject("HUD");
        var view = Wire(hud.AddComponent<InterfaceView>(), hud);
        // Wire fills only GameObject, Transform, Sprite and UnityEngine.UI fields, so view is
        // pointed at the HUD itself by hand.
        view.view = view;
        // Each mission icon field becomes a GameObject child of the HUD. SetMissionIcon casts
        // every field to GameObject, so it needs all of them set.
        view.MissionProgressIcon = Wire(new InterfaceView.MissionIcons(), hud);
        // Resume, Restart and PauseLevels sit in PausePanel, which is hidden below, so Click finds
        // them only while that panel is shown.
        Button("Pause", view.InterfaceBtns, view.OnButtonPauseClick);
        Button("Resume", view.PausePanel, view.OnButtonResumeClick);
        Button("Restart", view.PausePanel, view.OnButtonRestartClick);
        Button("PauseLevels", view.PausePanel, view.OnClickButtonCommonLeft);
        view.PausePanel.SetActive(false);
        Button("Next", view.ResultPanel, view.OnClickButtonCommonRight);
        // The result window is created here because Wire left that field unset, and it is then
        // wired under its own object.
        view.ResultWindow = Child("ResultWindow", view.ResultPanel).AddComponent<UICanvasResultWindow>();
        var result = Wire(view.ResultWindow, view.ResultWindow.gameObject);
        // Each ResultObject's sprites are named with Win or Lose before the field name, and that
        // is how Program's printed sprite name tells them apart.
        result.WinSprite = Wire(new ResultObject(), null, "Win");
        result.LoseSprite = Wire(new ResultObject(), null, "Lose");
        result.BtnX2.AddComponent<Button>();
        result.BtnGara.AddComponent<Button>();
        result.EffectAddCoins.AddComponent<Animator>();
        view.ResultPanel.SetActive(false);

        var briefing = new GameObject("Briefing").AddComponent<CanvasWindow>();
        Wire(briefing, briefing.gameObject);
        Button("Start", briefing.ToDoWindow, view.OnClickButtonCommonRight);
        Button("BriefingLevels", briefing.ToDoWindow, view.OnClickButtonCommonLeft);
        briefing.ToDoWindow.SetActive(false);
    }

    /// <summary>
    /// Gives each unset public field of an engine type a new child object named after the field,
    /// as a scene holds them; a sprite field gets a blank placeholder sprite.
    /// </summary>
    private static T Wire<T>(T target, GameObject parent, string spritePrefix = "")
    {
        // Only fields that are still null are touched, so values set beforehand survive.
        // Value-type fields are never null and are skipped, as are reference fields of any other
        // type.
        foreach (var field in target.GetType().GetFields().Where(f => f.GetValue(target) == null))
        {
            Type type = field.FieldType;
            if (type == typeof(GameObject))
                field.SetValue(target, Child(field.Name, parent));
            else if (type == typeof(Transform))
                field.SetValue(target, Child(field.Name, parent).transform);
            else if (type == typeof(Sprite))
                field.SetValue(target, new Sprite(spritePrefix + field.Name));
            else if (type.Namespace == "UnityEngine.UI")
                field.SetValue(target, Child(field.Name, parent).AddComponent(type));
        }
        return target;
    }

    private static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var child = new GameObject(name, components);
        // A null parent leaves the child at the scene root. false keeps the child's local position
        // rather than its world one.
        child.transform.SetParent(parent?.transform, false);
        return child;
    }

    private static void Button(string name, GameObject parent, UnityAction onClick)
    {
        Child(name, parent, typeof(Button)).GetComponent<Button>().onClick.AddListener(onClick);
    }

    /// <summary>Delivers a click to the active button of that name, as the event system would.</summary>
    public static void Click(string name)
    {
        // Find sees only active objects, and where names repeat it gets whichever match it finds
        // first.
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }
}
