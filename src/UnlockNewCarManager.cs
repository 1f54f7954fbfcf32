/*
 * Tracks the next car that unlocks by distance driven and shows progress toward it on the pause
 * menu. UpdateCarToUnlock works out the index, then draws the sprite, the progress text and the
 * slider, and enables the button once the car's cost is reached.
 * GoToGarageMakeActiveKmCarYouUnlocked then stores that car as the active garage car and saves, so
 * it depends on UpdateCarToUnlock having set the index first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockNewCarManager : MonoBehaviour {

    [Header("Car that are unlockable with KM IDs - same as in Garage")]
    public int[] garageCarID;

    [Header("Car Prices in KM - same as in Garage")]
    public int[] carCostKm;

    [Header("UI Buttons on Pause Menu")]
    public Button carButton;

    [Header("Icons")]
    public Image carImage;
    public Sprite[] carSprites;

    [Header("UI Elements")]
    public Slider kmSlider;
    public Text distanceT;


    [Header("Current Car to Unlock ID")]
    private int currCarToUnlock;

    public static UnlockNewCarManager Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateCarToUnlock ();
    }

    public void UpdateCarToUnlock()
    {
        // Starts from the saved index and moves past any already owned cars, saving each step so
        // later calls resume there. Once every car is owned, the button is turned off and the panel
        // is left as it was.
        currCarToUnlock = SaveManager.Instance.state.currentCarToUnlockWithKm;

        Debug.Log ("00000    currCarToUnlock = " + currCarToUnlock);

        // garageCarID, carSprites and carCostKm must line up by index.
        while (currCarToUnlock < garageCarID.Length && SaveManager.Instance.IsCarOwned (garageCarID [currCarToUnlock])) {
            currCarToUnlock++;
            Debug.Log ("11111    currCarToUnlock = " + currCarToUnlock);
            SaveManager.Instance.NextCarToUnlockWithKm (currCarToUnlock);
        }
        if (currCarToUnlock >= garageCarID.Length) {
            carButton.interactable = false;
            return;
        }

        carImage.sprite = carSprites [currCarToUnlock];

        // Only unit values 0 and 1 update the text, slider and button; any other value leaves them
        // as they were.
        if (SaveManager.Instance.state.distanceUnits == 0)
        {

            // distanceTravelled is divided by 1000 to compare with the km cost: 2500 travelled
            // against a cost of 5 shows "2.50/5.00 KM" and fills the slider to 0.5.
            distanceT.text = (SaveManager.Instance.state.distanceTravelled / 1000f).ToString ("f2") + "/" + carCostKm [currCarToUnlock].ToString ("f2") + " KM";

            kmSlider.value = SaveManager.Instance.state.distanceTravelled / 1000f / carCostKm [currCarToUnlock];
            if (SaveManager.Instance.state.distanceTravelled / 1000f >= carCostKm [currCarToUnlock]) {
                carButton.interactable = true;
                distanceT.text = "Go to Garage to unlock!";
                distanceT.color = Color.yellow;
            } else {
                carButton.interactable = false;
                distanceT.color = Color.white;
            }
        }
        else if (SaveManager.Instance.state.distanceUnits == 1)
        {

            // The 0.62 factor scales both sides, so the slider ratio and the unlock threshold
            // match the km branch and only the text differs: 2500 against 5 reads "1.55/3.10 mi".
            distanceT.text = (SaveManager.Instance.state.distanceTravelled / 1000f * 0.62f).ToString ("f2") + "/" + (carCostKm [currCarToUnlock] * 0.62f).ToString ("f2") + " mi";

            kmSlider.value = SaveManager.Instance.state.distanceTravelled / 1000f * 0.62f / (carCostKm [currCarToUnlock] * 0.62f);
            if (SaveManager.Instance.state.distanceTravelled / 1000f * 0.62f >= carCostKm [currCarToUnlock] * 0.62f) {
                carButton.interactable = true;
                distanceT.text = "Go to Garage to unlock!";
                distanceT.color = Color.yellow;
            } else {
                carButton.interactable = false;
                distanceT.color = Color.white;
            }
        }
    }

    public void GoToGarageMakeActiveKmCarYouUnlocked()
    {
        SaveManager.Instance.state.activeGarageCar = garageCarID [currCarToUnlock];
        SaveManager.Instance.Save();
    }

    /// <summary>
    /// Enables the button without checking distance; the next UpdateCarToUnlock call may set it
    /// back from the progress.
    /// </summary>
    public void MakeButtonInteractable()
    {
        if (carButton.interactable == false) {
            carButton.interactable = true;
        }
    }
}
