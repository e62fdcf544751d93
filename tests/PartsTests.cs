/*
 * Exercises the game's smaller components one at a time inside the engine host that EngineTest
 * provides. Most tests build objects inactive and fill in their fields, then activate them so
 * their start-up code runs. They then advance simulated time with Host.Step or Host.Run and assert
 * on positions, active flags, printed output or destroyed objects. Prefab, Slider and Car<T> are
 * shared builders for pooled prefabs, the three-star slider and the three mass-centre pivots.
 * Several checks use Unity's overloaded null and bool tests on destroyed objects. Static state
 * such as UnitZ.gameManager and Debuger.EnableLog is set inside the tests that read it.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The parts that the game or the engine calls on their own.</summary>
public class PartsTests : EngineTest
{
    [Fact]
    public void NotificationCenter_PostsToObserversOfTheTypeUntilRemoved()
    {
        var got = new List<string>();
        // These two delegates are kept in variables because RemoveObserver is later given the same
        // instances. The unnamed "second" lambda has no reference, so it stays registered for the
        // whole test.
        OnNotificationDelegate first = e => got.Add("first " + e.Params["n"]);
        OnNotificationDelegate other = e => got.Add("other");
        var center = NotificationCenter.GetInstance();
        center.RegisterObserver("Ping", first);
        center.RegisterObserver("Ping", e => got.Add("second"));
        center.RegisterObserver("Pong", other);
        var ping = new NotifyEvent("Ping", "me");
        ping.Params.Add("n", 1);
        // Observers of "Ping" run in registration order and the "Pong" observer is not called,
        // giving exactly "first 1" then "second".
        center.PostNotification(ping);
        Assert.Equal(new[] { "first 1", "second" }, got);

        center.RemoveObserver("Ping", first);
        center.RemoveObserver("Pong", other);
        got.Clear();
        center.PostNotification(ping.Clone());
        center.PostNotification(new NotifyEvent("Pong", null));
        Assert.Equal(new[] { "second" }, got);
        // The text is the name, then the sender between "[ " and " ]", then a trailing space. A
        // null sender prints as the word "null".
        Assert.Equal("Ping [ me ] ", ping.ToString());
        Assert.Equal("Pong [ null ] ", new NotifyEvent("Pong", null).ToString());
        Assert.Same(ping.Params, ping.Clone().Params);
    }

    /// <summary>
    /// Builds a prefab that is active itself but sits under an inactive "prefabs" root. The pool
    /// tests can then tell clones apart by their own activeSelf.
    /// </summary>
    static GameObject Prefab(string name, params System.Type[] components)
    {
        var root = Inactive("prefabs");
        var go = Inactive(name, components);
        go.transform.parent = root.transform;
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void CarManager_PoolsReuseTheFirstInactiveOneUntilCleared()
    {
        var boot = Inactive("boot", typeof(CarManager));
        var cars = boot.GetComponent<CarManager>();
        cars.corectParkPlace = Prefab("Bay");
        cars.noParkItems = new[] { Prefab("NoPark") };
        cars.rodeItems = new[] { Prefab("Parked") };
        cars.carPrefabs = new[] { Prefab("Car", typeof(CarController)) };
        cars.policeCarPrefab = Prefab("Police");
        cars.CarIcons = new[] { new Sprite() };
        cars.carMaterials = new[] { new Material(), new Material() };
        boot.SetActive(true);

        // Each getter must follow the same pool rule. It returns an inactive object and keeps
        // returning it while that object stays inactive. Once the object is activated, a new one
        // is returned. After it is deactivated again, it is reused. After ClearPool, a new one is
        // returned.
        foreach (System.Func<GameObject> get in new System.Func<GameObject>[] { cars.GetCorectParkPlace, cars.GetRandomNoParkItem, cars.GetRandomItem, cars.GetRandomCar })
        {
            var first = get();
            Assert.False(first.activeSelf);
            Assert.Same(first, get());
            first.SetActive(true);
            var second = get();
            Assert.NotSame(first, second);
            first.SetActive(false);
            Assert.Same(first, get());
            cars.ClearPool();
            Assert.NotSame(first, get());
        }

        // Id 0 is the only car prefab and yields its clone's controller. Id 1 is past the end of
        // the one-element array and yields null.
        Assert.Equal("Car(Clone)", cars.GetCarById(0).gameObject.name);
        Assert.Null(cars.GetCarById(1));
        // Two calls give two different police cars even though neither was activated, so the
        // police car is not handed out by the reuse rule above.
        Assert.NotSame(cars.GetPoliceCar(), cars.GetPoliceCar());
        // 100 draws must hit both materials and nothing else, so the distinct count is exactly 2.
        Assert.Equal(2, Enumerable.Range(0, 100).Select(i => cars.GetRandomMaterial()).Distinct().Count());
        Assert.Same(cars.CarIcons[0], cars.GetCarIconById(0));
        Assert.Null(cars.GetCarIconById(-1));
    }

    [Fact]
    public void RodeManager_CreatesInactiveRodesAndReusesThemUntilCleared()
    {
        var boot = Inactive("boot", typeof(RodeManager));
        var road = Prefab("Road", typeof(Rode));
        // The road prefab's ParkArrow is wired to a child before the manager is activated.
        road.GetComponent<Rode>().ParkArrow = Child(road, "Arrow").transform;
        boot.GetComponent<RodeManager>().rodePrefabs = new[] { road };
        boot.SetActive(true);
        var rodes = boot.GetComponent<RodeManager>();

        rodes.CrateRodes(2);
        var first = rodes.GetOneRode();
        Assert.False(first.gameObject.activeSelf);
        Assert.Same(first, rodes.GetOneRode());
        first.gameObject.SetActive(true);
        var second = rodes.GetOneRode();
        second.gameObject.SetActive(true);
        var third = rodes.GetOneRode();
        Assert.NotSame(second, third);
        Assert.Equal(3, Host.Objects.Count(o => o.name == "Road(Clone)"));
        rodes.ClearAllRode();
        Assert.NotSame(third, rodes.GetOneRode());
    }

    /// <summary>
    /// Builds a SliderBar with three star markers, three star fill objects and a fill image.
    /// StarsPos.y of 600 is the length the star shares are scaled by.
    /// </summary>
    static SliderBar Slider(GameObject go)
    {
        var bar = go.AddComponent<SliderBar>();
        bar.stars = Enumerable.Range(0, 3).Select(i => Child(go, "star" + i, typeof(RectTransform)).GetComponent<RectTransform>()).ToArray();
        bar.starsFill = Enumerable.Range(0, 3).Select(i => Child(go, "fill" + i)).ToArray();
        bar.fillImg = Child(go, "fillImg", typeof(RectTransform)).GetComponent<RectTransform>();
        bar.StarsPos = new Vector2(0, 600);
        return bar;
    }

    [Fact]
    public void SliderBar_PlacesStarsEasesTheFillAndLightsStarsByShare()
    {
        var go = Inactive("slider");
        var bar = Slider(go);
        go.SetActive(true);
        // Stars are placed at share times StarsPos.y: 0.15 × 600 = 90, 0.55 × 600 = 330 and 1 ×
        // 600 = 600. The empty fill starts at a height of 66.
        bar.InitSlider(200, 0.15f, 0.55f, 1);
        Assert.Equal(new[] { 90f, 330f, 600f }, bar.stars.Select(s => s.localPosition.y));
        Assert.Equal(66, bar.fillImg.sizeDelta.y);

        bar.SetValue(120);
        Host.Run(3);
        // 120 of a 200 maximum is a 0.6 share. After easing for three seconds the fill height is
        // 66 + 0.6 × 637 = 448.2. The 0.6 share passes the 0.15 and 0.55 stars but not the 1.0
        // star.
        Assert.Equal(66 + 0.6f * 637, bar.fillImg.sizeDelta.y, 1);
        Assert.Equal(new[] { true, true, false }, bar.starsFill.Select(f => f.activeSelf));
        // A value above the maximum is clamped, so CurValue reads 200 and the third star lights
        // after one frame.
        bar.SetValue(500);
        Host.Step();
        Assert.Equal(200, bar.CurValue);
        Assert.True(bar.starsFill[2].activeSelf);
        // 10 / 200 = 0.05 is below the first star's 0.15, so that star goes dark again.
        bar.SetValue(10);
        Host.Step();
        Assert.False(bar.starsFill[0].activeSelf);
    }

    [Fact]
    public void GameScorePanel_CapsItsCoinLabelAtTheTarget()
    {
        var go = Inactive("score", typeof(GameScorePanel));
        var panel = go.GetComponent<GameScorePanel>();
        panel.sliderBar = Slider(go);
        panel.CoinLabel = Child(go, "coins", typeof(Text)).GetComponent<Text>();
        go.SetActive(true);
        Host.Step();
        panel.InitPanel(100, 0.15f, 0.55f, 1);
        // 90 coins is under the target of 100, so the label shows the raw total.
        panel.AddCoins(90);
        Assert.Equal("90", panel.CoinLabel.text);
        // 90 + 30 = 120 passes the target, so both the label and the slider's CurValue stop at
        // 100.
        panel.AddCoins(30);
        Assert.Equal("100", panel.CoinLabel.text);
        Assert.Equal(100, panel.sliderBar.CurValue);
    }

    static T Car<T>(GameObject go) where T : Component
    {
        // Type.GetField only finds public fields, so T must expose MassCenter, MassCenterLeft and
        // MassCenterRight as public Transform fields. The pivots sit at x = 0, -2 and +2.
        foreach (var pivot in new[] { "MassCenter", "MassCenterLeft", "MassCenterRight" })
        {
            var field = typeof(T).GetField(pivot);
            var child = Child(go, pivot);
            child.transform.localPosition = new Vector3(pivot == "MassCenterLeft" ? -2 : pivot == "MassCenterRight" ? 2 : 0, 0);
            field.SetValue(go.GetComponent<T>(), child.transform);
        }
        return go.GetComponent<T>();
    }

    [Fact]
    public void CarController_DrivesTurnsAboutTheSidePivotAndStopsThroughTheGameController()
    {
        var boot = Inactive("boot", typeof(UnitZ), typeof(GameManager), typeof(DataManager));
        // Both configs are empty JSON arrays, so DataManager starts up with no car or level
        // entries.
        boot.GetComponent<DataManager>().CarInfoConfig = boot.GetComponent<DataManager>().LevelDataConfig = new TextAsset("[]");
        boot.SetActive(true);
        var go = Inactive("car", typeof(CarController), typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(AudioController));
        var car = Car<CarController>(go);
        car.audioController = go.GetComponent<AudioController>();
        car.audioController.audioClips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        car.WheelTrails = Child(go, "trails");
        car.WheelTrails.SetActive(false);
        car.ForkParticle = Child(go, "flame", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        car.turningSpeed = car.maxTurningSpeed = 90;
        go.SetActive(true);
        var bay = new GameObject("bay", typeof(BoxCollider)) { tag = "CorectParkPlace" };
        bay.transform.position = new Vector3(0, 0, 40);
        bay.GetComponent<BoxCollider>().isTrigger = true;
        var noPark = new GameObject("noPark", typeof(BoxCollider)) { tag = "NoPark" };
        noPark.transform.position = new Vector3(0, 0, 20.5f);
        noPark.GetComponent<BoxCollider>().isTrigger = true;

        // In one second the car drives 20 units along z. It comes to rest inside the NoPark
        // trigger at z = 20.5 and well short of the bay at z = 40.
        Host.Run(1);
        Assert.Equal(20, car.transform.position.z, 1);
        Assert.True(car.inNoParkArea);
        Assert.False(car.inParkingArea);

        car.rotateDir = 1;
        // Setting Turning starts the fork particle at once, without waiting for a frame.
        car.Turning = true;
        Assert.True(car.ForkParticle.isPlaying);
        Host.Run(1);
        car.Moving = false;
        // The test expects clips 0 and 2 to have been played by this point, in that order.
        Assert.Equal(new[] { car.audioController.audioClips[0], car.audioController.audioClips[2] }, go.GetComponent<AudioSource>().played);
        Assert.True(car.WheelTrails.activeSelf);
        float heading = car.transform.rotation.eulerAngles.y;
        // After one second at 90 degrees per second with rotateDir 1, the heading lies between 20
        // and 90 degrees and the car has swung to positive x.
        Assert.InRange(heading, 20, 90);
        Assert.True(car.transform.position.x > 0);
        car.SetWheelTrailVisible(false);
        Assert.False(car.WheelTrails.activeSelf);

        var controller = Inactive("game", typeof(GameController)).GetComponent<GameController>();
        controller.mainCamera = new GameObject("camera", typeof(Camera)).GetComponent<Camera>();
        controller.carController = car;
        // Stopping reports through UnitZ.gameManager.gameController, so the controller is
        // registered before Stoping is set.
        UnitZ.gameManager.gameController = controller;
        car.Turning = false;
        car.Stoping = true;
        // One frame after Stoping, the fork particle has stopped and the car is tagged
        // "DeadPoint". The car is also destroyed (Unity's overloaded == null), and the
        // controller's carController reference is cleared.
        Host.Step();
        Assert.False(car.ForkParticle.isPlaying);
        Assert.Equal("DeadPoint", go.tag);
        Assert.True(car == null);
        Assert.Null(controller.carController);
    }

    [Fact]
    public void CarController_CountsLeavingTheBayWhileDrivingStraightAsPassingIt()
    {
        Inactive("boot", typeof(UnitZ), typeof(GameManager)).SetActive(true);
        var go = Inactive("car", typeof(CarController), typeof(Rigidbody), typeof(BoxCollider));
        var car = Car<CarController>(go);
        go.SetActive(true);
        var bay = new GameObject("bay", typeof(BoxCollider)) { tag = "CorectParkPlace" };
        bay.transform.position = new Vector3(0, 0, 5);
        bay.GetComponent<BoxCollider>().isTrigger = true;
        var controller = Inactive("game", typeof(GameController)).GetComponent<GameController>();
        UnitZ.gameManager.gameController = controller;

        // 0.3 seconds at 20 units per second puts the car at z = 6, overlapping the bay at z = 5.
        // The game is not over yet.
        Host.Run(0.3f);
        Assert.True(car.inParkingArea);
        Assert.False(controller.isGameOver);
        // By z = 12 the car has driven straight out of the bay. The test expects that exit to end
        // the game.
        Host.Run(0.3f);
        Assert.True(controller.isGameOver);
        Assert.Null(controller.carController);
    }

    [Fact]
    public void CarCtr_DrivesTurnsAboutThePivotAndEasesItsStopTiltBack()
    {
        var go = Inactive("car", typeof(CarCtr));
        var car = Car<CarCtr>(go);
        // CarCtr turns about RotateAxisLeft, which here is the left pivot at x = -2.
        car.RotateAxisLeft = car.MassCenterLeft;
        car.turningSpeed = car.maxTurningSpeed = 90;
        go.SetActive(true);
        Host.Run(1);
        Assert.Equal(20, car.transform.position.z, 1);

        car.Moving = false;
        car.Turning = true;
        Host.Run(1);
        // The car is still turning after one second, with yaw between 270 and 340 (20 to 90
        // degrees the other way) and the car on the negative-x side.
        Assert.InRange(car.transform.rotation.eulerAngles.y, 270, 340);
        Assert.True(car.transform.position.x < 0);

        car.Turning = false;
        car.Stoping = true;
        // Setting Stoping tilts the car to 45 degrees about z immediately.
        Assert.Equal(45, car.transform.rotation.eulerAngles.z, 1);
        Host.Run(0.7f);
        // |z - 180| - 180 is 0 when z is 0 or 360 and negative otherwise; for example, z = 359
        // gives 179 - 180 = -1. The assertion therefore accepts a tilt eased back to zero from
        // either side of the wrap.
        Assert.Equal(0, Mathf.Abs(car.transform.rotation.eulerAngles.z - 180) - 180, 1);
    }

    [Fact]
    public void CameraFollowTest_FollowsZForwardOnlyAndEasesXTowardHalfThePlayers()
    {
        var player = new GameObject("player");
        var camera = Inactive("camera", typeof(CameraFollowTest));
        camera.GetComponent<CameraFollowTest>().player = player;
        camera.SetActive(true);
        player.transform.position = new Vector3(8, 0, 50);
        Host.Run(5);
        // After five seconds the camera sits 6 units behind the player's z of 50. It has eased to
        // x = 4, half of the player's x of 8.
        Assert.Equal(44, camera.transform.position.z, 1);
        Assert.Equal(4, camera.transform.position.x, 1);
        player.transform.position = new Vector3(8, 0, 10);
        Host.Step();
        // When the player jumps back to z = 10, the camera keeps z = 44, because it only follows
        // forward.
        Assert.Equal(44, camera.transform.position.z, 1);
    }

    [Fact]
    public void CameraSwitch_LeavesOnlyTheNextObjectActiveWrappingAndShowsItsName()
    {
        var go = Inactive("switch", typeof(CameraSwitch), typeof(Text));
        var cameraSwitch = go.GetComponent<CameraSwitch>();
        cameraSwitch.objects = new[] { new GameObject("a"), new GameObject("b") };
        cameraSwitch.text = go.GetComponent<Text>();
        go.SetActive(true);
        Assert.Equal("a", cameraSwitch.text.text);
        // Only the next object stays active, and the text shows that object's name.
        cameraSwitch.NextCamera();
        Assert.Equal(new[] { false, true }, cameraSwitch.objects.Select(o => o.activeSelf));
        Assert.Equal("b", cameraSwitch.text.text);
        // From the last object, the next call wraps around to the first.
        cameraSwitch.NextCamera();
        Assert.Equal(new[] { true, false }, cameraSwitch.objects.Select(o => o.activeSelf));
    }

    [Fact]
    public void Loaders_ReloadTheSceneSwitchThePauseMenuOffAndOpenTheAddress()
    {
        int builds = 0;
        // Each load of "Level" runs this builder, so the builds counter shows how many times the
        // scene was built.
        Host.Scenes["Level"] = () =>
        {
            builds++;
            new GameObject("reset", typeof(LevelReset));
        };
        Host.Scenes["Other"] = () => { };
        Host.Load("Level");
        var reset = Host.Objects.Single(o => o.name == "reset");
        // A click on LevelReset reloads the current scene on the next frame. That gives a second
        // build and destroys the old reset object.
        reset.GetComponent<LevelReset>().OnPointerClick(new PointerEventData());
        Host.Step();
        Assert.Equal(2, builds);
        Assert.True(reset == null);

        var go = Inactive("loader", typeof(SceneAndURLLoader));
        var pause = Child(go, "pause", typeof(PauseMenu));
        go.SetActive(true);
        // SceneLoad switches the PauseMenu child off at once. After one frame the new scene has
        // replaced the loader.
        go.GetComponent<SceneAndURLLoader>().SceneLoad("Other");
        Assert.False(pause.activeSelf);
        Host.Step();
        Assert.True(go == null);
        // LoadURL is checked through the printed "OpenURL:" line for the given address.
        Assert.Contains("OpenURL: http://localhost/", Printed(() => new GameObject("l", typeof(SceneAndURLLoader)).GetComponent<SceneAndURLLoader>().LoadURL("http://localhost/")));
    }

    [Fact]
    public void MenuSceneLoader_InstantiatesTheMenuOnce()
    {
        var go = Inactive("loader", typeof(MenuSceneLoader));
        go.GetComponent<MenuSceneLoader>().menuUI = Prefab("Menu");
        go.SetActive(true);
        // Activating the loader again after a deactivation must not make a second menu, so exactly
        // one "Menu(Clone)" exists.
        go.SetActive(false);
        go.SetActive(true);
        Assert.Single(Host.Objects, o => o.name == "Menu(Clone)");
    }

    [Fact]
    public void SmallScripts_MoveLogPlayStopDestroyAndAnimate()
    {
        var box = new GameObject("box", typeof(BoxTest));
        Host.Run(1);
        // BoxTest moves forward 20 units per second, like the cars.
        Assert.Equal(20, box.transform.position.z, 1);
        var logger = new GameObject("logger", typeof(BoxTest1));
        // Disabling BoxTest1 prints "BoxTest1".
        Assert.Equal("BoxTest1", Printed(() => logger.SetActive(false)).Trim());

        var test = new GameObject("test", typeof(Test), typeof(ParticleSystem)).GetComponent<Test>();
        test.ppp = test.GetComponent<ParticleSystem>();
        // Button index 0 plays the particle system and index 1 stops it.
        test.OnBtnClicked(0);
        Assert.True(test.ppp.isPlaying);
        test.OnBtnClicked(1);
        Assert.False(test.ppp.isPlaying);

        var timer = new GameObject("timer", typeof(DelayDestroy));
        timer.GetComponent<DelayDestroy>().ActiveTimer(1);
        // With a one-second timer, the object survives 0.9 seconds and is destroyed by 1.0
        // seconds. Unity's bool conversion is false for destroyed objects.
        Host.Run(0.9f);
        Assert.True(timer);
        Host.Run(0.1f);
        Assert.False(timer);

        var effect = new GameObject("effect", typeof(Animator), typeof(ParkingEffect));
        // ShowEffect sets only the "Show" trigger on the Animator.
        effect.GetComponent<ParkingEffect>().ShowEffect();
        Assert.Equal(new[] { "Show" }, effect.GetComponent<Animator>().triggers);
        var tag = Inactive("tag", typeof(CorectParkPlaceTag), typeof(Animation));
        tag.GetComponent<CorectParkPlaceTag>().anim = tag.GetComponent<Animation>();
        // Activating the tag starts its Animation.
        tag.SetActive(true);
        Assert.True(tag.GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void DOTweenCYInstructions_WaitUntilTheTweenReachesTheirStateOrIsKilled()
    {
        // The tween scales to 2 over 0.5 seconds. Every wait below watches this single tween.
        var tween = new GameObject("t").transform.DOScale(2, 0.5f);
        var start = new DOTweenCYInstruction.WaitForStart(tween);
        var position = new DOTweenCYInstruction.WaitForPosition(tween, 0.25f);
        var completion = new DOTweenCYInstruction.WaitForCompletion(tween);
        var loops = new DOTweenCYInstruction.WaitForElapsedLoops(tween, 1);
        var rewind = new DOTweenCYInstruction.WaitForRewind(tween);
        var kill = new DOTweenCYInstruction.WaitForKill(tween);
        // Before any frame the tween has not started. The start, position and rewind waits are all
        // still pending.
        Assert.True(start.keepWaiting && position.keepWaiting && rewind.keepWaiting);
        Host.Step();
        Assert.False(start.keepWaiting);
        Assert.True(position.keepWaiting && completion.keepWaiting && loops.keepWaiting && kill.keepWaiting && rewind.keepWaiting);
        // A quarter second in, the tween reaches position 0.25, but it has not completed.
        Host.Run(0.25f);
        Assert.False(position.keepWaiting);
        Assert.True(completion.keepWaiting);
        Host.Run(0.25f);
        // At 0.5 seconds the tween completes with one loop elapsed. Every remaining wait ends,
        // rewind and kill included.
        Assert.False(completion.keepWaiting || loops.keepWaiting || kill.keepWaiting || rewind.keepWaiting);
    }

    [Fact]
    public void Serialization_WritesListsAndADictionarySurvivesTheRoundTrip()
    {
        // A list is written under a single "target" field.
        Assert.Equal("{\"target\":[1,2]}", JsonUtility.ToJson(new Serialization<int>(new List<int> { 1, 2 })));
        var dictionary = new Serialization<string, int>(new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 });
        // A dictionary is written as parallel "keys" and "values" arrays in insertion order.
        Assert.Equal("{\"keys\":[\"a\",\"b\"],\"values\":[1,2]}", JsonUtility.ToJson(dictionary));
        // Calling OnAfterDeserialize rebuilds the dictionary from those arrays, and the result
        // must equal the original pairs.
        dictionary.OnAfterDeserialize();
        Assert.Equal(new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 }, dictionary.ToDictionary());
    }

    [Fact]
    public void Debuger_LogsOnlyWhileEnabled()
    {
        // EnableLog is static and shared by every test, so this test sets it before each check.
        Debuger.EnableLog = false;
        Assert.Equal("", Printed(() => Debuger.Log("hidden")));
        Debuger.EnableLog = true;
        Assert.Contains("shown", Printed(() => Debuger.LogWarning("shown")));
        // The flag is switched off again at the end so later tests do not start with logging on.
        Debuger.EnableLog = false;
    }

    [Fact]
    public void AudioController_PlaysByIndexIgnoresTheCurrentOneAndStaysSilentWhileAudioIsOff()
    {
        var boot = Inactive("boot", typeof(UnitZ), typeof(DataManager));
        boot.GetComponent<DataManager>().CarInfoConfig = boot.GetComponent<DataManager>().LevelDataConfig = new TextAsset("[]");
        boot.SetActive(true);
        var go = Inactive("audio", typeof(AudioSource), typeof(AudioController));
        var audio = go.GetComponent<AudioController>();
        audio.audioClips = new[] { new AudioClip(), new AudioClip() };
        go.SetActive(true);
        var source = go.GetComponent<AudioSource>();

        // Clip 0 is set as the source's clip with looping switched on.
        audio.PlayAudioByIndex(0, true);
        Assert.Same(audio.audioClips[0], source.clip);
        Assert.True(source.loop);
        source.clip = null;
        // Clip 0 is already the current index, so this call changes nothing. The manually cleared
        // clip stays null.
        audio.PlayAudioByIndex(0);
        Assert.Null(source.clip);
        // PlayOneShot puts clip 1 on the source with looping off.
        audio.PlayOneShot(1);
        Assert.Same(audio.audioClips[1], source.clip);
        Assert.False(source.loop);

        // With AudioOn false, neither call sets a clip.
        UnitZ.dataManager.AudioOn = false;
        source.clip = null;
        audio.PlayAudioByIndex(0);
        audio.PlayOneShot(1);
        Assert.Null(source.clip);
    }
}
