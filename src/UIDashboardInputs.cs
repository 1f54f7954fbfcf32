using UnityEngine;
using UnityEngine.UI;

//A class for handling HUD, canvas buttons, and more. Here's a summarized description for some of the functions:
//GetValues: Gets values from the RCC Car, such as RPM, speed, NOS, gear, and fuel level, and displays them on the UI.
//SetMobileController: Sets the active mobile controller to the specified index value.
//SetUnits: Sets the unit of measurement for speed, either KMH or MPH.
//ResetCar: Resets the current car on which the player is playing.
//RepairCar: Instantly repairs the current car.
public class UIDashboardInputs : MonoBehaviour {


    RCC_Settings RCCSettingsInstance;

    public static UIDashboardInputs Instance { get; set; }

    #region HUD Panel and Car Stats Panel
    [Header ("Canvas > HUD Panel")]
    //The component that is holding the RPM image of the HUD Panel
    public Image AccelerationImage;

    //The component that is holding the Gear number of the HUD Panel
    public Text GearLabel;

    //The component that is holding the KMH/MPH text number of the HUD Panel
    public Text SpeedLabel;

    //The component that is holding the KMH UI text of the HUD Panel
    public Text KMHLabel;

    [Header ("NOS")]
    //The NOS button GameObject which is gonna be enabled/disabled whenever the car has NOS Container or not.
    public GameObject nosButton;

    //The component that is holding the NOS image of the HUD Panel
    public Image nosFillImage;
    #endregion

    #region Canvas > HUD Panel | Fuel Button
    [Header ("Canvas > HUD Panel | Fuel")]
    //The component that is holding the fuel slider of the HUD Panel
    public Slider fuelSlider;
    #endregion

    #region CANVAS > Pause Menu | Money/Gold UI
    [Header ("Canvas > Pause Menu | Player Money/Gold")]
    //Canvas > Pause Menu > Bottom Container | Total Money/Gold UI texts
    public Text totalMoneyTextUI;
    public Text totalGoldTextUI;
    #endregion

    #region Canvas > Pause Menu | Player Preference Car Control
    [Header ("Canvas > Pause Menu | Player Preference Car Control")]
    //Toggle for setting car control (Touch/Steering Wheel/Tilt(Accelerometer)) in Canvas > Pause Menu "Controls" setting
    public Image controls0;
    public Image controls1;
    public Image controls2;
    #endregion

    #region Canvas > Pause Menu | Graphic Quality Controller
    [Header ("Graphics Quality")]
    //Toggle for setting graphic quality settings (Low/Medium/High) in Canvas > Pause Menu "Graphics" setting
    public Image qualityLow;
    public Image qualityMedium;
    public Image qualityHigh;
    #endregion

    #region Canvas > Pause Menu | Volumes
    [Header ("Canvas > Pause Menu | Volume")]
    public Slider volumeSlider;
    #endregion

    #region Canvas > Pause Menu | Distance Slider
    [Header ("Canvas > Pause Menu | Distance")]
    //Camera range in Canvas > Pause Menu "Graphics" setting
    public Slider viewDistanceSlider;
    #endregion

    #region Canvas > Pause Menu | Toggle Controller
    [Header ("Canvas > Pause Menu | Toggles")]
    //Particle effect toggle in Canvas > Pause Menu "Graphics"
    public Toggle particlesToggle;

    //Skidmarks toggle in Canvas > Pause Menu "Graphics"
    public Toggle skidmarksToggle;

    public Toggle shadowsToggle;
    #endregion

    #region Canvas > Pause Menu | Car Gear transmissions buttons
    [Header ("Canvas > Pause Menu | Gear Shifting")]
    public Image automaticGear;
    public Image manualGear;
    #endregion

    #region Canvas > Controller Buttons | Gear Up/Down Buttons
    [Header ("Canvas > Controller Buttons | Gear Up/Down Buttons")]
    //Gear Up/Down buttons in Canvas > Controller Buttons
    public Button gearUpButton;
    public Button gearDownButton;
    #endregion

    #region Canvas > Pause Menu | Car Speed Units
    [Header ("Canvas > Pause Menu | Gear Shifting")]
    public Image kmhButton;
    public Image mphButton;
    #endregion

    #region MainCamera and Directional Light from the scene
    [Header ("MainCameraFrom Scene")]
    public Camera MainCamera;
    [Header ("Directional Light from Scene")]
    public Light directionalLight;
    #endregion

    #region Runtimes
    //Runtime values from the current car
    internal float KMH, Gear;
    internal int direction = 1;
    internal bool changingGear, NGear;
    #endregion

