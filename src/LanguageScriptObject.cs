/*
 * Holds a table of text entries, each a source string plus its translations, and picks a
 * translation by a language choice saved in PlayerPrefs. Readers fetch entries by list position or
 * by source string. The import methods find or append entries by source string and fill
 * translation slots. An entry's index field can be overwritten and is not used for lookups by
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "LanguageMenue/Create LanguageConfig",fileName ="LanguageConfig")]
public class LanguageScriptObject : ScriptableObject
{
    /// <summary>
    /// Defaults to 0 when nothing is saved; setting it writes PlayerPrefs, but nothing here
    /// refreshes texts that were already filled.
    /// </summary>
    public static int LanguageIndex
    {
        get
        {
            return PlayerPrefs.GetInt("LanguageIndex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("LanguageIndex", value);
        }

    }

    [System.Serializable]
    public class Language
    {
        public int index;
        public string chineseValue;
        public string[] otherValue;
        public string resPath;
        public string GetCurrentLanguage()
        {
            // The default index 0 selects otherValue[0], so chineseValue is only the fallback:
            // with two translations, index 1 returns otherValue[1] and index 2 returns
            // chineseValue.
            if (LanguageScriptObject.LanguageIndex < otherValue.Length)
            {
                return otherValue[LanguageScriptObject.LanguageIndex];
            }
            return chineseValue;
        }
    }

    public List<Language> languages = new List<Language>();


    public LanguageScriptObject.Language GetLanguage(int index)
    {
        // Negative indexes return null without logging; indexes that are too large log an error
        // first.
        if(index < 0)
        {
            return null;
        }

        if(index >= languages.Count)
        {
            XDebug.LogError(string.Format("多语言数组越界，值{0}",index));
            return null;
        }

        return languages[index];
    }

    public LanguageScriptObject.Language GetLanguage(string chineseValue)
    {
        return languages.Find(delegate (Language x)
        {
            return x.chineseValue == chineseValue;
        });
    }

    public int GetAddItemIndex(string valueStr, string resPath)
    {
        Debug.Log(valueStr);
        int index;

        if (int.TryParse(valueStr, out index))
        {
            return -1;
        }

        var mLanguage = languages.Find(delegate (Language x)
        {
            return x.chineseValue.Equals(valueStr);
        });

        if (mLanguage == null)
        {
            mLanguage = new LanguageScriptObject.Language();
            mLanguage.index = languages.Count;
            mLanguage.chineseValue = valueStr;
            mLanguage.resPath = resPath;
            languages.Add(mLanguage);
        }

        // Returns the stored index field, which SetItemOther may have changed, so it need not
        // equal the entry's list position.
        return mLanguage.index;
    }

    public void SetItemOther(int index, string valueStr, int otherIndex, string otherValue, int otherValueLength)
    {
        int intLanguageConfig;
        if (int.TryParse(valueStr, out intLanguageConfig))
        {
            return;
        }

        var mLanguage = languages.Find(delegate (Language x)
        {
            return x.chineseValue.Equals(valueStr);
        });

        if (mLanguage == null)
        {
            mLanguage = new LanguageScriptObject.Language();
            mLanguage.index = languages.Count;
            mLanguage.chineseValue = valueStr;
            languages.Add(mLanguage);
        }

        // Overwrites the index even for an entry that already existed.
        mLanguage.index = index;

        // A length change allocates a fresh array, which drops translations already stored for
        // this entry.
        if (mLanguage.otherValue == null || mLanguage.otherValue.Length != otherValueLength)
        {
            mLanguage.otherValue = new string[otherValueLength];
        }
        mLanguage.otherValue[otherIndex] = otherValue;
    }

    
}
