using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a fresh game through the start's own scene building, reads its screen (the console lines)
/// and plays it with the start's typed commands. The servers are the test's own listener on
/// loopback, reached through http_proxy.
/// </summary>
public abstract class GameTest
{
    protected static readonly string ResultsFile = Path.GetTempFileName();
    static readonly int port = ServersStandIn.Start(0, ResultsFile);

    static GameTest()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    sealed class ScreenLines : TextWriter
    {
        public List<string> lines = new List<string>();

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override void WriteLine(string value)
        {
            lines.Add(value);
        }
    }

    ScreenLines screen = new ScreenLines();
    int seen;

    protected List<string> Lines
    {
        get { return screen.lines; }
    }

    protected void Start(string scene, int sectionNumber = 0)
    {
        Console.SetOut(screen);
        SceneController.SectionNumber = sectionNumber;
        SceneController.PausedGame = false;
        WWWFormScript.Questions = new char[12];
        WWWFormScript.Multiple = new char[10];
        Player.Build(scene);
    }

    /// <summary>Starts a section from the section menu, after playing the sections before it with
    /// right answers, since the quiz asks its questions in play order.</summary>
    protected void StartSection(string section)
    {
        Start("MenuSection");
        if (section != "Identification")
        {
            Run("click Identification");
            Answer(1);
            Answer(2);
            Answer(3);
            Answer(1);
            Answer(2);
            WaitFor("== MenuSection loaded");
        }
        if (section == "Medication")
        {
            Run("click HandWashing");
            Answer(1);
            Answer(3);
            Answer(1);
            Answer(1, 2, 3, 3, 4, 5);
            WaitFor("== MenuSection loaded");
        }
        Run("click " + section);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Player.Run(command);
    }

    /// <summary>Runs frames until the screen shows the line, after the last line waited for.</summary>
    protected void WaitFor(string line, float seconds = 60f)
    {
        for (int frame = 0; frame < seconds / Engine.FrameStep; frame++)
        {
            int at = screen.lines.IndexOf(line, seen);
            if (at >= 0)
            {
                seen = at + 1;
                return;
            }
            Engine.Frame();
        }
        Assert.Fail("The screen never showed: " + line + "\n" + string.Join("\n", screen.lines));
    }

    /// <summary>Waits for the next question, then clicks the answers, counted among those still
    /// interactable.</summary>
    protected void Answer(params int[] answers)
    {
        WaitFor("QuizPanel shown");
        foreach (int answer in answers)
            Run("click Answer " + answer);
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static bool QuizShown
    {
        get { return Engine.Shown<TextQuestionEngine>().Any(); }
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Engine.Shown<T>().First(c => c.name == name);
    }

    /// <summary>Which of the named buttons are shown.</summary>
    protected static string[] ShownButtons(params string[] names)
    {
        return Engine.Shown<Button>().Select(b => b.name).Where(names.Contains).ToArray();
    }

    protected static readonly string[] InterfaceButtons = { "Exit", "Tutorial", "Pause", "Play" };
}
