/*
 * Serializable container holding a language ID and its list of text key-value pairs.
 */
using System.Collections.Generic;

[System.Serializable]
public class Language
{
    public int languageID;

    public List<TextKeyValue> textKeyValueList = new List<TextKeyValue>();
}
