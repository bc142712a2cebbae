/*
 * The base of the quiz's question engines: the question's text and audio, the feedback sounds, and
 * SIMPLE_ANSWER, the event an engine raises when the player picks an answer. Awake labels the
 * RepeatAudio button from the Quiz texts; the button plays the question's audio again.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class QuestionEngine : MonoBehaviour
{
    public const string SIMPLE_ANSWER = "OnSimpleAnswer";

    [Header("Question")]
    public Text questionText;
    public Text repeatAudioText;

    [Header("Audios")]
    public AudioClip successAudio;
    public AudioClip regularAudio;
    public AudioClip failAudio;

    protected AudioClip questionAudio;

    void Awake()
    {
        repeatAudioText.text = Texts.GetData(CommonTexts.TEXTS_PATH,
                                             CommonTexts.ScreenIds.QUIZ)[CommonTexts.QuizIds.REPEAT_AUDIO];
    }

    protected void SetQuestionText(string text)
    {
        questionText.text = text;
    }

    public void PlayQuestionAudio()
    {
        SoundController.Instance.PlayVoice(questionAudio);
    }

    protected void PlayFeedbackAudio(AudioClip clip)
    {
        SoundController.Instance.PlaySound(clip);
    }
}
