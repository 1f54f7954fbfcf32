/*
 * Finish-line trigger for one race: whichever of the player or a "Racer"-tagged object enters
 * first decides the result, showing the finish UI with a chime or hiding this mission's finish
 * line and showing the fail UI.
 */
using UnityEngine;


public class Racer_Finish : MonoBehaviour
{
    [HeaderAttribute("Mission ID")]
    public int missionId;
   
    bool isTriggered;

    void Start()
    {
        isTriggered = false;
        Racer_Missions_Manager.Instance.HideFinishMissionUI();
    }

    private void OnTriggerEnter(Collider obj)
    {
        // Later entries are ignored until the object is re-enabled, which resets the flag.
        if (isTriggered == false)
        {
            if (obj.gameObject.tag == "Player")
            {
                Debug.Log("PLAYER Finished FIRST! Mission COMPLETED!");
                Racer_Missions_Manager.Instance.ShowFinishMissionUI(missionId);
               
                AudioSource chimesSound = GetComponent<AudioSource>();
                chimesSound.Play();

                isTriggered = true;
            }

            if (obj.gameObject.tag == "Racer")
            {
                Debug.Log("Racer Finished FIRST! Mission Failed!");
                Racer_Missions_Manager.Instance.racerFinishLine[missionId].SetActive(false);
                Racer_Missions_Manager.Instance.ShowFailMissionUI();
                isTriggered = true;
            }
        }

    }
    void OnEnable()
    {
        isTriggered = false;
    }
}
