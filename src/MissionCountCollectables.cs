/*
 * Shows checkpoint progress as "done / total" from the WaypointController on the same object,
 * re-reading its next-waypoint index every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TurnTheGameOn;


public class MissionCountCollectables : MonoBehaviour
{
	public int checkpointsTotal;
	public int checkpointsCompleted;
	public TurnTheGameOn.WaypointController waypointControllerScript;   // the waypoint controller script attached to the car
	public Text checkpointsGUIText;      // the Text to use for the score keeping



	void Start()
	{
		waypointControllerScript = GetComponent<WaypointController>();

		if (waypointControllerScript != null)
		{
			checkpointsTotal = waypointControllerScript.TotalWaypoints;
			checkpointsCompleted = waypointControllerScript.nextWP;

		}
		else
		{
			Debug.LogError("Nu exista scriptul Waypoint Controller in scena actuala");
		}
	}

	void Update()
	{
		// Both numbers are shifted down by one: with TotalWaypoints 6 and nextWP 3 the text reads
		// "2 / 5"; a nextWP of 0 or 1 shows 0.
		checkpointsCompleted = waypointControllerScript.nextWP - 1;

		if (checkpointsCompleted <= 0)
		{
			checkpointsCompleted = 0;
		}

		checkpointsGUIText.text = checkpointsCompleted + " / " + (checkpointsTotal - 1);
	}

}
