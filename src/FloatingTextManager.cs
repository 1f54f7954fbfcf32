/*
 * Shows a reward line, either "+ $ N" or "+ N Gold", by setting the shared text and revealing a
 * canvas and container that Start hides; MoveUITextOnScreen hides them again after its animation.
 */
using UnityEngine;
using UnityEngine.UI;


public class FloatingTextManager : MonoBehaviour
{
    public static FloatingTextManager Instance { get; set; }
    public GameObject floatingTextCanvas;
    public GameObject container;
    public Text moneyText;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        floatingTextCanvas.GetComponent<Canvas>().enabled = false;
        container.SetActive(false);

    }
     public void ShowMoneyFloatingText(int reward)
    {
        // The grouping format turns 1234567 into "1,234,567", with the separator taken from the
        // current culture.
        moneyText.text = "+ $ " + reward.ToString("###,###,###,###");

        floatingTextCanvas.GetComponent<Canvas>().enabled = true;
        container.SetActive(true);
       

    }
    public void ShowGoldFloatingText(int reward)
    {
        moneyText.text = "+ " + reward.ToString("###,###,###,###") + " Gold";
        floatingTextCanvas.GetComponent<Canvas>().enabled = true;
        container.SetActive(true);
      


    }
}
