/*
 * One answer button of the quiz, copied from the answer template for each answer of a question.
 * Pressing it hands the answer to the TextQuestionEngine, which shows its pill and, for a right
 * answer, its success animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Answer : MonoBehaviour
{
    public enum RESULT
    {
        SUCCESS,
        REGULAR,
        FAIL
    };

    [Header("Engine")]
    public TextQuestionEngine questionEngine;

    [Header("Components")]
    public Text answerText;
    public Image pillImage;
    public Button answerButton;
    public Animator answerAnimator;

    public string AnswerText
    {
        get { return answerText.text; }
        set { answerText.text = value; }
    }

    public RESULT Result { get; set; }

    public char Id { get; set; }

    public void ActivateAnswerButton(bool active)
    {
        answerButton.interactable = active;
    }

    public void SetPill(string path)
    {
        pillImage.sprite = Resources.Load<Sprite>(path);
    }

    public void ActivateSuccessAnimation()
    {
        answerAnimator.SetTrigger("Success");
    }

    public void SelectAnswer()
    {
        questionEngine.SelectedAnswer(this);
    }
}
