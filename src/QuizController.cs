/*
 * Runs the quiz. Awake loads the questions, in play order, from the quiz data. A section starts
 * ShowNextQuestion to show the next one on the TextQuestionEngine. Each answer the player picks is
 * recorded in WWWFormScript: for a question with one right answer, the first answer goes into
 * Questions; for the question with several, every answer goes into Multiple at its position. Once
 * every right answer has been picked, the quiz hides and "OnQuestionaAnswered" tells the section.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuizController : MonoBehaviour
{
    [Header("Quiz")]
    public TextQuestionEngine questionEngine;

    private List<Question> questions;
    private int currentQuestion = -1;
    private int questionsIndex = -1;
    private int rightAnswersLeft;
    private bool severalRightAnswers;
    private bool answered;

    void Awake()
    {
        QuizJsonParser parser = new QuizJsonParser("archives/dataQuiz");
        parser.Init("ES");
        questions = parser.GetQuestions();

        EventManager.StartListening<BasicEvent>(QuestionEngine.SIMPLE_ANSWER, OnAnswer);
    }

    public IEnumerator ShowNextQuestion(float time)
    {
        yield return new WaitForSeconds(time);

        currentQuestion++;
        Question question = questions[currentQuestion];
        rightAnswersLeft = question.AnswersResults.FindAll(r => r == Answer.RESULT.SUCCESS).Count;
        severalRightAnswers = rightAnswersLeft > 1;
        answered = false;
        if (!severalRightAnswers)
            questionsIndex++;

        questionEngine.gameObject.SetActive(true);
        questionEngine.PrepareQuestion(question, currentQuestion);
    }

    void OnAnswer(BasicEvent e)
    {
        char id = (char)e.Data;
        int position = questions[currentQuestion].AnswersIds.IndexOf(id);

        if (severalRightAnswers)
            WWWFormScript.Multiple[position] = id;
        else if (!answered)
            WWWFormScript.Questions[questionsIndex] = id;
        answered = true;

        if (questions[currentQuestion].AnswersResults[position] == Answer.RESULT.SUCCESS && --rightAnswersLeft == 0)
        {
            questionEngine.gameObject.SetActive(false);
            EventManager.TriggerEvent("OnQuestionaAnswered", null);
        }
    }

    void OnDestroy()
    {
        EventManager.StopListening<BasicEvent>(QuestionEngine.SIMPLE_ANSWER, OnAnswer);
    }
}
