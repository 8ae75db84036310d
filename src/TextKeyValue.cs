/// <summary>
/// Serializable pair of a string key and its string value.
/// </summary>
[System.Serializable]
public class TextKeyValue
{
    public string key;

    public string value;
}
