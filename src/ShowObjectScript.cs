/*
 * Fades the assigned object in and leaves it shown when dontHide is set, and otherwise plays the
 * Fader's InOut fade.
 */
using UnityEngine;

public class ShowObjectScript : MonoBehaviour
{

    public GameObject obj;
    public bool dontHide;

    public void ShowObject()
    {
        if (dontHide)
        {
            StartCoroutine(obj.GetComponent<Fader>().Fade(FadeType.In));
        }
        else
        {
            StartCoroutine(obj.GetComponent<Fader>().Fade(FadeType.InOut));
        }
    }
}
