/*
 * Loads JSON of type T from a Resources text asset with Newtonsoft.Json. It saves objects back as
 * indented JSON into Resources under Application.dataPath, tidied by regex passes.
 */
using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

public class JSONHelper<T> 
{
	public T ParseFrom(string path)
    {
		TextAsset f = (TextAsset)Resources.Load(path);
		return JsonConvert.DeserializeObject<T>(f.text);
    }

    public void Save(T obj, string path)
    {
		string url = Application.dataPath + "/Resources/" + path + ".txt"; 
		var result = JsonConvert.SerializeObject(obj, Formatting.Indented);
		result = Format(result);
		File.WriteAllText(url, result);
	}

	/// <summary>
	/// The passes pull numeric array items onto one line, so "[\n 1,\n 2\n]" becomes "[ 1, 2]"; the
	/// space is restored only before single-digit items. The last pass drops everything from the
	/// comma before the first "Width key to the end and closes with a brace.
	/// </summary>
	private string Format(string formattedJsonString)
	{
		var reg1 = new Regex(@"(?<=\[)\s*(?=\d)");
		string matchString = reg1.Replace(formattedJsonString, string.Empty);
		
		reg1 = new Regex(@"(?<=,)\s*(?=\d)");
		matchString = reg1.Replace(matchString, string.Empty);
		
		reg1 = new Regex(@"(?<=\d)\s*(?=\])");
		matchString = reg1.Replace(matchString, string.Empty);
		
		reg1 = new Regex(@"(?<=(\[|,))(?=\b\d\b)");
		matchString = reg1.Replace(matchString, " ");
		
		reg1 = new Regex(@",\s*""Width(.*\s*)*");
		matchString = reg1.Replace(matchString, "\n}");
		return matchString;
	}
}
