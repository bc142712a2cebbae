/*
 * Shows the localized thank-you text, plays the closing music, the looping ambient sound and the
 * narration, and submits the collected results through WWWFormScript. Start submits right away if
 * the device reports any network reachability. Otherwise Update polls each frame, fading the
 * internet warning in while offline and out once online, and submits at that point. The sent flag
 * limits this script to one submission.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Manages the end scene, sending the results when a connection is available
/// </summary>
public class EndSceneScript : MonoBehaviour
{
	#region variables ------------------------------------------------------------
	[Header("Password")]
	public GameObject internetWarning;

	[Header("Texts")]
	public Text thanksText;

	[Header("Music")]
	public AudioClip backgroundMusic;

	[Header("Sound")]
	public AudioClip ambientSound;

	[Header("Voices")]
	public AudioClip thanksNarration;

	private Dictionary<string, string> texts;

	/// <summary>
	/// Set true right after a submit coroutine starts; Update checks it so that regaining a
	/// connection does not resend.
	/// </summary>
	private bool sent;
	#endregion

	#region lifecycle ------------------------------------------------------------
	private void Awake()
	{
		texts = Texts.GetData( CommonTexts.TEXTS_PATH, CommonTexts.ScreenIds.END );
		thanksText.text = texts[CommonTexts.EndIds.THANKS];
		SceneController.Instance.SetInterfaceButtons(SCENES.End);

	}

	void Start()
	{
		SoundController.Instance.PlayMusic( backgroundMusic );
		SoundController.Instance.PlaySound( ambientSound );
		SoundController.Instance.soundAudioSource.loop = true;
		SoundController.Instance.PlayVoice( thanksNarration );
	
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{

			StartCoroutine( WWWFormScript.Instance.Submit () );
			sent = true;
		}
	}

	void Update()
	{
		if( Application.internetReachability == NetworkReachability.NotReachable )
			StartCoroutine( internetWarning.GetComponent<Fader>().Fade( FadeType.In ) );
		else
		{
			StartCoroutine( internetWarning.GetComponent<Fader>().Fade( FadeType.Out ) );
			if ( !sent )
			{
				
				StartCoroutine ( WWWFormScript.Instance.Submit () );
				sent = true;
			}
		}
	}
	#endregion
}
