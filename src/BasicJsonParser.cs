/*
 * Reads one screen's entries from the language block that JsonParser.Init selected and returns
 * them as a new string-to-string dictionary, turning every value into text with ToString.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasicJsonParser : JsonParser {

    public BasicJsonParser(string file) : base(file)
    {
    }

    public Dictionary<string, string> GetData(string dialogId)
    {
        Dictionary<string, string> resultEntries = new Dictionary<string, string>();
        try
        {
            // A missing dialogId throws KeyNotFoundException, which is logged along with the file
            // name and becomes a null return, so a caller that indexes the result, like
            // ManagerExitGame, will then throw.
            Dictionary<string, object> entries = (Dictionary<string, object>)dictLanguage[dialogId];
            foreach (KeyValuePair<string, object> item in entries)
            {
                resultEntries.Add(item.Key, item.Value.ToString());
            }
            return resultEntries;
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(e.Message + "\nKey = '" + dialogId + "' in JSonFile = '" + jsonFile.name + "'");
            return null;
        }
    }
}
