/*
 * One question of the quiz: its text, its audio, and its answers' texts, results and ids, each list
 * in the order the answers are shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class Question
{
    public string QuestionText { get; set; }
    public AudioClip Clip { get; set; }
    public List<string> AnswersTexts { get; private set; } = new List<string>();
    public List<Answer.RESULT> AnswersResults { get; private set; } = new List<Answer.RESULT>();
    public List<char> AnswersIds { get; private set; } = new List<char>();
}
