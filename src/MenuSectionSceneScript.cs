/*
 * Shows the section menu and opens one section at a time. Awake fills the three titles from the
 * texts, sets the interface buttons for this scene and shows only the button of the section that
 * SceneController.SectionNumber points at. A press plays the click, advances SectionNumber and
 * fades to the scene named by the button's string, so the next visit to this menu offers the
 * following section.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the section menu, where only the next section, by SceneController.SectionNumber, can start
/// </summary>
public class MenuSectionSceneScript : MonoBehaviour
{
    #region variables ------------------------------------------------------------
    [Header("Texts")]
    public Text identificationTitleText;
    public Text handWashingTitleText;
    public Text medicationTitleText;

    [Header("Buttons")]
    public GameObject identificationButton;
    public GameObject handWashingButton;
    public GameObject medicationButton;
    #endregion

    #region lifecycle ------------------------------------------------------------
    void Awake()
    {
        identificationTitleText.text = Texts.GetData(CommonTexts.TEXTS_PATH,
            CommonTexts.ScreenIds.IDENTIFICATION)[CommonTexts.IdentificationSectionIds.TITLE];
        handWashingTitleText.text = Texts.GetData(CommonTexts.TEXTS_PATH,
            CommonTexts.ScreenIds.HAND_WASHING)[CommonTexts.HandWashingSectionIds.TITLE];
        medicationTitleText.text = Texts.GetData(CommonTexts.TEXTS_PATH,
            CommonTexts.ScreenIds.MEDICATION)[CommonTexts.MedicationSectionIds.TITLE];
        SceneController.Instance.SetInterfaceButtons(SCENES.MenuSection);

        // A SectionNumber of 0 shows only Identification, 1 only HandWashing and 2 only
        // Medication; any other value, such as 3 after the last section, shows none of them.
        identificationButton.SetActive(SceneController.SectionNumber == 0);
        handWashingButton.SetActive(SceneController.SectionNumber == 1);
        medicationButton.SetActive(SceneController.SectionNumber == 2);
    }

    public void PressedButton(string section)
    {
        SoundController.Instance.PlaySound(SceneController.Instance.ButtonClick);
        // The count goes up before the scene loads, so a return to this menu already points at the
        // next section.
        SceneController.SectionNumber++;
        SceneController.Instance.FadeAndLoadScene(section);
    }
    #endregion
}
