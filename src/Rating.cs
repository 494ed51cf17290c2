/*
 * Downloads a property-list style text from serverUrl once at start and saves its CanRate entry in
 * PlayerPrefs. manipulateXMLString turns the reply into a key-to-value dictionary by splitting on
 * tags, not by parsing XML.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rating : MonoBehaviour
{
    public string serverUrl;
    private WWW www;
    private Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();

    private void Start()
    {
        StartCoroutine(startRatting(serverUrl));
    }

    private IEnumerator startRatting(string url)
    {
        www = new WWW(url);
        yield return www;
        

        // On a network error nothing is stored, so the earlier CanRate preference stays. A reply
        // without a CanRate key makes the lookup below throw.
        if (string.IsNullOrEmpty(www.error))
        {
            ratingDictionary = manipulateXMLString(www.text);
            PlayerPrefs.SetString("CanRate", ratingDictionary["CanRate"]);
        }
    }

    private Dictionary<string, string> manipulateXMLString(string xmlFile)
    {
        List<string> keyList = new List<string>();
        List<string> valueList = new List<string>();
        Dictionary<string, string> dictValues = new Dictionary<string, string>();

        string key = string.Empty;
        string value = string.Empty;

        // Splitting on the opening tags leaves each piece as its text followed by its closing tag.
        // For example "<key>CanRate</key><string>YES</string></dict>" gives "", "CanRate</key>"
        // and "YES</string></dict>".
        string[] data = xmlFile.Split(new string[] { "<key>", "<string>", "<integer>" }, System.StringSplitOptions.None);
        foreach (string eachval in data)
        {
            if (eachval.Contains("</key>"))
            {
                key = eachval.Replace("</key>", string.Empty);
                key = key.Trim();

                keyList.Add(key);
            }
            if (eachval.Contains("</string>"))
            {
                // The last value in a dict also carries "</dict>" after its own closing tag, so it
                // is cut at the first "</" instead of by Replace. An empty value there gives index
                // 0 and adds nothing.
                if (eachval.Contains("</dict>"))
                {
                    int index = eachval.IndexOf("</");
                    string val = eachval;
                    if (index > 0)
                    {
                        val = val.Substring(0, index);
                        val = val.Trim();
                        valueList.Add(val);
                    }
                }
                else
                {
                    value = eachval.Replace("</string>", string.Empty);
                    value = value.Trim();
                    valueList.Add(value);
                }
                
            }
            else if (eachval.Contains("</integer>"))
            {
                if (eachval.Contains("</dict>"))
                {
                    int index = eachval.IndexOf("</");
                    string val = eachval;
                    if (index > 0)
                    {
                        val = val.Substring(0, index);
                        val = val.Trim();
                        valueList.Add(val);
                    }
                }
                else
                {
                    value = eachval.Replace("</integer>", string.Empty);
                    value = value.Trim();
                    valueList.Add(value);
                }

                
            }
        }

        // Keys and values are paired by position, so the reply needs one value per key in the same
        // order. A repeated key makes Add throw.
        for (int j = 0; j < keyList.Count; j++)
        {
            dictValues.Add(keyList[j], valueList[j]);
        }

        return dictValues;
    }
}
