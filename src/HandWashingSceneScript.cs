/*
 * Runs the hand-washing lesson as a chain of timed coroutines that switch scene objects, music,
 * looping ambient sounds and narration, and hand control to the shared quiz between steps. Start
 * opens the kitchen, and KitchenScene asks the first question. Each answer fires the
 * OnQuestionaAnswered event, and ContinueGame uses the step counter to start the next feedback
 * coroutine, which in turn asks the next question. After the fourth answer the sequence ends with
 * the sticker and a return to the section menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Manages the hand washing scene
/// </summary>
public class HandWashingSceneScript : MonoBehaviour
{	
	#region constant variables ----------------------------------------
	const float WAIT_TIME = 1.5f;
	#endregion

	#region variables ----------------------------------------
	[Header("Scenes")]
	public GameObject kitchen;
	public GameObject bathroom;
	public GameObject bathroomZoom;
	public GameObject hand;
	public GameObject schoolBathroom;
	public GameObject exterior;
		
	[Header("Items")]
	public GameObject blackScreen;
	public GameObject motherGlobe;
	public GameObject imagesCarousel;
	public Animator dogAnimator;

	[Header("Texts")]
	public Text handsText;
	public Text carousel01Text;
	public Text carousel02Text;
	public Text carousel03Text;
	public Text carousel04Text;
	public Text carousel05Text;
	public Text carousel06Text;
	public Text carousel07Text;


	[Header("Music")]
	public AudioClip backgroundHomeMusic;
	public AudioClip backgroundBathroomlMusic;
	public AudioClip backgroundExteriorMusic;

	[Header("Sounds")]
	public AudioClip waterSound;
	public AudioClip waterBoilSound;
	public AudioClip childrenPlayingSound;

	[Header("Voices")]
	public AudioClip kitchenNarration;
	public AudioClip handQuestionFeedback;
	public AudioClip scienceQuestionFeedback;
	public AudioClip schoolBathroomQuestionfeedback;
	public AudioClip exteriorNarration;
	public AudioClip handWashingQuestionFeedback;
	public AudioClip diseasesNarration;
	public AudioClip endNarration;

	private Camera cam;
	private Animator schoolBathroomAnim;
	private Dictionary<string, string> texts;
	/// <summary>
	/// Which answered question is handled next, starting at 1; ContinueGame reads it and then
	/// increments it.
	/// </summary>
	private int step = 1;
	#endregion

	#region lifecycle ------------------------------------------------------------
	void Awake()
	{
		texts = Texts.GetData(CommonTexts.TEXTS_PATH, CommonTexts.ScreenIds.HAND_WASHING);
		handsText.text = texts[CommonTexts.HandWashingSectionIds.HANDS];
		carousel01Text.text = texts[CommonTexts.HandWashingSectionIds.CAROUSEL_01];
		carousel02Text.text = texts[CommonTexts.HandWashingSectionIds.CAROUSEL_02];
		carousel03Text.text = texts[CommonTexts.HandWashingSectionIds.CAROUSEL_03];
		carousel04Text.text = texts[CommonTexts.HandWashingSectionIds.CAROUSEL_04];
		carousel05Text.text = texts[CommonTexts.HandWashingSectionIds.CAROUSEL_05];
		carousel06Text.text = texts[CommonTexts.HandWashingSectionIds.CAROUSEL_06];
		carousel07Text.text = texts[CommonTexts.HandWashingSectionIds.CAROUSEL_07];
		SceneController.Instance.SetInterfaceButtons(SCENES.HandWashing);
		EventManager.StartListening<BasicEvent>("OnQuestionaAnswered", ContinueGame);
	}

	void Start()
	{

		// Configuración de la música y los sonidos
		SoundController.Instance.PlayMusic( backgroundHomeMusic );
		SoundController.Instance.PlaySound( waterBoilSound );
		SoundController.Instance.soundAudioSource.volume = 0.3f;
		SoundController.Instance.soundAudioSource.loop = true;

		cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

		schoolBathroomAnim = schoolBathroom.GetComponent<Animator>();

		kitchen.SetActive ( true );
		bathroom.SetActive ( false );
		hand.SetActive ( false );
		schoolBathroom.SetActive( false );
		exterior.SetActive( false );

		SoundController.Instance.PlayVoice( kitchenNarration );
		// The kitchen narration is playing, so KitchenScene waits its full length before showing
		// the first question.
		StartCoroutine ( KitchenScene ( kitchenNarration.length ) );
	}

	IEnumerator KitchenScene( float time )
	{
		yield return new WaitForSeconds ( time );

		StartCoroutine ( motherGlobe.GetComponent<Fader>().Fade( FadeType.InOut ) );
		yield return new WaitForSeconds ( WAIT_TIME );

		// Stops the boiling-water loop started in Start before the quiz appears, then calls
		// RestoreSoundSetup after the volume and loop changes made there.
		SoundController.Instance.StopSound();
		SoundController.Instance.RestoreSoundSetup();

		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( WAIT_TIME ) );
	}

	/// <summary>
	/// Handler for every OnQuestionaAnswered event while this scene exists: answer 1 leads to the
	/// bathroom, 2 to the hand close-up, 3 to the school bathroom and exterior, and 4 to the
	/// carousel and ending. Past 4 no case matches, but step still grows.
	/// </summary>
	void ContinueGame (BasicEvent e)
	{
		switch( step )
		{
			case 1:
				StartCoroutine( HandQuestionFeedback( WAIT_TIME ) );
				break;
			
			case 2:
				StartCoroutine( ScienceQuestionFeedback( WAIT_TIME ) );
				break;
			
			case 3:
				StartCoroutine( SchoolBathroomQuestionFeedback( WAIT_TIME ) );
				break;
			
			case 4:
		        StartCoroutine( HandWashingQuestionFeedback( WAIT_TIME ) );
			    break;
		}
		
		step++;
	}

	IEnumerator HandQuestionFeedback( float time )
	{
		yield return new WaitForSeconds( time );

		StartCoroutine( blackScreen.GetComponent<Fader>().Fade( FadeType.InOut ) );
		yield return new WaitForSeconds( 2f );
		
		SoundController.Instance.PlayMusic( backgroundBathroomlMusic );
		kitchen.SetActive( false );
		bathroom.SetActive( true );
		
		yield return new WaitForSeconds( 4f );

		//Zoom sobre el agua
		float timeZoom = 0.0f;
		// Accelerating zoom: timeZoom grows by deltaTime/10 each frame and is subtracted whole, so
		// the shrink speeds up. At 60 fps, starting from size 5, the total 0.00167·n(n+1)/2 passes
		// 2.5 at about frame 55, just under a second; the last step may land below 2.5.
		while( cam.orthographicSize > 2.5f )
		{
			timeZoom += Time.deltaTime /10;
			cam.orthographicSize -= timeZoom;
			
			yield return null;
		}
		
		SoundController.Instance.PlaySound( waterSound );
		SoundController.Instance.soundAudioSource.volume = 0.2f;
		SoundController.Instance.soundAudioSource.loop = true;
		
		bathroom.SetActive( false );
		// Size goes back to 5 because the zoomed view is shown as its own object, bathroomZoom,
		// instead of through a zoomed camera.
		cam.orthographicSize = 5f;
		bathroomZoom.SetActive( true );
		
		SoundController.Instance.PlayVoice( handQuestionFeedback );

		// The next question appears 1.5 s after the feedback voice would end; it is then shown
		// with zero delay because the wait already happened here.
		yield return new WaitForSeconds( handQuestionFeedback.length + WAIT_TIME );
		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( 0f ) );
	}
	
	IEnumerator ScienceQuestionFeedback( float time )
	{
		// Objects swap before the wait, so the hand close-up is on screen during the 1.5 s pause
		// before the narration.
		bathroomZoom.SetActive( false );
		hand.SetActive ( true );
		
		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( scienceQuestionFeedback );

		yield return new WaitForSeconds( scienceQuestionFeedback.length + WAIT_TIME );
		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion ( 0f ) );
	}
	
	IEnumerator SchoolBathroomQuestionFeedback( float time )
	{
		hand.SetActive( false );
		schoolBathroom.SetActive( true );
		
		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( schoolBathroomQuestionfeedback );
		
		schoolBathroomAnim.SetTrigger( "Flechas" );
		
		yield return new WaitForSeconds( schoolBathroomQuestionfeedback.length + WAIT_TIME );
		// Step 3 asks no question itself; ToExterior asks it after changing the scenery.
		StartCoroutine ( ToExterior ( WAIT_TIME ) );
	}

	IEnumerator ToExterior( float time )
	{
		yield return new WaitForSeconds( time );

		StartCoroutine ( blackScreen.GetComponent<Fader>().Fade( FadeType.InOut ) );
		yield return new WaitForSeconds( 2f );
		
		SoundController.Instance.PlayMusic( backgroundExteriorMusic );
		SoundController.Instance.PlaySound( childrenPlayingSound );
		SoundController.Instance.soundAudioSource.volume = 0.2f;
		SoundController.Instance.soundAudioSource.loop = true;

		schoolBathroom.SetActive( false );
		exterior.SetActive( true );

		// The same time parameter (1.5 s) separates the scene change from the start of the
		// exterior narration.
		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( exteriorNarration );		

		yield return new WaitForSeconds( exteriorNarration.length + WAIT_TIME );

		// The children-playing loop is stopped before the fourth question is shown.
		SoundController.Instance.StopSound();
		SoundController.Instance.RestoreSoundSetup();


		StartCoroutine ( SceneController.Instance.quizSystem.ShowNextQuestion( 0f ) );
	}

	IEnumerator HandWashingQuestionFeedback( float time )
	{
		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice ( handWashingQuestionFeedback );

		imagesCarousel.SetActive ( true );
		imagesCarousel.GetComponent<Animator>().SetTrigger ( "Show" );
		dogAnimator.SetTrigger ( "Idle" );
		// The carousel is hidden and the diseases narration starts once 15 s less than the
		// feedback clip's length has passed; for example, a 40 s clip gives 25 s of carousel.
		yield return new WaitForSeconds( handWashingQuestionFeedback.length - 15f);

		imagesCarousel.SetActive ( false );
		dogAnimator.SetTrigger ( "Pee" );
		
		SoundController.Instance.PlayVoice( diseasesNarration );
		SoundController.Instance.PlaySound( childrenPlayingSound );
		SoundController.Instance.soundAudioSource.volume = 0.2f;
		SoundController.Instance.soundAudioSource.loop = true;
		
		yield return new WaitForSeconds( diseasesNarration.length );
		
		StartCoroutine ( blackScreen.GetComponent<Fader>().Fade( FadeType.InOut ) );
		yield return new WaitForSeconds( 2f );

		exterior.SetActive( false );
		
		SoundController.Instance.StopSound();
		SoundController.Instance.RestoreSoundSetup();
		// Returns to the zoomed bathroom for the ending, with WaterScript reset through
		// RestoreWater before that view is activated.
		WaterScript.Instance.RestoreWater();
		
		bathroomZoom.SetActive( true );
		StartCoroutine ( ShowSticker ( 3f ) );
	}

	IEnumerator ShowSticker( float time )
	{
		yield return new WaitForSeconds( time );
		SoundController.Instance.PlayVoice( endNarration );

		// Shows the hand-washing sticker while the end narration plays, hides it 1.5 s after the
		// clip ends, then asks SceneController to fade back to the section menu.
		EventManager.TriggerEvent (CommonTexts.ON_SHOW_HAND_WASHING_STICKER , null);
		yield return new WaitForSeconds( endNarration.length + WAIT_TIME );

		EventManager.TriggerEvent (CommonTexts.ON_HIDE_STICKER, null);
		SceneController.Instance.FadeAndLoadScene( SCENES.MenuSection.ToString() );
	}

	void OnDestroy ()
	{
		// Unsubscribes so the event no longer calls ContinueGame on this object after the scene
		// unloads.
		EventManager.StopListening<BasicEvent>("OnQuestionaAnswered", ContinueGame);
	}
	#endregion
}
