/*
 * Admits the player only with a code found in two remote text lists: a valid list of encoded codes
 * with their allowed use counts, and a used list of codes with their counts so far. Start
 * downloads both into static lists through GetText. CheckPassword compares the typed text against
 * them and then raises an existing count through LineChanger, records a first use through
 * CorrectPass, or shows an error. After a successful post, SendText stores the code in PlayerPrefs
 * and loads the Tutorial scene. Update tracks reachability every frame and fades the warning to
 * match.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ServerListHandler : MonoBehaviour {

    [Header("Password")]
    public GameObject internetWarning;

    [Header("Password")]
    public InputField passwordLabel;

    [Header("Texts")]
    public Text titleText;
    public Text placeholderText;
    public Text correctText;
    public Text errorText;
    public Text noInternetText;

    [Header("Music")]
    public AudioClip backgroundMusic;

    [Header("Sounds")]
    public AudioClip successAudio;
    public AudioClip failAudio;

    /// <summary>
    /// After Awake this holds the Password section, so the error keys read later must be in that
    /// section; a missing key throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// One valid-list entry: the decoded 15-character code and the number of uses it allows.
    /// </summary>
    public struct TPassword
    {
        public string pass;
        public int times;
    }

    /// <summary>
    /// Static, so the lists outlive this component and scene loads; GetText appends to them without
    /// clearing.
    /// </summary>
    private static List<string> wordsList = new List<string>();
    private static List<TPassword> passList = new List<TPassword>();
    private static List<string> usedList = new List<string>();

    public static List<string> WordsList
    {
        get { return wordsList; }
        set { wordsList = value; }
    }

    public static List<TPassword> PassList
    {
        get { return passList; }
        set { passList = value; }
    }

    public static List<string> UsedList
    {
        get { return usedList; }
        set { usedList = value; }
    }

    /// <summary>
    /// XOR key that EncryptDecrypt applies to each character of valid-list codes.
    /// </summary>
    public static int key = 129; //Llave para poder encriptar

    bool internetConnection = false;

    bool receivedPassWordList = false;
    bool receivedUsedPassWordList = false;

    void Awake()
    {
        texts = Texts.GetData("archives/dataTexts", "InternetConnection");
        noInternetText.text = texts["NoInternet"];

        texts = Texts.GetData("archives/dataTexts", "Password");
        titleText.text = texts["Title"];
        placeholderText.text = texts["PlaceholderText"];
        correctText.text = texts["CorrectPassword"];

        SceneController.Instance.SetInterfaceButtons(SCENES.Password);
    }

    void Start()
    {
        SoundController.Instance.PlayMusic(backgroundMusic);

        StartCoroutine(GetText());
    }

    void Update()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            internetConnection = false;
            StartCoroutine(internetWarning.GetComponent<Fader>().Fade(FadeType.In));
        }
        else
        {
            internetConnection = true;
            StartCoroutine(internetWarning.GetComponent<Fader>().Fade(FadeType.Out));
        }
    }

    public void PressedButton(string name)
    {
        switch (name)
        {
            case "ConfirmPassword":
                CheckPassword();
                break;
        }
    }

    void CheckPassword()
    {
        if (!internetConnection)
        {
            SoundController.Instance.PlaySound(failAudio);
            errorText.text = texts["NoInternetPassword"];
            errorText.gameObject.SetActive(true);
        }
        else
        {
            // The refetch runs in the background and this call goes on with the lists as they are
            // now, so a later press can succeed once the download finishes.
            if (!receivedPassWordList || !receivedUsedPassWordList)
            {
                StartCoroutine(GetText());
            }

            if (passwordLabel.text.Length > 0)
            {
                // The first valid entry equal to the typed text decides the outcome; every branch
                // below returns.
                for (int i = 0; i < passList.Count; ++i)
                {
                    if (passList[i].pass.Equals(passwordLabel.text))
                    {
                        for (int j = 0; j < usedList.Count; ++j)
                        {
                            if (usedList[j].Contains(passwordLabel.text))
                            {
                                // Used-list lines hold the 15-character code and then the count,
                                // and Substring(15) reads the count. int.Parse accepts the
                                // trailing newline as whitespace. E.g. count 2 against times 3
                                // lets the player in and raises the count to 3.
                                if (int.Parse(usedList[j].Substring(15)) < passList[i].times)
                                {
                                    // Recieve info, edit info and send info back
                                    StartCoroutine(LineChanger(usedList[j].Substring(0, 15), j));
                                    SoundController.Instance.PlaySound(successAudio);
                                    correctText.gameObject.SetActive(true);

                                    if (errorText.gameObject.activeSelf)
                                    {
                                        errorText.gameObject.SetActive(false);
                                    }
                                    return;
                                }
                            }

                            if (usedList[j].Contains(passwordLabel.text))
                            {
                                // At or over the limit, e.g. count 3 against times 3, the code is
                                // rejected as used.
                                if (int.Parse(usedList[j].Substring(15)) >= passList[i].times)
                                {
                                    UsedPass();
                                    return;
                                }
                            }
                        }

                        // If Password doesnt exist in used list
                        CorrectPass();
                        // This return is reached when no used line matched, i.e. the code's first
                        // use.
                        return;
                    }
                }

                // Password doesnt exist in password list
                WrongPass();
            }
            else
            {
                WrongPass();
            }
        }
    }

    /// <summary>
    /// Records a first use: SendText in "a" mode adds "1" to the code, so the used line becomes the
    /// code followed by count 1.
    /// </summary>
    void CorrectPass()
    {
        SoundController.Instance.PlaySound(successAudio);
        correctText.gameObject.SetActive(true);

        if (errorText.gameObject.activeSelf)
        {
            errorText.gameObject.SetActive(false);
        }
        StartCoroutine(SendText(passwordLabel.text, "a"));
    }

    void UsedPass()
    {
        SoundController.Instance.PlaySound(failAudio);
        errorText.text = texts["UsedPassword"];
        errorText.gameObject.SetActive(true);
    }

    void WrongPass()
    {
        SoundController.Instance.PlaySound(failAudio);
        errorText.text = texts["BadPassword"];
        errorText.gameObject.SetActive(true);
    }

    /// <summary>
    /// The valid list is decoded from UTF-8 bytes and parsed as fixed-width records; the used list
    /// is split into lines. A failed request is only logged, and its received flag stays false.
    /// </summary>
    IEnumerator GetText()
    {
        UnityWebRequest www = UnityWebRequest.Get("http://www.passwordhost.example/valid_new.txt");
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            byte[] results = www.downloadHandler.data;
            string passWordList = Encoding.UTF8.GetString(results);
            FillList(passList, passWordList);

            receivedPassWordList = true;
        }

        UnityWebRequest www2 = UnityWebRequest.Get("http://www.passwordhost.example/used_new.txt");
        yield return www2.SendWebRequest();

        if (www2.isNetworkError || www2.isHttpError)
        {
            Debug.Log(www2.error);
        }
        else
        {
            string usedPassWordList = www2.downloadHandler.text;

            FillList(usedList, usedPassWordList);

            receivedUsedPassWordList = true;
        }
    }

    /// <summary>
    /// Downloads the used file again and rewrites it whole. Lines are split on "\n" and the last
    /// piece is dropped, which is empty when the file ends with a newline. Each line containing
    /// newPass becomes newPass plus count + 1, e.g. count 2 becomes 3. The lines are joined with
    /// Environment.NewLine and posted with mode "w+".
    /// </summary>
    IEnumerator LineChanger(string newPass, int line_to_edit)
    {
        UnityWebRequest www = UnityWebRequest.Get("http://www.passwordhost.example/used_new.txt");
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else {
            List<string> auxList = www.downloadHandler.text.Split(new string[] { "\n" }, System.StringSplitOptions.None).ToList();
            auxList.RemoveAt(auxList.Count - 1);

            for (int i = 0; i < auxList.Count; ++i)
            {
                if (auxList[i].Contains(newPass))
                {
                    int times = 0;
                    times = int.Parse(auxList[i].Substring(15));
                    auxList.RemoveAt(i);
                    auxList.Insert(i, newPass + (times + 1));
                }
            }

            string[] strings = new string[auxList.Count];

            for (int i = 0; i < auxList.Count; ++i)
            {
                strings[i] = auxList[i];
            }

            string completeString = string.Join(System.Environment.NewLine, strings);
            StartCoroutine(SendText(completeString, "w+"));
        }
    }

    /// <summary>
    /// Reads fixed-width 18-character records, 15 encoded code characters and then a 3-digit count
    /// such as "005", skipping '\n'. ind counts kept characters, and the one at position 0 is never
    /// stored, so records are kept characters 1–18, 19–36 and so on.
    /// </summary>
    void FillList(List<TPassword> listToFill, string listToExplore)
    {
        string tempWord = string.Empty;
        string tempPass = string.Empty;
        string tempTimes = string.Empty;
        TPassword tempTPassword = new TPassword();
        int ind = 0;

        foreach (char letter in listToExplore)
        {
            if (!letter.Equals(string.Empty) && !letter.Equals('\n'))
            {
                if (ind != 0)
                {
                    tempWord += letter;
                }

                if (ind % 18 == 0)
                {
                    for (int i = 0; i < tempWord.Length; ++i)
                    {
                        if (i < 15)
                        {
                            tempPass += tempWord[i];
                        }
                        else
                        {
                            tempTimes += tempWord[i];
                        }
                    }

                    // Only full 15 + 3 records are added, so a short trailing record is dropped.
                    if (tempPass.Length == 15 && tempTimes.Length == 3)
                    {
                        tempPass = EncryptDecrypt(tempPass);
                        tempTPassword.pass = tempPass;
                        tempTPassword.times = int.Parse(tempTimes);
                        listToFill.Add(tempTPassword);
                    }

                    tempPass = string.Empty;
                    tempTimes = string.Empty;
                    tempWord = string.Empty;
                }
                ++ind;
            }
        }
    }

    /// <summary>
    /// Splits into lines that keep their '\n'; text after the last newline is not added.
    /// </summary>
    void FillList(List<string> listToFill, string listToExplore)
    {
        string tempWord = string.Empty;

        foreach (char letter in listToExplore)
        {
            tempWord += letter;

            if (letter.Equals('\n'))
            {
                listToFill.Add(tempWord);
                tempWord = string.Empty;
            }
        }
    }

    /// <summary>
    /// Posts the mode and text as form fields. On success it saves the typed code and loads
    /// Tutorial; on failure it only logs.
    /// </summary>
    IEnumerator SendText(string txt, string mode)
    {
        WWWForm form = new WWWForm();
        form.AddField("mode", mode);
        if (mode.Equals("a"))
        {
            form.AddField("usedPass", txt + 1);
        }
        else
        {
            form.AddField("usedPass", txt);
        }

        UnityWebRequest www = UnityWebRequest.Post("http://www.passwordhost.example/passHandler_new.php", form);
        // Sends the body with a Content-Length header instead of chunked encoding.
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            PlayerPrefs.SetString("USED_PASSWORD", passwordLabel.text);
            SceneController.Instance.FadeAndLoadScene(SCENES.Tutorial.ToString());
        }
    }

    /// <summary>
    /// XORs each character with key; applying it twice returns the input, so one method both
    /// encodes and decodes.
    /// </summary>
    public string EncryptDecrypt(string szPlainText)
    {
        StringBuilder result = new StringBuilder(szPlainText);
        StringBuilder data = new StringBuilder(szPlainText.Length);
        for (int i = 0; i < szPlainText.Length; i++)
        {
            char encryptChar = result[i];
            encryptChar = (char)(encryptChar ^ key);
            data.Append(encryptChar);
        }

        return data.ToString();
    }
}
