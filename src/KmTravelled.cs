/*
 * Adds the distance this object moves while its first child wheel collider touches ground to the
 * saved total, and saves every five seconds; in the scene named "Garage" it neither tracks nor
 * saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class KmTravelled : MonoBehaviour
{
    WheelCollider anyWheelCollider;
    bool isGrounded;
    Vector3 lastPosition;

    private Scene m_Scene;
    const float defaultTimeInterval = 5f;
    string garageSceneName = "Garage";

    void Start()
    {
        m_Scene = SceneManager.GetActiveScene();
        lastPosition = this.transform.position;

        if (m_Scene.name == garageSceneName)
        {
            return;
        }

        anyWheelCollider = GetComponentInChildren<WheelCollider>();
        StartCoroutine(TimedUpdateRoutine());
    }

    void Update()
    {
        if (m_Scene.name == garageSceneName)
        {
            return;
        }

        WheelHit anyWheelHit;
        isGrounded = anyWheelCollider.GetGroundHit(out anyWheelHit);

        if (isGrounded == true)
        {
            // Frames spent airborne add nothing, and lastPosition still moves on, so the ground
            // covered by a jump is dropped instead of added on landing.
            SaveManager.Instance.state.distanceTravelled += Vector3.Distance(this.transform.position, lastPosition);
        }
        lastPosition = this.transform.position;
    }


    #region UpdateRoutine
    IEnumerator TimedUpdateRoutine()
    {
        // Loops until the coroutine stops along with the object.
        while (true)
        {
            yield return new WaitForSeconds(defaultTimeInterval);
            SaveScore();
        }
    }
    #endregion

    #region Score

    void SaveScore()
    {
        SaveManager.Instance.Save();
    }
    #endregion
}
