/*
 * Drives the car-select scene on top of CarSelectModel. Start switches the game state to Shop and
 * runs InitStart, whose InitView override wires the buttons, refreshes the labels and spawns a
 * demo car under each panel. Panels in CarsViews are matched to CarsInfo by index, and every loop
 * skips indices that have no panel. TempRefresh is the common redraw after a buy, a select or a
 * shop-window callback. The shop overlay is a separate scene, loaded additively on first use and
 * reused after that.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class CarSelectView : CarSelectModel
{
    public Color Buyed;
    public Color Closed;
    public Text coinsLabel;
    public Text diamonLabel;

    /// <summary>
    /// A per-car slot set up in the Inspector. Its list index is the car number used for prices,
    /// upgrades and button callbacks.
    /// </summary>
    [System.Serializable]
    public class CarViewPanel
    {
        public Transform CarSpawnPoint;
        public Button CarSellectBtn;
        public Button CarBuyBtn;
        /// <summary>
        /// Filled by SpawnCar. RefreshStats uses it to switch shaking on or off.
        /// </summary>
        [HideInInspector]
        public Car2DControllerExample controller;
        public GameObject UpgradeAvailable;
        public GameObject CarUnlocked;
        public GameObject CarLocked;
        public float CarSize = 25;

    }

    [System.Serializable]
    public class LockerCarWindow
    {
        public GameObject Window;
        public GameObject CompleteNemesis;
        public GameObject NoEnoughtCups;
        public Text NemesisProgress;
        public Text CupsCount;
        public Text txtLevel;
    }

    [SerializeField]
    public List<CarViewPanel> CarsViews = new List<CarViewPanel>();



    /// <summary>
    /// Created lazily by InitShopCanvasWindows. It is null until the overlay opens for the first
    /// time.
    /// </summary>
    private ShopWindowModel _shopWindowModel;

    private void Start()
    {
        GameManager.instance.OnStateChange(GameManager.gameState.Shop);
        InitStart();
    }

    /// <summary>
    /// Must run once per scene. Listeners are only ever added, so a second call would register
    /// every click handler again.
    /// </summary>
    public void AtachEvents()
    {
        for (int i = 0; i < CarsInfo.Count; i++)
        {
            if (CarsViews.Count >= i + 1)
            {
                if (CarsViews[i].CarBuyBtn != null)
                {
                    AddOnBuy(i, CarsViews[i].CarBuyBtn);
                }
                if (CarsViews[i].CarSellectBtn != null)
                {
                    AddOnSellect(i, CarsViews[i].CarSellectBtn);
                }
            }

        }
    }

    public void AddOnBuy(int num, Button b)
    {
        // num is a method parameter, so each delegate captures its own car number rather than a
        // shared loop variable.
        b.onClick.AddListener(delegate { OnBuyCar(num); });
    }

    public void AddOnSellect(int num, Button b)
    {
        b.onClick.AddListener(delegate { OnSellectCar(num); });
    }


    /// <summary>
    /// AtachEvents and TempRefresh run before spawning, so RefreshStats finds no controllers yet.
    /// SpawnCar therefore sets each car's shake flag itself.
    /// </summary>
    public override void InitView()
    {

        AtachEvents();
        TempRefresh();

        for (int i = 0; i < CarsInfo.Count; i++)
        {
            if (CarsViews.Count >= i + 1)
            {
                SpawnCar(i, CarsViews[i].CarSpawnPoint, CarsViews[i].CarSize);
            }
        }

        base.InitView();
    }

    public override void InitStart()
    {
        base.InitStart();
    }
    public override void RefreshStart()
    {
        base.RefreshStart();
    }

    /// <summary>
    /// For each paired slot it shows the upgrade marker from UpgragesChecker, hides the lock when
    /// boughtCars marks the car as owned, and lets only owned cars shake.
    /// </summary>
    private void RefreshStats()
    {

        for (int i = 0; i < CarsInfo.Count; i++)
        {
            if (CarsViews.Count >= i + 1)
            {

                if (CarsViews[i].UpgradeAvailable != null)
                {
                    CarsViews[i].UpgradeAvailable.gameObject.SetActive(UpgragesChecker.IsAnyUpgradeAvailable(i));

                }

                if (CarsViews[i].CarLocked != null)
                {
                    CarsViews[i].CarLocked.SetActive(true);
                    if (ProgressManager.instance.game.boughtCars[i])
                    {
                        CarsViews[i].CarLocked.SetActive(false);
                    }
                }

                if (CarsViews[i].controller != null)
                {
                    CarsViews[i].controller.SuspensionModule.isShake = CarsInfo[i].isBuyed;
                }
            }
        }
    }

    /// <summary>
    /// Builds a preview car. It loads the prefab, the car settings and the price data, dresses the
    /// car at the lowest of its six active upgrade levels, and attaches a shop info item.
    /// </summary>
    public void SpawnCar(int _carNum, Transform parent, float scale = 1)
    {

        GameObject _carPlayer = (GameObject)Instantiate(Resources.Load("Car/NewCars25.11/Car_Player_" + _carNum.ToString()));


        CarData _carData = Config.LoadCarData("CarSettings/CarSettings_" + _carNum);
        ShopData profile = Config.LoadShopData("ShopPricesCar/ShopPricesCar_" + _carNum);

        ProgressManager.CarUpgrades upgrade = CarUpgrades[_carNum];

        var upgrades_list = new List<int> { upgrade.activeWheel,
                                            upgrade.activeAbsorber,
                                            upgrade.engineActLev,
                                            upgrade.nitroActLev,
                                            upgrade.armorActLev,
                                            upgrade.activeWeapon};

        // After sorting, index 0 holds the minimum. Wheel 2, absorber 1, engine 3, nitro 0, armor
        // 2 and weapon 1 give full_upgrade 0, so every skin part and the wheel and rocket settings
        // use level 0.
        upgrades_list.Sort();
        int full_upgrade = upgrades_list[0];

        // All four decals are shown as bought in the preview, whatever the saved decals are.
        int[] boughtDecals = new int[4] { 1, 1, 1, 1 };

        if (_carPlayer == null)
        {
            print(" not load car ! fuckin !!");
            return;
        }

        Car2DControllerExample TempCarController = _carPlayer.GetComponent<Car2DControllerExample>();
        TempCarController.SuspensionModule.Init(TempCarController.GetComponent<Rigidbody2D>(), TempCarController.WheelsRigitbodies());
        TempCarController.SuspensionModule.UpgradedHubWhenChangeSkin(TempCarController.WheelsRigitbodies(), TempCarController.transform, _carData.wheelsChanges[full_upgrade], true);
        TempCarController.EngineModule.Init(TempCarController.WheelsRigitbodies());
        TempCarController.SkinerModule.Init(full_upgrade, full_upgrade, full_upgrade, full_upgrade, full_upgrade, boughtDecals, -1, -1, full_upgrade);
        TempCarController.UpgradePolygonCollider();
        TempCarController.SkinerModule.RocketSkin.SetPosition(_carData.Rockets[full_upgrade], true);
        TempCarController.EngineModule.Break(true);
        _carPlayer.transform.SetParent(parent);
        _carPlayer.transform.localPosition = new Vector3(0, 0);
        _carPlayer.transform.rotation = parent.rotation;
        _carPlayer.transform.localScale = new Vector3(scale, scale, 0);
        CarsViews[_carNum].controller = TempCarController;
        TempCarController.SuspensionModule.isShake = CarsInfo[_carNum].isBuyed;
        TempCarController.isDemo = true;
        // Freezing X keeps the demo car on its spawn point horizontally while leaving it free to
        // move vertically.
        TempCarController.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;

        // The component goes on the spawn point's grandparent, so each spawn point must sit two
        // levels below its panel object.
        UIShopNewChildInfoItem uiCarShopInfoItem = parent.gameObject.transform.parent.gameObject.AddComponent<UIShopNewChildInfoItem>();
        // Cars whose profile is marked isComming are spawned but left inactive.
        TempCarController.gameObject.SetActive(!profile.isComming);
        uiCarShopInfoItem.Init(_carNum, profile.CarName, ProgressManager.instance.game.boughtCars[_carNum], profile.CarPrice, _carNum == ProgressManager.instance.game.activeCar, _carNum == ProgressManager.instance.game.RealActiveCar, TempCarController, profile.isComming); //thuc hien chay function init
    }

    public void OnShowCoinsPanelClick()
    {
        ShowCoinsPanel();
    }

    public override void ShowCoinsPanel()
    {
        ShowBuyCanvasWindow(false);
        base.ShowCoinsPanel();
    }

    public void ShowBuyCanvasWindow(bool isCoins = false)
    {
        StartCoroutine(LoadBuyCanvasWindow(isCoins));
    }

    /// <summary>
    /// The first call loads the overlay scene and waits for it, and later calls reuse
    /// _shopWindowModel. The callback given to ShowMainPanel runs TempRefresh, so the labels here
    /// update when the overlay reports back.
    /// </summary>
    public System.Collections.IEnumerator LoadBuyCanvasWindow(bool isCoins = false)
    {
        if (_shopWindowModel == null)
        {
            yield return StartCoroutine("InitShopCanvasWindows");
        }
        _shopWindowModel.ShowMainPanel(isCoins, ProgressManager.instance.game, (e) => TempRefresh());
    }

    System.Collections.IEnumerator InitShopCanvasWindows()
    {
        // Additive loading keeps this scene alive. The one-frame wait lets the loaded scene's
        // objects exist before FindObjectOfType looks for them.
        SceneManager.LoadScene("ShopCanvasWindow", LoadSceneMode.Additive);
        yield return 0;
        var shopWindowView = (IShopWindowView)FindObjectOfType<ShopWindowView>().gameObject.GetComponent(typeof(IShopWindowView));
        _shopWindowModel = new ShopWindowModel(shopWindowView);
    }

    public override void ShowEarnStarsWindow(int stars)
    {
        base.ShowEarnStarsWindow(stars);
    }

    /// <summary>
    /// Labels are set first, then the CarsDefaultUpgrades settings are updated. After that,
    /// UpdateInfo rebuilds CarsInfo before RefreshStats reads it.
    /// </summary>
    public override void TempRefresh()
    {
        base.TempRefresh();

        SetCoins(ProgressManager.instance.game.currency, StorageLocal.Instance.getDiamonValue());
        CarsDefaultUpgrades.instance.UpdateSettings();
        UpdateInfo();
        RefreshStats();
    }


    public void SetCoins(int coins, int diamon)//tien chinh o day
    {
        coinsLabel.text = coins.ToString("#,##0");
        diamonLabel.text = diamon.ToString("#,##0");
    }


    /// <summary>
    /// BuyCar already calls TempRefresh on success, so a successful purchase redraws twice.
    /// </summary>
    public void OnBuyCar(int num)
    {
        BuyCar(num);
        TempRefresh();
    }

    public void OnSellectCar(int num)
    {
        CarSellected(num);
        TempRefresh();
    }

    public override void NoEnoughtCups(int need, int have)
    {
        int pack_max = 1;
        int level_max = 0;
        bool lock_pack = false;
        for (int p = 1; p <= 2; p++)
        {
            for (int l = 0; l <= 9; l++)
            {
                if (!ProgressManager.instance.levels.Pack(p).Level(l).isMissionWin && !ProgressManager.instance.levels.Pack(p).Level(l).isFirstPlace)
                {
                    lock_pack = true;
                    break;
                }
                level_max = l;
            }
            if (!ProgressManager.instance.levels.Pack(p).isOpen || lock_pack)
            {
                break;
            }
            pack_max = p;
        }
    }

    public void OnBack()
    {
        Back();
    }
}
