/*
 * Keeps a persistent controller that loads each content scene additively, fades between scenes and
 * sets the shared interface buttons. Awake publishes the single instance so scene scripts can call
 * it. Start loads startingSceneName. FadeAndLoadScene later fades a canvas to opaque, unloads the
 * active scene, loads and activates the new one, then fades back. Static fields keep the section
 * number, next scene name and pause state across scene changes, and PressedButton handles the
 * tutorial, pause and play buttons.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum SCENES
{
    Splash,
    StartMenu,
    Tutorial,
    PresentacionPaciente,
    ProteccionPaciente,
    SeguridadAmbiental,
    HigieneManos,
    preguntasNumero,
    TransicionSeccion1a2,
    TransicionSeccion2a3,
    TransicionSeccion3a4,
    credits,
    Identification,
    HandWashing,
    Medication,
    Password,
    Deactivate,
    MenuSection,
    Menu,
    Menu_Presentacion,
    Menu_Proteccion,
    Menu_Seguridad,
    Menu_Higiene,
    End
}

public class SceneController : MonoBehaviour
{
    #region variables ----------------------------------------------------
    /// <summary>
    /// Static, so these values survive the unloading and loading of scenes.
    /// </summary>
    private static string nombreProximaEscena = String.Empty;
    private static int sectionNumber = 0;
    private static bool pausedGame = false;

    [Header("Camera")]
    public Camera persistentCamera;

    [Header("Fade")]
    public CanvasGroup faderCanvasGroup;
    public SCENES startingSceneName;

    [Header("Quiz")]
    public QuizController quizSystem;


    [Header("Buttons")]
    public GameObject exitButton;
    public GameObject tutorialButton;
    public GameObject pauseButton;
    public GameObject playButton;

    [Header("Audios")]
    public AudioClip buttonClick;


    private bool isFading;
    public float fadeDuration = 1f;

    [Header("Scenes")]
    public float timeInOutScenes = 2f;

    #endregion

    #region events -------------------------------------------------------
    public event Action BeforeSceneUnload;
    public event Action AfterSceneLoad;
    #endregion

    #region properties ---------------------------------------------------
    public static int SectionNumber
    {
        get { return sectionNumber; }
        set { sectionNumber = value; }
    }

    public static string NombreProximaEscena
    {
        get { return nombreProximaEscena; }
        set { nombreProximaEscena = value; }
    }

    public AudioClip ButtonClick
    {
        get { return buttonClick; }
    }

    public static bool PausedGame
    {
        get { return pausedGame; }
        set { pausedGame = value; }
    }
    #endregion

    #region singleton ----------------------------------------------------
    private static SceneController instance = null;
    public static SceneController Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    #region lifecycle ---------------------------------------------------
    private void Awake()
    {
        // Assigned before any content scene loads, since those scene scripts call
        // SceneController.Instance in their own Awake.
        instance = this;

        Instance.SetInterfaceButtons(SCENES.Splash);

    }

    private IEnumerator Start()
    {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Enum names become scene names through ToString, so each value that is loaded must match
        // a scene name in the build.
        yield return StartCoroutine(LoadSceneAndSetActive(startingSceneName.ToString()));
    }
    #endregion

    #region private methods ----------------------------------------------
    public void FadeAndLoadScene(string sceneName)
    {
        // Requests made while a fade is running are dropped, not queued.
        if (!isFading)
        {
            StartCoroutine(FadeAndSwitchScenes(sceneName));
        }
    }

    /// <summary>
    /// The order is: cover the screen, run BeforeSceneUnload listeners, unload the active scene,
    /// load the next one, run AfterSceneLoad, then uncover.
    /// </summary>
    private IEnumerator FadeAndSwitchScenes(string sceneName)
    {
        yield return StartCoroutine(Fade(1f));

        if (BeforeSceneUnload != null)
        {
            BeforeSceneUnload();
        }

        yield return SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().buildIndex);

        yield return StartCoroutine(LoadSceneAndSetActive(sceneName));

        if (AfterSceneLoad != null)
        {
            AfterSceneLoad();
        }

        yield return StartCoroutine(Fade(0f));
    }

    private IEnumerator LoadSceneAndSetActive(string sceneName)
    {
        // The persistent camera is on only while the load runs, and it is switched off once the
        // new scene is active.
        persistentCamera.enabled = true;
        yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        // An additive load appends the scene, so the last index is the one just loaded. It is made
        // active so GetActiveScene finds it on the next switch.
        Scene newlyLoadedScene = SceneManager.GetSceneAt(SceneManager.sceneCount - 1);
        SceneManager.SetActiveScene(newlyLoadedScene);
        persistentCamera.enabled = false;
    }

    private IEnumerator Fade(float finalAlpha)
    {
        isFading = true;
        // Raycasts are blocked during the fade so buttons cannot be pressed mid-transition.
        faderCanvasGroup.blocksRaycasts = true;
        // Speed is fixed from the starting gap, so any fade lasts about fadeDuration: from alpha 0
        // to 1 with a duration of 1, each 60 fps frame adds about 0.017. Time.deltaTime is scaled,
        // so a fade does not advance while Time.timeScale is 0.
        float fadeSpeed = Mathf.Abs(faderCanvasGroup.alpha - finalAlpha) / fadeDuration;

        while (!Mathf.Approximately(faderCanvasGroup.alpha, finalAlpha))
        {
            faderCanvasGroup.alpha = Mathf.MoveTowards(faderCanvasGroup.alpha,
                finalAlpha, fadeSpeed * Time.deltaTime);
            yield return null;
        }
        isFading = false;
        faderCanvasGroup.blocksRaycasts = false;
    }

    public void SetInterfaceButtons(SCENES activeScene)
    {
        // Scenes without a case here leave all four buttons as they were.
        switch (activeScene)
        {
            case SCENES.Splash:
                exitButton.SetActive(false);
                tutorialButton.SetActive(false);
                pauseButton.SetActive(false);
                playButton.SetActive(false);
                break;
            case SCENES.StartMenu:
                exitButton.SetActive(true);
                tutorialButton.SetActive(true);
                pauseButton.SetActive(false);
                playButton.SetActive(false);
                break;
            case SCENES.Tutorial:
            case SCENES.Identification:
            case SCENES.HandWashing:
            case SCENES.Medication:
                exitButton.SetActive(true);
                tutorialButton.SetActive(false);
                pauseButton.SetActive(true);
                playButton.SetActive(false);
                break;
            case SCENES.Password:
            case SCENES.MenuSection:
            case SCENES.End:
                exitButton.SetActive(true);
                tutorialButton.SetActive(false);
                pauseButton.SetActive(false);
                playButton.SetActive(false);
                break;
        }
    }

    public void PressedButton(string button)
    {
        // Any other button string falls through with no effect.
        switch (button)
        {
            case "Tutorial":
                SoundController.Instance.PlaySound(buttonClick);
                Instance.FadeAndLoadScene(SCENES.Tutorial.ToString());
                break;
            case "Pause":
                PausedGame = true;
                exitButton.SetActive(false);
                pauseButton.SetActive(false);
                playButton.SetActive(true);
                // With timeScale at 0, the WaitForSeconds timers in the scene coroutines stop
                // counting, so the lesson timelines hold until Play.
                Time.timeScale = 0;
                SoundController.Instance.Pause();
                break;
            case "Play":
                PausedGame = false;
                exitButton.SetActive(true);
                playButton.SetActive(false);
                pauseButton.SetActive(true);
                Time.timeScale = 1;
                SoundController.Instance.Resume();
                break;

        }
    }

    #endregion
}
