using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game played through the example's boot object and scenes.</summary>
public class GameTests : EngineTest
{
    public GameTests()
    {
        Game.Register();
        Host.Load("Boot");
        Host.Step();
    }

    static GameObject Shown(string name) => Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    static string Text(string name) => Shown(name)?.GetComponent<Text>().text;
    static GameController Controller => UnitZ.gameManager.gameController;

    static bool Holds(Transform place, string tag) => place.childCount > 0 && place.GetChild(0).gameObject.CompareTag(tag);

    /// <summary>Starts the level again until the first road's spot is the wanted one.</summary>
    static GameController Play(Func<Transform, bool> wanted)
    {
        for (int tries = 0; tries < 100; tries++)
        {
            Host.Load("Game");
            Host.Run(0.3f);
            if (wanted(Controller.curRode.ParkingPlace))
                return Controller;
        }
        throw new Exception("no such road");
    }

    /// <summary>Drives until the car is the given distance before the current road's bay (or no-park bay).</summary>
    static Transform DriveToBay(GameController game, float before = 9, string tag = "CorectParkPlace")
    {
        for (int frame = 0; frame < 3000; frame++)
        {
            var place = game.curRode.ParkingPlace;
            if (place.gameObject.activeInHierarchy && Holds(place, tag) && place.position.z - game.carController.transform.position.z <= before)
                return place;
            Host.Step();
        }
        throw new Exception("no bay ahead");
    }

    static float Turned(CarController car) => car.rotateDir == 1 ? car.transform.rotation.eulerAngles.y : (360 - car.transform.rotation.eulerAngles.y) % 360;

    /// <summary>Holds until the car has turned by the given angle, then lets go.</summary>
    static CarController Park(GameController game, float angle, Action beforeRelease = null)
    {
        var car = game.carController;
        Host.Press();
        Host.Step();
        while (Turned(car) < angle)
            Host.Step();
        beforeRelease?.Invoke();
        Host.Release();
        Host.Step();
        return car;
    }

    [Fact]
    public void Boot_RegistersTheManagersKeepsTheBootObjectAndLoadsMain()
    {
        var boot = Host.Objects.Single(o => o.name == "Boot");
        Assert.Same(boot.GetComponent<GameManager>(), UnitZ.gameManager);
        Assert.Same(boot.GetComponent<DataManager>(), UnitZ.dataManager);
        Assert.Same(boot.GetComponent<CarManager>(), UnitZ.carManager);
        Assert.Same(boot.GetComponent<RodeManager>(), UnitZ.rodeManager);
        Assert.False(Debuger.EnableLog);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.NotNull(Shown("Start"));
        Game.Command("click Start");
        Assert.True(boot);
    }

    [Fact]
    public void SavedGame_FirstRunSavesTheConfigAndALaterRunRestoresIt()
    {
        foreach (var key in new[] { Common.ST_FirstGame, Common.ST_CarInfo, Common.ST_LevelInfo, Common.ST_PlayerInfo, Common.ST_AudioOn })
            Assert.True(PlayerPrefs.HasKey(key), key);
        Assert.Equal("Dasher", UnitZ.dataManager.GetCarInfoById(1).Name);
        UnitZ.dataManager.playerInfo.Coins = 70;
        UnitZ.dataManager.UnLockCar(1);
        UnitZ.dataManager.SetLevelState(1, 1, 2);
        UnitZ.dataManager.AudioOn = false;

        Host.Reset();
        Host.Load("Boot");
        Assert.Equal(20, UnitZ.dataManager.playerInfo.Coins);
        Assert.Equal(1, UnitZ.dataManager.GetCarInfoById(1).State);
        Assert.Equal(2, UnitZ.dataManager.GetLeveDataById(1).StarsCount);
        Assert.False(UnitZ.dataManager.AudioOn);
    }

    [Fact]
    public void MainMenu_ShowsTheLevelAndPassScoreWithTheHomeBannerAndTheBackKeyExits()
    {
        Assert.Equal("1", Text("Level"));
        Assert.Equal("60", Text("Pass score"));
        Assert.Contains("com.jni.CallbackHelper.gameExit()", Printed(() => Game.Command("key escape")));
        Assert.Contains("com.jni.CallbackHelper.hideBanner(Home)", Printed(() => Game.Command("click Start")));
        Assert.Contains("com.jni.CallbackHelper.showBanner(Home)", Printed(() => Host.Load("Main")) + Printed(Host.Step));
    }