    /// <summary>
    /// Lazily caches RCC_Settings.Instance on first read, so the settings asset is not looked up
    /// again every frame from LateUpdate.
    /// </summary>
    RCC_Settings RCCSettings { get { if (RCCSettingsInstance == null) { RCCSettingsInstance = RCC_Settings.Instance; } return RCCSettingsInstance; } }

    private void Awake () {
        // Last instance to wake wins; with two dashboards in a scene, Instance points at whichever
        // ran Awake later.
        Instance = this;
    }

    void Start () {
        // Saved control index is re-applied through SetMobileController, which also saves it
        // again; a stored value outside 0 to 2 leaves the controller and highlight untouched.
        if (SaveManager.Instance.state.carControls == 0)
            SetMobileController (0);
        else if (SaveManager.Instance.state.carControls == 1)
            SetMobileController (1);
        else if (SaveManager.Instance.state.carControls == 2)
            SetMobileController (2);

        // Only 0, 2 and 5 are valid saved quality levels, matching the three cases in
        // SetGraphicsQuality; any other stored value applies nothing.
        if (SaveManager.Instance.state.qualityGraphics == 0)
            SetGraphicsQuality (0);
        else if (SaveManager.Instance.state.qualityGraphics == 2)
            SetGraphicsQuality (2);
        else if (SaveManager.Instance.state.qualityGraphics == 5)
            SetGraphicsQuality (5);

        // Stored transmission 0 means automatic and 1 means manual; this also hides or shows the
        // gear up and down buttons.
        if (SaveManager.Instance.state.transmissionType == 0)
            SetAutomaticTransmission(0);
        else if (SaveManager.Instance.state.transmissionType == 1)
            SetAutomaticTransmission(1);

        // Stored units 0 means KMH and 1 means MPH, the same indices SetUnits takes.
        if (SaveManager.Instance.state.distanceUnits == 0)
            SetUnits (0);
        else if (SaveManager.Instance.state.distanceUnits == 1)
            SetUnits (1);


        UpdateMoneyText ();


        // The saved volume is pushed to AudioListener before the slider, so the slider shows the
        // applied value; with no key the slider just mirrors the current listener volume.
        if (PlayerPrefs.HasKey ("VolumeSlider")) {
            AudioListener.volume = PlayerPrefs.GetFloat ("VolumeSlider");
            volumeSlider.value = AudioListener.volume;
        }
        else
            volumeSlider.value = AudioListener.volume;
    }

    private void Update () {


        GetValues ();


    }

    void GetValues () {

        // Nothing is read while there is no player car, and the HUD keeps its last values.
        if (!RCC_SceneManager.Instance.activePlayerVehicle)
            return;

        // A car that cannot be controlled, or is driven by an external controller, freezes the HUD
        // on its last values.
        if (!RCC_SceneManager.Instance.activePlayerVehicle.canControl || RCC_SceneManager.Instance.activePlayerVehicle.externalController)
            return;

        //Getting Car Stats
        AccelerationImage.fillAmount = RCC_SceneManager.Instance.activePlayerVehicle.engineRPM / 7000;

        // Speed is stored as read; LateUpdate converts it to MPH only for display.
        KMH = RCC_SceneManager.Instance.activePlayerVehicle.speed;

        direction = RCC_SceneManager.Instance.activePlayerVehicle.direction;
        Gear = RCC_SceneManager.Instance.activePlayerVehicle.currentGear;
        changingGear = RCC_SceneManager.Instance.activePlayerVehicle.changingGear;
        NGear = RCC_SceneManager.Instance.activePlayerVehicle.NGear;

        //Assigning NOS to image
        if (nosFillImage)
            nosFillImage.fillAmount = RCC_SceneManager.Instance.activePlayerVehicle.NoS / 100;

        //Assigning fuelamount to image
        if (fuelSlider) {
            // Fill is tank over capacity, so 30 of 60 litres gives 0.5; a zero capacity gives a
            // division by zero instead of a fraction.
            fuelSlider.value = RCC_SceneManager.Instance.activePlayerVehicle.fuelTank / RCC_SceneManager.Instance.activePlayerVehicle.fuelTankCapacity;
        }
    }


    private void LateUpdate () {


        // Runs after GetValues in Update, so labels show the values read this frame.
        if (RCC_SceneManager.Instance.activePlayerVehicle) {
            //Converting KMH to MPH
            if (KMHLabel && SpeedLabel) {

                // KMH is displayed as is; any other unit is treated as MPH by multiplying by 0.62,
                // so 100 km/h shows as 62.
                if (RCCSettings.units == RCC_Settings.Units.KMH) {

                    SpeedLabel.text = KMH.ToString ("0");

                    KMHLabel.text = "KMH";
                } else {
                    SpeedLabel.text = (KMH * 0.62f).ToString ("0");

                    KMHLabel.text = "MPH";
                }
            }

            //Setting Gear Shift
            if (GearLabel) {
                // Neutral or a gear change in progress shows N; otherwise forward gears show
                // one-based, so currentGear 0 reads as 1, and reverse shows R.
                if (!NGear && !changingGear)
                    GearLabel.text = direction == 1 ? (Gear + 1).ToString ("0") : "R";
                else
                    GearLabel.text = "N";
            }
        }
    }

