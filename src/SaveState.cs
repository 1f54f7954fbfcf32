using System.Collections.Generic;

/// <summary>
/// The player's saved progress. A new state is all zeros and owns no car. A racer mission or speed
/// trap that is done holds 3, as every "initialized" flag does once its array is built.
/// </summary>
public class SaveState
{
    public int userPurchasedNoAds;          // 3: no ads bought
    public float distanceTravelled;         // metres
    public int racerMissionsInitialized;
    public int[] racerMission;
    public int speedTrapsInitialized;
    public int[] speedTrapChallenge;
    public int speedTrapsCompletedTotal;
    public int distanceUnits;
    public int activeGarageCar;
    public int levelSelectedInGarage;
    public int currentCarToUnlockWithKm;
    public int carControls;
    public int qualityGraphics;
    public int transmissionType;
    public float cameraViewDistance;
    public int money;
    public int gold;
    public List<int> carsOwned = new List<int>();
}
