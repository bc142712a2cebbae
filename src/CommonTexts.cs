/*
 * Holds the string keys that tie code to the texts data file. TEXTS_PATH names the Resources
 * asset, each ScreenIds value picks a section inside its language block, and each nested Ids class
 * lists the entry keys within one of those sections. A screen passes TEXTS_PATH and its ScreenIds
 * value to Texts.GetData, then looks up its own Ids in the dictionary it gets back. Every value
 * here must therefore match the data file exactly, including case.
 */
using UnityEngine;

public class CommonTexts : MonoBehaviour
{
    /// <summary>
    /// These are plain string constants, so a misspelled copy elsewhere still compiles but matches
    /// nothing.
    /// </summary>
    public const string    ON_SHOW_IDENTIFICATION_STICKER= "OnShowIdentificationStickerScreen";
    public const string    ON_SHOW_HAND_WASHING_STICKER  = "OnShowHandWashingStickerScreen";
    public const string    ON_SHOW_MEDICATION_STICKER    = "OnShowMedicationStickerScreen";
    public const string    ON_HIDE_STICKER               = "OnHideStickerScreen";
    /// <summary>
    /// A path under a Resources folder with no file extension, the form Resources.Load takes; Texts
    /// keeps one parser per path.
    /// </summary>
    public const string    TEXTS_PATH                    = "archives/dataTexts";


    //  Screens identifiers
    public static class ScreenIds
    {
        /// <summary>
        /// Each value must equal a section key under the ES block of the data file; for a missing
        /// one, BasicJsonParser.GetData logs an error and returns null.
        /// </summary>
        public const string INTERNET_CONNECTION    = "InternetConnection";
        public const string PASSWORD               = "Password";
        public const string TUTORIAL               = "Tutorial";
        public const string EXIT_GAME              = "ExitGame";

        public const string QUIZ                   = "Quiz";
        public const string START_MENU             = "StartMenu";

        public const string IDENTIFICATION         = "IdentificationSection";
        public const string HAND_WASHING           = "HandWashingSection";
        public const string MEDICATION             = "MedicationSection";

        public const string WIN_STICKER            = "WinSticker";
        public const string END                    = "End";
    }


    //  Ids for the internet connection
    public static class InternetConnectionIds
    {
        public const string NO_INTERNET            = "NoInternet";
    };


    //  Ids for the exit game popup
    public static class ExitGameIds
    {
        /// <summary>
        /// ManagerExitGame.Awake reads these from the ExitGame section and indexes them directly,
        /// so all three must exist in the file; YES and NO are written in upper case there.
        /// </summary>
        public const string  QUESTION              = "Question";
        public const string  YES                   = "YES";
        public const string  NO                    = "NO";
    }


    //  Ids for the password manager
    public static class PasswordManagerIds
    {
        /// <summary>
        /// The value Title is also used by StartMenuIds.TITLE, which works because each is looked
        /// up only within its own screen's dictionary.
        /// </summary>
        public const string      TITLE             = "Title";
        public const string      PLACEHOLDER_TEXT  = "PlaceholderText";

        public const string      CORRECT_PASSWORD  = "CorrectPassword";
        public const string      BAD_PASSWORD      = "BadPassword";
        public const string      USED_PASSWORD     = "UsedPassword";
        public const string      NO_INTERNET_PASSWORD  = "NoInternetPassword";
    }


    //  Ids for the tutorial screen
    public static class TutorialIds
    {
        /// <summary>
        /// Keys are case-sensitive and include their suffixes, so Text05_Top and Text05_Down are
        /// two separate entries.
        /// </summary>
        public const string       TEXT01    = "Text01";
        public const string       TEXT02    = "Text02";
        public const string       TEXT03    = "Text03";
        public const string       TEXT04    = "Text04";
        public const string       TEXT05_TOP= "Text05_Top";
        public const string       TEXT05_DOWN = "Text05_Down";
        public const string       TEXT06    = "Text06";
    }


    //  Ids for the sticker win
    public static class WinStickerIds
    {
        public const string        TOP_TEXT      = "TopText";
        public const string        DOWN_TEXT     = "DownText";

        /// <summary>
        /// Each section has a pair of entries, a title key and a feedback key, and the three pairs
        /// follow the same naming pattern.
        /// </summary>
        public const string        IDENTIFICATION_FEEDBACK = "IdentificationFeedbackText";
        public const string        IDENTIFICATION_TITLE    = "IdentificationText";

        public const string        HAND_WASHING_FEEDBACK   = "HandWashingFeedbackText";
        public const string        HAND_WASHING_TITLE      = "HandWashingText";

        public const string        MEDICATION_FEEDBACK     = "MedicationFeedbackText";
        public const string        MEDICATION_TITLE        = "MedicationText";
    }


    //  Ids for the start menu
    public static class StartMenuIds
    {
        public const string TITLE          = "Title";
        public const string CITY_TITLE     = "CityTitle";
        public const string CITY_SUBTITLE  = "CitySubtitle";
        public const string BOY_TITLE      = "BoyTitle";
        public const string GIRL_TITLE     = "GirlTitle";
        public const string AGE_TITLE      = "AgeTitle";
        public const string AGE_SUBTITLE   = "AgeSubtitle";
    }


    //  Ids for the identification section
    public static class IdentificationSectionIds
    {
        public const string TITLE             = "IdentificationTitle";
        public const string DATA_TEXT_BUBBLE  = "DataTextBubble";
        public const string LUCIA_TEXT_BUBBLE = "LuciaTextBubble";
        public const string ALLERGIES_TEXT_BUBBLE = "AllergiesTextBubble";
        public const string MATEO_TEXT_BUBBLE = "MateoTextBubble";
    }


    //  Ids for the hand washing section
    public static class HandWashingSectionIds
    {
        public const string TITLE  = "HandWashingTitle";
        public const string HANDS  = "Hands";
        /// <summary>
        /// Seven carousel keys, numbered with two digits from 01 to 07; adding an eighth needs a
        /// matching key in the file.
        /// </summary>
        public const string CAROUSEL_01= "Carousel01";
        public const string CAROUSEL_02= "Carousel02";
        public const string CAROUSEL_03= "Carousel03";
        public const string CAROUSEL_04= "Carousel04";
        public const string CAROUSEL_05= "Carousel05";
        public const string CAROUSEL_06= "Carousel06";
        public const string CAROUSEL_07= "Carousel07";
    }


    //  Ids for the medication section
    public static class MedicationSectionIds
    {
        public const string TITLE      = "MedicationTitle";
    }



    //  Ids for the quiz
    public static class QuizIds
    {
        public const string REPEAT_AUDIO = "RepeatAudio";
    }


    //  Ids for the end
    public static class EndIds
    {
        public const string THANKS = "Thanks";
    }

}
