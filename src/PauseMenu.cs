/*
 * Toggles pause with Escape or the public methods: pausing refreshes the distance text and the
 * car-to-unlock display, swaps the HUD and controller buttons for the pause screen, mutes audio
 * and nearly stops time, and unpausing undoes the screen, audio and time changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public static PauseMenu Instance { get; set; }
    public GameObject hudPanel;
    public GameObject controllerButtons;
    public GameObject pauseScreen;
    public bool isPaused;

    [HeaderAttribute("Total Distance Travelled by Player")]
    public Text totalDistanceTravelledText;
    
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Time.timeScale is global and survives scene loads, so it is reset here in case a paused
        // scene was left.
        Time.timeScale = 1;
        isPaused = false;
    }
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (isPaused)
            {
                UnpauseGame();
            }
            else
            {
                PauseGame();
            }

        }
    }
    public void PauseGame()
    {
        isPaused = true;

        UpdateDistanceUnits();
        UnlockNewCarManager.Instance.UpdateCarToUnlock();

        pauseScreen.SetActive(true);
        hudPanel.SetActive(false);
        controllerButtons.SetActive(false);

        AudioListener.pause = true;
        // Time is slowed, not stopped: a one-second scaled wait would take about 10,000 real
        // seconds.
        Time.timeScale = 0.0001f;

    }
    public void UnpauseGame()
    {
        isPaused = false;
        Time.timeScale = 1;
        pauseScreen.SetActive(false);
        hudPanel.SetActive(true);
        controllerButtons.SetActive(true);
        AudioListener.pause = false;
    }
    public void PauseAudioListener()
    {
        AudioListener.pause = true;
    }
   public void UpdateDistanceUnits()
    {
        if (SaveManager.Instance.state.distanceUnits == 0)
        {
            // The stored distance is divided by 1000 for KM and further multiplied by 0.62 for MI:
            // 2500 gives "2.50 KM" or "1.55 MI".
            totalDistanceTravelledText.text = (SaveManager.Instance.state.distanceTravelled / 1000f).ToString("f2") + " KM";
        }
        else
        {
            totalDistanceTravelledText.text = (SaveManager.Instance.state.distanceTravelled / 1000f * 0.62f).ToString("f2") + " MI";
        }
    }
}
