/*
 * The start: it does what Unity and the scene files do. It builds the persistent scene and registers
 * a builder for each scene by its SCENES name, with each script's inspector fields filled and its
 * buttons wired; art and sound are blank placeholders named after their fields. It then runs frames
 * on the engine stand-in and takes typed commands (wait, click, type, network) from standard input,
 * printing the screen as console lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Holds the scripts made by Script&lt;T&gt; while one scene is being built. Register's wrapper
    /// fills their empty fields once the build ends and then clears the list, so placeholders never
    /// cross into another scene. Components added with Add&lt;T&gt; or AddComponent aren't listed
    /// here and get no placeholders.
    /// </summary>
    static List<MonoBehaviour> scripts = new List<MonoBehaviour>();

    public static void Main(string[] args)
    {
        // When SERVERS_PORT is set, ServersStandIn starts on that port. The port goes through
        // int.Parse, so a value that isn't a number throws before any scene is built. The results
        // file name falls back to results.txt.
        string port = Environment.GetEnvironmentVariable("SERVERS_PORT");
        if (port != null)
            ServersStandIn.Start(int.Parse(port), Environment.GetEnvironmentVariable("RESULTS_FILE") ?? "results.txt");

        // With no argument the game starts at Password. A given name reaches Enum.Parse only when
        // the Persistent scene is built, and that parse is case-sensitive, so "password" throws
        // there.
        Build(args.Length > 0 ? args[0] : SCENES.Password.ToString());
        string line;
        // Reads one command per line until the input ends or Engine.Quit is set; Quit is checked
        // before each read.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Starts a fresh game: the persistent scene, which loads the starting scene.</summary>
    public static void Build(string startingScene)
    {
        // Reset has to come first because it clears the registered scenes. RegisterScene then
        // gives each scene the index of its registration, so here Persistent is 0, Splash 1,
        // Password 2 and End 9.
        Engine.Reset();
        Register("Persistent", () => BuildPersistent((SCENES)Enum.Parse(typeof(SCENES), startingScene)));
        Register(SCENES.Splash, BuildSplash);
        Register(SCENES.Password, BuildPassword);
        Register(SCENES.Tutorial, BuildTutorial);
        Register(SCENES.StartMenu, BuildStartMenu);
        Register(SCENES.MenuSection, BuildMenuSection);
        Register(SCENES.Identification, BuildIdentification);
        Register(SCENES.HandWashing, BuildHandWashing);
        Register(SCENES.Medication, BuildMedication);
        Register(SCENES.End, BuildEnd);
        SceneManager.LoadSceneAsync("Persistent", LoadSceneMode.Additive);
        // One frame runs before any command is read, so scripts that are awake by now get Start
        // and a first Update, and whatever they print comes before the first command's echo.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // The echo makes the console output read as a transcript: each command is followed by the
        // lines that its frames print.
        Console.WriteLine("> " + line);
        // Splitting into at most three parts keeps the text after a field name whole: "type City
        // New Town" gives words[2] = "New Town".
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // An empty or blank line has no words and falls through to the help text, as does any
        // unknown command.
        switch (words.Length > 0 ? words[0] : "")
        {
            case "wait":
                // InvariantCulture makes "0.5" mean half a second whatever the machine's locale
                // is; Engine.Wait turns it into Math.Round(0.5 / 0.02) = 25 frames.
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                // Only shown, interactable buttons with this name count, taken in creation order.
                // The optional N is 1-based, so "click Exit 2" takes the second one, and an N past
                // the end or below 1 gives null.
                Button button = Engine.Shown<Button>().Where(b => b.name == words[1] && b.interactable)
                                      .ElementAtOrDefault(words.Length > 2 ? int.Parse(words[2]) - 1 : 0);
                // This truth test is the one UnityEngine.Object defines: it is false for null and
                // for a destroyed button.
                if (button)
                    button.onClick.Invoke();
                else
                    Console.WriteLine("No button " + words[1] + " is shown.");
                break;
            case "type":
                // Unlike click, this uses the first shown field with the name even when it isn't
                // interactable, and it takes no N.
                InputField field = Engine.Shown<InputField>().FirstOrDefault(f => f.name == words[1]);
                if (field)
                    field.text = words.Length > 2 ? words[2] : "";
                else
                    Console.WriteLine("No input field " + words[1] + " is shown.");
                break;
            case "network":
                // Only the exact word "off" cuts the network; "on", or any other word, makes it
                // reachable.
                Application.internetReachability = words[1] == "off"
                    ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            default:
                Console.WriteLine("Commands: wait S, click NAME [N], type NAME TEXT, network on|off");
                break;
        }
    }

    #region helpers ------------------------------------------------------------
    /// <summary>
    /// Wraps each builder so the placeholders are filled after the build: fields the builder set
    /// are no longer null and keep their values. The scene argument may be a SCENES value or a
    /// plain string, and either one is registered under its ToString name.
    /// </summary>
    static void Register(object scene, Action build)
    {
        Engine.RegisterScene(scene.ToString(), () =>
        {
            build();
            foreach (MonoBehaviour script in scripts)
                FillPlaceholders(script);
            scripts.Clear();
        });
    }

    /// <summary>Gives every unset sound, art and text field a blank placeholder named after the field.</summary>
    static void FillPlaceholders(MonoBehaviour script)
    {
        // GetFields without flags sees only public fields, and only the ones still null are
        // filled. For example, BuildStartMenu leaves StartMenuSceneScript's titleText unset, so it
        // becomes a new Text on a child named titleText, and its backgroundMusic becomes a clip
        // named backgroundMusic.
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(script, new AudioClip(field.Name, 1f));
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
            else if (field.FieldType == typeof(Text))
                field.SetValue(script, Add<Text>(field.Name, script.gameObject));
        }
    }

    static T Script<T>(GameObject obj) where T : MonoBehaviour
    {
        T script = obj.AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    /// <summary>
    /// A null parent makes a root object. New objects start active, so only active = false changes
    /// anything here.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        if (parent)
            obj.transform.SetParent(parent.transform);
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>An object that fades: a CanvasGroup at the given alpha and a Fader.</summary>
    static GameObject Faded(string name, GameObject parent, float alpha = 0f)
    {
        GameObject obj = Obj(name, parent);
        obj.AddComponent<CanvasGroup>().alpha = alpha;
        obj.AddComponent<Fader>();
        return obj;
    }

    /// <summary>
    /// Returns the GameObject because the scripts' button fields hold GameObjects. The object's
    /// name is what the click command matches.
    /// </summary>
    static GameObject AddButton(string name, GameObject parent, UnityAction action)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(action);
        return button.gameObject;
    }

    static void AddCamera(GameObject root)
    {
        // The MainCamera tag lets tag lookups find this camera. GameObject.FindWithTag finds it
        // only while the scene's root is shown.
        Add<Camera>("Main Camera", root).gameObject.tag = "MainCamera";
    }
    #endregion

    #region scenes ------------------------------------------------------------
    static void BuildPersistent(SCENES startingScene)
    {
        GameObject root = Obj("Persistent", null);

        SoundController sound = Script<SoundController>(Obj("SoundController", root));
        sound.soundAudioSource = Add<AudioSource>("Sound", root);
        sound.musicAudioSource = Add<AudioSource>("Music", root);
        sound.musicAudioSource.loop = true;
        sound.voiceAudioSource = Add<AudioSource>("Voice", root);
        Script<WWWFormScript>(Obj("WWWForm", root));

        QuizController quiz = Script<QuizController>(Obj("Quiz", root));
        // QuizPanel starts hidden. QuizController.ShowNextQuestion shows it for each question, and
        // OnAnswer hides it once every right answer has been picked.
        quiz.questionEngine = Script<TextQuestionEngine>(Obj("QuizPanel", quiz.gameObject, false));
        GameObject panel = quiz.questionEngine.gameObject;
        quiz.questionEngine.answersGrid = Obj("answersGrid", panel);
        // The inactive Answer is the template that is copied for each answer. Instantiate points
        // references inside the copy, the onClick listener included, at the copy itself, so each
        // copy selects itself. questionEngine lies outside the template, so all copies share it.
        Answer answer = Script<Answer>(Obj("Answer", quiz.questionEngine.answersGrid, false));
        quiz.questionEngine.answerObj = answer.gameObject;
        answer.questionEngine = quiz.questionEngine;
        answer.pillImage = Add<Image>("pill", answer.gameObject);
        answer.answerAnimator = answer.gameObject.AddComponent<Animator>();
        answer.answerButton = answer.gameObject.AddComponent<Button>();
        answer.answerButton.onClick.AddListener(answer.SelectAnswer);
        // This label is a child of the RepeatAudio button, which replays the question's audio.
        // QuestionEngine.Awake fills the label from the Quiz texts when the panel is first shown.
        quiz.questionEngine.repeatAudioText = Add<Text>("repeatAudioText",
            AddButton("RepeatAudio", panel, quiz.questionEngine.PlayQuestionAudio));

        WinSticker sticker = Script<WinSticker>(Obj("WinSticker", root));
        sticker.gameObject.AddComponent<Animator>();
        sticker.stickerImg = Add<Image>("sticker", sticker.gameObject);

        SceneController scenes = Script<SceneController>(Obj("SceneController", root));
        ManagerExitGame exitGame = Script<ManagerExitGame>(Obj("ExitPopup", root));
        scenes.persistentCamera = Add<Camera>("Persistent Camera", root);
        scenes.faderCanvasGroup = Add<CanvasGroup>("Fader", root);
        // The fader starts fully transparent.
        scenes.faderCanvasGroup.alpha = 0f;
        scenes.startingSceneName = startingScene;
        scenes.quizSystem = quiz;
        // The one Exit button is stored in both scripts, but a click calls only
        // ManagerExitGame.PressedButton.
        scenes.exitButton = exitGame.exitButton = AddButton("Exit", root, () => exitGame.PressedButton("Exit"));
        // Each of these buttons passes its own object name to SceneController.PressedButton.
        scenes.tutorialButton = AddButton("Tutorial", root, () => scenes.PressedButton("Tutorial"));
        scenes.pauseButton = AddButton("Pause", root, () => scenes.PressedButton("Pause"));
        scenes.playButton = AddButton("Play", root, () => scenes.PressedButton("Play"));

        exitGame.popupAnimator = exitGame.gameObject.AddComponent<Animator>();
        // The confirm and cancel labels sit on their buttons, inside the exit popup's object.
        exitGame.confirmText = Add<Text>("confirmText",
            AddButton("ConfirmExit", exitGame.gameObject, () => exitGame.PressedButton("ConfirmExit")));
        exitGame.cancelText = Add<Text>("cancelText",
            AddButton("CancelExit", exitGame.gameObject, () => exitGame.PressedButton("CancelExit")));
    }

    static void BuildSplash()
    {
        GameObject root = Obj("Splash", null);
        Script<SplashSceneScript>(root);
        Script<StartLoader>(root);
    }

    static void BuildPassword()
    {
        GameObject root = Obj("PasswordScreen", null);
        ServerListHandler handler = Script<ServerListHandler>(root);
        handler.internetWarning = Faded("internetWarning", root);
        handler.noInternetText = Add<Text>("noInternetText", handler.internetWarning);
        // The field's object is named Password, which is the name the type command looks for;
        // placeholderText is a child of it.
        handler.passwordLabel = Add<InputField>("Password", root);
        handler.placeholderText = Add<Text>("placeholderText", handler.passwordLabel.gameObject);
        // Both messages start hidden.
        handler.correctText = Add<Text>("correctText", root, false);
        handler.errorText = Add<Text>("errorText", root, false);
        AddButton("ConfirmPassword", root, () => handler.PressedButton("ConfirmPassword"));
    }

    static void BuildTutorial()
    {
        GameObject root = Obj("Tutorial", null);
        TutorialSceneScript tutorial = Script<TutorialSceneScript>(root);
        tutorial.tutorialAnimator = Add<Animator>("tutorialAnimator", root);
        tutorial.mouthAnimator = Add<Animator>("mouthAnimator", root);
        // Each group starts active at alpha 0, so it stays invisible until it is faded in.
        tutorial.tutorialGroup01 = Faded("tutorialGroup01", root);
        tutorial.tutorialGroup02 = Faded("tutorialGroup02", root);
        tutorial.tutorialGroup03 = Faded("tutorialGroup03", root);
        tutorial.tutorialGroup04 = Faded("tutorialGroup04", root);
        tutorial.tutorialGroup05 = Faded("tutorialGroup05", root);
        tutorial.tutorialGroup06 = Faded("tutorialGroup06", root);
    }

    static void BuildStartMenu()
    {
        GameObject root = Obj("StartMenu", null);
        StartMenuSceneScript menu = Script<StartMenuSceneScript>(root);
        // City and Age are the names to type into. The gender comes from clicking Boy or Girl, and
        // Start needs an age that is a whole number.
        menu.cityInput = Add<InputField>("City", root);
        menu.ageInput = Add<InputField>("Age", root);
        AddButton("Boy", root, () => menu.PressedButton("Boy"));
        AddButton("Girl", root, () => menu.PressedButton("Girl"));
        AddButton("Start", root, () => menu.PressedButton("Start"));
    }

    static void BuildMenuSection()
    {
        GameObject root = Obj("MenuSection", null);
        MenuSectionSceneScript menu = Script<MenuSectionSceneScript>(root);
        // Each button's string is also the scene name that MenuSectionSceneScript.PressedButton
        // loads, so it has to match a name registered in Build.
        menu.identificationButton = AddButton("Identification", root, () => menu.PressedButton("Identification"));
        menu.handWashingButton = AddButton("HandWashing", root, () => menu.PressedButton("HandWashing"));
        menu.medicationButton = AddButton("Medication", root, () => menu.PressedButton("Medication"));
    }

    static void BuildIdentification()
    {
        GameObject root = Obj("Identification", null);
        IdentificationSceneScript script = Script<IdentificationSceneScript>(root);
        AddCamera(root);
        // The scene areas start hidden for the script to show. While an area is hidden, the
        // objects inside it are skipped by click and by tag lookups.
        script.bedroom = Obj("bedroom", root, false);
        script.hospital = Obj("hospital", root, false);
        // The tags let tag lookups find these animators. GameObject.FindWithTag returns only shown
        // objects, so they are found only while hospital is shown.
        Add<Animator>("Enfermera", script.hospital).gameObject.tag = "Enfermera";
        Add<Animator>("Lucia", script.hospital).gameObject.tag = "Lucia";

        script.school = Obj("school", root, false);
        Scroller scroller = Script<Scroller>(script.school);
        // These backgrounds stay in the hierarchy under fixed names and aren't given to any field
        // here.
        Add<SpriteRenderer>("rightBg", script.school);
        Add<SpriteRenderer>("leftBg", script.school);
        Add<SpriteRenderer>("auxBg", script.school);
        scroller.luciaAnim = Add<Animator>("lucia", script.school);
        scroller.mateoAnim = Add<Animator>("mateo", script.school);

        script.blackScreen = Faded("blackScreen", root);
        script.lostBracelet = Obj("lostBracelet", root, false);
        script.jersey = Obj("jersey", root, false);
        script.bag = Obj("bag", root, false);
        script.contacts = Obj("contacts", root, false);
        script.braceletZoom = Obj("braceletZoom", root, false);
        script.samplesZoom = Obj("samplesZoom", root, false);
        // The bracelet starts opaque at alpha 1, so it is visible whenever samplesZoom is shown.
        script.bracelet = Faded("bracelet", script.samplesZoom, 1f);

        script.dataBubbleText = Bubble("DataBubble", root);
        script.luciaBubbleText = Bubble("LuciaBubble", root);
        script.allergiesBubbleText = Bubble("AllergiesBubble", root);
        script.mateoBubbleText = Bubble("MateoBubble", root);
    }

    /// <summary>A bubble button that shows, on a tap, the bubble holding the returned text.</summary>
    static Text Bubble(string name, GameObject root)
    {
        // The bubble is added with Add<T>, not Script<T>, so it gets no placeholders and obj is
        // set by hand. The picture is a sibling of the button at alpha 0, and the returned Text is
        // a child of the picture, so the text appears with it.
        ShowObjectScript show = Add<ShowObjectScript>(name, root);
        show.obj = Faded(name + "Picture", root);
        show.gameObject.AddComponent<Button>().onClick.AddListener(show.ShowObject);
        return Add<Text>(name + "Text", show.obj);
    }

    static void BuildHandWashing()
    {
        GameObject root = Obj("HandWashing", null);
        HandWashingSceneScript script = Script<HandWashingSceneScript>(root);
        AddCamera(root);
        script.kitchen = Obj("kitchen", root, false);
        ScrollerKitchen scroller = Script<ScrollerKitchen>(script.kitchen);
        scroller.staticScene = Obj("staticScene", script.kitchen);
        scroller.luciaAnim = Add<Animator>("lucia", script.kitchen);
        scroller.mateoAnim = Add<Animator>("mateo", script.kitchen);
        script.motherGlobe = Faded("motherGlobe", script.kitchen);

        script.bathroom = Obj("bathroom", root, false);
        script.bathroomZoom = Obj("bathroomZoom", root, false);
        Add<SpriteRenderer>("fondoIzq", script.bathroomZoom);
        Add<SpriteRenderer>("fondoDer", script.bathroomZoom);
        // waterSprite sits one level deeper, under an object named water.
        Add<SpriteRenderer>("waterSprite", Obj("water", script.bathroomZoom));
        WaterScript water = Script<WaterScript>(Obj("Tap", script.bathroomZoom));
        // The Tap button calls WaterScript.CerrarGrifo, so "click Tap" reaches it.
        water.gameObject.AddComponent<Button>().onClick.AddListener(water.CerrarGrifo);

        script.hand = Obj("hand", root, false);
        script.handsText = Add<Text>("handsText", script.hand);
        script.schoolBathroom = Obj("schoolBathroom", root, false);
        script.schoolBathroom.AddComponent<Animator>();
        script.exterior = Obj("exterior", root, false);
        script.imagesCarousel = Obj("imagesCarousel", script.exterior, false);
        script.imagesCarousel.AddComponent<Animator>();
        script.dogAnimator = Add<Animator>("dog", script.exterior);
        script.blackScreen = Faded("blackScreen", root);
    }

    static void BuildMedication()
    {
        GameObject root = Obj("Medication", null);
        MedicationSceneScript script = Script<MedicationSceneScript>(root);
        AddCamera(root);
        script.kitchen = Obj("kitchen", root, false);
        Script<ScrollerKitchen>(script.kitchen).staticScene = Obj("staticScene", script.kitchen);
        script.drawerZoom = Obj("drawerZoom", root, false);
        script.drawerZoom.AddComponent<Animator>();
        script.hand112 = Obj("hand112", root, false);
        script.blackScreen = Faded("blackScreen", root);
    }

    static void BuildEnd()
    {
        GameObject root = Obj("End", null);
        // The End scene sets only internetWarning, which starts invisible at alpha 0.
        Script<EndSceneScript>(root).internetWarning = Faded("internetWarning", root);
    }
    #endregion
}
