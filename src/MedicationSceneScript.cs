/*
 * Runs the medication scene as a fixed sequence of quiz questions. It shows the kitchen, plays the
 * opening narration and asks the shared quiz system for the first question once that narration
 * ends. Each "OnQuestionaAnswered" event reaches ContinueGame, which uses the step counter to pick
 * the next feedback coroutine, so answers play in order: zoom into the drawer, medicine narration
 * with an animation, a short pause, then the kitchen again with the phone narration. The last
 * feedback chains into ShowSticker, which raises the sticker show and hide events around the end
 * narration and then loads the End scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MedicationSceneScript : MonoBehaviour
{
    [Header("Scenes")]
    public GameObject kitchen;
    public GameObject drawerZoom;
    public GameObject hand112;

    [Header("Items")]
    public GameObject blackScreen;

    [Header("Music")]
    public AudioClip backgroundHomeMusic;

    [Header("Voices")]
    public AudioClip kitchenNarration;
    public AudioClip medicineQuestionFeedback;
    public AudioClip phoneQuestionFeedback;
    public AudioClip endNarration;

    const float WAIT_TIME = 1.5f;

    Camera cam;
    /// <summary>
    /// Names the feedback for the next answer, starting at 1; from 5 upward no case matches, so
    /// later answers only increment it.
    /// </summary>
    int step = 1;

    void Awake()
    {
        SceneController.Instance.SetInterfaceButtons(SCENES.Medication);

        // Registered in Awake so the handler is in place before Start asks for the first question.
        EventManager.StartListening<BasicEvent>("OnQuestionaAnswered", ContinueGame);
    }

    void Start()
    {
        SoundController.Instance.PlayMusic(backgroundHomeMusic);
        kitchen.SetActive(true);
        SoundController.Instance.PlayVoice(kitchenNarration);
        // The first question waits for the narration plus WAIT_TIME, e.g. a 10 s clip shows it at
        // 11.5 s.
        StartCoroutine(SceneController.Instance.quizSystem.ShowNextQuestion(kitchenNarration.length + WAIT_TIME));
        // cam is read only by KitchenQuestionFeedback, which needs an answer first, so it runs
        // after this assignment.
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
    }

    void ContinueGame(BasicEvent e)
    {
        switch (step)
        {
            case 1:
                StartCoroutine(KitchenQuestionFeedback(WAIT_TIME));
                break;
            case 2:
                StartCoroutine(MedicineQuestionFeedback(WAIT_TIME));
                break;
            case 3:
                StartCoroutine(DateQuestionFeedback(WAIT_TIME));
                break;
            case 4:
                StartCoroutine(PhoneQuestionFeedback(WAIT_TIME));
                break;
        }

        step++;
    }

    IEnumerator KitchenQuestionFeedback(float time)
    {
        kitchen.SetActive(false);
        cam.transform.position = new Vector3(-8.81f, 0, -10);
        cam.orthographicSize = 5f;

        // The hidden kitchen is also pushed back to z 90 while the drawer close-up is shown.
        kitchen.transform.position = new Vector3(0, 0, 90);
        drawerZoom.SetActive(true);

        yield return new WaitForSeconds(time);
        StartCoroutine(SceneController.Instance.quizSystem.ShowNextQuestion(WAIT_TIME));
    }

    IEnumerator MedicineQuestionFeedback(float time)
    {
        yield return new WaitForSeconds(time);
        SoundController.Instance.PlayVoice(medicineQuestionFeedback);
        yield return new WaitForSeconds(19f);
        drawerZoom.GetComponent<Animator>().SetTrigger("consejos");
        // The 19 s already waited is subtracted so the question still appears WAIT_TIME after the
        // clip ends: for a 25 s clip, 19 + (25 + 1.5 - 19) = 26.5 s after the voice starts.
        StartCoroutine(SceneController.Instance.quizSystem.ShowNextQuestion(medicineQuestionFeedback.length + WAIT_TIME - 19));
    }

    IEnumerator DateQuestionFeedback(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(SceneController.Instance.quizSystem.ShowNextQuestion(WAIT_TIME));
    }

    IEnumerator PhoneQuestionFeedback(float time)
    {
        drawerZoom.SetActive(false);
        kitchen.SetActive(true);

        yield return new WaitForSeconds(time);
        SoundController.Instance.PlayVoice(phoneQuestionFeedback);

        // The hand appears 5 s before the phone clip ends.
        yield return new WaitForSeconds(phoneQuestionFeedback.length - 5);
        hand112.SetActive(true);

        // With the 6.5 s wait, the sticker and end narration start 1.5 s after the phone clip ends
        // (len - 5 + 6.5).
        StartCoroutine(ShowSticker(6.5f));
    }

    IEnumerator ShowSticker(float time)
    {
        yield return new WaitForSeconds(time);
        SoundController.Instance.PlayVoice(endNarration);
        EventManager.TriggerEvent(CommonTexts.ON_SHOW_MEDICATION_STICKER, null);

        // The sticker stays up for the end narration plus WAIT_TIME, then hides before the fade to
        // End.
        yield return new WaitForSeconds(endNarration.length + WAIT_TIME);
        EventManager.TriggerEvent(CommonTexts.ON_HIDE_STICKER, null);
        SceneController.Instance.FadeAndLoadScene(SCENES.End.ToString());
    }

    void OnDestroy()
    {
        // Removes the handler so events raised after this object is destroyed don't call into it.
        EventManager.StopListening<BasicEvent>("OnQuestionaAnswered", ContinueGame);
    }
}
