/*
 * Drives the exit confirmation popup. Awake fills its three labels from the ExitGame texts.
 * PressedButton, wired to buttons by string name, shows the popup, quits, or hides the popup
 * again. Showing the popup freezes time and pauses all audio once the open animation has had time
 * to play; hiding it restores both before the close trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ManagerExitGame : MonoBehaviour
{
    [Header("Animator")]
    public Animator popupAnimator;

    [Header("Texts")]
    public Text questionText;
    public Text confirmText;
    public Text cancelText;

    [Header("Buttons")]
    public GameObject exitButton;

    [Header("Audios")]
    public AudioClip buttonClick;

    private Dictionary<string, string>  texts;


    void Awake()
    {
        texts = Texts.GetData(CommonTexts.TEXTS_PATH,
                              CommonTexts.ScreenIds.EXIT_GAME);

        questionText.text = texts[CommonTexts.ExitGameIds.QUESTION];
        confirmText.text = texts[CommonTexts.ExitGameIds.YES];
        cancelText.text = texts[CommonTexts.ExitGameIds.NO];
    }

    /// <summary>
    /// Any button name other than these three does nothing.
    /// </summary>
    public void PressedButton(string button)
    {
        switch (button)
        {
            case "ConfirmExit":
                Application.Quit();
            break;

            case "CancelExit":
                exitButton.SetActive(true);
                StartCoroutine(HidePopup());
            break;

            case "Exit":
                exitButton.SetActive(false);
                StartCoroutine(ShowPopup());
            break;
        }
    }

    IEnumerator ShowPopup()
    {
        popupAnimator.SetTrigger("Show");
        // This wait has to come before timeScale is set to 0, because WaitForSeconds counts scaled
        // time and would never finish once time is frozen; the 0.45 seconds let the Show animation
        // play first.
        yield return new WaitForSeconds(0.45f);
        Time.timeScale = 0;
        SoundController.Instance.Pause();
    }

    IEnumerator HidePopup()
    {
        yield return new WaitForSeconds(0f);
        // Time and audio are restored before the Hide trigger is set, so the game is running again
        // while the popup closes.
        Time.timeScale = 1;
        SoundController.Instance.Resume();
        popupAnimator.SetTrigger("Hide");
    }

}
