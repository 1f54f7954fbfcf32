/*
 * Runs race missions against one AI car. Awake and Start create or resize the saved per-mission
 * progress and show starters only for unfinished missions; StartMission stages the player and
 * chosen AI car at the mission's start points, locks both and plays a cinematic; StartCountDown
 * counts down and then releases them. Racer_Finish calls ShowFinishMissionUI or ShowFailMissionUI,
 * which freeze time and audio until a reward claim, a completed double-reward video, or closing
 * undoes it. activeMissionID and activeAIRacerID are the shared state every later step indexes
 * with.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Racer_Missions_Manager : MonoBehaviour
{
    public static Racer_Missions_Manager Instance { get; set; }

    [HeaderAttribute("Empty GameObjects Start Positions")]
    public Transform[] startPositionPlayer;
    public Transform[] startPositionAICar;
    
    [Space(40)]
    [HeaderAttribute("Racer Missions Details")]
    public GameObject[] racerMissionsStart;
    public GameObject[] racerMissions;
    public GameObject[] racerFinishLine;
    public RCC_AIWaypointsContainer[] waypointsContainer;

    [Space(40)]
    public int[] missionReward;

    [HeaderAttribute("RCC Racer AI CAR from Hierarchy")]
    [Space(40)]
    public RCC_CarControllerV3[] aiRacer;

    [Space(40)]
    public GameObject allRacersStarters;
    public GameObject allCheckpointsStarters;
    public GameObject allSpeedtrapStarters;

    [HeaderAttribute("Canvas UI Racer Canvas")]
    [Space(40)]
    public GameObject racerCanvas;

    [Space(40)]
    [HeaderAttribute("Cinematic Camera Aris")]
    public GameObject cinematicCameraAris;

    [HeaderAttribute("Start")]
    public GameObject StartMissionContainer;
    public Text missionTitleText;
    public Text moneyRewardText;
    public GameObject chooseRacerPanel;
    public Button startMissionButton;
    public GameObject startCountdownPanel;
    public Button startCountdownButton;
    public GameObject countdownPanel;
    public Text countdownText;

    [HeaderAttribute("Quit Mission Button")]
    public Button quitMission;

    [HeaderAttribute("FinishSuccess")]
    public GameObject FinishMissionContainer;
    public Text missionTitleTextFinish;
    public Text rewardAmountText;
    public Button claimRewardButton;
    public Button claimDoubleRewardButton;

    [HeaderAttribute("Finish FAIL")]
    public GameObject FinishMissionContainerFail;
    public Button closeButton;

    /// <summary>
    /// Set by StartMission and ShowFinishMissionUI; the reward, fail and quit handlers read it.
    /// </summary>
    [SerializeField] private int activeMissionID = 0;
    [SerializeField] private int activeRaceSelected = 0;
    /// <summary>
    /// Set only by StartMission, so HideAiCarRacer acts on aiRacer[0] before any race has started.
    /// </summary>
    [SerializeField] int activeAIRacerID = 0;
    int[] tempArray;

    public Camera myCamera;
   
    void Awake()
    {
        Instance = this;

        // A flag of 0 means the save has no progress array yet; it is built with one zero per
        // mission and the flag set to 3.
        if (SaveManager.Instance.state.racerMissionsInitialized == 0)
        {
            SaveManager.Instance.state.racerMission = new int[racerMissionsStart.Length];

            for (int i = 0; i < racerMissionsStart.Length; i++)
            {
                SaveManager.Instance.state.racerMission[i] = 0;
            }
            SaveManager.Instance.state.racerMissionsInitialized = 3;

        }
    }

    void Start()
    {

        // When the mission count differs from the saved array, a new array is made and old entries
        // are copied over by index, while new slots keep the default 0. A saved length of 3 with 5
        // starters keeps entries 0 to 2 and leaves 3 and 4 at 0, while a longer saved array loses
        // its tail.
        if (SaveManager.Instance.state.racerMission.Length != racerMissionsStart.Length)
        {
            tempArray = SaveManager.Instance.state.racerMission;
            SaveManager.Instance.state.racerMission = new int[racerMissionsStart.Length];

            for (int i = 0; i < racerMissionsStart.Length; i++)
            {
                if (i < tempArray.Length)
                {
                    SaveManager.Instance.state.racerMission[i] = tempArray[i];
                }
                else if (i > tempArray.Length)
                {
                    SaveManager.Instance.state.racerMission[i] = 0;
                }
            }
        }
        // A mission's starter is visible only while SaveManager reports it not completed.
        for (int i = 0; i < racerMissionsStart.Length; i++)
        {
            if (SaveManager.Instance.IsRacerMissionCompleted(i))
            {
                racerMissionsStart[i].SetActive(false);
            }
            else
            {
                racerMissionsStart[i].SetActive(true);
            }
        }
        // The race canvas, quit button and cinematic camera stay hidden until a mission needs
        // them.
        racerCanvas.GetComponent<Canvas>().enabled = false;
        quitMission.gameObject.SetActive(false);
        cinematicCameraAris.gameObject.GetComponent<RCC_CinematicCamera>().enabled = false;
        cinematicCameraAris.SetActive(false);

    }
    
    public void ShowStartMissionUI()
    {
        StartMissionContainer.SetActive(true);
        FinishMissionContainer.SetActive(false);
        racerCanvas.GetComponent<Canvas>().enabled = true;
    }
    public void HideStartMissionUI()
    {
        racerCanvas.GetComponent<Canvas>().enabled = false;
        StartMissionContainer.SetActive(false);
    }
    public void StartMission(int missionID, int AIRacerID)
    {
        activeMissionID = missionID;
        activeAIRacerID = AIRacerID;
        StartMissionContainer.SetActive(false);

        //set missions
        for (int i = 0; i < racerMissions.Length; i++)
        {
            racerMissions[i].SetActive(false);
        }

        // Only this mission's objects and finish line stay active, and every starter group is
        // hidden so no other mission can be started mid-race.
        racerMissions[activeMissionID].SetActive(true);
        racerFinishLine[activeMissionID].SetActive(true);
        allRacersStarters.SetActive(false);
        allCheckpointsStarters.SetActive(false);
        allSpeedtrapStarters.SetActive(false);

        //set PLAYER CAR
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.SetActive(false);
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.SetActive(true);

        // Local position and rotation are copied, which matches the marker in world space only if
        // both share the same parent transform.
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.transform.localPosition = startPositionPlayer[activeMissionID].transform.localPosition;
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.transform.localRotation = startPositionPlayer[activeMissionID].transform.localRotation;

        //set AI CAR
        for (int i = 0; i < aiRacer.Length; i++)
        {
            aiRacer[i].gameObject.SetActive(false);
        }

        // Every AI car is hidden first; only the chosen one gets this mission's waypoints before
        // it is re-enabled and placed at the mission's AI start point.
        aiRacer[activeAIRacerID].gameObject.GetComponent<RCC_AICarController>().waypointsContainer = waypointsContainer[activeMissionID];
        aiRacer[activeAIRacerID].gameObject.SetActive(true);

        aiRacer[activeAIRacerID].gameObject.transform.localPosition = startPositionAICar[activeMissionID].transform.localPosition;
        aiRacer[activeAIRacerID].gameObject.transform.localRotation = startPositionAICar[activeMissionID].transform.localRotation;

        // Both cars stay uncontrollable through the cinematic and countdown until AfterCountdown.
        RCC_SceneManager.Instance.activePlayerVehicle.SetCanControl(false);
        RCC.SetControl(aiRacer[activeAIRacerID], false);

        cinematicCameraAris.SetActive(true);
        cinematicCameraAris.gameObject.GetComponent<RCC_CinematicCamera>().enabled = true;

        CinematicBeforeRace.Instance.StartCinematicRace();

        // The race then waits for StartCountDown, which hides this panel.
        startCountdownPanel.SetActive(true);
    }
    public void StartCountDown()
    {
        startCountdownPanel.SetActive(false);

        StartCoroutine(Countdown());
    }
    /// <summary>
    /// Four one-second steps show 3, 2, 1, 0 and then "Go!!!"; the player's smoke preview is on
    /// during 3 and the exhaust flame during 2, the AI engine starts at 0 and control is released
    /// at Go, with the panel hidden 3 s later. These waits use scaled time.
    /// </summary>
    IEnumerator Countdown()
    {
        CinematicBeforeRace.Instance.StopCinematicRace();
        cinematicCameraAris.SetActive(false);
        cinematicCameraAris.gameObject.GetComponent<RCC_CinematicCamera>().enabled = false;
        countdownPanel.SetActive(true);
        countdownText.color = Color.white;
        countdownText.text = "3";

        RCC_SceneManager.Instance.activePlayerVehicle.PreviewSmokeParticle(true);


        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "2";
        RCC_SceneManager.Instance.activePlayerVehicle.PreviewSmokeParticle(false);
        RCC_Customization.SetExhaustFlame(RCC_SceneManager.Instance.activePlayerVehicle, true);
        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "1";
        RCC_Customization.SetExhaustFlame(RCC_SceneManager.Instance.activePlayerVehicle, false);
        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "0";
        RCC.SetEngine(aiRacer[activeAIRacerID], true);

        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "Go!!!";
        countdownText.color = Color.green;

        AfterCountdown();

        yield return new WaitForSeconds(3f);
        countdownPanel.SetActive(false);
    }
    void AfterCountdown()
    {
        RCC_SceneManager.Instance.activePlayerVehicle.SetCanControl(true);
        RCC.SetControl(aiRacer[activeAIRacerID], true);
        quitMission.gameObject.SetActive(true);
        // Removing listeners first keeps repeated races from stacking QuitMission handlers on the
        // button.
        quitMission.onClick.RemoveAllListeners();
        quitMission.onClick.AddListener(() => { QuitMission(); });
    }
    /// <summary>
    /// Records the finishing mission, shows its reward, e.g. 15000 as "15,000", and rebinds both
    /// claim buttons the same way as the quit button.
    /// </summary>
    public void ShowFinishMissionUI(int missionID)
    {
        activeMissionID = missionID;
        FinishMissionContainer.SetActive(true);
        StartMissionContainer.SetActive(false);
        rewardAmountText.text = missionReward[activeMissionID].ToString("###,###,###,###");
        racerCanvas.GetComponent<Canvas>().enabled = true;
        claimRewardButton.onClick.RemoveAllListeners();
        claimRewardButton.onClick.AddListener(() => { GetMissionReward(); });
        claimDoubleRewardButton.onClick.RemoveAllListeners();
        claimDoubleRewardButton.onClick.AddListener(() => { GetDoubleReward(); });
        AudioListener.pause = true;
        // A time scale of 0 halts scaled-time waits and physics until one of the handlers sets it
        // back to 1.
        Time.timeScale = 0f;
        quitMission.gameObject.SetActive(false);
    }
    public void ShowFailMissionUI()
    {

        FinishMissionContainerFail.SetActive(true);
        StartMissionContainer.SetActive(false);
        racerCanvas.GetComponent<Canvas>().enabled = true;
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(() => { MissionFailed(); });
        AudioListener.pause = true;
        Time.timeScale = 0f;
        quitMission.gameObject.SetActive(false);
    }
    /// <summary>
    /// Undoes a failed race: hides both result panels, brings this mission's starter back for a
    /// retry, restores all starter groups, time and audio, and hides the AI car.
    /// </summary>
    public void MissionFailed()
    {

        racerCanvas.GetComponent<Canvas>().enabled = false;
        FinishMissionContainer.SetActive(false);
        FinishMissionContainerFail.SetActive(false);
        racerMissions[activeMissionID].SetActive(false);
        racerMissionsStart[activeMissionID].SetActive(true);
        allRacersStarters.SetActive(true);
        allCheckpointsStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);
        AudioListener.pause = false;
        Time.timeScale = 1;
        HideAiCarRacer();
    }
    public void HideFinishMissionUI()
    {
        racerCanvas.GetComponent<Canvas>().enabled = false;
        FinishMissionContainer.SetActive(false);
    }
    /// <summary>
    /// Same cleanup as a failure but without touching the result panels or the canvas.
    /// </summary>
    public void QuitMission()
    {

        quitMission.gameObject.SetActive(false);
        AudioListener.pause = false;
        Time.timeScale = 1;
        HideAiCarRacer();
        racerMissions[activeMissionID].SetActive(false);
        racerMissionsStart[activeMissionID].SetActive(true);
        allRacersStarters.SetActive(true);
        allCheckpointsStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);

    }
    
    /// <summary>
    /// Passes the reward and mission ID to SaveManager, then, unlike a failure, keeps this
    /// mission's starter hidden while restoring the other starter groups, time and audio, and shows
    /// the amount as floating text.
    /// </summary>
    public void GetMissionReward()
    {

        SaveManager.Instance.RacerMissionCompleted(missionReward[activeMissionID], activeMissionID);

        racerCanvas.GetComponent<Canvas>().enabled = false;

        racerMissions[activeMissionID].SetActive(false);
        racerMissionsStart[activeMissionID].SetActive(false);
        allRacersStarters.SetActive(true);
        allCheckpointsStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);

        Debug.Log("$$$ Reward Claimed - Racer Mission " + activeMissionID);
        AudioListener.pause = false;
        Time.timeScale = 1;
        FloatingTextManager.Instance.ShowMoneyFloatingText(missionReward[activeMissionID]);
        HideAiCarRacer();

    }
    /// <summary>
    /// With no internet or no video ready, only the unavailable window opens; the finish panel,
    /// frozen time and claim buttons stay as they are, so the single reward can still be claimed.
    /// The AI car is hidden in every branch.
    /// </summary>
    public void GetDoubleReward()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("GetDoubleReward >>>>> NO INTERNET");
            VideoUnavailableUIWindow.Instance.ShowWindow();
        }
        else
        {
            if (Advertisements.Instance.IsRewardVideoAvailable())
            {
                Advertisements.Instance.ShowRewardedVideo(VideoCompleteCash);
            }
            else
            {
                VideoUnavailableUIWindow.Instance.ShowWindow();
            }
        }
        HideAiCarRacer();
    }

    /// <summary>
    /// Acts only when the video completed: the reward is doubled, e.g. 15000 pays and shows 30000,
    /// and PauseMenu.UnpauseGame also restores the HUD and controller buttons.
    /// </summary>
    void VideoCompleteCash(bool completed)
    {
        if (completed)
        {
            Debug.Log("Double Reward - Ad Completed!!");
            SaveManager.Instance.RacerMissionCompleted(missionReward[activeMissionID] * 2, activeMissionID);

            HideFinishMissionUI();

            racerMissions[activeMissionID].SetActive(false);
            racerMissionsStart[activeMissionID].SetActive(false);
            allRacersStarters.SetActive(true);
            allCheckpointsStarters.SetActive(true);
            allSpeedtrapStarters.SetActive(true);
            AudioListener.pause = false;
            Time.timeScale = 1;
            

            FloatingTextManager.Instance.ShowMoneyFloatingText(missionReward[activeMissionID] * 2);
            PauseMenu.Instance.UnpauseGame();
        }
    }
    /// <summary>
    /// Hides the current AI racer, removes its control and stops its engine, then passes it to
    /// RCC_Customization.Repair.
    /// </summary>
    public void HideAiCarRacer()
    {
      aiRacer[activeAIRacerID].gameObject.SetActive(false);
        RCC.SetControl(aiRacer[activeAIRacerID], false);
        RCC.SetEngine(aiRacer[activeAIRacerID], false);
        RCC_Customization.Repair(aiRacer[activeAIRacerID]);
    }
}
