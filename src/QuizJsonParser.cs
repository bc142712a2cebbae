/*
 * Reads the quiz's questions, in play order, from the language block that JsonParser.Init selected:
 * each with its text, the Resources path of its audio and its answers (id, text and result).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuizJsonParser : JsonParser
{
    public QuizJsonParser(string file) : base(file)
    {
    }

    public List<Question> GetQuestions()
    {
        List<Question> questions = new List<Question>();

        foreach (Dictionary<string, object> item in (List<object>)dictLanguage["Questions"])
        {
            Question question = new Question();
            question.QuestionText = item["Text"].ToString();
            question.Clip = Resources.Load<AudioClip>(item["Audio"].ToString());

            foreach (Dictionary<string, object> answer in (List<object>)item["Answers"])
            {
                question.AnswersIds.Add(answer["Id"].ToString()[0]);
                question.AnswersTexts.Add(answer["Text"].ToString());
                question.AnswersResults.Add((Answer.RESULT)Enum.Parse(typeof(Answer.RESULT), answer["Result"].ToString()));
            }
            questions.Add(question);
        }
        return questions;
    }
}