    public void SetMobileController (int index) {

        // Indices 0 to 2 match the three pause-menu buttons and are saved; 3 selects the joystick
        // without changing highlights or saving.
        switch (index) {
        case 0:
            RCC.SetMobileController (RCC_Settings.MobileController.TouchScreen);
            // The selected option gets the opaque blue colour and the others a translucent grey.
            controls0.color = new Color32 (0, 151, 201, 255);
            controls1.color = new Color32 (75, 75, 75, 170);
            controls2.color = new Color32 (75, 75, 75, 170);
            //Save Controller
            SaveManager.Instance.PlayerPreferenceCarControls (index);
            break;
        case 1:
            RCC.SetMobileController (RCC_Settings.MobileController.SteeringWheel);
            controls0.color = new Color32 (75, 75, 75, 170);
            controls1.color = new Color32 (0, 151, 201, 255);
            controls2.color = new Color32 (75, 75, 75, 170);
            SaveManager.Instance.PlayerPreferenceCarControls (index);
            break;
        case 2:
            RCC.SetMobileController (RCC_Settings.MobileController.Gyro);
            controls0.color = new Color32 (75, 75, 75, 170);
            controls1.color = new Color32 (75, 75, 75, 170);
            controls2.color = new Color32 (0, 151, 201, 255);
            SaveManager.Instance.PlayerPreferenceCarControls (index);
            break;
        case 3:
            RCC.SetMobileController (RCC_Settings.MobileController.Joystick);
            break;
        }

    }

    //when you press the automatic button, enable the car in automatic mode
    public void SetAutomaticTransmission (int index) {
        // Automatic hides the manual gear buttons; manual shows them. Both choices are saved.
        switch (index) {
        case 0:
            RCC_Settings.Instance.useAutomaticGear = true;
            automaticGear.color = new Color32 (0, 151, 201, 255);
            manualGear.color = new Color32 (75, 75, 75, 170);
            gearUpButton.gameObject.SetActive (false);
            gearDownButton.gameObject.SetActive (false);
            //Save Transmission
            SaveManager.Instance.PlayerPreferenceTransmissionType (index);
            break;

            //when you press the manual button, enable the car in manual mode
        case 1:
            RCC_Settings.Instance.useAutomaticGear = false;
            automaticGear.color = new Color32 (75, 75, 75, 170);
            manualGear.color = new Color32 (0, 151, 201, 255);
            gearUpButton.gameObject.SetActive (true);
            gearDownButton.gameObject.SetActive (true);
            //Save Transmission
            SaveManager.Instance.PlayerPreferenceTransmissionType (index);
            break;
        }
    }

    /// <summary>
    /// Only changes the RCC unit setting and the highlight; LateUpdate reads the unit each frame,
    /// so the speed label follows at once.
    /// </summary>
    public void SetUnits (int index) {
        switch (index) {
        case 0:
            RCC.SetUnits (RCC_Settings.Units.KMH);
            kmhButton.color = new Color32 (0, 151, 201, 255);
            mphButton.color = new Color32 (75, 75, 75, 170);
            SaveManager.Instance.PlayerPreferenceDistanceUnits (index);
            break;
        case 1:
            RCC.SetUnits (RCC_Settings.Units.MPH);
            kmhButton.color = new Color32 (75, 75, 75, 170);
            mphButton.color = new Color32 (0, 151, 201, 255);
            SaveManager.Instance.PlayerPreferenceDistanceUnits (index);
            break;
        }
    }

    //Canvas > Pause Menu > Bottom Container | Total Money/Gold UI
    public void UpdateMoneyText () {
        // Amounts up to 50 use plain ToString; above that the custom format adds group separators,
        // as in 1,250.
        if (SaveManager.Instance.state.gold > 50)
            totalGoldTextUI.text = SaveManager.Instance.state.gold.ToString ("###,###,###,###");
        else
            totalGoldTextUI.text = SaveManager.Instance.state.gold.ToString ();

        if (SaveManager.Instance.state.money > 50)
            totalMoneyTextUI.text = SaveManager.Instance.state.money.ToString ("###,###,###,###");
        else
            totalMoneyTextUI.text = SaveManager.Instance.state.money.ToString ();
    }


