/*
 * Collects the player's city, age and gender on the start menu. Awake fills the labels from the
 * START_MENU texts and sets the interface buttons, and Start plays the background music. Boy and
 * Girl only remember a gender. Start, once the age parses as a whole number, stores city, gender
 * and age in WWWFormScript and fades to the section menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the start menu, where the player gives a city, an age and a gender before playing
/// </summary>
public class StartMenuSceneScript : MonoBehaviour
{
    #region variables ------------------------------------------------------------
    [Header("Texts")]
    public Text titleText;
    public Text cityTitleText;
    public Text citySubtitleText;
    public Text boyTitleText;
    public Text girlTitleText;
    public Text ageTitleText;
    public Text ageSubtitleText;

    [Header("Inputs")]
    public InputField cityInput;
    public InputField ageInput;

    [Header("Music")]
    public AudioClip backgroundMusic;

    private Dictionary<string, string> texts;

    /// <summary>
    /// The gender is 0 until Boy (1) or Girl (2) is pressed, and the later press wins. Pressing
    /// Start without either stores 0.
    /// </summary>
    private byte gender;
    #endregion

    #region lifecycle ------------------------------------------------------------
    void Awake()
    {
        texts = Texts.GetData(CommonTexts.TEXTS_PATH, CommonTexts.ScreenIds.START_MENU);
        titleText.text = texts[CommonTexts.StartMenuIds.TITLE];
        cityTitleText.text = texts[CommonTexts.StartMenuIds.CITY_TITLE];
        citySubtitleText.text = texts[CommonTexts.StartMenuIds.CITY_SUBTITLE];
        boyTitleText.text = texts[CommonTexts.StartMenuIds.BOY_TITLE];
        girlTitleText.text = texts[CommonTexts.StartMenuIds.GIRL_TITLE];
        ageTitleText.text = texts[CommonTexts.StartMenuIds.AGE_TITLE];
        ageSubtitleText.text = texts[CommonTexts.StartMenuIds.AGE_SUBTITLE];
        SceneController.Instance.SetInterfaceButtons(SCENES.StartMenu);
    }

    void Start()
    {
        SoundController.Instance.PlayMusic(backgroundMusic);
    }

    public void PressedButton(string button)
    {
        int age;

        switch (button)
        {
            case "Boy":
                gender = 1;
                break;
            case "Girl":
                gender = 2;
                break;
            case "Start":
                // An age that isn't an integer, such as "ten" or an empty field, makes the press
                // do nothing: no sound, nothing stored and no scene change. The city may be empty.
                if (int.TryParse(ageInput.text, out age))
                {
                    SoundController.Instance.PlaySound(SceneController.Instance.ButtonClick);
                    WWWFormScript.City = cityInput.text;
                    WWWFormScript.Gender = gender;
                    WWWFormScript.Age = age;
                    SceneController.Instance.FadeAndLoadScene(SCENES.MenuSection.ToString());
                }
                break;
        }
    }
    #endregion
}
