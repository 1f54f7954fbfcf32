/*
 * Runs a refuel panel: pressing refuel starts a one-second slider fill in Update and schedules an
 * interstitial ad half a second later, and once the slider reaches 1 the start button gives way to
 * the completed button. That button's handler fills the active vehicle's tank, resets the panel
 * and restarts the engine. ShowFuelPanel skips the panel and refuels at once when the saved no-ads
 * value equals 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuelManager : MonoBehaviour
{
    [HeaderAttribute("Canvas player controls")]
    public GameObject fuelCanvas;
    public Slider fuelSlider;
    public Button startRefuelButton;
    public Button refuelCompleted;
    public bool startFueling;
    private float totalSliderTime = 0;
    public static FuelManager Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        fuelSlider.value = 0;
        refuelCompleted.gameObject.SetActive(false);
    }

    void Update()
    {
        if (startFueling == true)
        {
            fuelSlider.value = 0;
            totalSliderTime += Time.deltaTime;
            // Lerp clamps its factor, so the slider tracks elapsed seconds: after 0.25 s it reads
            // 0.25, and from 1 s on it stays at 1.
            fuelSlider.value = Mathf.Lerp(0, 1, totalSliderTime / 1f);
        }

        if (fuelSlider.value >= 1f && startFueling == true)
        {
            // Clearing the flag makes this swap run once per refuel.
            startFueling = false;
            startRefuelButton.gameObject.SetActive(false);
            refuelCompleted.gameObject.SetActive(true);
        }
    }
    public void ShowFuelPanel()
    {
        if (SaveManager.Instance.state.userPurchasedNoAds != 3)
        {
            fuelCanvas.GetComponent<Canvas>().enabled = true;
        }
        else
        {
            OnButtonClickRefuelCompleted();
        }
    }
    public void OnButtonClickRefuelCar()
    {
        totalSliderTime = 0;
        startFueling = true;
        // Stays disabled until the completed handler re-enables it.
        startRefuelButton.interactable = false;
        StartCoroutine(ShowAds());

    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(.5f);
        AdManagerGameplay.Instance.ShowInterstitial();
    }
    public void OnButtonClickRefuelCompleted()
    {
        RCC_SceneManager.Instance.activePlayerVehicle.fuelTank = RCC_SceneManager.Instance.activePlayerVehicle.fuelTankCapacity;
        fuelCanvas.GetComponent<Canvas>().enabled = false;
        fuelSlider.value = 0;
        refuelCompleted.gameObject.SetActive(false);
        startRefuelButton.gameObject.SetActive(true);
        startRefuelButton.interactable = true;
        RCC_SceneManager.Instance.activePlayerVehicle.StartEngine();
    }
}
