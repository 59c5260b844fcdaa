// The "menu" and "game" scenes, built in code with the objects and inspector values that the scene
// files would hold. Each object is named as the commands use it.
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // As the player settings would, under one of URLButton's publisher prefixes.
        Application.identifier = "com.gamemaveric.ramarena";
        Engine.RegisterScene("menu", BuildMenu);
        Engine.RegisterScene("game", BuildGame);
    }

    static void BuildMenu()
    {
        Add<PlayerData>("PlayerData");
        Add<CameraRotation>("Camera").speed = 10;
        URLButton url = Add<URLButton>("URLButton");
        MenuManager menu = Add<MenuManager>("MenuManager");
        menu.loadingScreen = Make("LoadingScreen", null, false);
        menu.cars = Models("MenuCar", null);

        GameObject main = Make("MainMenu", null);
        GameObject steering = Make("SteeringPanel", null, false);
        GameObject levels = Make("LevelPanel", null, false);
        Button start = MakeButton("Start", main, null);
        ChooseNextMenu choose = start.gameObject.AddComponent<ChooseNextMenu>();
        start.onClick.AddListener(choose.OnStartButton);
        choose.chooseSteering = steering;
        choose.chooseMenu = levels;
        for (int type = 1; type <= 3; type++)
        {
            int t = type;
            MakeButton("Steering" + t, steering, () => { menu.SetSteering(t); steering.SetActive(false); levels.SetActive(true); });
        }
        menu.lvl_buttons = new Button[40];
        for (int i = 0; i < 40; i++)
        {
            int lvl = i;
            Button button = MakeButton("Level" + (i + 1), levels, () => menu.OnLvlButton(lvl));
            button.interactable = false;
            MakeText("Number", button.gameObject, (i + 1).ToString()).enabled = false;
            Add<Image>("Lock", button.gameObject);
            menu.lvl_buttons[i] = button;
        }
        MakeButton("FreeGames", main, url.FreeGamesBtn);
        MakeButton("RateUs", main, url.RateUs);

        GameObject garagePanel = Make("GaragePanel", null, false);
        GarageMenu garage = garagePanel.AddComponent<GarageMenu>();
        MakeButton("Garage", main, () => { main.SetActive(false); garagePanel.SetActive(true); garage.ShowGarage(); });
        MakeButton("Back", garagePanel, () => { garagePanel.SetActive(false); main.SetActive(true); menu.ShowActiveCar(); });
        garage.cars = Models("GarageCar", garagePanel);
        garage.carButtosHolder = Make("CarButtons", garagePanel);
        garage.carsButtons = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            int id = i;
            garage.carsButtons[i] = MakeButton("CarButton" + (i + 1), garage.carButtosHolder, () => garage.OnCarButton(id)).gameObject;
        }
        garage.LeftButton = MakeButton("Left", garagePanel, garage.OnLeftButton).gameObject;
        garage.RigthButton = MakeButton("Right", garagePanel, garage.OnRightButton).gameObject;
        garage.Stats1 = MakeStat("Stat1", garagePanel, out garage.up1Text);
        garage.Stats2 = MakeStat("Stat2", garagePanel, out garage.up2Text);
        garage.Stats3 = MakeStat("Stat3", garagePanel, out garage.up3Text);
        garage.Stats4 = MakeStat("Stat4", garagePanel, out garage.up4Text);
        Button[] up = new Button[4];
        for (int k = 0; k < 4; k++)
        {
            int id = k;
            up[k] = MakeButton("Up" + (k + 1), garagePanel, () => garage.OnUpgradeButton(id));
        }
        garage.upButton1 = up[0].gameObject;
        garage.upButton2 = up[1].gameObject;
        garage.upButton3 = up[2].gameObject;
        garage.upButton4 = up[3].gameObject;
        garage.upPrise1 = up[0].gameObject.AddComponent<Text>();
        garage.upPrise2 = up[1].gameObject.AddComponent<Text>();
        garage.upPrise3 = up[2].gameObject.AddComponent<Text>();
        garage.upPrise4 = up[3].gameObject.AddComponent<Text>();
        garage.priseForeUp = new int[] { 100, 100, 100, 100 };
        garage.driveButton = MakeButton("Drive", garagePanel, garage.OnDriveButton).gameObject;
        garage.goldText = MakeText("Gold", garagePanel);
        garage.earnButton = MakeButton("Earn", garagePanel, null);

        GameObject shopPanel = Make("ShopPanel", null, false);
        ShopMenu shop = shopPanel.AddComponent<ShopMenu>();
        MakeButton("Shop", main, () => { main.SetActive(false); shopPanel.SetActive(true); shop.ShowShop(); });
        MakeButton("Back", shopPanel, () => { shopPanel.SetActive(false); main.SetActive(true); });
        shop.cars = Models("ShopCar", shopPanel);
        shop.rightButton = MakeButton("Right", shopPanel, shop.RightButton).gameObject;
        shop.leftButton = MakeButton("Left", shopPanel, shop.LeftButton).gameObject;
        shop.youBuyAllCarText = MakeText("AllBought", shopPanel, "You bought all the cars").gameObject;
        shop.buyButton = MakeButton("Buy", shopPanel, shop.BuyCar);
        shop.buyButtonGO = shop.buyButton.gameObject;
        shop.buyText = shop.buyButtonGO.AddComponent<Text>();
        shop.goldText = MakeText("Gold", shopPanel);
        shop.Stats1 = MakeStat("Stat1", shopPanel, out shop.up1Text);
        shop.Stats2 = MakeStat("Stat2", shopPanel, out shop.up2Text);
        shop.Stats3 = MakeStat("Stat3", shopPanel, out shop.up3Text);
        shop.Stats4 = MakeStat("Stat4", shopPanel, out shop.up4Text);
        shop.toGarageButton = MakeButton("ToGarage", shopPanel, () => { shopPanel.SetActive(false); garagePanel.SetActive(true); shop.ToGarageButton(); }).gameObject;
        shop.garageMenu = garage;
        shop.earnButton = MakeButton("Earn", shopPanel, null);
    }

    static void BuildGame()
    {
        GameManager game = Add<GameManager>("GameManager");
        game.RssCanvas = Make("HUD", null);
        game.playerHPBar = Add<Slider>("PlayerHP", game.RssCanvas);
        game.enemiSliders = new GameObject[7];
        game.enemiSlidersSliders = new Slider[7];
        game.enemyTexts = new Text[7];
        for (int i = 0; i < 7; i++)
        {
            game.enemiSlidersSliders[i] = Add<Slider>("Enemy" + (i + 1), game.RssCanvas);
            game.enemiSliders[i] = game.enemiSlidersSliders[i].gameObject;
            game.enemyTexts[i] = game.enemiSliders[i].AddComponent<Text>();
        }
        game.nameStrings = new string[] { "Rex", "Bolt", "Fang", "Duke", "Hawk", "Grim", "Ace", "Max" };
        game.pauseButton = MakeButton("Pause", null, game.PauseButton).gameObject;
        game.pauseMenu = Make("PauseMenu", null, false);
        MakeButton("Resume", game.pauseMenu, game.ResumeButton);
        game.winMenu = Make("WinMenu", null, false);
        MakeButton("Next", game.winMenu, game.NextMissionButton);
        game.loseMenu = Make("LoseMenu", null, false);
        foreach (GameObject menu in new GameObject[] { game.pauseMenu, game.winMenu, game.loseMenu })
        {
            MakeButton("Menu", menu, game.MenuButton);
            MakeButton("Retry", menu, game.RetrueButton);
        }
        game.LoardingImage = Add<Image>("Loading").gameObject;
        game.LoardingImage.SetActive(false);
        game.RCCcam = Add<RCCCarCamera>("Camera");
        game.min_maxSpeed = 100;
        game.max_maxSpeed = 240;
        game.min_Tongle = 1000;
        game.max_Tongle = 2400;
        game.min_DownForse = 10;
        game.max_DownForse = 24;
        game.min_Brake = 1000;
        game.max_Brake = 2400;
        game.min_Angle = 20;
        game.max_Angle = 41;
        game.damageMulnipl = 0.02f;

        SpavnManager spavn = Add<SpavnManager>("SpavnManager");
        game.spavnManagerScript = spavn;
        spavn.gameManagerScript = game;
        spavn.spavnPoints = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            // On a ring of radius 30, each point facing the centre.
            Transform point = Make("SpavnPoint" + (i + 1), spavn.gameObject).transform;
            point.rotation = Quaternion.Euler(0, i * 45 + 180, 0);
            point.position = point.rotation * Vector3.forward * -30;
            spavn.spavnPoints[i] = point;
        }
        GameObject prefabs = Make("Prefabs", null, false);
        spavn.PlayersCars = new GameObject[12];
        spavn.EnemyCars = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            spavn.PlayersCars[i] = Car("PlayerCar" + (i + 1), prefabs, false);
            spavn.EnemyCars[i] = Car("EnemyCar" + (i + 1), prefabs, true);
        }
        Add<DedCollider>("DeathZone");

        URLButton url = Add<URLButton>("URLButton");
        RateUsManager rate = Add<RateUsManager>("RateUsManager");
        rate.panel = Make("RateUsPanel", rate.gameObject, false);
        StarsManager stars = Add<StarsManager>("Stars", rate.panel);
        stars.stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            int n = i;
            stars.stars[i] = MakeButton("Star" + (i + 1), stars.gameObject, () => stars.OnClicked(n)).gameObject;
            stars.stars[i].AddComponent<Image>();
        }
        MakeButton("Rate", rate.panel, url.RateUs);
        MakeButton("Later", rate.panel, () => rate.panel.SetActive(false));
    }

    /// <summary>A car prefab: the body tagged CarBody, child 0 its ramming trigger, then the smoke and explosion particles.</summary>
    static GameObject Car(string name, GameObject parent, bool bot)
    {
        GameObject body = Make(name, parent);
        body.tag = "CarBody";
        Rigidbody rigidbody = body.AddComponent<Rigidbody>();
        body.AddComponent<Collider>();
        GameObject trigger = Make("Trigger", body);
        CarHP hp = body.AddComponent<CarHP>();
        hp.isBot = bot;
        hp.paraticliesWight = Make("WhiteSmoke", body, false);
        hp.paraticliesBlack = Make("BlackSmoke", body, false);
        hp.paraticliesExplosion = Make("Explosion", body, false);
        body.AddComponent<RCCCarControllerV2>();
        body.AddComponent<kostilBody>().SelfRigidbody = rigidbody;
        if (bot)
        {
            hp.carAttakScript = trigger.AddComponent<CarAttak>();
            hp.carAttakScript.selfGO = body;
            hp.carAttakScript.RCCAI = body.AddComponent<RCCAICarController>();
        }
        else
        {
            hp.playerattakScript = trigger.AddComponent<PlayerAttak>();
            hp.playerattakScript.selfGO = body;
        }
        return body;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    static Text MakeText(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A stat bar with its label on the same object.</summary>
    static Slider MakeStat(string name, GameObject parent, out Text label)
    {
        Slider slider = Add<Slider>(name, parent);
        slider.maxValue = 1000;
        label = slider.gameObject.AddComponent<Text>();
        return slider;
    }

    static GameObject[] Models(string name, GameObject parent)
    {
        GameObject[] models = new GameObject[12];
        for (int i = 0; i < 12; i++)
            models[i] = Make(name + (i + 1), parent, false);
        return models;
    }
}
