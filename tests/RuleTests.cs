/*
 * Checks gameplay rules by driving a fresh scene with text commands and then asserting on HUD
 * text, colours, the save state and Time.timeScale. Each test first changes fields on the state,
 * the car or the ad stub, and then calls Run so that the scene reacts to them. Because the base
 * class rebuilds the scene and clears PlayerPrefs for every test, no state carries over from one
 * test to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void NoDistanceIsCountedInTheAirNorInTheGarage()
    {
        // While the wheels are off the ground, driving adds nothing. Once they are grounded, 36
        // km/h for 1 s gives 36 / 3.6 = 10 m, so the range allows a small timing error.
        game.Find<WheelCollider>("PlayerCar").isGrounded = false;
        Run("drive 36 1");
        Assert.Equal(0, State.distanceTravelled);
        game.Find<WheelCollider>("PlayerCar").isGrounded = true;
        Run("drive 36 1");
        Assert.InRange(State.distanceTravelled, 9.9f, 10.1f);

        // The distance is reset to 0 after the scene changes, so any metres counted while driving
        // in the Garage scene would show up in the assertion.
        game = new Gameplay("Garage");
        State.distanceTravelled = 0;
        Run("drive 36 6");
        Assert.Equal(0, State.distanceTravelled);
    }

    [Fact]
    public void GearShowsReverseAndNeutralAndTheHudFreezesWithoutControl()
    {
        // Setting the direction to -1 shows "R", and the neutral flag then takes over with "N".
        // After control is removed, the HUD keeps the speed of 20 from the earlier drive instead
        // of showing 90.
        Car.direction = -1;
        Run("drive 20 0.1");
        Assert.Equal("R", Text("GearText"));
        Car.NGear = true;
        Run("wait 0.02");
        Assert.Equal("N", Text("GearText"));
        Car.SetCanControl(false);
        Car.NGear = false;
        Car.speed = 90;
        Run("wait 0.02");
        Assert.Equal("20", Text("SpeedText"));
        Assert.Equal("N", Text("GearText"));
    }

    [Fact]
    public void DistancesAndSpeedsShowInMilesWhenChosen()
    {
        // The scene is rebuilt after the unit is chosen, so its texts show miles from the start.
        // 2500 m shows as 1.55 mi, against a 3.10 mi unlock target.
        Run("click UnitsMPH");
        game = new Gameplay();
        Assert.Equal("Target speed: 62 MPH", Text("SpeedTrap1TargetText"));
        State.distanceTravelled = 2500;
        Run("click PauseButton");
        Assert.Equal("1.55 MI", Text("DistanceText"));
        Assert.Equal("1.55/3.10 mi", Text("UnlockDistanceText"));
        Run("click ResumeButton", "drive 80 0.1", "enter SpeedTrap1");
        Assert.Equal("50 MPH", Text("FailSpeedText"));
        // After 3 s the fail panel switches from the car's speed to the required speed, so its
        // value changes from 50 to 62 MPH.
        Run("wait 3");
        Assert.Equal("62 MPH", Text("FailSpeedText"));
        Run("drive 120 0.1", "enter SpeedTrap1");
        Assert.Equal("74 MPH", Text("SuccessSpeedText"));
    }

    [Fact]
    public void OwnedCarsAreSkippedForTheNextUnlock()
    {
        // Cars 7 and 18 are owned, so the next car to unlock is Car41, at index 2. The next 50.00
        // KM is counted for that car.
        State.carsOwned.AddRange(new[] { 7, 18 });
        Run("click PauseButton");
        Assert.Equal("Car41", game.Find<Image>("UnlockCarImage").sprite.name);
        Assert.Equal("0.00/50.00 KM", Text("UnlockDistanceText"));
        Assert.Equal(2, State.currentCarToUnlockWithKm);
        State.distanceTravelled = 50000;
        Run("click ResumeButton", "click PauseButton", "click ResumeButton");
        // Once Car41 is owned as well, the pause screen still opens, but its unlock button cannot
        // be pressed.
        State.carsOwned.Add(41);
        Run("click PauseButton");
        Assert.True(Active("PauseScreen"));
        Assert.False(game.Find<Button>("UnlockCarButton").interactable);
    }

    [Fact]
    public void RefuelPanelIsSkippedOnlyWhenNoAdsWasBought()
    {
        // A value of 3 skips the refuel panel and fills the tank straight to 60. A value of 1
        // shows the panel again, and no interstitial is counted.
        State.userPurchasedNoAds = 3;
        Run("click FuelButton");
        Assert.False(Shown("FuelCanvas"));
        Assert.Equal(60, Car.fuelTank);
        State.userPurchasedNoAds = 1;
        Run("click FuelButton");
        Assert.True(Shown("FuelCanvas"));
        Assert.Equal(0, Advertisements.Instance.interstitialsShown);
    }

    [Fact]
    public void FailedSpeedTrapShowsTheCarSpeedOnRedThenTheRequiredSpeedOnBlack()
    {
        // Driving 80 km/h misses the 100 km/h target. The red phase lasts 3 s, and the canvas
        // closes 3 s after the switch to black. The trap stays active so it can be tried again.
        Run("drive 80 0.1", "enter SpeedTrap1");
        Assert.Equal("CAMERA SPEED:", Text("CameraText"));
        Assert.Equal((Color)new Color32(255, 0, 0, 150), ColorOf("FailPanel"));
        Assert.Equal("80 KMH", Text("FailSpeedText"));
        Assert.True(Shown("SpeedTrapCanvas"));
        Run("wait 2.9");
        Assert.Equal("80 KMH", Text("FailSpeedText"));
        Run("wait 0.1");
        Assert.Equal("REQUIRED SPEED:", Text("CameraText"));
        Assert.Equal(Color.green, ColorOf("CameraText"));
        Assert.Equal((Color)new Color32(0, 0, 0, 150), ColorOf("FailPanel"));
        Assert.Equal("100 KMH", Text("FailSpeedText"));
        Run("wait 2.9");
        Assert.True(Shown("SpeedTrapCanvas"));
        Run("wait 0.1");
        Assert.False(Shown("SpeedTrapCanvas"));
        Assert.True(Active("SpeedTrap1"));
    }

    [Fact]
    public void AchievementShowsOnceEveryTrapIsDone()
    {
        // Trap 1 is claimed normally and trap 2 with a doubled reward, which adds up to 2500. The
        // achievement panel appears only after the second trap, and the game is not left paused.
        Run("drive 120 0.1", "enter SpeedTrap1", "click ClaimButton");
        Assert.False(Active("AchievementPanel"));
        Run("drive 150 0.1", "enter SpeedTrap2", "click ClaimX2Button");
        Assert.True(Active("AchievementPanel"));
        Assert.Equal(500 + 2000, State.money);
        Assert.Equal(1, Time.timeScale);
        Run("click AchievementCloseButton");
        Assert.False(Active("AchievementPanel"));
    }

    [Fact]
    public void VideoNotWatchedToTheEndChangesNothing()
    {
        Advertisements.Instance.rewardVideoWatchedToEnd = false;
        // If the video is not watched to the end, no money is paid, the game stays paused at time
        // scale 0 and the trap canvas stays open.
        Run("drive 120 0.1", "enter SpeedTrap1", "click ClaimX2Button");
        Assert.Equal(0, State.money);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("SpeedTrapCanvas"));
        Assert.False(Shown("NoVideoCanvas"));
    }

    [Fact]
    public void RaceDoubleRewardNeedsAReadyVideo()
    {
        Advertisements.Instance.rewardVideoReady = false;
        StartRace();
        // With no video ready, the no-video canvas appears and nothing is paid. After OK, a ready
        // video pays 3000 and marks mission 0 as completed.
        Run("enter FinishLine1", "click ClaimDoubleRewardButton");
        Assert.True(Shown("NoVideoCanvas"));
        Assert.Equal(0, State.money);
        Assert.True(Active("FinishMissionContainer"));
        Advertisements.Instance.rewardVideoReady = true;
        Run("click NoVideoOKButton", "click ClaimDoubleRewardButton");
        Assert.Equal(3000, State.money);
        Assert.True(SaveManager.Instance.IsRacerMissionCompleted(0));
        Assert.False(Shown("RacerCanvas"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RacerFinishingFirstFailsTheMissionAndCloseBringsItBack()
    {
        StartRace();
        // An AI racer reaching the line first pauses the game and removes the finish line.
        // Pressing Close restores the start point and pays nothing.
        Run("enter FinishLine1 AIRacer1");
        Assert.True(Active("FinishMissionContainerFail"));
        Assert.False(Active("FinishLine1"));
        Assert.Equal(0, Time.timeScale);
        Run("click CloseButton");
        Assert.False(Active("FinishMissionContainerFail") || Active("RacerMission1") || Active("AIRacer1"));
        Assert.True(Active("RacerStart1"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, State.money);
    }

    [Fact]
    public void SavedStatesAreKeptWhenTheCountChanges()
    {
        // The one-entry array is padded to two entries and the three-entry array is cut down to
        // two. Because entries of 3 are kept, the first start points stay hidden and the second
        // ones are shown.
        State.racerMission = new[] { 3 };
        State.speedTrapChallenge = new[] { 3, 0, 3 };
        SaveAndRestart();
        Assert.Equal(new[] { 3, 0 }, State.racerMission);
        Assert.Equal(new[] { 3, 0 }, State.speedTrapChallenge);
        Assert.False(Active("RacerStart1") || Active("SpeedTrap1"));
        Assert.True(Active("RacerStart2") && Active("SpeedTrap2"));
    }
}
