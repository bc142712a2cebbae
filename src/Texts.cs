/*
 * Gives screens their texts through one static parser that is built on first use. The first
 * GetData call creates the cache, loads the file at pathJson and selects the ES language; every
 * later call reuses that same parser.
 */
using System.Collections.Generic;
using UnityEngine;

public class Texts : MonoBehaviour
{
    private static Dictionary<string,BasicJsonParser>   parsers;

    private static bool         firstTime = false;
    private static BasicJsonParser     parser;

    public static Dictionary<string, string> GetData(string pathJson, string screenId)
    {
        // Only the first call's pathJson is ever loaded; later calls that pass a different path
        // still read the first file.
        if (!firstTime)
        {
            firstTime = true;
            parsers   = new Dictionary<string, BasicJsonParser>();
            parser    = GetParser(pathJson);
            parser.Init("ES");
        }

        return parser.GetData(screenId);
    }

    private static BasicJsonParser GetParser(string pathjson)
    {
        BasicJsonParser        existing = null;

        // Checking with TryGetValue first avoids adding the same path twice, which Dictionary.Add
        // would reject with an exception.
        if (!parsers.TryGetValue(pathjson, out existing))
        {
            parsers.Add(pathjson, new BasicJsonParser(pathjson));
        }
        return parsers[pathjson];
    }

}
