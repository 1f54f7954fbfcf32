/*
 * Holds the player's SaveState as one reachable instance. When Awake runs, it reads that state as
 * XML from the "save" PlayerPrefs key, or starts a new one if the key is absent. Save writes the
 * whole state back as XML. Each preference and completion method changes its fields and then calls
 * Save at once. The completion queries compare array entries with the completed mark.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the SaveState in one PlayerPrefs key: read in Awake, written back whole by Save.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance { get; set; }
    public SaveState state;

    const string saveKey = "save";
    /// <summary>
    /// The mark for a finished racer mission or speed trap; any other value reads as not done.
    /// </summary>
    const int completed = 3;
    static readonly XmlSerializer serializer = new XmlSerializer(typeof(SaveState));

    void Awake()
    {
        Instance = this;

        if (PlayerPrefs.HasKey(saveKey))
        {
            state = (SaveState)serializer.Deserialize(new StringReader(PlayerPrefs.GetString(saveKey)));
        }
        else
        {
            state = new SaveState();
        }
    }

    public void Save()
    {
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, state);
        PlayerPrefs.SetString(saveKey, writer.ToString());
    }

    public bool IsRacerMissionCompleted(int index)
    {
        // A fresh SaveState leaves racerMission null, so the array must be built before this is
        // called.
        return state.racerMission[index] == completed;
    }

    public bool IsSpeedTrapChallengeCompleted(int index)
    {
        return state.speedTrapChallenge[index] == completed;
    }

    public void RacerMissionCompleted(int reward, int missionId)
    {
        state.money += reward;
        state.racerMission[missionId] = completed;
        Save();
    }

    public void SpeedTrapChallengeCompleted(int reward, int speedTrapId)
    {
        state.money += reward;
        state.speedTrapChallenge[speedTrapId] = completed;
        // The total goes up on every call, so completing the same trap twice counts twice.
        state.speedTrapsCompletedTotal++;
        Save();
    }

    public bool IsCarOwned(int carId)
    {
        return state.carsOwned.Contains(carId);
    }

    public void NextCarToUnlockWithKm(int index)
    {
        state.currentCarToUnlockWithKm = index;
        Save();
    }

    public void PlayerPreferenceCarControls(int index)
    {
        state.carControls = index;
        Save();
    }

    public void PlayerPreferenceTransmissionType(int index)
    {
        state.transmissionType = index;
        Save();
    }

    public void PlayerPreferenceDistanceUnits(int index)
    {
        state.distanceUnits = index;
        Save();
    }

    public void PlayerPreferenceGraphicsQuality(int index)
    {
        state.qualityGraphics = index;
        Save();
    }

    public void PlayerPreferenceCameraViewDistance(float distance)
    {
        state.cameraViewDistance = distance;
        Save();
    }
}
