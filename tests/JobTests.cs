/*
 * Plays each part of the game through GameTest's scene building and typed commands, then checks
 * the console lines, the active scene, the shown buttons and the static fields where player data
 * and answers land. Most tests start one scene, drive it with Run and Answer, and let WaitFor
 * advance frames until each expected line appears after the previous one. The section tests first
 * replay earlier sections with right answers through StartSection. Quiz answers collect as letters
 * in WWWFormScript.Questions, twelve slots split five, three and four across the three sections,
 * and End posts them to the loopback listener that appends one line per send to ResultsFile.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, played as a player plays it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_LoadsTheStartingSceneAndSetsItsInterfaceButtons()
    {
        // Splash shows none of the four interface buttons; StartMenu shows only Exit and Tutorial,
        // in that order.
        Start("Splash");
        Assert.Equal("Splash", Scene);
        Assert.Empty(ShownButtons(InterfaceButtons));

        Start("StartMenu");
        Assert.Equal("StartMenu", Scene);
        Assert.Equal(new[] { "Exit", "Tutorial" }, ShownButtons(InterfaceButtons));
    }

    [Fact]
    public void Splash_PlaysMusicThenFadesToTheTutorialAfterFiveSeconds()
    {
        Start("Splash");
        WaitFor("Music plays backgroundMusic");
        // Music starts first, so 4.9 more seconds must still leave Splash active, while the next
        // two seconds must bring the Tutorial in.
        Run("wait 4.9");
        Assert.Equal("Splash", Scene);
        WaitFor("== Tutorial loaded", 2f);
    }

    [Fact]
    public void Tutorial_PlaysItsSixStepsThenTheStartMenuPlaysItAgain()
    {
        Start("Tutorial");
        Assert.Contains("tutorialText05Down: toca el botón para escucharla otra vez.", Lines);
        // Each of the five steps must animate before its narration plays, and step n waits only
        // for lines after step n-1's narration.
        for (int step = 1; step <= 5; step++)
        {
            WaitFor("tutorialAnimator animates Step0" + step);
            WaitFor("Voice plays tutorialNarration0" + step);
        }
        WaitFor("tutorialGroup06 shown");
        WaitFor("== StartMenu loaded");

        // Loading the Tutorial again from the menu must take under three seconds.
        Run("click Tutorial");
        WaitFor("== Tutorial loaded", 3f);
    }

    [Fact]
    public void Password_RefusesEveryCodeAndNeedsInternet()
    {
        Start("Password");
        Assert.Contains("titleText: Escribe tu código de acceso", Lines);
        // The one-second wait lets the scene settle before typing; a fifteen-letter code is
        // refused.
        Run("wait 1", "type Password ABCDEFGHIJKLMNO", "click ConfirmPassword");
        Assert.Equal("El código no es correcto.", Find<Text>("errorText").text);

        // The error text is cleared so the next assertion proves the empty code sets the message
        // again, instead of reading the old one.
        Find<Text>("errorText").text = "";
        Run("type Password", "click ConfirmPassword");
        Assert.Equal("El código no es correcto.", Find<Text>("errorText").text);

        // Going offline must both show the warning and change the refusal message, since the code
        // can't be checked.
        Run("network off", "wait 1");
        Assert.Contains("internetWarning shown", Lines);
        Run("type Password ABCDEFGHIJKLMNO", "click ConfirmPassword");
        Assert.Equal("Necesitas internet para comprobar el código.", Find<Text>("errorText").text);
        Run("network on", "wait 1");
        Assert.Contains("internetWarning hidden", Lines);

        // Once back online the same code is confirmed again; three seconds later there is still no
        // success text and the scene stays.
        Run("click ConfirmPassword", "wait 3");
        Assert.DoesNotContain("correctText shown", Lines);
        Assert.Equal("Password", Scene);
    }

    [Fact]
    public void StartMenu_StoresCityGenderAndAgeThenLoadsTheSectionMenu()
    {
        Start("StartMenu");
        Assert.Contains("cityTitleText: Ciudad", Lines);
        // A written-out age such as "nueve" must keep the menu from loading, even with a city and
        // gender given.
        Run("type City Sevilla", "type Age nueve", "click Girl", "click Start", "wait 2");
        Assert.Equal("StartMenu", Scene);

        Run("type Age 8", "click Start");
        WaitFor("== MenuSection loaded", 3f);
        Assert.Equal("Sevilla", WWWFormScript.City);
        // Clicking Girl stores gender 2.
        Assert.Equal(2, WWWFormScript.Gender);
        Assert.Equal(8, WWWFormScript.Age);
    }

    [Fact]
    public void MenuSection_OffersOnlyTheNextSection()
    {
        string[] sections = { "Identification", "HandWashing", "Medication" };
        // With SectionNumber set to 0, 1 and 2, only the matching section button may show, and
        // clicking it moves SectionNumber to 1, 2 and 3.
        for (int section = 0; section < sections.Length; section++)
        {
            Start("MenuSection", section);
            Assert.Contains("handWashingTitleText: Lavado de manos", Lines);
            Assert.Equal(new[] { sections[section] }, ShownButtons(sections));

            Run("click " + sections[section]);
            Assert.Equal(section + 1, SceneController.SectionNumber);
            WaitFor("== " + sections[section] + " loaded", 3f);
        }
    }

    [Fact]
    public void Identification_PlaysItsStoryAndFiveQuestionsBackToTheMenu()
    {
        StartSection("Identification");
        WaitFor("== Identification loaded", 3f);
        Run("click LuciaBubble");
        WaitFor("LuciaBubblePicture shown");
        WaitFor("LuciaBubblePicture hidden");

        // Answers 1, 2, 3, 1, 2 pick letters a, b, c, a, b, checked as "abcab" at the end.
        Answer(1);
        WaitFor("Enfermera animates atender");
        Answer(2);
        WaitFor("Lucia animates contesta");
        WaitFor("braceletZoom shown");
        WaitFor("samplesZoom shown");
        Answer(3);
        WaitFor("bracelet hidden");
        Answer(1);
        WaitFor("lostBracelet shown");
        WaitFor("school shown");
        Run("wait 2");
        // Two seconds after the school shows, the scroller must have moved to the right of x = 0.
        Assert.True(Engine.Shown<Scroller>().Single().transform.position.x > 0f);
        Answer(2);
        WaitFor("contacts shown");
        WaitFor("sticker image: identificationSticker");
        WaitFor("== MenuSection loaded");
        Assert.Equal("abcab", new string(WWWFormScript.Questions, 0, 5));
    }

    [Fact]
    public void HandWashing_PlaysItsStoryAndFourQuestionsBackToTheMenu()
    {
        StartSection("HandWashing");
        WaitFor("motherGlobe shown");
        // The first question is only waited for; Lucia must already stand left of x = 0 before it
        // is answered.
        Answer();
        Assert.True(Find<Animator>("lucia").transform.position.x < 0f);
        Run("click Answer 1");
        WaitFor("bathroomZoom shown");
        // The short wait lets the bathroom zoom settle so the tap click takes.
        Run("wait 0.1", "click Tap");
        WaitFor("water hidden");
        Answer(3);
        WaitFor("hand shown");
        Answer(1);
        WaitFor("exterior shown");

        // The last question has six right answers: a, c, e, f, h and j.
        Answer(1, 1, 1, 2, 2, 3);
        // Counted among answers still interactable, the six clicks pick a, b, c, e, f and h, so
        // the quiz stays up; Answer 4 among d, g, i and j picks j and closes it.
        Assert.True(QuizShown);
        Run("click Answer 4");
        Assert.False(QuizShown);
        Assert.Equal("abc\0ef\0h\0j", new string(WWWFormScript.Multiple));

        WaitFor("imagesCarousel shown");
        WaitFor("sticker image: handWashingSticker");
        WaitFor("== MenuSection loaded");
        // The three single questions were answered 1, 3, 1, stored at slots 5 to 7.
        Assert.Equal("aca", new string(WWWFormScript.Questions, 5, 3));
    }

    [Fact]
    public void Medication_PlaysItsStoryAndFourQuestionsThenTheEnd()
    {
        StartSection("Medication");
        WaitFor("QuizPanel shown");
        // Fourteen seconds into the question the camera has zoomed below size 5; while paused for
        // ten seconds it must not change, and after Play it keeps shrinking.
        Run("wait 14", "click Pause");
        Camera camera = Find<Camera>("Main Camera");
        float size = camera.orthographicSize;
        Assert.True(size < 5f);
        Run("wait 10");
        Assert.Equal(size, camera.orthographicSize);
        Run("click Play", "wait 2");
        Assert.True(camera.orthographicSize < size);

        Run("click Answer 2");
        WaitFor("drawerZoom shown");
        Answer(1);
        WaitFor("drawerZoom animates consejos");
        Answer(3);
        Answer(1);
        WaitFor("hand112 shown");
        WaitFor("sticker image: medicationSticker");
        WaitFor("== End loaded");
        // Answers 2, 1, 3, 1 fill the last four slots, 8 to 11, as "baca".
        Assert.Equal("baca", new string(WWWFormScript.Questions, 8, 4));
    }

    [Fact]
    public void Quiz_ShowsTheQuestionAndKeepsItOpenUntilTheRightAnswer()
    {
        Start("Identification");
        WaitFor("QuizPanel shown");
        WaitFor("repeatAudioText: Repetir");
        WaitFor("questionText: Lucía se ha hecho daño y va al hospital. ¿Qué tiene que decir al llegar?");
        WaitFor("answerText: Su nombre y sus apellidos");
        WaitFor("Voice plays Question01");
        // Repeat must play the same question audio a second time.
        Run("click RepeatAudio");
        WaitFor("Voice plays Question01");

        // A first wrong click shows the fail pill, a second click the regular pill, and the quiz
        // stays open until the right answer.
        Run("click Answer 2");
        WaitFor("pill image: failPill");
        Run("click Answer 2");
        WaitFor("pill image: regularPill");
        Assert.True(QuizShown);

        Run("click Answer 1");
        WaitFor("pill image: successPill");
        WaitFor("Answer animates Success");
        WaitFor("QuizPanel hidden");
        WaitFor("hospital shown");
        // The slot holds 'b', the first click, not the right answer clicked last.
        Assert.Equal('b', WWWFormScript.Questions[0]);
    }

    [Fact]
    public void WinSticker_ShowsEachSectionsStickerAndHides()
    {
        Start("Splash");
        string[] sections = { "Identification", "HandWashing", "Medication" };
        string[] titles = { "identificación", "lavado de manos", "medicamentos" };
        for (int section = 0; section < sections.Length; section++)
        {
            EventManager.TriggerEvent("OnShow" + sections[section] + "StickerScreen", null);
            WaitFor("WinSticker animates Show");
            Assert.Equal("Has ganado la pegatina de " + titles[section], Find<Text>("downText").text);
            // The sprite name is the section with its first letter lowered plus "Sticker", so
            // "Identification" gives "identificationSticker".
            Assert.Equal(char.ToLower(sections[section][0]) + sections[section].Substring(1) + "Sticker",
                         Find<Image>("sticker").sprite.name);

            EventManager.TriggerEvent(CommonTexts.ON_HIDE_STICKER, null);
            WaitFor("WinSticker animates Hide");
        }
    }

    [Fact]
    public void End_SendsTheResultsWhenOnlineOrOnceBackOnline()
    {
        // The results file is shared by all tests, so the count is taken before and compared by
        // difference.
        int sent = File.ReadAllLines(ResultsFile).Length;
        Start("End");
        WWWFormScript.City = "Bilbao";
        WWWFormScript.Gender = 1;
        WWWFormScript.Age = 10;
        WWWFormScript.Questions[0] = 'a';
        WWWFormScript.Multiple[9] = 'j';
        Run("wait 1");
        Assert.Contains("thanksText: ¡Gracias por jugar! Ya sabes cuidar de tu seguridad.", Lines);
        string[] results = File.ReadAllLines(ResultsFile);
        Assert.Equal(sent + 1, results.Length);
        // Characters are sent as their codes: 'a' becomes 97, an unset slot 0, and the
        // multiple-choice 'j' at slot 9 becomes q8j=106.
        Assert.StartsWith("city=Bilbao&gender=1&age=10&q0=97&q1=0&", results.Last());
        Assert.Contains("&q8j=106&q9=0&", results.Last());

        Start("End");
        Run("network off", "wait 1");
        Assert.Contains("internetWarning shown", Lines);
        // Offline, nothing new is sent; coming back online must send exactly one more line.
        Assert.Equal(sent + 1, File.ReadAllLines(ResultsFile).Length);
        Run("network on", "wait 1");
        Assert.Contains("internetWarning hidden", Lines);
        Assert.Equal(sent + 2, File.ReadAllLines(ResultsFile).Length);
    }

    [Fact]
    public void PauseAndPlay_FreezeTimeAndSoundThenResume()
    {
        Start("Tutorial");
        // Pausing three seconds in, five paused seconds must not reach step 2, whose animation
        // must then arrive within five seconds of Play.
        Run("wait 3", "click Pause", "wait 5");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "Play" }, ShownButtons(InterfaceButtons));
        Assert.Contains("Music paused", Lines);
        Assert.DoesNotContain("tutorialAnimator animates Step02", Lines);

        Run("click Play");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "Exit", "Pause" }, ShownButtons(InterfaceButtons));
        WaitFor("Music plays backgroundMusic");
        WaitFor("tutorialAnimator animates Step02", 5f);
    }

    [Fact]
    public void ExitPopup_FreezesTheGameResumesOnCancelAndQuitsOnConfirm()
    {
        Start("StartMenu");
        // Exit hides its own button, freezes time and pauses the music while the popup shows.
        Run("wait 1", "click Exit", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(ShownButtons("Exit"));
        WaitFor("ExitPopup animates Show");
        WaitFor("Music paused");

        // Cancel restores time scale 1, the Exit button and the music.
        Run("click CancelExit", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "Exit" }, ShownButtons("Exit"));
        WaitFor("Music plays backgroundMusic");
        WaitFor("ExitPopup animates Hide");

        Run("click Exit", "wait 1", "click ConfirmExit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void Sound_KeepsThePlayingMusicAndResumesOnlyWhatWasPlaying()
    {
        Start("Splash");
        Run("wait 0.1");
        SoundController sound = SoundController.Instance;
        sound.PlayMusic(new AudioClip("backgroundMusic", 1f));
        // Asking for the music already playing must not restart it, so the line appears once.
        Assert.Single(Lines, "Music plays backgroundMusic");

        sound.PlayMusic(new AudioClip("otherMusic", 1f));
        sound.PlayVoice(new AudioClip("longNarration", 10f));
        sound.Pause();
        Assert.Contains("Voice paused", Lines);
        int paused = Lines.Count;
        sound.Resume();
        // Resume replays the voice first, then the music, and only those two.
        Assert.Equal(new[] { "Voice plays longNarration", "Music plays otherMusic" }, Lines.Skip(paused));
    }

    [Fact]
    public void Texts_EveryScreenHasItsSectionAndAMissingOneIsLoggedAsNull()
    {
        Start("Splash");
        // Every screen id constant must find its section in the texts file.
        foreach (var screen in typeof(CommonTexts.ScreenIds).GetFields())
            Assert.NotNull(Texts.GetData(CommonTexts.TEXTS_PATH, (string)screen.GetValue(null)));

        Assert.Null(Texts.GetData(CommonTexts.TEXTS_PATH, "NoSuchScreen"));
        // A missing section returns null and logs an error line naming it in quotes.
        Assert.Contains(Lines, line => line.StartsWith("ERROR: ") && line.Contains("'NoSuchScreen'"));
    }
}
