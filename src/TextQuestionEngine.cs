/*
 * Builds one answer button per answer of a Question under a grid and plays the question audio.
 * When an answer is picked, it plays the matching feedback, marks the answer with a pill image,
 * disables it and raises SIMPLE_ANSWER with the answer id.
 */
using UnityEngine;

/// <summary>
/// Manages questions whose answers are shown as text buttons
/// </summary>
public class TextQuestionEngine : QuestionEngine
{
	// fields ------------------------------------------------------------
	[Header("Answers")]
	public GameObject answersGrid;
	public GameObject answerObj;

	#region Lifecycle ------------------------------------------------------------
	public void PrepareQuestion( Question q, int currentQuestion )
	{
		// Child 0 of the grid is kept, and earlier buttons from index 1 on are removed. Destroy
		// takes effect at frame end, so childCount stays fixed while the loop runs.
		if ( answersGrid.transform.childCount > 1 )
		{
        	for ( int i = 1; i < answersGrid.transform.childCount; i++ )
		        Destroy ( answersGrid.transform.GetChild ( i ).gameObject );
		}
		SetQuestionText( q.QuestionText );

        // AnswersTexts drives the count, so AnswersResults and AnswersIds need at least as many
        // entries at the same indices.
        for ( int i = 0; i < q.AnswersTexts.Count; i++ )
		{
			GameObject tempAnswerObj = Instantiate ( answerObj );
			tempAnswerObj.GetComponent<Answer> ().AnswerText = q.AnswersTexts[i];
			tempAnswerObj.GetComponent<Answer> ().Result = q.AnswersResults[i];
            tempAnswerObj.GetComponent<Answer>().Id = q.AnswersIds[i];
            tempAnswerObj.GetComponent<Answer> ().ActivateAnswerButton ( true );

			tempAnswerObj.transform.SetParent( answersGrid.transform );
			tempAnswerObj.transform.localScale = Vector3.one;

			tempAnswerObj.SetActive ( true );
		}

		questionAudio = q.Clip;
		PlayQuestionAudio();
	}

	public void SelectedAnswer( Answer answer )
	{
		switch( answer.Result )
		{
			case Answer.RESULT.SUCCESS:
				PlayFeedbackAudio( successAudio );
				answer.SetPill( "Images/Quiz/Pills/successPill" );
				answer.ActivateSuccessAnimation();
				break;
			case Answer.RESULT.REGULAR:
				PlayFeedbackAudio( regularAudio );
				answer.SetPill( "Images/Quiz/Pills/regularPill" );
				break;
			case Answer.RESULT.FAIL:
				PlayFeedbackAudio( failAudio );
				answer.SetPill( "Images/Quiz/Pills/failPill" );
				break;
		}
		// The button is disabled for every result, not only for success.
		answer.ActivateAnswerButton( false );
		EventManager.TriggerEvent( SIMPLE_ANSWER, new BasicEvent(answer.Id) );
	}
	#endregion
}
