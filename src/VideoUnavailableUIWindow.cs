/*
 * Shows and hides a "no video available" notice by switching the Canvas component on the assigned
 * object, and the OK button, wired in Start, hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoUnavailableUIWindow : MonoBehaviour {
    
    [Header("Main Canvas UI > NoVideoAvailableCanvas")]
    public GameObject noVideoAvailableCanvas;
    public Button okButton;


    public static VideoUnavailableUIWindow Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void Start(){
        okButton.onClick.AddListener (() => {
            HideWindow ();
        });
    }

    public void ShowWindow()
    {
        // The GameObject stays active; only its Canvas is switched.
        noVideoAvailableCanvas.GetComponent<Canvas>().enabled = true;
    }

    public void HideWindow()
    {
        noVideoAvailableCanvas.GetComponent<Canvas>().enabled = false;
    }
}
