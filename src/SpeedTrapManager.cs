using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;



/// <summary>
/// Scene-wide singleton. It owns the saved trap states, the fail and success panels, and the reward
/// payout. The order of speedTraps must match each trap's SpeedTrapId.
/// </summary>
public class SpeedTrapManager : MonoBehaviour
{
	//this script must be placed in the level and must be referencely to the speedTrapUI

	[Header("All Speed Traps")]
	public GameObject[] speedTraps;

	[Header("Canvas player controls")]
	public GameObject hudPanel;
	public GameObject controllerButtonsPanel;

	[Header("Canvas SpeedTraps Parent")]
	public GameObject speedTrapCanvas;

	[Header("Canvas Fail UI elements")]
	public GameObject failPanel;
	public Image failPanelImage;
	public Text failCarSpeedText; 
	public Text CameraText; 



	[Header("Canvas Success UI elements")]
	public GameObject successPanel;
	public Text successCarSpeedText; 
	public Text RewardMoneyText; 

	public Text RewardText; 
	public Text RewardX2Text; 

	public static SpeedTrapManager Instance{ get; set;} 


	private int activeSpeedTrapReward;
	private int activeSpeedTrapId;
	private int[] tempArray;

	void Awake()
	{
		// Assigned in Awake, so every trap's Start can already reach the manager.
		Instance = this;
		//as soon as this script starts we create an array with zeros in it
		//this array is where we save information about the inactive or uncompleted challenges
		//it's NOT reseted if a player close the app or change the level so do not put it in Start()


		if(SaveManager.Instance.state.speedTrapsInitialized == 0)
		{
			// Runs only while the flag is 0. Setting the flag to 3 stops this reset from ever
			// wiping the saved states again.
			SaveManager.Instance.state.speedTrapChallenge = new int[speedTraps.Length];
			for(int i=0; i < speedTraps.Length; i++)
			{
				SaveManager.Instance.state.speedTrapChallenge[i]=0;

			}

			SaveManager.Instance.state.speedTrapsInitialized = 3;
		}
	}

	void Start()
	{
		// Resized when the scene's trap count differs from the save. Entries within the old length
		// are copied over. New slots start at 0 (not completed) because a new int array is
		// zero-filled. If the scene has fewer traps, the extra saved entries are dropped.
		if(SaveManager.Instance.state.speedTrapChallenge.Length != speedTraps.Length)
		{
			tempArray = SaveManager.Instance.state.speedTrapChallenge;


			//assign new array to speedTrap state array. this should have a bigger lenght due to the new inserted levels
			SaveManager.Instance.state.speedTrapChallenge = new int[speedTraps.Length];
			for(int i=0; i < speedTraps.Length; i++)
			{

				if(i < tempArray.Length)//for all previuos levels use previous values
				{
					SaveManager.Instance.state.speedTrapChallenge[i] = tempArray[i];
				}else if(i > tempArray.Length)//for all new levels that just got created populate with zeros
				{
					SaveManager.Instance.state.speedTrapChallenge[i] = 0;
				}
			}



		}


		//compare if completed vs The SpeedChallenge state
		//HideSpeedTrap if the challenge is complete
		for(int i=0; i < speedTraps.Length; i++)
		{
			if(SaveManager.Instance.IsSpeedTrapChallengeCompleted(i))
			{
				speedTraps [i].SetActive (false);//hide already completed camera 
			}else{
				speedTraps [i].SetActive (true);
			}
		}




		// The canvas stays hidden until a trap reports a result.
		speedTrapCanvas.GetComponent<Canvas> ().enabled = false; //hide UI until  a random camera is activated


	}


	/// <summary>
	/// Sequence: 3 s showing the car speed on red, then 3 s showing the required speed on black,
	/// then the canvas hides. Both waits use scaled time.
	/// </summary>
	public void ShowFailUI(float carspeed, float requiredSpeed)
	{
		failPanel.SetActive (true);
		successPanel.SetActive (false);
		//show red color in the panelImage

		if(SaveManager.Instance.state.distanceUnits == 0)
		{//if KM
			CameraText.text = "CAMERA SPEED:";
			CameraText.color = Color.white;
			failPanelImage.color = new Color32 (255, 0, 0, 150);
			failCarSpeedText.text = carspeed.ToString ("F0") + " KMH" ;

		}else{//if MP

			CameraText.text = "CAMERA SPEED:";
			CameraText.color = Color.white;
			failPanelImage.color = new Color32 (255, 0, 0, 150);
			// Same 0.62 factor as the trap label. For example, 80 km/h shows as "50 MPH" (49.6
			// rounded by F0).
			failCarSpeedText.text = (carspeed * 0.62F).ToString ("F0") + " MPH" ;


		}


		//report camera spped
		speedTrapCanvas.GetComponent<Canvas> ().enabled = true;//show the fail UI
		StartCoroutine (ChangeFailText(requiredSpeed, 3f));



	}

