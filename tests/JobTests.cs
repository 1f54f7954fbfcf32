/*
 * Runs the game's scripts end to end. Each test sets up State, the player Car or a singleton, then
 * drives the scene through Run commands (drive, click, enter, exit, wait, key, slide, toggle, net)
 * and reads objects back by name. Assigning a new Gameplay to game, or calling SaveAndRestart,
 * checks what a fresh scene reads back, so a value asserted after that must come from saved data
 * rather than from live objects. Many asserts pair a wait with the moment a script's timer should
 * fire, so changing a delay or a rate in the scripts moves those numbers too.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the scripts, as a player runs it through the example host's scene.
/// </summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// This is the highlight colour expected on the button of a chosen driving setting; QualityHigh
    /// is expected in its own red highlight instead.
    /// </summary>
    static readonly Color selected = new Color32(0, 151, 201, 255);

    [Fact]
    public void ProgressIsSavedAndReadBackByTheNextScene()
    {
        // Only slot 1 of racerMission is set, so reading back {0, 3} shows that the other slot
        // stays 0 and that the array holds two missions.
        State.money = 1200;
        State.racerMission[1] = 3;
        SaveAndRestart();
        Assert.Equal(1200, State.money);
        Assert.Equal(new[] { 0, 3 }, State.racerMission);
    }

    [Fact]
    public void DistanceOnTheGroundIsCountedAndSavedEveryFiveSeconds()
    {
        // Read as 36 km/h for 6 s, this is 10 m/s, which gives 60 m live. A fresh Gameplay reads
        // 50 m, the last amount saved at the five-second mark.
        Run("drive 36 6");
        Assert.InRange(State.distanceTravelled, 59.9f, 60.1f);
        game = new Gameplay();
        Assert.InRange(State.distanceTravelled, 49.9f, 50.1f);
    }

    [Fact]
    public void OnlyTheSpawnPointChosenInTheGarageIsOn()
    {
        // Level index 2 switches on SpawnPoint3, so the index counts from zero while the object
        // names count from one.
        State.levelSelectedInGarage = 2;
        SaveAndRestart();
        Assert.False(Active("SpawnPoint1"));
        Assert.False(Active("SpawnPoint2"));
        Assert.True(Active("SpawnPoint3"));
    }

    [Fact]
    public void HudShowsThePlayerCar()
    {
        // engineRPM 3500 is expected as a half-filled bar and NoS 40 as a fill of 0.4, so NoS is
        // read out of 100. currentGear 2 is expected to show as "3".
        Car.engineRPM = 3500;
        Car.currentGear = 2;
        Car.NoS = 40;
        Run("drive 100 0.1");
        Assert.Equal(0.5f, game.Find<Image>("RPMImage").fillAmount);
        Assert.Equal("100", Text("SpeedText"));
        Assert.Equal("KMH", Text("SpeedUnitsText"));
        Assert.Equal("3", Text("GearText"));
        Assert.Equal(0.4f, game.Find<Image>("NOSImage").fillAmount);
        Assert.Equal(0.25f, game.Find<Slider>("FuelSlider").value);
        Run("click UnitsMPH");
        // 100 km/h times about 0.621 miles per kilometre is 62.1, shown as 62.
        Assert.Equal("62", Text("SpeedText"));
        Assert.Equal("MPH", Text("SpeedUnitsText"));
    }

    [Fact]
    public void DrivingSettingsAreSavedAndAppliedAgain()
    {
        // Each click both changes RCC_Settings and colours its button with selected. The gear
        // buttons appear only while useAutomaticGear is false.
        Run("click ControlsWheel", "click ManualGear", "click UnitsMPH");
        Assert.Equal(RCC_Settings.MobileController.SteeringWheel, RCC_Settings.Instance.mobileController);
        Assert.Equal(selected, ColorOf("ControlsWheel"));
        Assert.False(RCC_Settings.Instance.useAutomaticGear);
        Assert.True(Active("GearUpButton"));
        Assert.Equal(RCC_Settings.Units.MPH, RCC_Settings.Instance.units);
        Run("click ControlsJoystick");
        Assert.Equal(RCC_Settings.MobileController.Joystick, RCC_Settings.Instance.mobileController);

        game = new Gameplay();
        Assert.Equal(RCC_Settings.MobileController.SteeringWheel, RCC_Settings.Instance.mobileController);
        Assert.Equal(selected, ColorOf("ControlsWheel"));
        Assert.Equal(selected, ColorOf("ManualGear"));
        Assert.True(Active("GearDownButton"));
        Assert.Equal(selected, ColorOf("UnitsMPH"));
        // Switching back to automatic hides GearUpButton again, so the gear buttons follow
        // useAutomaticGear both ways.
        Run("click AutomaticGear");
        Assert.True(RCC_Settings.Instance.useAutomaticGear);
        Assert.False(Active("GearUpButton"));
    }

    [Fact]
    public void GraphicsAndSoundSettingsAreSavedAndAppliedAgain()
    {
        // The High preset is expected to set quality level 5, skidmarks on, soft shadows and a far
        // clip plane of 500, all from one click.
        Run("click QualityHigh");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.True(game.Find<Toggle>("SkidmarksToggle").isOn);
        Assert.Equal(LightShadows.Soft, game.Find<Light>("DirectionalLight").shadows);
        Assert.Equal(500, game.Find<Camera>("MainCamera").farClipPlane);
        Run("slide ViewDistanceSlider 700", "toggle ShadowsToggle", "toggle ParticlesToggle", "slide VolumeSlider 0.3");
        Assert.Equal(700, game.Find<Camera>("MainCamera").farClipPlane);
        Assert.Equal(700, State.cameraViewDistance);
        Assert.Equal(LightShadows.None, game.Find<Light>("DirectionalLight").shadows);
        Assert.True(RCC_Settings.Instance.dontUseAnyParticleEffects);
        Assert.Equal(0.3f, AudioListener.volume);

        // Volume is set back to 1 before the reload, so the 0.3 read afterwards must come from the
        // saved setting. The far clip and the shadows, by contrast, are expected back at the High
        // preset values, not at the slider and toggle edits.
        AudioListener.volume = 1;
        game = new Gameplay();
        Assert.Equal((Color)new Color32(170, 0, 0, 255), ColorOf("QualityHigh"));
        Assert.Equal(500, game.Find<Camera>("MainCamera").farClipPlane);
        Assert.Equal(LightShadows.Soft, game.Find<Light>("DirectionalLight").shadows);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, game.Find<Slider>("VolumeSlider").value);
        // The Low preset turns particles off and skidmarks off, and gives a far clip plane of 150.
        Run("click QualityLow");
        Assert.False(game.Find<Toggle>("ParticlesToggle").isOn);
        Assert.True(RCC_Settings.Instance.dontUseSkidmarks);
        Assert.Equal(150, game.Find<Camera>("MainCamera").farClipPlane);
    }

    [Fact]
    public void PauseMenuShowsMoneyPlainAndGoldGrouped()
    {
        State.money = 50;
        State.gold = 1250;
        Run("click PauseButton");
        Assert.Equal("50", Text("MoneyText"));
        Assert.Equal("1,250", Text("GoldText"));
    }

    [Fact]
    public void PlayerCarIsRepairedAndReset()
    {
        Car.damage = 30;
        // Quaternion (0, 0, 1, 0) is a half turn about the z axis, which leaves the car on its
        // roof; ResetButton is expected to bring it back to identity with speed 0.
        Car.transform.rotation = new Quaternion(0, 0, 1, 0);
        Run("drive 50 0.1", "click RepairButton");
        Assert.Equal(0, Car.damage);
        Run("click ResetButton");
        Assert.Equal(Quaternion.identity, Car.transform.rotation);
        Assert.Equal(0, Car.speed);
    }

    [Fact]
    public void EscapeTogglesThePause()
    {
        // 36 km/h for 25 s is 250 m, shown as 0.25 KM against the 5.00 KM unlock distance.
        Run("drive 36 25", "key Escape");
        Assert.True(Active("PauseScreen"));
        Assert.False(Active("HUDPanel"));
        Assert.False(Active("ControllerButtons"));
        Assert.Equal("0.25 KM", Text("DistanceText"));
        Assert.Equal("0.25/5.00 KM", Text("UnlockDistanceText"));
        Assert.True(AudioListener.pause);
        // Pausing leaves timeScale at 0.0001, not at 0, and the assert pins that exact value.
        Assert.Equal(0.0001f, Time.timeScale);
        Run("key Escape");
        Assert.False(Active("PauseScreen"));
        Assert.True(Active("HUDPanel"));
        Assert.True(Active("ControllerButtons"));
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
        // PauseAudioListener on its own pauses audio without touching timeScale.
        PauseMenu.Instance.PauseAudioListener();
        Assert.True(AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CarIsUnlockedByDistance()
    {
        // 2500 m against the 5000 m goal gives 2.50/5.00 KM and a slider at 0.5. The unlock button
        // stays off until the goal is met.
        State.distanceTravelled = 2500;
        Run("click PauseButton");
        Assert.Equal("2.50/5.00 KM", Text("UnlockDistanceText"));
        Assert.Equal(0.5f, game.Find<Slider>("UnlockKmSlider").value);
        Assert.False(game.Find<Button>("UnlockCarButton").interactable);
        Assert.Equal("Car7", game.Find<Image>("UnlockCarImage").sprite.name);
        Run("click ResumeButton");
        State.distanceTravelled = 5000;
        Run("click PauseButton");
        Assert.Equal("Go to Garage to unlock!", Text("UnlockDistanceText"));
        Assert.Equal(Color.yellow, ColorOf("UnlockDistanceText"));
        Run("click UnlockCarButton");
        // After the unlock, a fresh scene is expected to have car 7, the one pictured as Car7, as
        // the active garage car.
        game = new Gameplay();
        Assert.Equal(7, State.activeGarageCar);
        State.distanceTravelled = 0;
        Run("click PauseButton");
        Assert.False(game.Find<Button>("UnlockCarButton").interactable);
        // With distance back at 0, the button starts off again; MakeButtonInteractable turns it on
        // whatever the distance.
        UnlockNewCarManager.Instance.MakeButtonInteractable();
        Assert.True(game.Find<Button>("UnlockCarButton").interactable);
    }

    [Fact]
    public void RefuelFillsTheBarShowsAnAdAndFillsTheTank()
    {
        // The engine is switched off first, so that engineRunning being true at the end shows that
        // completing the refuel restarted it.
        Car.engineRunning = false;
        Run("click FuelButton");
        Assert.True(Shown("FuelCanvas"));
        // The interstitial is expected between 0.46 s and 0.48 s after the click. At that point
        // the refuel bar equals 0.5 to three decimal places, which is what the third argument to
        // Assert.Equal sets.
        Run("click RefuelButton", "wait 0.46");
        Assert.Equal(0, Advertisements.Instance.interstitialsShown);
        Run("wait 0.02");
        Assert.Equal(1, Advertisements.Instance.interstitialsShown);
        Assert.Equal(0.5f, game.Find<Slider>("RefuelSlider").value, 3);
        // At 0.46 + 0.02 + 0.52 = 1.0 s after the click, the bar is full and the completed button
        // has replaced the refuel button.
        Run("wait 0.52");
        Assert.False(Active("RefuelButton"));
        Assert.True(Active("RefuelCompletedButton"));
        Run("click RefuelCompletedButton");
        Assert.Equal(60, Car.fuelTank);
        Assert.True(Car.engineRunning);
        Assert.False(Shown("FuelCanvas"));
        Assert.True(game.Find<Button>("RefuelButton").interactable);
    }

    [Fact]
    public void FloatingRewardTextMovesToItsEndAndHides()
    {
        // 12500 is grouped as 12,500 behind "+ $". After 2 s the text has risen to y 300 and
        // hidden itself; by 4 s the container and canvas are off, and the text is back at the
        // origin for the next reward.
        FloatingTextManager.Instance.ShowMoneyFloatingText(12500);
        Assert.Equal("+ $ 12,500", Text("FloatingText"));
        Assert.True(Shown("FloatingTextCanvas"));
        Run("wait 2");
        Assert.Equal(new Vector3(0, 300, 0), game.Find("FloatingText").transform.position);
        Assert.False(Active("FloatingText"));
        Run("wait 2");
        Assert.False(Active("FloatingTextContainer"));
        Assert.False(Shown("FloatingTextCanvas"));
        Assert.Equal(new Vector3(0, 0, 0), game.Find("FloatingText").transform.position);
        FloatingTextManager.Instance.ShowGoldFloatingText(40);
        Assert.Equal("+ 40 Gold", Text("FloatingText"));
    }

    [Fact]
    public void CheckpointCounterFollowsTheWaypoints()
    {
        // Entering Waypoint2 before Waypoint1 leaves the counter at 0 / 3, so an out-of-order
        // waypoint is not counted. The three in-order entries that follow read 2 / 3.
        Run("enter Waypoint2");
        Assert.Equal("0 / 3", Text("CheckpointsText"));
        Run("enter Waypoint1", "enter Waypoint2", "enter Waypoint3");
        Assert.Equal("2 / 3", Text("CheckpointsText"));
    }

    [Fact]
    public void SirenButtonOnlyForPoliceCarsTogglesSoundAndLights()
    {
        // The siren button is off before the restart and appears with garage car 39. Each click
        // then toggles the looping siren sound and both police lights together.
        Assert.False(Active("GirofarButton"));
        State.activeGarageCar = 39;
        SaveAndRestart();
        Run("click GirofarButton");
        Assert.True(game.Find<AudioSource>("GirofarSound").isPlaying);
        Assert.True(game.Find<AudioSource>("GirofarSound").loop);
        Assert.True(Active("PoliceLightRed") && Active("PoliceLightBlue"));
        Run("click GirofarButton");
        Assert.False(game.Find<AudioSource>("GirofarSound").isPlaying);
        Assert.False(Active("PoliceLightRed") || Active("PoliceLightBlue"));
    }

    [Fact]
    public void SpeedTrapPassesAtTheTargetAndFailsBelowIt()
    {
        Assert.Equal("Target speed: 100 KMH", Text("SpeedTrap1TargetText"));
        Assert.Equal("$ 500", Text("SpeedTrap1RewardText"));
        Assert.Equal(Quaternion.LookRotation(new Vector3(0, -5, 210)), game.Find("SpeedTrap1").transform.rotation);
        // SpeedTrap2 is entered at 149 KMH and is expected to fail, so, going by the test's name,
        // its target lies above 149. SpeedTrap1, entered at exactly its 100 target, passes, closes
        // the fail panel and turns itself off.
        Run("drive 149 0.1", "enter SpeedTrap2");
        Assert.True(Active("FailPanel"));
        Assert.Equal("149 KMH", Text("FailSpeedText"));
        Run("drive 100 0.1", "enter SpeedTrap1");
        Assert.True(Active("SuccessPanel"));
        Assert.False(Active("FailPanel"));
        Assert.False(Active("SpeedTrap1"));
    }

    [Fact]
    public void SpeedTrapRewardIsClaimedAndTheTrapStaysDone()
    {
        // Time stops at 0 while the success panel is up and returns to 1 on claim. The reward
        // reads a plain "500" in the panel but "+ $ 500" in the floating text.
        Run("drive 120 0.1", "enter SpeedTrap1");
        Assert.Equal("120 KMH", Text("SuccessSpeedText"));
        Assert.Equal("500", Text("RewardMoneyText"));
        Assert.Equal(0, Time.timeScale);
        Run("click ClaimButton");
        Assert.Equal(500, State.money);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("SpeedTrapCanvas"));
        Assert.Equal("+ $ 500", Text("FloatingText"));
        // After the reload, only the finished trap stays off.
        game = new Gameplay();
        Assert.False(Active("SpeedTrap1"));
        Assert.True(Active("SpeedTrap2"));
    }

    [Fact]
    public void RacerMissionIsOfferedAtItsStart()
    {
        Run("wait 0.1");
        Assert.Equal(Quaternion.LookRotation(new Vector3(0, 0, -110)), game.Find("RacerStart1").transform.rotation);
        Run("enter RacerStart1");
        Assert.True(Shown("RacerCanvas"));
        Assert.True(Active("StartMissionContainer"));
        Assert.Equal("Racer Mission 1", Text("MissionTitleText"));
        Assert.Equal("1,500", Text("MissionRewardText"));
        // After the exit, the canvas is still shown at 1.9 s and gone by 2.0 s, so it closes about
        // two seconds after the player leaves the start.
        Run("exit RacerStart1", "wait 1.9");
        Assert.True(Shown("RacerCanvas"));
        Run("wait 0.1");
        Assert.False(Shown("RacerCanvas"));
        // Starting from RacerStart2 turns on RacerMission2, while mission 1's FinishLine1 stays
        // off.
        Run("enter RacerStart2", "click StartMissionButton");
        Assert.True(Active("RacerMission2"));
        Assert.False(Active("FinishLine1"));
    }

    [Fact]
    public void RaceStartsWithTheCinematicAndTheCountdown()
    {
        // Starting the mission puts the player at (0, 0, 300) and the AI racer 5 units to its
        // side, with both cars locked. The cinematic camera runs and the HUD stays hidden until
        // the countdown button is pressed.
        Run("enter RacerStart1", "click StartMissionButton");
        RCC_CarControllerV3 racer = game.Find<RCC_CarControllerV3>("AIRacer1");
        Assert.Equal(new Vector3(0, 0, 300), Car.transform.position);
        Assert.Equal(new Vector3(5, 0, 300), racer.transform.position);
        Assert.False(Car.canControl || racer.canControl);
        Assert.Same(game.Find<RCC_AIWaypointsContainer>("Route1"), game.Find<RCC_AICarController>("AIRacer1").waypointsContainer);
        Assert.True(Active("CinematicCamera") && game.Find<RCC_CinematicCamera>("CinematicCamera").enabled);
        Assert.False(Active("HUDPanel") || Active("AllRacersStarters"));
        Run("click StartCountdownButton");
        Assert.Equal("3", Text("CountdownText"));
        Assert.False(Active("CinematicCamera"));
        Assert.True(Active("HUDPanel"));
        // The countdown drops one each second from 3. At 3 s it reads 0 and the racer's engine
        // runs, but neither car gets control until "Go!!!" at 4 s, and the panel is gone by 7 s.
        Run("wait 1");
        Assert.Equal("2", Text("CountdownText"));
        Run("wait 2");
        Assert.Equal("0", Text("CountdownText"));
        Assert.True(racer.engineRunning);
        Assert.False(Car.canControl);
        Run("wait 1");
        Assert.Equal("Go!!!", Text("CountdownText"));
        Assert.Equal(Color.green, ColorOf("CountdownText"));
        Assert.True(Car.canControl && racer.canControl);
        Assert.True(Active("QuitButton"));
        Run("wait 3");
        Assert.False(Active("CountdownPanel"));
    }

    [Fact]
    public void PlayerFinishingFirstOpensTheSuccessPanel()
    {
        StartRace();
        // Crossing FinishLine1 offers the reward with time stopped at 0 and the quit button
        // hidden.
        Run("enter FinishLine1");
        Assert.True(Active("FinishMissionContainer"));
        Assert.True(Shown("RacerCanvas"));
        Assert.Equal("1,500", Text("FinishRewardText"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Active("QuitButton"));
    }

    [Fact]
    public void RaceRewardIsClaimedAndTheMissionStaysDone()
    {
        StartRace();
        // Claiming pays 1500 and marks racer mission index 0 (titled "Racer Mission 1") as done. A
        // fresh scene then keeps RacerStart1 off and RacerStart2 on.
        Run("enter FinishLine1", "click ClaimRewardButton");
        Assert.Equal(1500, State.money);
        Assert.True(SaveManager.Instance.IsRacerMissionCompleted(0));
        Assert.False(Active("RacerStart1") || Active("AIRacer1"));
        Assert.True(Active("AllRacersStarters"));
        Assert.Equal(1, Time.timeScale);
        game = new Gameplay();
        Assert.False(Active("RacerStart1"));
        Assert.True(Active("RacerStart2"));
    }

    [Fact]
    public void QuitRaceBringsBackEveryStarter()
    {
        StartRace();
        // Quitting mid-race turns off the mission, its AI racer and the quit button, brings back
        // every group of starters and sets timeScale back to 1.
        Run("click QuitButton");
        Assert.False(Active("QuitButton") || Active("AIRacer1") || Active("RacerMission1"));
        Assert.True(Active("RacerStart1") && Active("AllRacersStarters") && Active("AllCheckpointsStarters") && Active("AllSpeedtrapStarters"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DoubleRewardWithoutInternetOpensTheUnavailableWindow()
    {
        // With the network off, the double claim opens the unavailable window with time stopped.
        // After closing it, the single claim still pays only 500.
        Run("net off", "drive 120 0.1", "enter SpeedTrap1", "click ClaimX2Button");
        Assert.True(Shown("NoVideoCanvas"));
        Assert.Equal(0, Time.timeScale);
        Run("click NoVideoOKButton");
        Assert.False(Shown("NoVideoCanvas"));
        Run("click ClaimButton");
        Assert.Equal(500, State.money);
    }

    [Fact]
    public void WastedCubeShowsItsPanelAndPausesOnce()
    {
        Run("enter WastedCube");
        Assert.True(Active("WastedPanel"));
        Assert.True(PauseMenu.Instance.isPaused);
        // After closing the panel and resuming, leaving and re-entering the cube is expected
        // neither to show the panel nor to pause again.
        Run("click WastedCloseButton", "click ResumeButton", "exit WastedCube", "enter WastedCube");
        Assert.False(Active("WastedPanel"));
        Assert.False(PauseMenu.Instance.isPaused);
    }
}
