using UnityEngine;

/// <summary>
/// Shows an achievement panel; the panel's own close button hides it.
/// </summary>
public class AchievementDisplayGamePlay : MonoBehaviour
{
    public static AchievementDisplayGamePlay Instance { get; set; }
    public GameObject achievementPanel;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAchievementSpeedTrapsAll()
    {
        achievementPanel.SetActive(true);
    }
}
