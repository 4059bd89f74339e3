using UnityEngine;

/// <summary>
/// Holds the kana text of one option so a hit can be checked against the player's kana.
/// </summary>
public class OptionKana : MonoBehaviour
{
    [SerializeField] private TextMesh text;

    public string Kana { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
    }

    /// <summary>
    /// Stores the kana and shows it on the option's TextMesh.
    /// </summary>
    public void SetKana(string str)
    {
        Kana = str;
        text.text = Kana;
    }
}
