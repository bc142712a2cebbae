/*
 * Fades its object's CanvasGroup, started as a coroutine by the scripts: In shows it, Out hides it,
 * InOut shows it, holds it for waitTime and hides it again, and OutIn does the reverse. A fade that
 * finds the group already where it should be ends at once, so Update methods may start one every
 * frame.
 */
using System.Collections;
using UnityEngine;

public class Fader : MonoBehaviour
{
    [Header("Setup")]
    public float fadeDuration = 1f;
    public float waitTime = 2f;

    public IEnumerator Fade(FadeType fadeType)
    {
        switch (fadeType)
        {
            case FadeType.In:
                return FadeTo(1f);
            case FadeType.Out:
                return FadeTo(0f);
            case FadeType.InOut:
                return FadeTo(1f, 0f);
            default:
                return FadeTo(0f, 1f);
        }
    }

    IEnumerator FadeTo(params float[] alphas)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        for (int i = 0; i < alphas.Length; i++)
        {
            if (i > 0)
                yield return new WaitForSeconds(waitTime);

            while (!Mathf.Approximately(canvasGroup.alpha, alphas[i]))
            {
                canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, alphas[i], Time.deltaTime / fadeDuration);
                yield return null;
            }
        }
    }
}
