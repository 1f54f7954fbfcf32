using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a siren button for the two garage cars checked in Start. Each press toggles the looping
/// siren sound and the police lights together.
/// </summary>
public class ShowGirofarUI : MonoBehaviour
{

	//this script is found on the PlayerCanvas and shows up only if the active car is the police chaser car

	public GameObject girofarButton;
	public AudioSource girofarSound;
	public bool isSoundOn;

	void Start ()
	{
		// Only garage cars 39 and 41 get the button. Every other car hides it.
		if(SaveManager.Instance.state.activeGarageCar == 39 || SaveManager.Instance.state.activeGarageCar == 41)
		{// if the player is using the Police or the Chaser car during the free roam mode ...show the girofar Button
			if(girofarButton != null)
			{
				girofarButton.SetActive(true);
			}

		}else{
			if(girofarButton != null)
			{
				girofarButton.SetActive(false);
			}
		}

		isSoundOn = false;
	}
		

	/// <summary>
	/// Each call flips the state. isSoundOn starts false on every scene load, so the first press
	/// always turns the siren on.
	/// </summary>
	public void StartGirofar()
	{

		if(isSoundOn==false)
		{
			girofarSound.enabled = true;

			girofarSound.loop=true;
			girofarSound.Play();
			isSoundOn =true;

			//turn on the siren -*******************************************
			PoliceLights.Instance.SetSiren (true);
		}else if(isSoundOn == true)
		{
			girofarSound.enabled = false;

			girofarSound.loop=false;
			girofarSound.Stop();
			isSoundOn = false;

			//turn off the siren -*******************************************
			PoliceLights.Instance.SetSiren (false);
		}
    
    }
}
