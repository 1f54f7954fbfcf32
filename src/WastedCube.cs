using UnityEngine;

//A class for the cube that shows the wasted panel and pauses the game when the player hits it
public class WastedCube : MonoBehaviour {

	[Header("Finish Line GameObject")]
    public GameObject wastedPanel;

    private bool isTriggered;

    void Start()
    {
        isTriggered = false;
        if (wastedPanel) {
            wastedPanel.SetActive (false);
        }
    }



    void OnTriggerEnter(Collider obj)
	{
        // The flag limits this cube to one trigger; HideWastedPanel does not clear it, so it never
        // fires again.
        if (!isTriggered) {
            // Only colliders tagged Player count; other cars and props pass through without
            // effect.
            if (obj.gameObject.tag == "Player") {
                wastedPanel.SetActive (true);
                PauseMenu.Instance.PauseGame ();
                isTriggered = true;
            }
        }
	}


    public void HideWastedPanel()
    {
        wastedPanel.SetActive (false);
    }
}
