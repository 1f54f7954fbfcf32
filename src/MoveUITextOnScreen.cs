/*
 * Each time the object is enabled, waits one second, slides TextToMove to the end marker, hides
 * it, and two seconds later puts it back at the start and hides FloatingTextManager's container
 * and canvas. Disabling stops this early and restores the start position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MoveUITextOnScreen : MonoBehaviour
{
  
    public GameObject TextToMove;
    public GameObject startPositionGO;
    public GameObject endPositionGO;
    public float speed = 500f;
    Vector3 startPosition;

     void Awake()
    {
        startPosition = startPositionGO.transform.position;
    }
    void OnEnable()
    {
        // Started by name so OnDisable can stop it by the same string.
        StartCoroutine("UIcoroutine");
    }

    void OnDisable()
    {
        StopCoroutine("UIcoroutine");
        TextToMove.transform.position = startPosition;
        TextToMove.SetActive(true);
    }

    IEnumerator UIcoroutine()
    {
        TextToMove.SetActive(true);
        yield return new WaitForSeconds(1f);
       
        while (Vector3.Distance(TextToMove.transform.position, endPositionGO.transform.position) > 1.0f)
        {
            // Each step moves Time.deltaTime times speed, not 0.02 times speed: with speed 500 and
            // a 0.016 s frame it moves 8 units. Within 1 unit the loop ends and the text snaps to
            // the end.
            TextToMove.transform.position = Vector3.MoveTowards(TextToMove.transform.position, endPositionGO.transform.position, Time.deltaTime * speed);
            yield return new WaitForSeconds(0.02f);
        }
        TextToMove.transform.position = endPositionGO.transform.position;
        TextToMove.SetActive(false);
        yield return new WaitForSeconds(1f);
       
        TextToMove.SetActive(false);
        yield return new WaitForSeconds(1f);
     
        TextToMove.transform.position = startPosition;
        TextToMove.SetActive(false);
        FloatingTextManager.Instance.container.SetActive(false);
        FloatingTextManager.Instance.floatingTextCanvas.GetComponent<Canvas>().enabled = false;
    }
}
