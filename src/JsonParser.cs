/*
 * A base class that loads a JSON text asset from Resources once, in its constructor, into
 * dictAllData. Init must then be called to copy one language block into dictLanguage before
 * subclasses can read entries.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using System;

public abstract class JsonParser {
	protected Dictionary<string,object> dictAllData;
	protected Dictionary<string,object> dictLanguage;
	protected TextAsset     			jsonFile;

	public JsonParser(string file)
	{
		jsonFile = new TextAsset();
		try
		{
			jsonFile                 = Resources.Load(file) as TextAsset;
			// A missing asset is only logged; the next line then throws on jsonFile.text, the
			// catch logs that as well, and dictAllData stays null.
			if(jsonFile == null)
				Debug.LogError("Error loading file: "+file);
			
			dictAllData              = Json.Deserialize(jsonFile.text) as Dictionary<string,object>;
			if(dictAllData == null)
				Debug.LogError("Couldn't create Dictionary from JSon");
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
	}

	public void Init(string language){
		try{
			// A missing language key throws KeyNotFoundException and is logged, leaving
			// dictLanguage without a value.
			dictLanguage = (Dictionary<string,object>)dictAllData[language];
			if(dictLanguage == null)
				Debug.LogError("Error, language doesn't exists in JSON for: "+language);
		}
		catch(Exception e){
			Debug.LogError(e.Message);
		}
	}

}
