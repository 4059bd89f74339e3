/*
 * Loads the "Kana" text resource, one line per entry with comma-separated fields: key, paired
 * value, sound name. It builds lookups from key to value, from value back to key, from either form
 * to sound name, and from sound name to a clip loaded from AudioClip/<name>. Sounds play through
 * one AudioSource. Init sets the shared Instance and mutes the source; Guide.StartGame raises the
 * volume later.
 */
using System.Collections.Generic;
using UnityEngine;

public class KanaSystem : MonoBehaviour
{
    public static KanaSystem Instance { get; private set; }

    private const string clipPath = "AudioClip/{0}";

    public Dictionary<string, string> KanaDict { get; private set; }
    public Dictionary<string, string> PronunciationDict { get; private set; }
    public Dictionary<string, string> KanaValueDict { get; private set; } // Create 2023.06.05 key为假名键值（例如あ: A), value为假名值（例如A: あ）用于显示正误。
    public Dictionary<string, AudioClip> ClipDict { get; private set; }

    [SerializeField] AudioSource audioSource;

    public void Init()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
            return;
        }

        SetVolume(0f);

        string[][] txtInfo = GetTxtInfo();
        SetKanaDict(txtInfo);
        SetPronunciationDict(txtInfo);
        SetClipDict(txtInfo, clipPath);
    }

    private string[][] GetTxtInfo()
    {
        TextAsset text = Resources.Load("Kana") as TextAsset;
        // Splitting on \r and \n separately and dropping empty entries handles both line-ending
        // styles and blank lines.
        string[] lines = text.text.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

        string[][] txtInfo = new string[lines.Length][];
        for (int i = 0; i < txtInfo.Length; i++)
        {
            txtInfo[i] = lines[i].Split(',');
        }
        return txtInfo;
    }

    private void SetKanaDict(string[][] txtInfo)
    {
        KanaDict = new Dictionary<string, string>();
        KanaValueDict = new Dictionary<string, string>();

        foreach (string[] info in txtInfo)
        {
            // A later line with the same key overwrites an earlier one. Each line needs at least
            // two fields here and three for the sound lookups.
            KanaDict[info[0]] = info[1];
            KanaValueDict[info[1]] = info[0];
        }
    }

    private void SetPronunciationDict(string[][] txtInfo)
    {
        PronunciationDict = new Dictionary<string, string>();

        foreach (string[] info in txtInfo)
        {
            // Both the key and its value map to the same sound, so either form shown can be
            // voiced.
            PronunciationDict[info[0]] = info[2];
            PronunciationDict[info[1]] = info[2];
        }
    }

    private void SetClipDict(string[][] txtInfo, string path)
    {
        ClipDict = new Dictionary<string, AudioClip>();

        foreach (string[] info in txtInfo)
        {
            // Lines that share a sound name write the same entry again.
            ClipDict[info[2]] = Resources.Load<AudioClip>(string.Format(path, info[2]));
        }
    }

    /// <summary>
    /// The arguments may come in either order. If a is a key, b is checked against its value;
    /// otherwise b is treated as the key. If b is not a key either, the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public bool IsMatching(string a, string b)
    {
        string key = string.Empty;
        string value = string.Empty;

        if (KanaDict.ContainsKey(a))
        {
            key = a;
            value = b;
        }
        else
        {
            key = b;
            value = a;
        }

        return KanaDict[key] == value;
    }

    public void PlayPronunciation(string str)
    {
        audioSource.PlayOneShot(ClipDict[str]);
    }

    public void SetVolume(float value = 1f)
    {
        audioSource.volume = value;
    }
}
