/*
 * Plays the splash music, sets the splash interface buttons in Awake and fades to the Tutorial
 * scene after 5 seconds of scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashSceneScript : MonoBehaviour {

	[Header("Music")]
	public AudioClip backgroundMusic;
	// Use this for initialization
	void Awake () {

		SceneController.Instance.SetInterfaceButtons(SCENES.Splash);
	}
	
	void Start () {

		SoundController.Instance.PlayMusic(backgroundMusic);
		StartCoroutine(LoadNextScene(5f));
	}
	
	IEnumerator LoadNextScene(float time){

		yield return new WaitForSeconds(time);
		SceneController.Instance.FadeAndLoadScene(SCENES.Tutorial.ToString());

	}
}
