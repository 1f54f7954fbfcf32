/*
 * Gives the gameplay scene one reachable instance that passes interstitial requests on to
 * Advertisements.
 */
using UnityEngine;

public class AdManagerGameplay : MonoBehaviour
{
    public static AdManagerGameplay Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial()
    {
        Advertisements.Instance.ShowInterstitial();
    }
}
