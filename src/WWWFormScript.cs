/*
 * Keeps the player's city, gender, age and quiz answers in static fields, so they last across
 * scene changes and can be set from anywhere. When Submit is run as a coroutine, it posts all of
 * them as one form to the results server. Each answer is a single character: twelve are kept in
 * Questions and ten in Multiple.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class WWWFormScript : MonoBehaviour
{

    #region Controller
    private static WWWFormScript instance = null;
    public static WWWFormScript Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    private void Awake()
    {
        instance = this;
    }
    #endregion
	

    #region Atributes

    /// <summary>
    /// These are static, so the values stay the same whichever instance reads them; Instance itself
    /// still points at the component that woke most recently.
    /// </summary>
    private static string   city;
    private static byte     gender;
    private static int      age;

    // Url for store the results in the server
    private string data_url = "http://www.results-server.example/data.php";

    // 12 questions, 10 for multiple option
    private static char[] questions = new char[12];
    /// <summary>
    /// Questions needs at least 12 entries and Multiple at least 10, because Submit reads those
    /// indices directly; a shorter array assigned through the setters makes Submit throw
    /// IndexOutOfRangeException.
    /// </summary>
    private static char[] multiple  = new char[10];

    
    #region Getter and setter
    // City
    public static string City
    {
        get
        {
            return city;
        }
        set
        {
            city = value;
        }
    }
    
    // Gender
    public static byte Gender
    {
        get
        {
            return gender;
        }

        set
        {
            gender = value;
        }
    }

    // Age
    public static int Age
    {
        get
        {
            return age;
        }

        set
        {
            age = value;
        }
    }

    // Questions
    public static char[] Questions
    {
        get
        {
            return questions;
        }

        set
        {
            questions = value;
        }
    }

    // Multiple
    public static char[] Multiple
    {
        get
        {
            return multiple;
        }

        set
        {
            multiple = value;
        }
    }
    #endregion

    #endregion

    #region Methods

    // Submit the form
    public IEnumerator Submit()
    {
        WWWForm form = new WWWForm();

        // Field names follow the order of the quiz, not the array indices: questions 0 to 7 go out
        // as q0 to q7, the ten multiple answers as q8a to q8j, and questions 8 to 11 as q9 to q12,
        // so questions[8] is sent as q9. The char and byte values go through the int overload of
        // AddField, so each char is sent as its character code, for example 'a' as 97 and an unset
        // '\0' as 0.
        form.AddField("city", city);
        form.AddField("gender", gender);
        form.AddField("age", age);
        form.AddField("q0", questions[0]);
        form.AddField("q1", questions[1]);
        form.AddField("q2", questions[2]);
        form.AddField("q3", questions[3]);
        form.AddField("q4", questions[4]);
        form.AddField("q5", questions[5]);
        form.AddField("q6", questions[6]);
        form.AddField("q7", questions[7]);
        form.AddField("q8a", multiple[0]);
        form.AddField("q8b", multiple[1]);
        form.AddField("q8c", multiple[2]);
        form.AddField("q8d", multiple[3]);
        form.AddField("q8e", multiple[4]);
        form.AddField("q8f", multiple[5]);
        form.AddField("q8g", multiple[6]);
        form.AddField("q8h", multiple[7]);
        form.AddField("q8i", multiple[8]);
        form.AddField("q8j", multiple[9]);
        form.AddField("q9", questions[8]);
        form.AddField("q10", questions[9]);
        form.AddField("q11", questions[10]);
        form.AddField("q12", questions[11]);

        UnityWebRequest download = UnityWebRequest.Post(data_url, form);
        // With chunked transfer off, the body is sent in one piece with a Content-Length header.
        download.chunkedTransfer = false;

        // Yielding the send operation pauses the coroutine until the request finishes.
        yield return download.SendWebRequest();
        download.Dispose();
    }
    #endregion
}
