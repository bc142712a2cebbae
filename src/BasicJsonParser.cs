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
        Dictionary<string, string> resultEvents = new Dictionary<string, string>();
        try
        {
            // A missing dialogId throws KeyNotFoundException, which is logged along with the file
            // name and becomes a null return, so a caller that indexes the result, like
            // ManagerExitGame, will then throw.
            Dictionary<string, object> Events = (Dictionary<string, object>)dictLanguage[dialogId];
            foreach (KeyValuePair<string, object> item in Events)
            {
                resultEvents.Add(item.Key.ToString(), item.Value.ToString());
            }
            return resultEvents;
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(e.Message + "\nKey = '" + dialogId + "' in JSonFile = '" + jsonFile.name + "'");
            return null;
        }
    }
}
