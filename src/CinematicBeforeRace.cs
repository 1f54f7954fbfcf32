using UnityEngine;

/// <summary>
/// While the cinematic camera runs before a race, the player's HUD panel and controller buttons are
/// hidden.
/// </summary>
public class CinematicBeforeRace : MonoBehaviour
{
    public static CinematicBeforeRace Instance { get; set; }
    public GameObject hudPanel;
    public GameObject controllerButtons;

    void Awake()
    {
        Instance = this;
    }

    public void StartCinematicRace()
    {
        hudPanel.SetActive(false);
        controllerButtons.SetActive(false);
    }

    public void StopCinematicRace()
    {
        hudPanel.SetActive(true);
        controllerButtons.SetActive(true);
    }
}
