/*
 * Runs the identification lesson as timed coroutines that move between bedroom, hospital and
 * school scenery, play narration and animation triggers, and ask the shared quiz's questions in
 * between. Start plays the bedroom narration, and ShowFirstQuestion asks the first question. Each
 * OnQuestionaAnswered event reaches ContinueGame, which picks the next coroutine from the step
 * counter. The fifth answer leads to School and then ShowSticker, which returns to the section
 * menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// Manages the first identification scene
/// </summary>
public class IdentificationSceneScript : MonoBehaviour
{
	#region constant variables ----------------------------------------
	const float WAIT_TIME = 1.5f;
	#endregion

	#region variables ----------------------------------------
	[Header("Scenes")]
	public GameObject bedroom;
	public GameObject hospital;
	public GameObject school;

	[Header("Items")]
	public GameObject blackScreen;
	public GameObject bracelet;
	public GameObject lostBracelet;
	public GameObject jersey;
	public GameObject bag;
	public GameObject contacts;

	[Header("Zooms")]
	public GameObject braceletZoom;
	public GameObject samplesZoom;

	[Header("Texts")]
	public Text dataBubbleText;
	public Text luciaBubbleText;
	public Text allergiesBubbleText;
	public Text mateoBubbleText;

	[Header("Music")]
	public AudioClip backgroundHomeMusic;
	public AudioClip backgroundHospitalMusic;
	public AudioClip backgroundSchoolMusic;

	[Header("Voices")]
	public AudioClip bedroomNarration;
	public AudioClip hospitalNarration;
	public AudioClip identificationFeedback;
	public AudioClip doctorNarration;
	public AudioClip nurseNarration;
	public AudioClip braceletFeedback;
	public AudioClip allergiesFeedback;
	public AudioClip mateoNarration;
	public AudioClip schoolQuestionFeedback;
	public AudioClip endNarration;

	private GameObject lucia;
	private GameObject enfermera;
	private Dictionary<string, string> texts;
	/// <summary>
	/// 1-based index of the next answered question to handle; steps above 5 match no case in
	/// ContinueGame.
	/// </summary>
	private int step = 1;
	#endregion

	#region lifecycle ------------------------------------------------------------
	void Awake()
	{
		texts = Texts.GetData(CommonTexts.TEXTS_PATH, CommonTexts.ScreenIds.IDENTIFICATION);
		dataBubbleText.text = texts[CommonTexts.IdentificationSectionIds.DATA_TEXT_BUBBLE];
		luciaBubbleText.text = texts[CommonTexts.IdentificationSectionIds.LUCIA_TEXT_BUBBLE];
		allergiesBubbleText.text = texts[CommonTexts.IdentificationSectionIds.ALLERGIES_TEXT_BUBBLE];
		mateoBubbleText.text = texts[CommonTexts.IdentificationSectionIds.MATEO_TEXT_BUBBLE];
		SceneController.Instance.SetInterfaceButtons(SCENES.Identification);
		EventManager.StartListening<BasicEvent>("OnQuestionaAnswered", ContinueGame);
	}

	void Start()
	{
		// Configuración de las escenas
		SoundController.Instance.PlayMusic( backgroundHomeMusic );

		bedroom.SetActive ( true );
		SoundController.Instance.PlayVoice( bedroomNarration );

		StartCoroutine ( ShowFirstQuestion ( bedroomNarration.length ) );
	}

	/// <summary>
	/// Each answer starts the coroutine for its step: 1 is the hospital, 2 the identification
	/// feedback and zooms, 3 the bracelet removal, 4 the lost bracelet and school, and 5 the school
	/// items and ending.
	/// </summary>
	void ContinueGame (BasicEvent e)
	{
		switch( step )
		{
			case 1:
				StartCoroutine( ToHospital ( WAIT_TIME ) );
				break;
			
			case 2:
				StartCoroutine( FeedbackSecondQuestion( WAIT_TIME ) );
				break;
			
			case 3:
				StartCoroutine( IdentificationBracelet( WAIT_TIME ) );
				break;
			
			case 4:
		        StartCoroutine( Allergies( WAIT_TIME ) );
			    break;

			case 5:
		        StartCoroutine( School( WAIT_TIME ) );
			    break;
		}
		
		step++;
	}

	IEnumerator ShowFirstQuestion( float time )
	{
		yield return new WaitForSeconds ( time );

		StartCoroutine ( blackScreen.GetComponent<Fader>().Fade( FadeType.In ) );
		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( 3f ) );
	}

	IEnumerator ToHospital( float time )
	{
		//Transición a hospital
		StartCoroutine ( blackScreen.GetComponent<Fader>().Fade( FadeType.InOut ) );

		// The scenery is swapped in the same frame the black-screen fade starts, not after the
		// fade finishes.
		bedroom.SetActive ( false );
		hospital.SetActive ( true );

		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayMusic( backgroundHospitalMusic );


		// The nurse is looked up by tag only once the hospital is active. The reference is kept
		// for FeedbackSecondQuestion, which therefore depends on step 1 having run first.
		enfermera = GameObject.FindGameObjectWithTag("Enfermera");
		enfermera.GetComponent<Animator>().SetTrigger ( "atender" );

		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( hospitalNarration );

		// Esperamos a acabar el audio de la enfermera
		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( hospitalNarration.length + WAIT_TIME ) );
	}

	/// <summary>
	/// Timeline from the start of identificationFeedback (length L): Lucia answers at 14 s, the
	/// nurse turns back at 17.5 s, and the doctor speaks at 17.5 + L − 10 = L + 7.5 s. With a
	/// doctor clip of length D, the bracelet zoom appears 5 s into it, and the samples zoom appears
	/// with the nurse narration at D + 2 s.
	/// </summary>
	IEnumerator FeedbackSecondQuestion( float time )
	{
		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( identificationFeedback );

		lucia = GameObject.FindGameObjectWithTag("Lucia");
		yield return new WaitForSeconds( 14f );

		lucia.GetComponent<Animator>().SetTrigger ( "contesta" );

		yield return new WaitForSeconds( 3.5f );

		enfermera.GetComponent<Animator>().SetTrigger ( "vueltaAlTelefono" );

		yield return new WaitForSeconds( identificationFeedback.length - 10f );
		SoundController.Instance.PlayVoice ( doctorNarration );

		yield return new WaitForSeconds( 5f );
		hospital.SetActive( false );
		braceletZoom.SetActive ( true );

		yield return new WaitForSeconds( doctorNarration.length - 3f );
		braceletZoom.SetActive ( false );
		samplesZoom.SetActive ( true );

		SoundController.Instance.PlayVoice( nurseNarration );

		// The question waits for the whole nurse narration plus 3 s.
		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( nurseNarration.length + 3f ) );
	}

	IEnumerator IdentificationBracelet( float time )
	{
		// Retiramos la pulsera disolviendo, y mostramos FeedBack
		StartCoroutine ( bracelet.GetComponent<Fader>().Fade( FadeType.Out ) );

		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice ( allergiesFeedback );

		// The samples zoom gives way to the hospital view while the allergies feedback plays.
		samplesZoom.SetActive ( false );
		hospital.SetActive (true );

		yield return new WaitForSeconds( allergiesFeedback.length );


		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( 3f ) );
	}

	IEnumerator Allergies( float time )
	{
		hospital.SetActive ( false );
		lostBracelet.SetActive ( true );

		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( braceletFeedback );

		yield return new WaitForSeconds( braceletFeedback.length );

		// Fades to black and waits 3 s before the school music and scenery, then 1.5 s more before
		// the Mateo narration.
		StartCoroutine ( blackScreen.GetComponent<Fader>().Fade( FadeType.InOut ) );
		yield return new WaitForSeconds ( 3f );
		SoundController.Instance.PlayMusic( backgroundSchoolMusic );

		lostBracelet.SetActive ( false );
		school.SetActive ( true );

		yield return new WaitForSeconds( WAIT_TIME );
		SoundController.Instance.PlayVoice( mateoNarration );

		// The question delay is the Mateo clip plus 2.5 s (WAIT_TIME + 1).
		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( mateoNarration.length + WAIT_TIME + 1f ) );
	}

	IEnumerator School( float time )
	{
		yield return new WaitForSeconds( time );

		school.SetActive ( false );
		// The jersey shows first, then the bag at 5 s and the contacts at 11 s after the feedback
		// voice starts.
		jersey.SetActive ( true );
		SoundController.Instance.PlayVoice( schoolQuestionFeedback );

		yield return new WaitForSeconds( 5f );
		jersey.SetActive ( false );
		bag.SetActive ( true );

		yield return new WaitForSeconds( 6f );
		contacts.SetActive ( true );
	
		// Subtracting the 11 s already waited makes the end narration start 1.5 s after the
		// feedback clip ends; for example, a 20 s clip gives a 10.5 s wait here.
		StartCoroutine ( ShowSticker( schoolQuestionFeedback.length + WAIT_TIME - 11f) );
	}

	IEnumerator ShowSticker( float time )
	{
		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( endNarration );

		// The sticker shows during the end narration and hides 1.5 s after it, before the return
		// to the section menu.
		EventManager.TriggerEvent (CommonTexts.ON_SHOW_IDENTIFICATION_STICKER , null);
		yield return new WaitForSeconds( endNarration.length + WAIT_TIME );

		EventManager.TriggerEvent (CommonTexts.ON_HIDE_STICKER, null);
		SceneController.Instance.FadeAndLoadScene( SCENES.MenuSection.ToString() );
	}

	void OnDestroy ()
	{
		// Removes the listener so that later answers elsewhere do not reach this destroyed scene.
		EventManager.StopListening<BasicEvent>("OnQuestionaAnswered", ContinueGame);
	}
	#endregion
}
