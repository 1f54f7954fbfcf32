using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


/// <summary>
/// Roadside marker for one racer mission. missionId indexes both the saved racerMission states and
/// the manager's missionReward array.
/// </summary>
public class Racer_Start : MonoBehaviour
{
    [Header("Mission ID")]
    public int missionId;
    [Header("AI Racer ID")]
    public int AIRacerID;
    private bool isTriggered;

    // track the position of the main cameras so we can rotate the racer mission UI as needed
    [Header("Main Camera")]
    public Camera myCamera;  // used to track the position of the main camera 





    // Use this for initialization
    void Start ()
    {
        isTriggered = false;
        // Until this 0.1 s delay runs out, myCamera keeps whatever was assigned in the Inspector.
        // After it, the marker uses the manager's camera, unless the mission is in state 3.
        StartCoroutine (ExecuteAfterTime (0.1f));
	}


  private IEnumerator ExecuteAfterTime (float time)
    {
        yield return new WaitForSeconds (time);

        // Code to execute after the delay - this gets the current camera used by the Racer_Missions_Manager

        if (SaveManager.Instance.state.racerMission [missionId] != 3)
        {
            // setup initial values for the RacerUI target position and look rotation     
            myCamera  = Racer_Missions_Manager.Instance.myCamera;       
        }

       
    }



    // check for camera
    private void Update()
    {
        // Only a mission in state 0 turns to face the camera. Any other state leaves the marker's
        // rotation unchanged.
        if (SaveManager.Instance.state.racerMission[missionId] == 0)
        {
            if (myCamera)
            {

                // UI to always be facing our current main camera
                Vector3 targetPostition = new Vector3(myCamera.transform.position.x,
                                                this.transform.position.y,
                                                 myCamera.transform.position.z );
                // The target point uses the marker's own height, so the marker only turns around
                // the vertical axis and never tilts.
                this.transform.LookAt(targetPostition);
            }
        }
    }








    void OnTriggerEnter(Collider obj)
    {
        // isTriggered blocks a second window while the player is still inside, and during the
        // two-second hide delay.
        if(!isTriggered)
        {
            if(obj.gameObject.tag == "Player")
            {
                isTriggered = true;

                Racer_Missions_Manager.Instance.ShowStartMissionUI();
                Racer_Missions_Manager.Instance.missionTitleText.text = "Racer Mission " + (missionId+1).ToString();
                // The "#" format adds group separators, so 25000 shows as "25,000". A reward of 0
                // shows as an empty string.
                Racer_Missions_Manager.Instance.moneyRewardText.text = Racer_Missions_Manager.Instance.missionReward[missionId].ToString("###,###,###,###");

                Racer_Missions_Manager.Instance.startMissionButton.onClick.RemoveAllListeners();
                Racer_Missions_Manager.Instance.startMissionButton.onClick.AddListener(() =>

                {
                    Racer_Missions_Manager.Instance.StartMission(missionId, AIRacerID);
                    isTriggered = false;

                });

             
                // Requires an AudioSource on this same object.
                AudioSource mySoundEffect = GetComponent<AudioSource>();
                mySoundEffect.Play();
                isTriggered = true;
            }
        }
    }
    void OnTriggerExit(Collider obj)
    {
        if(isTriggered)
        {
            if(obj.gameObject.tag == "Player")
            {
              // The window stays open for 2 s after the player leaves, then closes and rearms the
              // marker.
              StartCoroutine(HideWindowAfterTwoSec());
            }
        }
    }

    IEnumerator HideWindowAfterTwoSec()
    {
        yield return new WaitForSeconds(2f);

        Racer_Missions_Manager.Instance.HideStartMissionUI();
        isTriggered = false;
    }
}
