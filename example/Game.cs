// The engine's part for the game, in place of the boot scene, the scene files "Main" and "Game" and
// the prefabs: it builds their objects in code, with blank placeholder art, wires the buttons, runs
// typed commands and prints the screen as text.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scenes and prefabs. Register maps scene names to the builders Boot, Menu and
/// Level. Command turns one typed line into input and then steps the engine. Screen reads back the
/// texts and buttons of every active object, along with the car, police, camera and bay.
/// </summary>
public static class Game
{
    /// <summary>
    /// Program calls this before Host.Load("Boot"); the keys are the scene names that Host loads
    /// by.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["Boot"] = Boot;
        Host.Scenes["Main"] = Menu;
        Host.Scenes["Game"] = Level;
    }

    /// <summary>
    /// Passes the component types to the GameObject constructor, then parents the object; a null
    /// parent leaves it at the scene root, as for the top objects of each scene.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Sets click as the button's whole handler and returns the GameObject, which is the type the
    /// BtnUnLock, BtnUse and nextLevelBtn fields take.
    /// </summary>
    static GameObject Button(string name, Transform parent, Action click)
    {
        var button = Add<Button>(name, parent);
        button.onClick = click;
        return button.gameObject;
    }

    /// <summary>
    /// Puts a box collider and a tag on an existing object. Returning the transform lets a freshly
    /// made object go straight in, as NoPark and Bay do. Screen, for one, tells a no-park bay by
    /// its NoPark tag.
    /// </summary>
    static Transform Box(GameObject go, Vector3 center, Vector3 size, bool trigger, string tag = "Untagged")
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        go.tag = tag;
        return go.transform;
    }

    // The boot scene: the prefabs under an inactive root and the boot object with the managers.
    static void Boot()
    {
        // The root is inactive, so nothing under it is active in the hierarchy and Screen never
        // lists the templates; DontDestroyOnLoad keeps it through later scene loads.
        var prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        GameObject.DontDestroyOnLoad(prefabs);
        var p = prefabs.transform;

        // Car ids 0, 1 and 2 match the array index, and the icon sprites below are built from this
        // array in the same order.
        var cars = Enumerable.Range(0, 3).Select(id => Car("Car" + id, p, id)).ToArray();
        var police = Make("Police", p, typeof(Rigidbody));
        Make("Siren", police.transform, typeof(AudioSource), typeof(AudioController)).GetComponent<AudioController>().audioClips =
            new[] { new AudioClip { name = "siren" } };

        var road = Make("Road", p);
        var rode = road.AddComponent<Rode>();
        // The trigger is 30 wide, 10 high and RodeLength long, centred at half the length so it
        // runs forward from the road's origin: with a RodeLength of 200 the centre is z 100 and
        // the box covers z 0 to 200.
        Box(road, new Vector3(0, 0, rode.RodeLength / 2f), new Vector3(30, 10, rode.RodeLength), true);
        rode.ParkArrow = Make("ParkArrow", road.transform).transform;
        // Four parking places: z 60 and z 140, each at x +6.5 on the right and -6.5 on the left.
        foreach (float z in new[] { 60f, 140f })
            foreach (int side in new[] { 1, -1 })
            {
                var place = Make("ParkPlace", road.transform, typeof(ParkPlace)).transform;
                place.localPosition = new Vector3(side * BayX, 0, z);
                // A right-hand place has x scale 1 and a left-hand one -1, so the left ones are
                // mirror images: a child offset by +2 in x lands at 8.5 on the right and at -8.5
                // on the left.
                place.localScale = new Vector3(side, 1, 1);
            }

        var parked = Make("Parked", p, typeof(Rigidbody));
        parked.AddComponent<ParkedCar>().meshRenderer = Add<MeshRenderer>("Body", parked.transform);
        Box(parked, Vector3.zero, new Vector3(2, 2, 4), false, "DeadPoint");
        var noPark = Box(Make("NoPark", p), Vector3.zero, new Vector3(4, 10, 8), true, "NoPark");
        // The bay, centred on its place, reaches across the lane from either side, so that driving straight through it counts as passing it.
        var bay = Box(Make("Bay", p), Vector3.zero, new Vector3(14, 10, 16), true, "CorectParkPlace");

        var boot = Make("Boot", null, typeof(UnitZ), typeof(GameManager), typeof(DataManager), typeof(CarManager), typeof(RodeManager));
        var data = boot.GetComponent<DataManager>();
        data.LevelDataConfig = Config("LevelDataConfig");
        data.CarInfoConfig = Config("CarInfoConfig");
        var carManager = boot.GetComponent<CarManager>();
        carManager.carPrefabs = cars;
        carManager.policeCarPrefab = police;
        carManager.rodeItems = new[] { parked };
        carManager.noParkItems = new[] { noPark.gameObject };
        carManager.corectParkPlace = bay.gameObject;
        carManager.carMaterials = new[] { new Material { name = "Red" }, new Material { name = "Blue" }, new Material { name = "Green" } };
        carManager.CarIcons = cars.Select(c => new Sprite { name = c.name + " icon" }).ToArray();
        boot.GetComponent<RodeManager>().rodePrefabs = new[] { road };
    }

    /// <summary>Where the bays stand beside the lane.</summary>
    public const float BayX = 6.5f;

    /// <summary>
    /// Reads Resources/NAME.json under AppContext.BaseDirectory, the program's own folder rather
    /// than the working directory; File.ReadAllText throws when the file is not there.
    /// </summary>
    static TextAsset Config(string name) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json")));

    // 0 engine, 1 crash, 2 drift, 3 good, 4 perfect, 5 wrong.
    static AudioClip[] Clips() => new[] { "engine", "crash", "drift", "good", "perfect", "wrong" }.Select(n => new AudioClip { name = n }).ToArray();

    /// <summary>
    /// A car template: a solid 2 by 1 by 4 box tagged Car, with a fresh array of six clips from
    /// Clips, so no two cars share one array.
    /// </summary>
    static GameObject Car(string name, Transform parent, int id)
    {
        var go = Make(name, parent, typeof(Rigidbody), typeof(AudioSource), typeof(AudioController), typeof(DelayDestroy));
        Box(go, Vector3.zero, new Vector3(2, 1, 4), false, "Car");
        go.GetComponent<AudioController>().audioClips = Clips();
        var car = go.AddComponent<CarController>();
        car.CarId = id;
        car.audioController = go.GetComponent<AudioController>();
        car.turningSpeed = 600;
        car.maxTurningSpeed = 120;
        car.MassCenter = Make("MassCenter", go.transform).transform;
        car.MassCenterLeft = Make("MassCenterLeft", go.transform).transform;
        car.MassCenterLeft.localPosition = new Vector3(-2.5f, 0, 0);
        car.MassCenterRight = Make("MassCenterRight", go.transform).transform;
        car.MassCenterRight.localPosition = new Vector3(2.5f, 0, 0);
        car.WheelTrails = Make("WheelTrails", go.transform);
        car.WheelTrails.SetActive(false);
        car.ForkParticle = Add<ParticleSystem>("Flame", go.transform);
        return go;
    }

    /// <summary>
    /// Builds the Main scene: home and garage panels under one PanelManager, plus a level panel
    /// outside it that starts hidden, with six level items, three car items and a hidden detail
    /// panel.
    /// </summary>
    static void Menu()
    {
        var root = Make("Menu", null, typeof(MainMenu)).transform;
        var menu = root.GetComponent<MainMenu>();
        var panels = Add<PanelManager>("Panels", root);
        var home = Add<PanelInstance>("HomePanel", panels.transform);
        var garage = Add<PanelInstance>("GaragePanel", panels.transform);
        // The Garage and Back buttons refer to the garage by its object name, GaragePanel.
        panels.Panels = new[] { home, garage };

        menu.LevelLabel = Label("Level", home.transform);
        menu.coinTxt = Label("Pass score", home.transform);
        menu.AudioToggle = Add<Toggle>("Mute", home.transform);
        menu.AudioToggle.onClick = () => menu.OnAudioToggleValueChanged(menu.AudioToggle);
        Button("Start", home.transform, () => menu.OnBtnClick("Start"));
        Button("Garage", home.transform, () => panels.OpenPanelByName("GaragePanel"));

        var levels = Make("LevelPanel", root, typeof(PanelInstance), typeof(LevelPanel));
        levels.SetActive(false);
        // Levels opens the level panel through its own PanelInstance, since the PanelManager does
        // not list it.
        Button("Levels", home.transform, levels.GetComponent<PanelInstance>().Open);
        Button("Close levels", levels.transform, levels.GetComponent<LevelPanel>().OnCloseBtnClicked);
        for (int id = 0; id < 6; id++)
        {
            string name = "Level " + (id + 1);
            // The item is itself the button, locked or not: its handler checks the state.
            var item = Add<LevelItem>("LevelItem " + (id + 1), levels.transform);
            item.gameObject.AddComponent<Button>().onClick = item.OnItemClicked;
            item.LevelId = id;
            item.UnLockPart = Make("Open", item.transform);
            item.LockPart = Make("Locked", item.transform);
            Label(name + " state", item.LockPart.transform, "locked");
            // Both parts get a label with the level's name, so the name shows whichever part is
            // visible; only the locked part also says "locked".
            item.LevelIdLabel = new[] { Label(name, item.UnLockPart.transform), Label(name, item.LockPart.transform) };
            item.StarsImg = Enumerable.Range(0, 3).Select(i => Label(name + " star", item.UnLockPart.transform, "*").gameObject).ToArray();
        }

        var inventory = garage.gameObject.AddComponent<InventoryPanel>();
        inventory.CoinLabel = Label("Coins", garage.transform);
        Button("Back", garage.transform, () => panels.ClosePanelByName("GaragePanel"));
        for (int id = 0; id < 3; id++)
        {
            // A fresh local is made on each pass, so each lambda keeps its own id; capturing the
            // loop variable id would make every button pass 3, its value after the loop.
            int carId = id;
            string name = "Car " + (id + 1);
            var item = Add<CarItem>("CarItem " + (id + 1), garage.transform);
            item.CarId = id;
            item.CarIcon = Add<Image>("Icon", item.transform);
            item.LockPart = Label(name + " state", item.transform, "locked").gameObject;
            item.UnLockPart = Label(name + " state", item.transform, "unlocked").gameObject;
            Button(name, item.transform, () => inventory.OnItemClicked(carId));
        }

        // The RectTransform comes with it because its transform is cast to RectTransform for
        // PanelRect further down.
        var detail = Make("Detail", garage.transform, typeof(RectTransform), typeof(DetailPanel)).GetComponent<DetailPanel>();
        detail.gameObject.SetActive(false);
        inventory.DetailPanel = detail;
        var d = detail.transform;
        detail.NameLabel = Label("Name", d);
        detail.SpeedLabel = Label("Speed", d);
        detail.PriceLabel = Label("Price", d);
        detail.CoinLabel = Label("Reward", d);
        detail.CarIcon = Add<Image>("Icon", d);
        detail.PanelRect = (RectTransform)d;
        detail.BtnUnLock = Button("Unlock", d, () => detail.OnBtnClicked(0));
        detail.BtnUse = Button("Use", d, () => detail.OnBtnClicked(1));
        Button("Close", d, () => detail.OnBtnClicked(2));
    }

    /// <summary>
    /// Builds one score bar: a fill, three star points each with a "*" label, and star marks at
    /// ratios 0.15, 0.55 and 1. Level builds two, one for the score panel and one for game over.
    /// </summary>
    static SliderBar Slider(Transform parent)
    {
        var bar = Add<SliderBar>("Slider", parent);
        bar.fillImg = Make("Fill", bar.transform, typeof(RectTransform)).GetComponent<RectTransform>();
        bar.stars = Enumerable.Range(0, 3).Select(i => Make("Star", bar.transform, typeof(RectTransform)).GetComponent<RectTransform>()).ToArray();
        bar.starsFill = bar.stars.Select(s => Label("star", s, "*").gameObject).ToArray();
        bar.StarsPos = new Vector2(0, 600);
        bar.Star1Ratio = 0.15f;
        bar.Star2Ratio = 0.55f;
        bar.Star3Ratio = 1;
        return bar;
    }

    static void Level()
    {
        var camera = Make("Camera", null, typeof(Camera), typeof(FollowCamera));
        // The camera starts 5 up and 5 behind the origin, with pitch 30.
        camera.transform.position = new Vector3(0, 5, -5);
        camera.GetComponent<FollowCamera>().pitch = 30;

        var game = Add<GameController>("GameController", null);
        game.mainCamera = camera.GetComponent<Camera>();
        game.gameScorePanel = Add<GameScorePanel>("ScorePanel", null);
        game.gameScorePanel.CoinLabel = Label("Score", game.gameScorePanel.transform);
        game.gameScorePanel.sliderBar = Slider(game.gameScorePanel.transform);

        var over = game.gameoverPanel = Add<GameOverPanel>("GameOver", null);
        over.gameObject.SetActive(false);
        over.LevelLabel = Label("Level", over.transform);
        over.TargetScoreLabel = Label("Target", over.transform);
        over.CurScoreLabel = Label("Score", over.transform);
        over.sliderBar = Slider(over.transform);
        Button("AD", over.transform, () => over.OnButtonClicked("AD"));
        Button("Exit", over.transform, () => over.OnButtonClicked("Exit"));
        over.nextLevelBtn = Button("Next", over.transform, () => over.OnButtonClicked("AD"));

        game.rewardScore = Add<RewardScore>("RewardPopup", null);
        game.rewardScore.gameObject.SetActive(false);
        game.rewardScore.ScoreTxt = Label("Reward", game.rewardScore.transform);
        game.rewardScore.GreetTxt = Label("Greeting", game.rewardScore.transform);
        game.ParkingEffect = Make("ParkingEffect", null, typeof(Animator), typeof(ParkingEffect)).GetComponent<ParkingEffect>();
        game.corectParkPlaceTag = Add<CorectParkPlaceTag>("BayArrow", null);
        game.corectParkPlaceTag.gameObject.SetActive(false);
        game.corectParkPlaceTag.anim = game.corectParkPlaceTag.gameObject.AddComponent<Animation>();
    }

    /// <summary>Runs one typed command; returns what it has to say, if anything.</summary>
    public static string Command(string line)
    {
        // Split with a count of 2 keeps everything after the first space as one word, so "click
        // Close levels" looks for the button named Close levels. An empty line leaves just "" and
        // falls to the help text.
        var words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "wait":
                // Invariant culture, so "0.5" parses the same under any locale.
                Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                // Returns before the Host.Step below, so a wait adds no frame of its own.
                return "";
            case "press":
                Host.Press();
                break;
            case "release":
                Host.Release();
                break;
            case "key" when words.Length > 1 && words[1] == "escape":
                Host.Key(KeyCode.Escape);
                break;
            case "click" when words.Length > 1:
                // Takes the first active button in Host.Objects whose name matches exactly; hidden
                // buttons, such as those on a closed panel, cannot be clicked.
                var button = Host.Objects.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy && b.gameObject.name == words[1]);
                if (button == null)
                    return "no button " + words[1] + " on the screen";
                button.Click();
                break;
            default:
                return "commands: wait SECONDS, press, release, key escape, click NAME";
        }
        // Steps one frame after each press, release, key or click, so the game reacts before
        // Screen prints.
        Host.Step();
        return "";
    }

    /// <summary>What the screen shows, as text.</summary>
    public static string Screen()
    {
        // Only objects active in the hierarchy count, so anything under an inactive parent, the
        // prefab root included, stays off the screen.
        var shown = Host.Objects.Where(o => o.activeInHierarchy).ToList();
        var sb = new StringBuilder("[" + UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name + "]\n");
        foreach (var text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null))
            sb.Append(text.gameObject.name).Append(": ").Append(text.text).Append('\n');
        // A Toggle is a Button here, so toggles are listed with the buttons, marked [x] when on
        // and [ ] when off.
        var buttons = shown.Select(o => o.GetComponent<Button>()).Where(b => b != null)
            .Select(b => b is Toggle t ? b.gameObject.name + (t.isOn ? " [x]" : " [ ]") : b.gameObject.name);
        sb.Append("buttons: ").Append(string.Join(", ", buttons)).Append('\n');
        // Unity's bool conversion is false for a missing or destroyed manager; with no manager, or
        // no controller, only the scene name, texts and buttons print.
        var game = UnitZ.gameManager ? UnitZ.gameManager.gameController : null;
        if (game != null && game.carController != null)
        {
            var car = game.carController.transform;
            sb.AppendFormat("car: x {0:F1}, z {1:F1}, heading {2:F0}\n", car.position.x, car.position.z, car.rotation.eulerAngles.y);
        }
        if (game != null)
        {
            // The police car is found by "Police(Clone)", the name Unity gives a copy of the
            // Police template; only the first active one is printed.
            var police = shown.FirstOrDefault(o => o.name == "Police(Clone)");
            sb.AppendFormat("camera: z {0:F1}\n", game.mainCamera.transform.position.z);
            if (police != null)
                sb.AppendFormat("police: x {0:F1}, z {1:F1}\n", police.transform.position.x, police.transform.position.z);
        }
        if (game != null && game.curRode != null && game.curRode.ParkingPlace != null)
        {
            var place = game.curRode.ParkingPlace;
            // A place counts as a no-park bay when its first child is tagged NoPark.
            string kind = place.childCount > 0 && place.GetChild(0).gameObject.CompareTag("NoPark") ? "no-park bay" : "bay";
            // Side comes from the sign of world x: 6.5 prints right, -6.5 prints left, and 0 also
            // prints left.
            sb.AppendFormat("{0}: {1}, z {2:F0}\n", kind, place.position.x > 0 ? "right" : "left", place.position.z);
            // Lists every ParkedCar under the current road as its side, its z and its material's
            // name.
            var parked = game.curRode.GetComponentsInChildren<ParkedCar>().Select(p =>
                string.Format("{0} z {1:F0} {2}", p.transform.position.x > 0 ? "right" : "left", p.transform.position.z, p.meshRenderer.material.name));
            sb.Append("parked: ").Append(string.Join(", ", parked)).Append('\n');
            if (game.curRode.ParkArrow.gameObject.activeInHierarchy)
                sb.AppendFormat("arrow: z {0:F0}\n", game.curRode.ParkArrow.position.z);
        }
        return sb.ToString();
    }
}