	IEnumerator ChangeFailText(float requiredSpeed, float delay){


		yield return new WaitForSeconds (delay);

		if(SaveManager.Instance.state.distanceUnits == 0)
		{//if KM

			CameraText.text = "REQUIRED SPEED:";
			CameraText.color = Color.green;
			failPanelImage.color = new Color32 (0, 0, 0, 150);
			failCarSpeedText.text = requiredSpeed.ToString ("F0") + " KMH" ;

		}else{//if MP
			CameraText.text = "REQUIRED SPEED:";
			CameraText.color = Color.green;
			failPanelImage.color = new Color32 (0, 0, 0, 150);
			failCarSpeedText.text = (requiredSpeed * 0.62F).ToString ("F0") + " MPH" ;

		}



		Invoke ("HideFailUI",3f);//hide the panel
	}

	public void HideFailUI()
	{
		speedTrapCanvas.GetComponent<Canvas> ().enabled = false;//hide the fail UI

	}



	public void ShowSuccesUI(float carspeed, int challengeReward, int id)
	{

		successPanel.SetActive (true);
		failPanel.SetActive (false);
		//report camera spped


		//send this to save manager
		// get identity of this camera so the save manager knows what to turn off in the scene from now on




		if(SaveManager.Instance.state.distanceUnits == 0)
		{//if KM

			successCarSpeedText.text = carspeed.ToString ("F0") + " KMH" ;


		}else{//if MP

			successCarSpeedText.text = (carspeed * 0.62F).ToString ("F0") + " MPH" ;

		}

		// F0 on an int gives plain digits without separators, so 1500 shows as "1500".
		RewardMoneyText.text = challengeReward.ToString ("F0");//report reward cash

		speedTrapCanvas.GetComponent<Canvas> ().enabled = true;//show GET REWARD



		// The game stays frozen until GetReward or a completed x2 video sets timeScale back to 1.
		AudioListener.pause = true;//stop all game music
		Time.timeScale = 0;//stop player from racing

		//save this to use in the x2 button
		activeSpeedTrapReward = challengeReward;
		// Kept because the reward buttons take no arguments. A second success before claiming
		// overwrites both values.
		activeSpeedTrapId = id;

	}



	public void GetReward()
	{
		// Only here, when the reward is claimed, is the result handed to SaveManager.
		SaveManager.Instance.SpeedTrapChallengeCompleted(activeSpeedTrapReward, activeSpeedTrapId);
		speedTrapCanvas.GetComponent<Canvas> ().enabled = false;//hide GET REWARD

		AudioListener.pause = false;//resume game music
		Time.timeScale = 1;//let the player race again


	
		FloatingTextManager.Instance.ShowMoneyFloatingText (activeSpeedTrapReward);

		if(SaveManager.Instance.state.speedTrapsCompletedTotal >= speedTraps.Length)
		{
			AchievementDisplayGamePlay.Instance.ShowAchievementSpeedTrapsAll();
		}

	}

	public void GetRewardx2()//video for x2 cash reward
	{

		// With no internet, or no ad ready, only a popup appears. The game stays paused and the
		// normal reward can still be taken.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log ("GetDoubleReward >>>>> NO INTERNET");
			VideoUnavailableUIWindow.Instance.ShowWindow ();

		}else{

			//has internet  so try to show the video
			if(Advertisements.Instance.IsRewardVideoAvailable())
			{

				Advertisements.Instance.ShowRewardedVideo(VideoCompleteCash);

			}else{
				VideoUnavailableUIWindow.Instance.ShowWindow ();//show the PopUp

			}
		}

	}
	/// <summary>
	/// Ad callback. If the video was not completed, nothing changes and the paused success panel
	/// stays up.
	/// </summary>
	void VideoCompleteCash(bool completed)
	{
		if(completed)
		{


			// The stored reward itself is doubled, so 500 becomes 1000 for both the save and the
			// floating text.
			activeSpeedTrapReward = activeSpeedTrapReward * 2;

			SaveManager.Instance.SpeedTrapChallengeCompleted(activeSpeedTrapReward, activeSpeedTrapId);
			speedTrapCanvas.GetComponent<Canvas> ().enabled = false;//hide GET REWARD

			AudioListener.pause = false;//resume game music
			Time.timeScale = 1;//let the player race again

			//float text
			FloatingTextManager.Instance.ShowMoneyFloatingText (activeSpeedTrapReward);
			//now use the regular close pause menu script to close this
			PauseMenu.Instance.UnpauseGame ();

			if(SaveManager.Instance.state.speedTrapsCompletedTotal >= speedTraps.Length)
			{
				AchievementDisplayGamePlay.Instance.ShowAchievementSpeedTrapsAll();
			}





		}


	}

	/// <summary>
	/// id indexes speedTraps, the same index as SpeedTrapId.
	/// </summary>
	public void HideSpeedTrap(int id)
	{
		speedTraps [id].SetActive (false);

	}




}
