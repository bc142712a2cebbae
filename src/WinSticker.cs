/*
 * Shows a reward sticker screen in response to global events. Each show event sets the animator's
 * "Show" trigger, then fills the sticker image, the feedback text and a bottom line made of a
 * shared prefix plus that sticker's title. The hide event sets "Hide". The top text is set once in
 * Awake, and listeners register in Start and are removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinSticker : MonoBehaviour
{
    [Header("Stickers")]
    public Image stickerImg;
    public Sprite identificationSticker;
    public Sprite handWashingSticker;
    public Sprite medicationSticker;

    [Header("Texts")]
    public Text feedbackText;
    public Text topText;
    public Text downText;

    /// <summary>
    /// Filled from the win-sticker section in Awake; any missing id throws KeyNotFoundException on
    /// lookup.
    /// </summary>
    Dictionary<string, string> texts = new Dictionary<string, string>();

    void Awake()
    {
        texts = Texts.GetData(CommonTexts.TEXTS_PATH, CommonTexts.ScreenIds.WIN_STICKER);
        topText.text = texts[CommonTexts.WinStickerIds.TOP_TEXT];
    }

    void Start()
    {
        // Registration happens in Start, so an event raised before this object's Start does not
        // reach it.
        EventManager.StartListening<BasicEvent>(CommonTexts.ON_SHOW_IDENTIFICATION_STICKER, OnWonIdentificationSticker);
        EventManager.StartListening<BasicEvent>(CommonTexts.ON_SHOW_HAND_WASHING_STICKER, OnWonHanWashingSticker);
        EventManager.StartListening<BasicEvent>(CommonTexts.ON_SHOW_MEDICATION_STICKER, OnWonMedicationSticker);
        EventManager.StartListening<BasicEvent>(CommonTexts.ON_HIDE_STICKER, OnHideStickerScreen);
    }

    private void OnWonIdentificationSticker(BasicEvent e)
    {
        ShowStickerScreen();
        stickerImg.sprite = identificationSticker;
        feedbackText.text = texts[CommonTexts.WinStickerIds.IDENTIFICATION_FEEDBACK];

        // Resetting to the prefix before adding the title keeps repeated wins from stacking
        // titles.
        downText.text = texts[CommonTexts.WinStickerIds.DOWN_TEXT];
        downText.text += texts[CommonTexts.WinStickerIds.IDENTIFICATION_TITLE];
    }

    private void OnWonHanWashingSticker(BasicEvent e)
    {
        ShowStickerScreen();
        stickerImg.sprite = handWashingSticker;
        feedbackText.text = texts[CommonTexts.WinStickerIds.HAND_WASHING_FEEDBACK];

        downText.text = texts[CommonTexts.WinStickerIds.DOWN_TEXT];
        downText.text += texts[CommonTexts.WinStickerIds.HAND_WASHING_TITLE];
    }

    private void OnWonMedicationSticker(BasicEvent e)
    {
        ShowStickerScreen();
        stickerImg.sprite = medicationSticker;
        feedbackText.text = texts[CommonTexts.WinStickerIds.MEDICATION_FEEDBACK];

        downText.text = texts[CommonTexts.WinStickerIds.DOWN_TEXT];
        downText.text += texts[CommonTexts.WinStickerIds.MEDICATION_TITLE];
    }

    private void ShowStickerScreen()
    {
        // Needs an Animator on this same object; it is fetched on each call.
        GetComponent<Animator>().SetTrigger("Show");
    }

    private void OnHideStickerScreen(BasicEvent e)
    {
        GetComponent<Animator>().SetTrigger("Hide");
    }

    private void OnDestroy()
    {
        EventManager.StopListening<BasicEvent>(CommonTexts.ON_SHOW_IDENTIFICATION_STICKER, OnWonIdentificationSticker);
        EventManager.StopListening<BasicEvent>(CommonTexts.ON_SHOW_HAND_WASHING_STICKER, OnWonHanWashingSticker);
        EventManager.StopListening<BasicEvent>(CommonTexts.ON_SHOW_MEDICATION_STICKER, OnWonMedicationSticker);
        EventManager.StopListening<BasicEvent>(CommonTexts.ON_HIDE_STICKER, OnHideStickerScreen);
    }
}
