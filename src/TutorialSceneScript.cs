/*
 * Plays a tutorial of six panels, the first five narrated, and then loads the start menu.
 * ShowNextStep chains itself: each call waits, advances tutorialStep, cross-fades the previous
 * group out and the next one in and sets that step's "StepNN" trigger. It then runs the mouth
 * "Speak" animation for the length of the narration and starts the next call with a pause. Texts
 * are filled in Awake from the tutorial section, and step 7 ends the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialSceneScript : MonoBehaviour
{

    [Header("Animators")]
    public Animator tutorialAnimator;
    public Animator mouthAnimator;

    [Header("Groups")]
    public GameObject tutorialGroup01;
    public GameObject tutorialGroup02;
    public GameObject tutorialGroup03;
    public GameObject tutorialGroup04;
    public GameObject tutorialGroup05;
    public GameObject tutorialGroup06;

    [Header("Texts")]
    public Text tutorialText01;
    public Text tutorialText02;
    public Text tutorialText03;
    public Text tutorialText04;
    public Text tutorialText05Top;
    public Text tutorialText05Down;
    public Text tutorialText06;

    [Header("Music")]
    public AudioClip backgroundMusic;

    [Header("Voices")]
    public AudioClip tutorialNarration01;
    public AudioClip tutorialNarration02;
    public AudioClip tutorialNarration03;
    public AudioClip tutorialNarration04;
    public AudioClip tutorialNarration05;

    const float WAIT_TIME = 2f;

    /// <summary>
    /// Incremented at the top of each call, so the first call shows step 1.
    /// </summary>
    int tutorialStep = 0;
    Dictionary<string, string> texts = new Dictionary<string, string>();

    void Awake()
    {
        // Any tutorial id missing from this section throws KeyNotFoundException on lookup.
        texts = Texts.GetData(CommonTexts.TEXTS_PATH, CommonTexts.ScreenIds.TUTORIAL);

        tutorialText01.text = texts[CommonTexts.TutorialIds.TEXT01];
        tutorialText02.text = texts[CommonTexts.TutorialIds.TEXT02];
        tutorialText03.text = texts[CommonTexts.TutorialIds.TEXT03];
        tutorialText04.text = texts[CommonTexts.TutorialIds.TEXT04];
        tutorialText05Top.text = texts[CommonTexts.TutorialIds.TEXT05_TOP];
        tutorialText05Down.text = texts[CommonTexts.TutorialIds.TEXT05_DOWN];
        tutorialText06.text = texts[CommonTexts.TutorialIds.TEXT06];

        SceneController.Instance.SetInterfaceButtons(SCENES.Tutorial);
    }

    void Start()
    {
        SoundController.Instance.PlayMusic(backgroundMusic);
        StartCoroutine(ShowNextStep(0));
    }

    IEnumerator ShowNextStep(float time)
    {
        yield return new WaitForSeconds(time);
        tutorialStep++;

        switch (tutorialStep)
        {
            case 1:
                StartCoroutine(tutorialGroup01.GetComponent<Fader>().Fade(FadeType.In));
                tutorialAnimator.SetTrigger("Step01");

                // Step 1 waits 2 s before speaking; later steps wait 1 s after their cross-fade.
                yield return new WaitForSeconds(2f);
                mouthAnimator.SetTrigger("Speak");
                SoundController.Instance.PlayVoice(tutorialNarration01);

                yield return new WaitForSeconds(tutorialNarration01.length);
                mouthAnimator.SetTrigger("NoSpeak");
                // With WAIT_TIME 2 s and a 6 s first clip, step 2 begins at 0 + 2 + 6 + 2 = 10 s.
                StartCoroutine(ShowNextStep(WAIT_TIME));

                break;
            case 2:
                StartCoroutine(tutorialGroup01.GetComponent<Fader>().Fade(FadeType.Out));
                StartCoroutine(tutorialGroup02.GetComponent<Fader>().Fade(FadeType.In));

                yield return new WaitForSeconds(1f);
                tutorialAnimator.SetTrigger("Step02");
                mouthAnimator.SetTrigger("Speak");
                SoundController.Instance.PlayVoice(tutorialNarration02);

                yield return new WaitForSeconds(tutorialNarration02.length);
                mouthAnimator.SetTrigger("NoSpeak");
                StartCoroutine(ShowNextStep(WAIT_TIME));
                break;
            case 3:
                StartCoroutine(tutorialGroup02.GetComponent<Fader>().Fade(FadeType.Out));
                StartCoroutine(tutorialGroup03.GetComponent<Fader>().Fade(FadeType.In));

                yield return new WaitForSeconds(1f);

                tutorialAnimator.SetTrigger("Step03");
                mouthAnimator.SetTrigger("Speak");
                SoundController.Instance.PlayVoice(tutorialNarration03);

                yield return new WaitForSeconds(tutorialNarration03.length);
                mouthAnimator.SetTrigger("NoSpeak");
                // After step 3's narration the pause is 3 s, not WAIT_TIME.
                StartCoroutine(ShowNextStep(3));
                break;
            case 4:
                StartCoroutine(tutorialGroup03.GetComponent<Fader>().Fade(FadeType.Out));
                StartCoroutine(tutorialGroup04.GetComponent<Fader>().Fade(FadeType.In));

                yield return new WaitForSeconds(1f);

                tutorialAnimator.SetTrigger("Step04");
                mouthAnimator.SetTrigger("Speak");
                SoundController.Instance.PlayVoice(tutorialNarration04);

                yield return new WaitForSeconds(tutorialNarration04.length);
                mouthAnimator.SetTrigger("NoSpeak");
                // After step 4's narration the pause is 6.4 s.
                StartCoroutine(ShowNextStep(6.4f));
                break;
            case 5:
                StartCoroutine(tutorialGroup04.GetComponent<Fader>().Fade(FadeType.Out));
                StartCoroutine(tutorialGroup05.GetComponent<Fader>().Fade(FadeType.In));

                yield return new WaitForSeconds(1f);

                tutorialAnimator.SetTrigger("Step05");
                mouthAnimator.SetTrigger("Speak");
                SoundController.Instance.PlayVoice(tutorialNarration05);

                yield return new WaitForSeconds(tutorialNarration05.length);
                mouthAnimator.SetTrigger("NoSpeak");
                StartCoroutine(ShowNextStep(WAIT_TIME));
                break;
            case 6:
                StartCoroutine(tutorialGroup05.GetComponent<Fader>().Fade(FadeType.Out));
                StartCoroutine(tutorialGroup06.GetComponent<Fader>().Fade(FadeType.In));

                // Step 6 has no narration and holds 1 + 4 s; with WAIT_TIME, StartMenu loads 7 s
                // after step 6 begins.
                yield return new WaitForSeconds(1f);

                yield return new WaitForSeconds(4f);
                StartCoroutine(ShowNextStep(WAIT_TIME));
                break;
            case 7:
                // No further call is started here, so tutorialStep never goes past 7.
                SceneController.Instance.FadeAndLoadScene(SCENES.StartMenu.ToString());
                break;
        }
    }
}
