/*
 * Waits for a set time on Start, using waitTime from the Inspector if overrideTime is set and
 * SceneController.Instance.timeInOutScenes otherwise; nothing runs after the wait.
 */
using System.Collections;
using UnityEngine;

public class StartLoader : MonoBehaviour
{
    public bool overrideTime;
    public float waitTime;

    void Start()
    {
        StartCoroutine(Loader(waitTime));
    }

    IEnumerator Loader(float waitTime)
    {
        if (!overrideTime)
        {
            waitTime = SceneController.Instance.timeInOutScenes;
        }
        yield return new WaitForSeconds(waitTime);
    }
}