    [Fact]
    public void AudioToggle_IsInvertedSavedAndSilencesTheCar()
    {
        Game.Command("click Mute");
        Assert.False(UnitZ.dataManager.AudioOn);
        Assert.Equal(0, PlayerPrefs.GetInt(Common.ST_AudioOn, 1));
        Game.Command("click Start");
        Game.Command("wait 0.5");
        Assert.Null(Controller.carController.GetComponent<AudioSource>().clip);
        Game.Command("click Mute");
    }

    [Fact]
    public void Panels_OpenByNameCloseBackToThePreviousAndTheLevelPanelClosesItself()
    {
        Game.Command("click Garage");
        Assert.Null(Shown("HomePanel"));
        Assert.NotNull(Shown("GaragePanel"));
        Game.Command("click Back");
        Assert.NotNull(Shown("HomePanel"));
        Assert.Null(Shown("GaragePanel"));
        Game.Command("click Levels");
        Assert.NotNull(Shown("LevelPanel"));
        Game.Command("click Close levels");
        Assert.Null(Shown("LevelPanel"));
    }

    [Fact]
    public void LevelSelect_ShowsNumbersLocksAndStarsAndStartsOnlyAnUnlockedLevel()
    {
        UnitZ.dataManager.SetLevelState(0, 1, 2);
        UnitZ.dataManager.SetLevelState(1, 1, 0);
        Game.Command("click Levels");
        Assert.Equal(2, Host.Objects.Count(o => o.name == "Level 1 star" && o.activeInHierarchy));
        Assert.Equal(0, Host.Objects.Count(o => o.name == "Level 2 star" && o.activeInHierarchy));
        Assert.Equal("3", Text("Level 3"));
        Assert.Equal("locked", Text("Level 3 state"));
        Assert.Null(Text("Level 2 state"));
        Assert.Equal("", Game.Command("click LevelItem 3"));
        Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);
        Game.Command("click LevelItem 2");
        Assert.Equal("Game", UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);
        Assert.Equal(1, UnitZ.dataManager.playerInfo.CurLevelId);
    }

    [Fact]
    public void Garage_ShowsCarsAndDetailsAndUnlocksOnlyWithEnoughCoins()
    {
        UnitZ.dataManager.playerInfo.Coins = 60;
        Game.Command("click Garage");
        Assert.Equal("60", Text("Coins"));
        Assert.Equal(new[] { "unlocked", "locked", "locked" }, new[] { 1, 2, 3 }.Select(i => Text("Car " + i + " state")));
        Assert.Equal("Car1 icon", Shown("CarItem 2").GetComponent<CarItem>().CarIcon.sprite.name);
        Game.Command("click Car 3");
        Assert.Equal(new[] { "Comet", "30", "150", "20" }, new[] { "Name", "Speed", "Price", "Reward" }.Select(Text));
        Game.Command("click Unlock");
        Assert.Equal("60", Text("Coins"));
        Assert.Equal("locked", Text("Car 3 state"));
        Assert.Null(Shown("Use"));
        Game.Command("click Close");
        Assert.Null(Shown("Detail"));

        Game.Command("click Car 2");
        Game.Command("click Unlock");
        Assert.Equal("10", Text("Coins"));
        Assert.Equal("unlocked", Text("Car 2 state"));
        Assert.Null(Shown("Unlock"));
        Game.Command("click Use");
        Assert.Equal(1, UnitZ.dataManager.playerInfo.CarId);
        Game.Command("click Back");
        Game.Command("click Start");
        Game.Command("wait 0.1");
        Assert.Equal(25, Controller.carController.maxSpeed);
    }

    [Fact]
    public void LevelStart_LaysTheRoadParksThePoliceAsideAndCreatesTheSelectedCar()
    {
        string printed = Printed(() => Game.Command("click Start"));
        Game.Command("wait 0.3");
        var game = Controller;
        Assert.Contains("com.jni.CallbackHelper.showBanner(Game)", printed);
        var rodes = Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Rode>() != null).Select(o => o.GetComponent<Rode>()).ToList();
        Assert.Equal(new[] { 0f, 200f }, rodes.Select(r => r.transform.position.z).OrderBy(z => z));
        foreach (var rode in rodes)
        {
            var places = rode.GetComponentsInChildren<ParkPlace>().Select(p => p.transform).ToList();
            Assert.Equal(3, places.Count(p => Holds(p, "DeadPoint")));
            Assert.Contains(rode.ParkingPlace, places);
            Assert.True(Holds(rode.ParkingPlace, "CorectParkPlace") || Holds(rode.ParkingPlace, "NoPark"));
            Assert.Equal(Holds(rode.ParkingPlace, "CorectParkPlace"), rode.ParkArrow.gameObject.activeSelf);
        }
        var materials = Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<ParkedCar>() != null).Select(o => o.GetComponent<ParkedCar>().meshRenderer.material);
        Assert.All(materials, m => Assert.Contains(m, UnitZ.carManager.carMaterials));
        Assert.Equal(new Vector3(-20, 1, -10).ToString(), Host.Objects.Single(o => o.name == "Police(Clone)").transform.position.ToString());
        Assert.Equal(0, game.carController.CarId);
        Assert.Equal(20, game.carController.maxSpeed);
        Assert.Equal(10, game.carController.earnScore);
        Assert.Equal(60, game.gameScorePanel.sliderBar.MaxValue);
        Assert.Equal("0", Text("Score"));

        // Below level 3 the first road always holds the bay.
        for (int start = 0; start < 20; start++)
            Assert.True(Holds(Play(place => true).curRode.ParkingPlace, "CorectParkPlace"));
    }

    [Fact]
    public void Driving_SpawnsTheNextRoadMakesItCurrentRecyclesThePassedOneAndTheCameraFollows()
    {
        UnitZ.dataManager.playerInfo.CurLevelId = 3;
        var game = Play(place => Holds(place, "NoPark"));
        var first = game.curRode;
        var car = game.carController;
        var camera = game.mainCamera.transform;
        Assert.Equal("engine", car.GetComponent<AudioSource>().clip.name);
        Assert.True(car.GetComponent<AudioSource>().loop);
        float z = car.transform.position.z;
        Host.Run(1);
        Assert.Equal(z + 20, car.transform.position.z, 1);
        Assert.InRange(car.transform.position.z - camera.position.z, 0, 10);
        while (game.curRode == first)
            Host.Step();
        Assert.Equal(200, game.curRode.transform.position.z);
        Assert.Contains(Host.Objects, o => o.activeInHierarchy && o.GetComponent<Rode>() != null && o.transform.position.z == 400);
        Host.Run(2.1f);
        Assert.True(first.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(first.gameObject.activeSelf);
        Assert.All(first.GetComponentsInChildren<ParkPlace>(), p => Assert.Equal(0, p.transform.childCount));
    }

    [Fact]
    public void Parking_DriftsThenScoresByHeadingAndTheNextCarComes()
    {
        UnitZ.dataManager.playerInfo.CurLevelId = 1;
        var game = Play(place => Holds(place, "CorectParkPlace"));
        DriveToBay(game);
        var car = Park(game, 162, () =>
        {
            Assert.True(game.carController.WheelTrails.activeSelf);
            Assert.True(game.carController.ForkParticle.isPlaying);
            Assert.Equal("drift", game.carController.GetComponent<AudioSource>().clip.name);
        });
        Assert.Equal("good", car.GetComponent<AudioSource>().clip.name);
        Assert.Equal("+ 10", Text("Reward"));
        Assert.Null(Text("Greeting"));
        Assert.Equal("10", Text("Score"));
        Assert.Equal("DeadPoint", car.gameObject.tag);
        Assert.False(game.curRode.ParkingPlace.gameObject.activeSelf);
        Assert.NotNull(game.carController);
        Assert.NotSame(car, game.carController);
        Host.Run(1.1f);
        Assert.Null(Shown("RewardPopup"));

        DriveToBay(game);
        Park(game, 167);
        Assert.Equal("+ 30", Text("Reward"));
        Assert.Equal("40", Text("Score"));
        Host.Step();
        Assert.Equal(new[] { true, false, false }, game.gameScorePanel.sliderBar.starsFill.Select(s => s.activeSelf));
        DriveToBay(game);
        car = Park(game, 180);
        Assert.Equal("perfect", car.GetComponent<AudioSource>().clip.name);
        Assert.Equal("+ 60", Text("Reward"));
        Assert.Equal("PERFACT", Text("Greeting"));
        Assert.Equal("80", game.gameScorePanel.CoinLabel.text);
        Assert.Equal(3, game.ParkingEffect.GetComponent<Animator>().triggers.Count);
    }

    [Fact]
    public void LevelPass_SavesStarsUnlocksAndSelectsTheNextLevelAddsCoinsAndOffersNext()
    {
        var game = Play(place => Holds(place, "CorectParkPlace"));
        DriveToBay(game);
        Park(game, 180);
        Assert.Equal(3, UnitZ.dataManager.GetLeveDataById(0).StarsCount);
        Assert.Equal(1, UnitZ.dataManager.GetLeveDataById(1).State);
        Assert.Equal(1, UnitZ.dataManager.playerInfo.CurLevelId);
        Assert.Equal(60, UnitZ.dataManager.playerInfo.Coins);
        Assert.True(game.isGameOver);
        Game.Command("click Next");
        Game.Command("wait 0.1");
        Assert.Equal(80, Controller.gameScorePanel.sliderBar.MaxValue);
    }

    [Theory]
    [InlineData("wrong heading")]
    [InlineData("flip")]
    [InlineData("outside the bay")]
    [InlineData("no-park bay")]
    public void FailedParking_CallsThePoliceWhichEndsTheGame(string fault)
    {
        if (fault == "no-park bay")
            UnitZ.dataManager.playerInfo.CurLevelId = 3;
        var game = Play(place => Holds(place, fault == "no-park bay" ? "NoPark" : "CorectParkPlace"));
        DriveToBay(game, fault == "outside the bay" ? 30 : 9, fault == "no-park bay" ? "NoPark" : "CorectParkPlace");
        var car = Park(game, fault == "wrong heading" ? 150 : 180, () =>
        {
            if (fault == "flip")
                game.carController.transform.rotation = Quaternion.Euler(0, 180, 90);
        });
        Assert.Null(game.carController);
        Assert.Equal(fault == "wrong heading" ? "wrong" : "drift", car.GetComponent<AudioSource>().clip.name);
        Assert.False(game.isGameOver);
        Host.Run(3);
        var police = Host.Objects.Single(o => o.name == "Police(Clone)").transform;
        Assert.Equal(car.transform.position.z + 10, police.position.z, 0);
        Assert.True(game.isGameOver);
        Assert.NotNull(Shown("GameOver"));
        Assert.Null(Shown("Next"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Crash_PushesTheParkedCarPlaysTheCrashAndCallsThePolice(bool sound)
    {
        var game = Play(place => Holds(place, "CorectParkPlace") && place.position.z > 100 && place.position.x > 0);
        if (!sound)
            game.carController.audioController = null;
        var parked = game.curRode.GetComponentsInChildren<ParkPlace>().Single(p => p.transform.position.z == 60 && p.transform.position.x > 0).transform.GetChild(0);
        var start = parked.position;
        while (game.carController.transform.position.z < 51)
            Host.Step();
        var car = game.carController;
        Host.Press();
        Host.Run(2);
        Assert.True(parked.position.x - start.x > 5);
        Assert.Equal(sound, car.GetComponent<AudioSource>().played.Any(c => c.name == "crash"));
        Assert.Null(game.carController);
        Host.Run(2);
        Assert.NotNull(Shown("GameOver"));
    }

    [Fact]
    public void MissedBay_ShowsTheBayArrowAndEndsTheGameAfterASecond()
    {
        foreach (int side in new[] { 1, -1 })
        {
            var game = Play(place => Holds(place, "CorectParkPlace") && Math.Sign(place.position.x) == side);
            var rode = game.curRode;
            while (!game.isGameOver)
                Host.Step();
            Assert.Same(rode, game.curRode);
            Assert.Equal(rode.ParkingPlace.position.ToString(), Shown("BayArrow").transform.position.ToString());
            Host.Run(0.9f);
            Assert.Null(Shown("GameOver"));
            Host.Run(0.1f);
            Assert.NotNull(Shown("GameOver"));
            Assert.Null(Shown("Next"));
        }
    }

    [Fact]
    public void GameOver_CountsTheScoreUpWithTheAdAndReplaysOrExits()
    {
        var game = Play(place => Holds(place, "CorectParkPlace"));
        DriveToBay(game);
        Assert.Contains("com.jni.CallbackHelper.showInterstitialAd()", Printed(() => Park(game, 180)));
        Assert.Equal(new[] { "1", "60", "0" }, new[] { "Level", "Target", "Score" }.Select(Text));
        Host.Run(3);
        Assert.Equal("60", Text("Score"));
        Assert.Equal(60, game.gameoverPanel.sliderBar.CurValue);
        Game.Command("click AD");
        Game.Command("wait 0.3");
        Park(Controller, 90);
        Game.Command("wait 3");
        Assert.Equal("2", Text("Level"));
        Game.Command("click AD");
        Game.Command("wait 0.3");
        Park(Controller, 90);
        Game.Command("wait 3");
        Assert.Equal("2", Text("Level"));
        Game.Command("click Exit");
        Assert.NotNull(Shown("Start"));
    }
}
