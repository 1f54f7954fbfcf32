// The start: an example host that does the engine's part for the game's scripts. It builds the
// gameplay scene in code, as the scene would hold it, runs its frames at a fixed frame time and
// turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TurnTheGameOn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gameplay
{
    /// <summary>
    /// Seconds per simulated frame; Frames turns a duration into a count of these, so wait 1 runs
    /// 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    public readonly RCC_CarControllerV3 car;
    /// <summary>
    /// Every object the host builds, keyed by name. Object creates an entry on first use, so later
    /// Add calls with the same name put more components on the same object, as PlayerCar gets its
    /// collider, wheel, waypoint and mission scripts.
    /// </summary>
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Reads commands, one a line, until the input ends.
    /// </summary>
    public static void Main()
    {
        // The scene is built once; each line from standard input then runs as a command until
        // ReadLine returns null at the end of input.
        Gameplay game = new Gameplay();
        string line;
        while ((line = Console.ReadLine()) != null)
            game.Run(line);
    }

    public Gameplay(string sceneName = "Gameplay")
    {
        // Show joins floats into strings with the current culture, so fixing it to invariant keeps
        // a decimal point, as 0.5 rather than 0,5, whatever the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Loading clears FrameLoop's object and behaviour lists and names the active scene, so it
        // comes before anything below is created.
        SceneManager.LoadScene(sceneName);
        Add<SaveManager>("SaveManager");
        Add<AdManagerGameplay>("AdManagerGameplay");
        Camera camera = Add<Camera>("MainCamera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 5, -10);

        // The player car, on the ground, with its waypoints.
        car = Add<RCC_CarControllerV3>("PlayerCar");
        car.gameObject.tag = "Player";
        // The car starts at (10, 0, 20); drive then moves it along z only.
        car.transform.position = new Vector3(10, 0, 20);
        // A quarter of the car's default capacity of 60; Show prints it as fuel 15/60.
        car.fuelTank = 15;
        Add<Collider>("PlayerCar");
        // A grounded wheel makes GetGroundHit answer true for any script that asks whether the car
        // touches the ground.
        Add<WheelCollider>("PlayerCar").isGrounded = true;
        Add<KmTravelled>("PlayerCar");
        // Four waypoint objects, Waypoint1 to Waypoint4, each with a collider so enter can name
        // it; their transforms go into the array in that order.
        Add<WaypointController>("PlayerCar").waypoints = new[] { 1, 2, 3, 4 }.Select(i => Add<Collider>("Waypoint" + i).transform).ToArray();
        Add<MissionCountCollectables>("PlayerCar").checkpointsGUIText = Add<Text>("CheckpointsText");
        // Scripts that look up the player's vehicle through the shared RCC_SceneManager get this
        // car.
        RCC_SceneManager.Instance.activePlayerVehicle = car;
        // Three plain objects with no components; SpawnPositionLoader gets them in numbered order.
        Add<SpawnPositionLoader>("SpawnPoints").spawnPositions = new[] { Object("SpawnPoint1"), Object("SpawnPoint2"), Object("SpawnPoint3") };

        // The HUD and the pause menu's settings.
        UIDashboardInputs dashboard = Add<UIDashboardInputs>("Dashboard");
        dashboard.AccelerationImage = Add<Image>("RPMImage");
        dashboard.GearLabel = Add<Text>("GearText");
        dashboard.SpeedLabel = Add<Text>("SpeedText");
        dashboard.KMHLabel = Add<Text>("SpeedUnitsText");
        dashboard.nosButton = Object("NOSButton");
        dashboard.nosFillImage = Add<Image>("NOSImage");
        dashboard.fuelSlider = Add<Slider>("FuelSlider");
        dashboard.totalMoneyTextUI = Add<Text>("MoneyText");
        dashboard.totalGoldTextUI = Add<Text>("GoldText");
        // Choice puts a Button and an Image on one object: the button's listener picks the
        // setting, and the image is what the dashboard gets for that choice. Controls 0 to 2 go
        // this way; the joystick below, 3, gets only a button.
        dashboard.controls0 = Choice("ControlsTouch", () => dashboard.SetMobileController(0));
        dashboard.controls1 = Choice("ControlsWheel", () => dashboard.SetMobileController(1));
        dashboard.controls2 = Choice("ControlsTilt", () => dashboard.SetMobileController(2));
        Click("ControlsJoystick", () => dashboard.SetMobileController(3));
        dashboard.qualityLow = Choice("QualityLow", () => dashboard.SetGraphicsQuality(0));
        dashboard.qualityMedium = Choice("QualityMedium", () => dashboard.SetGraphicsQuality(2));
        dashboard.qualityHigh = Choice("QualityHigh", () => dashboard.SetGraphicsQuality(5));
        // The listener drops the slider's value and calls VolumeController with no argument; the
        // slider runs from 0 to 1.
        dashboard.volumeSlider = Slide("VolumeSlider", 0, 1, value => dashboard.VolumeController());
        // From 100 to 1000, where 1000 is also the camera's starting far clip plane.
        dashboard.viewDistanceSlider = Slide("ViewDistanceSlider", 100, 1000, value => dashboard.ViewDistanceController());
        // Switch hands the Toggle itself, not its new state, to each setter.
        dashboard.particlesToggle = Switch("ParticlesToggle", dashboard.SetParticlesEffectsToggle);
        dashboard.skidmarksToggle = Switch("SkidmarksToggle", dashboard.SetSkidmarksToggle);
        dashboard.shadowsToggle = Switch("ShadowsToggle", dashboard.SetShadowsToggle);
        dashboard.automaticGear = Choice("AutomaticGear", () => dashboard.SetAutomaticTransmission(0));
        dashboard.manualGear = Choice("ManualGear", () => dashboard.SetAutomaticTransmission(1));
        // The gear buttons get no listener here.
        dashboard.gearUpButton = Add<Button>("GearUpButton");
        dashboard.gearDownButton = Add<Button>("GearDownButton");
        dashboard.kmhButton = Choice("UnitsKMH", () => dashboard.SetUnits(0));
        dashboard.mphButton = Choice("UnitsMPH", () => dashboard.SetUnits(1));
        dashboard.MainCamera = camera;
        dashboard.directionalLight = Add<Light>("DirectionalLight");
        // Soft shadows at the start; Show prints the light's current setting.
        dashboard.directionalLight.shadows = LightShadows.Soft;
        Click("RepairButton", dashboard.RepairCar);
        Click("ResetButton", dashboard.ResetCar);

        PauseMenu pause = Add<PauseMenu>("PauseMenu");
        pause.hudPanel = Object("HUDPanel");
        pause.controllerButtons = Object("ControllerButtons");
        // Hidden makes the pause screen start inactive.
        pause.pauseScreen = Hidden("PauseScreen");
        pause.totalDistanceTravelledText = Add<Text>("DistanceText");
        // Click returns the button, so a second listener is added; on a click PauseGame runs
        // first, then UpdateMoneyText, in the order they were added.
        Click("PauseButton", pause.PauseGame).onClick.AddListener(dashboard.UpdateMoneyText);
        Click("ResumeButton", pause.UnpauseGame);

        UnlockNewCarManager unlock = Add<UnlockNewCarManager>("UnlockNewCarManager");
        // Three arrays matched by index: car 7 costs 5 km, car 18 costs 20 km and car 41 costs 50
        // km.
        unlock.garageCarID = new[] { 7, 18, 41 };
        unlock.carCostKm = new[] { 5, 20, 50 };
        // One sprite per car, named Car7, Car18 and Car41, which Show prints when an image holds
        // one.
        unlock.carSprites = unlock.garageCarID.Select(id => new Sprite { name = "Car" + id }).ToArray();
        unlock.carButton = Click("UnlockCarButton", unlock.GoToGarageMakeActiveKmCarYouUnlocked);
        unlock.carImage = Add<Image>("UnlockCarImage");
        unlock.kmSlider = Add<Slider>("UnlockKmSlider");
        unlock.distanceT = Add<Text>("UnlockDistanceText");

        FuelManager fuel = Add<FuelManager>("FuelManager");
        // Canvas leaves the object active and only sets its Canvas component's enabled flag; the
        // fuel canvas starts hidden.
        fuel.fuelCanvas = Canvas("FuelCanvas", false);
        fuel.fuelSlider = Add<Slider>("RefuelSlider");
        fuel.startRefuelButton = Click("RefuelButton", fuel.OnButtonClickRefuelCar);
        fuel.refuelCompleted = Click("RefuelCompletedButton", fuel.OnButtonClickRefuelCompleted);
        Click("FuelButton", fuel.ShowFuelPanel);

        FloatingTextManager floatingText = Add<FloatingTextManager>("FloatingTextManager");
        floatingText.floatingTextCanvas = Canvas("FloatingTextCanvas", true);
        floatingText.container = Object("FloatingTextContainer");
        floatingText.moneyText = Add<Text>("FloatingText");
        // The mover sits on the same object that floatingText.container holds.
        MoveUITextOnScreen mover = Add<MoveUITextOnScreen>("FloatingTextContainer");
        mover.TextToMove = Object("FloatingText");
        mover.startPositionGO = Object("FloatingTextStart");
        mover.endPositionGO = Object("FloatingTextEnd");
        // The end marker is moved 300 up.
        mover.endPositionGO.transform.position = new Vector3(0, 300, 0);

        ShowGirofarUI girofar = Add<ShowGirofarUI>("PlayerCanvas");
        // The field holds the button's object, not the Button.
        girofar.girofarButton = Click("GirofarButton", girofar.StartGirofar).gameObject;
        girofar.girofarSound = Add<AudioSource>("GirofarSound");
        // Two light objects that start inactive; SetSiren switches both together.
        Add<PoliceLights>("PoliceLights").lights = new[] { Hidden("PoliceLightRed"), Hidden("PoliceLightBlue") };

        AchievementDisplayGamePlay achievements = Add<AchievementDisplayGamePlay>("AchievementDisplay");
        achievements.achievementPanel = Hidden("AchievementPanel");
        // Closing only hides the panel, through a lambda over the same object.
        Click("AchievementCloseButton", () => achievements.achievementPanel.SetActive(false));

        VideoUnavailableUIWindow noVideo = Add<VideoUnavailableUIWindow>("VideoUnavailableUIWindow");
        noVideo.noVideoAvailableCanvas = Canvas("NoVideoCanvas", false);
        noVideo.okButton = Add<Button>("NoVideoOKButton");

        WastedCube wasted = Add<WastedCube>("WastedCube");
        // The collider lets enter and exit name WastedCube.
        Add<Collider>("WastedCube");
        wasted.wastedPanel = Object("WastedPanel");
        Click("WastedCloseButton", wasted.HideWastedPanel);

        CinematicBeforeRace cinematic = Add<CinematicBeforeRace>("CinematicBeforeRace");
        // These are the same objects the pause menu holds, and the speed traps get them too, so
        // when any of the three scripts hides or shows the HUD, the others see the change.
        cinematic.hudPanel = pause.hudPanel;
        cinematic.controllerButtons = pause.controllerButtons;

        // Two speed traps.
        SpeedTrapManager traps = Add<SpeedTrapManager>("SpeedTrapManager");
        traps.hudPanel = pause.hudPanel;
        traps.controllerButtonsPanel = pause.controllerButtons;
        traps.speedTrapCanvas = Canvas("SpeedTrapCanvas", true);
        traps.failPanel = Object("FailPanel");
        // failPanel and its Image are on one object.
        traps.failPanelImage = Add<Image>("FailPanel");
        traps.failCarSpeedText = Add<Text>("FailSpeedText");
        traps.CameraText = Add<Text>("CameraText");
        traps.successPanel = Object("SuccessPanel");
        traps.successCarSpeedText = Add<Text>("SuccessSpeedText");
        traps.RewardMoneyText = Add<Text>("RewardMoneyText");
        traps.RewardText = Add<Text>("RewardText");
        traps.RewardX2Text = Add<Text>("RewardX2Text");
        Click("ClaimButton", traps.GetReward);
        Click("ClaimX2Button", traps.GetRewardx2);
        // Ids 0 and 1 need 100 and 150 and pay 500 and 1000. The first trap stands at z 200, 180 m
        // ahead of the car along z: drive 100 10 covers 100 / 3.6 × 10 ≈ 278 m, which passes it,
        // though contact still needs an enter command.
        traps.speedTraps = new[] { SpeedTrap(0, 100, 500, new Vector3(0, 0, 200)), SpeedTrap(1, 150, 1000, new Vector3(200, 0, 0)) };

        // Two racer missions, each with its own AI racer.
        Racer_Missions_Manager racers = Add<Racer_Missions_Manager>("RacerMissionsManager");
        racers.myCamera = camera;
        // Rewards by mission index: 1500 for mission 0 and 2500 for mission 1.
        racers.missionReward = new[] { 1500, 2500 };
        racers.allRacersStarters = Object("AllRacersStarters");
        racers.allCheckpointsStarters = Object("AllCheckpointsStarters");
        racers.allSpeedtrapStarters = Object("AllSpeedtrapStarters");
        racers.racerCanvas = Canvas("RacerCanvas", true);
        // The cinematic camera object also gets RCC_CinematicCamera on the next line.
        racers.cinematicCameraAris = Object("CinematicCamera");
        Add<RCC_CinematicCamera>("CinematicCamera");
        racers.StartMissionContainer = Object("StartMissionContainer");
        racers.missionTitleText = Add<Text>("MissionTitleText");
        racers.moneyRewardText = Add<Text>("MissionRewardText");
        racers.chooseRacerPanel = Object("ChooseRacerPanel");
        racers.startMissionButton = Add<Button>("StartMissionButton");
        racers.startCountdownPanel = Hidden("StartCountdownPanel");
        racers.startCountdownButton = Click("StartCountdownButton", racers.StartCountDown);
        racers.countdownPanel = Hidden("CountdownPanel");
        racers.countdownText = Add<Text>("CountdownText");
        Add<AudioSource>("CountdownText");
        racers.quitMission = Add<Button>("QuitButton");
        racers.FinishMissionContainer = Object("FinishMissionContainer");
        racers.missionTitleTextFinish = Add<Text>("FinishTitleText");
        racers.rewardAmountText = Add<Text>("FinishRewardText");
        racers.claimRewardButton = Add<Button>("ClaimRewardButton");
        racers.claimDoubleRewardButton = Add<Button>("ClaimDoubleRewardButton");
        racers.FinishMissionContainerFail = Hidden("FinishMissionContainerFail");
        racers.closeButton = Add<Button>("CloseButton");
        // Each array has one slot per mission, filled by index in the loop.
        racers.racerMissionsStart = new GameObject[2];
        racers.racerMissions = new GameObject[2];
        racers.racerFinishLine = new GameObject[2];
        racers.waypointsContainer = new RCC_AIWaypointsContainer[2];
        racers.startPositionPlayer = new Transform[2];
        racers.startPositionAICar = new Transform[2];
        racers.aiRacer = new RCC_CarControllerV3[2];
        for (int i = 0; i < 2; i++)
        {
            // Names count from 1 and indexes from 0, so mission 0 uses RacerStart1, FinishLine1,
            // Route1 and AIRacer1.
            string n = (i + 1).ToString();
            Racer_Start start = Add<Racer_Start>("RacerStart" + n);
            // The mission and its AI racer share the index.
            start.missionId = i;
            start.AIRacerID = i;
            start.myCamera = camera;
            // Mission 0 starts at (0, 0, 100) and mission 1 at (-100, 0, 100). The player and AI
            // start points sit 200 further along z, with the AI 5 m to the side.
            start.transform.position = new Vector3(-100 * i, 0, 100);
            Add<Collider>("RacerStart" + n);
            Add<AudioSource>("RacerStart" + n);
            racers.racerMissionsStart[i] = start.gameObject;
            // Each mission's object starts inactive.
            racers.racerMissions[i] = Hidden("RacerMission" + n);
            Add<Racer_Finish>("FinishLine" + n).missionId = i;
            Add<Collider>("FinishLine" + n);
            Add<AudioSource>("FinishLine" + n);
            // Hidden deactivates the same finish line object that got its components just above,
            // so it starts inactive with them.
            racers.racerFinishLine[i] = Hidden("FinishLine" + n);
            racers.waypointsContainer[i] = Add<RCC_AIWaypointsContainer>("Route" + n);
            racers.startPositionPlayer[i] = Object("StartPositionPlayer" + n).transform;
            racers.startPositionPlayer[i].position = new Vector3(-100 * i, 0, 300);
            racers.startPositionAICar[i] = Object("StartPositionAICar" + n).transform;
            racers.startPositionAICar[i].position = new Vector3(-100 * i + 5, 0, 300);
            racers.aiRacer[i] = Add<RCC_CarControllerV3>("AIRacer" + n);
            racers.aiRacer[i].gameObject.tag = "Racer";
            // AI racers start with the engine off and their objects inactive.
            racers.aiRacer[i].engineRunning = false;
            Add<RCC_AICarController>("AIRacer" + n);
            Add<Collider>("AIRacer" + n);
            Hidden("AIRacer" + n);
        }

        // One frame runs after the build, before any command.
        FrameLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Builds speed trap id as an object named SpeedTrap plus id + 1, with a collider for enter and
    /// two texts named after it. It returns the object for the manager's array.
    /// </summary>
    GameObject SpeedTrap(int id, float speedRequired, int reward, Vector3 position)
    {
        string name = "SpeedTrap" + (id + 1);
        SpeedTrap trap = Add<SpeedTrap>(name);
        Add<Collider>(name);
        trap.transform.position = position;
        trap.SpeedTrapId = id;
        trap.speedRequired = speedRequired;
        trap.challengeReward = reward;
        trap.speedRequiredText = Add<Text>(name + "TargetText");
        trap.rewardText = Add<Text>(name + "RewardText");
        return trap.gameObject;
    }

    /// <summary>
    /// Get-or-create by name: each name maps to exactly one object for the host's life.
    /// </summary>
    GameObject Object(string name)
    {
        if (!objects.TryGetValue(name, out GameObject found))
            objects[name] = found = new GameObject(name);
        return found;
    }

    /// <summary>
    /// Works on an object whether or not it already has components, and returns that same object.
    /// </summary>
    GameObject Hidden(string name)
    {
        Object(name).SetActive(false);
        return Object(name);
    }

    /// <summary>
    /// Each call adds a new component, even if the object already has one of that type.
    /// </summary>
    T Add<T>(string name) where T : Component, new() => Object(name).AddComponent<T>();

    /// <summary>
    /// The object stays active; only the Canvas component's enabled flag is set.
    /// </summary>
    GameObject Canvas(string name, bool shown)
    {
        Add<Canvas>(name).enabled = shown;
        return Object(name);
    }

    // The persistent listeners that the scene gives its buttons, sliders and toggles.
    Button Click(string name, UnityAction onClick)
    {
        Button button = Add<Button>(name);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The Button and the Image share one object, and the Image is returned.
    /// </summary>
    Image Choice(string name, UnityAction onClick)
    {
        Click(name, onClick);
        return Add<Image>(name);
    }

    Slider Slide(string name, float min, float max, UnityAction<float> onChange)
    {
        Slider slider = Add<Slider>(name);
        slider.minValue = min;
        slider.maxValue = max;
        slider.onValueChanged.AddListener(onChange);
        return slider;
    }

    Toggle Switch(string name, UnityAction<Toggle> onChange)
    {
        Toggle toggle = Add<Toggle>(name);
        toggle.onValueChanged.AddListener(isOn => onChange(toggle));
        return toggle;
    }

    /// <summary>
    /// Only names the host built are found; any other name throws, and Run reports it.
    /// </summary>
    public GameObject Find(string name) => objects.TryGetValue(name, out GameObject found) ? found : throw new KeyNotFoundException("no object named " + name);

    /// <summary>
    /// Throws when the object lacks a T, as when click names an object with no Button.
    /// </summary>
    public T Find<T>(string name) where T : class => Find(name).GetComponent<T>() ?? throw new KeyNotFoundException(name + " has no " + typeof(T).Name);

    /// <summary>
    /// Runs one command, then a frame; wait and drive run their own frames. An unknown command or
    /// name, or what a script throws, is reported, and the run goes on.
    /// </summary>
    public void Run(string command)
    {
        // Splitting drops repeated spaces, so "  wait   1 " gives wait and 1; a blank line does
        // nothing and runs no frame.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            // A missing argument throws IndexOutOfRangeException and a bad number a
            // FormatException; both land in the catch.
            switch (words[0])
            {
                case "wait":
                    // At zero speed the frames pass with the car standing still; return skips the
                    // extra frame at the end.
                    Frames(Number(words[1]), 0);
                    return;
                case "drive":
                    // The car keeps that speed reading after the drive: the stand-in has no physics.
                    if (car.canControl)
                        car.speed = Number(words[1]);
                    else
                        Console.WriteLine("the player car can't be controlled now");
                    // Moves at the car's current speed even when it can't be controlled. For drive
                    // 72 5: 72 / 3.6 = 20 m/s, giving 250 frames of 0.4 m each at time scale 1, or
                    // 100 m along z.
                    Frames(Number(words[2]), car.speed / 3.6f);
                    return;
                case "key":
                    // KeyCode parses only Escape; the release is seen in the frame run after the
                    // switch.
                    Input.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "click":
                    Button button = Find<Button>(words[1]);
                    // Only an active, interactable button runs its listeners; otherwise the click
                    // is reported and a frame still runs.
                    if (button.gameObject.activeSelf && button.interactable)
                        button.onClick.Invoke();
                    else
                        Console.WriteLine(words[1] + " can't be clicked now");
                    break;
                case "toggle":
                    Toggle toggle = Find<Toggle>(words[1]);
                    toggle.isOn = !toggle.isOn;
                    break;
                case "slide":
                    Find<Slider>(words[1]).value = Number(words[2]);
                    break;
                case "enter":
                case "exit":
                    // The second name defaults to PlayerCar: enter SpeedTrap1 sends OnTriggerEnter
                    // to the trap with the car's collider, and to the car with the trap's.
                    Touch(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find<Collider>(words[1]), Find<Collider>(words.Length > 2 ? words[2] : "PlayerCar"));
                    break;
                case "net":
                    // Only the word off cuts the connection; any other word restores it.
                    Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "show":
                    Show();
                    break;
                // Unknown commands run no frame.
                default:
                    Console.WriteLine("unknown command: " + command);
                    return;
            }
        }
        catch (Exception e)
        {
            // As the engine logs an exception thrown by a script and goes on.
            Console.WriteLine("can't run \"" + command + "\": " + e.Message);
            // A failed command runs no frame.
            return;
        }
        // Every command that gets here, including a refused click or drive, ends with one frame.
        FrameLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Invariant parsing reads 1.5 as one and a half whatever the culture; anything else throws
    /// into Run's catch.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // The player car moves along z at the speed given, in scaled time.
    void Frames(float seconds, float metresPerSecond)
    {
        // The count is seconds / FrameTime rounded, so 1 second is 50 frames. Each step moves the
        // car metresPerSecond × 0.02 × timeScale, so at time scale 0 it stands still while the
        // frames still run.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            car.transform.position += new Vector3(0, 0, metresPerSecond * FrameTime * Time.timeScale);
            FrameLoop.Frame(FrameTime);
        }
    }

    // Both sides get their trigger call, as in the engine.
    static void Touch(string message, Collider trigger, Collider other)
    {
        // Both objects must be active themselves; otherwise neither side gets a message.
        if (!trigger.gameObject.activeSelf || !other.gameObject.activeSelf)
        {
            Console.WriteLine(trigger.gameObject.name + " and " + other.gameObject.name + " can't touch now");
            return;
        }
        // The trigger gets its call first, then the other object.
        trigger.gameObject.SendMessage(message, other);
        other.gameObject.SendMessage(message, trigger);
    }

    // Each object with what a player sees on it.
    void Show()
    {
        // Global state comes first: time scale, audio pause, volume and quality level.
        Console.WriteLine("time scale " + Time.timeScale + ", audio " + (AudioListener.pause ? "paused" : "on") + ", volume " + AudioListener.volume + ", quality " + QualitySettings.GetQualityLevel());
        foreach (GameObject o in objects.Values)
        {
            string line = o.name + (o.activeSelf ? "" : " (inactive)");
            // An object at the origin prints no position.
            if (o.transform.position.magnitude > 0)
                line += " at " + o.transform.position;
            if (o.GetComponent<Text>() is Text text)
                line += " text \"" + text.text + "\" " + text.color;
            if (o.GetComponent<Image>() is Image image)
                line += " image " + image.color + " fill " + image.fillAmount + (image.sprite ? " sprite " + image.sprite.name : "");
            if (o.GetComponent<Slider>() is Slider slider)
                line += " value " + slider.value;
            if (o.GetComponent<Toggle>() is Toggle toggle)
                line += toggle.isOn ? " on" : " off";
            if (o.GetComponent<Button>() is Button button)
                line += button.interactable ? " interactable" : " not interactable";
            if (o.GetComponent<Canvas>() is Canvas canvas)
                line += canvas.enabled ? " canvas shown" : " canvas hidden";
            // A sound is listed only while it is playing.
            if (o.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
                line += audio.loop ? " playing, looped" : " playing";
            if (o.GetComponent<Camera>() is Camera camera)
                line += " view distance " + camera.farClipPlane;
            if (o.GetComponent<Light>() is Light light)
                line += " shadows " + light.shadows;
            // frozen marks a car whose canControl is false.
            if (o.GetComponent<RCC_CarControllerV3>() is RCC_CarControllerV3 vehicle)
                line += " speed " + vehicle.speed + " fuel " + vehicle.fuelTank + "/" + vehicle.fuelTankCapacity + " damage " + vehicle.damage
                    + (vehicle.engineRunning ? " engine on" : " engine off") + (vehicle.canControl ? "" : " frozen");
            Console.WriteLine(line);
        }
    }
}
