/*
 * Keeps the latest instance in a static property and switches every object in its lights array on
 * or off together through SetSiren.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour
{
    public static PoliceLights Instance { get; set; }
    // The police car's light objects, switched together.
    public GameObject[] lights;

    void Awake()
    {
        Instance = this;
    }

    public void SetSiren(bool isOn)
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].SetActive(isOn);
        }
    }
}
