using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SpeedTrap : MonoBehaviour
{
	//this script manages what happens when the player is passing with the vehicle through a speed trap challenge

 	//***************************************************
 	[Header("Speed Trap ID")]
	public int SpeedTrapId;// assign manually by dragging these Speed Traps into the editor
	//***************************************************
	[Header("Speed Trap details")]
	public float speedRequired;
	public Text speedRequiredText;
	public  int challengeReward;
	public Text rewardText;
	private float playerCarSpeed;
	//***************************************************
	//pointing the camera towards the player
	public Camera myCamera;

	void Start()// Populate canvas UI
	{

		// Only traps still at state 0 set up their texts and camera; a trap past the saved array,
		// before the manager's Start resizes it, is new and so at 0 too. Update makes the same
		// check, so myCamera is read only for those traps.
		if(SpeedTrapId >= SaveManager.Instance.state.speedTrapChallenge.Length || SaveManager.Instance.state.speedTrapChallenge[SpeedTrapId] == 0 )/// if the level is not completed than activate the challenge
		{
	

			// Requires an object tagged MainCamera that carries a Camera when this Start runs.
			myCamera =GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>();//look towards the player. must be attched to the player.

			rewardText.text = "$ " + challengeReward.ToString ();


			if(SaveManager.Instance.state.distanceUnits == 0)
			{//if KM

				speedRequiredText.text = "Target speed: " + speedRequired.ToString ("F0") + " KMH" ;


			}else{//if MP
				// speedRequired stays in km/h, and only the label is converted. For example, 100
				// shows as "62 MPH".
				speedRequiredText.text = "Target speed: " + (speedRequired * 0.62F).ToString ("F0") + " MPH" ;


			}


		}


	}


	void Update()
	{
		
		if(SaveManager.Instance.state.speedTrapChallenge[SpeedTrapId] == 0 )/// if the level is not completed than activate the challenge
		{
	
			// look towards the player.
		transform.LookAt (new Vector3(	myCamera.transform.position.x,
										   transform.position.y,
											myCamera.transform.position.z) );


		// Final rotation for this frame: forward points from the camera toward the trap, including
		// any height difference.
		transform.rotation =  Quaternion.LookRotation(transform.position - myCamera.transform.position);


		}
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")//as the player passes through it, store and check current racecar speed
		{
			// Speed is sampled once, on entry, and compared directly with speedRequired.
			playerCarSpeed = RCC_SceneManager.Instance.activePlayerVehicle.speed;//get car speed
			SpeedCheck();//see challenge was completed

		}
	}


	void SpeedCheck()
	{

		// Reaching the target exactly counts as a pass.
		if(playerCarSpeed >= speedRequired)
		{
			//player accomplished his goal with his racecar meeting all the requierments

			ChallengeCompleted(); 
		}else{


			// racecar did not meet requierments
			ChallengeFailed();

		}
	}


	public void ChallengeFailed()
	{

		SpeedTrapManager.Instance.ShowFailUI (playerCarSpeed, speedRequired);
	}


	public void  ChallengeCompleted()
	{

		// Hiding this trap deactivates it for the rest of the session. The reward is only saved
		// once the player claims it on the success panel.
		SpeedTrapManager.Instance.ShowSuccesUI(playerCarSpeed, challengeReward, SpeedTrapId);
		SpeedTrapManager.Instance.HideSpeedTrap (SpeedTrapId);



	}

}