    public void RepairCar () {
        //Instant Repairing the current car that the player is playing on.
        RCC_Customization.Repair (RCC_SceneManager.Instance.activePlayerVehicle);
    }

    public void ResetCar () {
        //Resets the current car that the player is playing on.
        RCC_SceneManager.Instance.activePlayerVehicle.ResetCarAris ();
    }


    public void SetGraphicsQuality(int index)
    {
        // The indices are Unity quality levels, so the project needs at least six levels for level
        // 5 to exist; the preset also sets particles, skidmarks, shadow toggle and view distance.
        switch (index) {
        //sets quality settings to low
        case 0:
            QualitySettings.SetQualityLevel (index);
            qualityLow.color = new Color32 (0, 170, 1, 255);
            qualityMedium.color = new Color32 (170, 170, 170, 170);
            qualityHigh.color = new Color32 (170, 170, 170, 170);
            SaveManager.Instance.PlayerPreferenceGraphicsQuality (index);
            RCC_Settings.Instance.dontUseAnyParticleEffects = true;
            RCC_Settings.Instance.dontUseSkidmarks = true;
            // Setting isOn may fire the toggles' change events, which then apply the same RCC
            // flags and light shadows.
            particlesToggle.isOn = false;
            skidmarksToggle.isOn = false;
            shadowsToggle.isOn = false;
            // Also saves the new view distance, overwriting any distance the player picked by
            // hand.
            SetViewDistanceSlider (150f);
            break;

        case 2:
            QualitySettings.SetQualityLevel (index);
            qualityLow.color = new Color32 (170, 170, 170, 170);
            qualityMedium.color = new Color32 (0, 120, 204, 255);
            qualityHigh.color = new Color32 (170, 170, 170, 170);
            SaveManager.Instance.PlayerPreferenceGraphicsQuality (index);
            RCC_Settings.Instance.dontUseAnyParticleEffects = false;
            RCC_Settings.Instance.dontUseSkidmarks = false;
            particlesToggle.isOn = true;
            skidmarksToggle.isOn = true;
            shadowsToggle.isOn = false;
            SetViewDistanceSlider (350f);
            break;

        case 5:
            QualitySettings.SetQualityLevel (index);
            qualityLow.color = new Color32 (170, 170, 170, 170);
            qualityMedium.color = new Color32 (170, 170, 170, 170);
            qualityHigh.color = new Color32 (170, 0, 0, 255);
            SaveManager.Instance.PlayerPreferenceGraphicsQuality (index);
            RCC_Settings.Instance.dontUseAnyParticleEffects = false;
            RCC_Settings.Instance.dontUseSkidmarks = false;
            particlesToggle.isOn = true;
            skidmarksToggle.isOn = true;
            shadowsToggle.isOn = true;
            SetViewDistanceSlider (500f);
            break;
        }
    }

 
    /// <summary>
    /// Called by the volume slider; the value is saved straight away, so it survives a restart.
    /// </summary>
    public void VolumeController()
    {
        AudioListener.volume = volumeSlider.value;
        PlayerPrefs.SetFloat("VolumeSlider", AudioListener.volume);
    }



    public void SetViewDistanceSlider(float value)
    {
        viewDistanceSlider.value = value;
        // Reads back from the slider, so the clip plane gets the value after the slider's min and
        // max clamp it.
        MainCamera.farClipPlane = viewDistanceSlider.value;
        SaveManager.Instance.PlayerPreferenceCameraViewDistance (value);
    }

    public void ViewDistanceController()
    {
        // Called by the slider itself; unlike SetViewDistanceSlider it does not set the slider
        // value.
        MainCamera.farClipPlane = viewDistanceSlider.value;
        SaveManager.Instance.PlayerPreferenceCameraViewDistance (viewDistanceSlider.value);
    }

    public void SetParticlesEffectsToggle(Toggle toggle)
    {
        if (toggle.isOn)
            RCC_Settings.Instance.dontUseAnyParticleEffects = false;
        else
            RCC_Settings.Instance.dontUseAnyParticleEffects = true;
    }

    public void SetSkidmarksToggle(Toggle toggle)
    {
        if (toggle.isOn)
            RCC_Settings.Instance.dontUseSkidmarks = false;
        else
            RCC_Settings.Instance.dontUseSkidmarks = true;
    }

    public void SetShadowsToggle(Toggle toggle)
    {
        // Only the assigned directional light is affected; other lights keep their shadow
        // settings.
        if (toggle.isOn)
            directionalLight.shadows = LightShadows.Soft;
        else
            directionalLight.shadows = LightShadows.None;
    }

}
