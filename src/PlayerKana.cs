/*
 * Holds the kana the player currently shows and updates its text on each change, raising
 * SetKanaEvent. When the player touches an option, it compares the option's text with its own and
 * ends the round as Correct or Error.
 */
using UnityEngine;

public class PlayerKana : MonoBehaviour
{
    public event System.Action<string> SetKanaEvent;

    [SerializeField] TextMesh text;
    PlayerCheck playerCheck;

    public string Kana { get; private set; }

    public void Init()
    {
        playerCheck = this.GetComponent<PlayerCheck>();
        playerCheck.HitOptionEvent += OnHitOption;
    }

    private void OnDisable()
    {
        playerCheck.HitOptionEvent -= OnHitOption;
    }

    private void OnHitOption(Option option)
    {
        // Every option must carry an OptionKana component.
        string str = option.GetComponent<OptionKana>().Kana;

        FinishReason reason = FinishReason.None;

        if (KanaSystem.Instance.IsMatching(Kana, str))
        {
            Debug.Log("正确");
            reason = FinishReason.Correct;
        }
        else
        {
            Debug.Log("错误");
            reason = FinishReason.Error;
        }

        // Restart deals the next round, so the next SetKana call happens inside this call.
        GameSystem.Instance.Restart(reason);
    }

    public void SetKana(string str)
    {
        Kana = str;
        text.text = Kana;

        SetKanaEvent?.Invoke(Kana);
    }
}
