using UnityEngine;
using UnityEngine.UI;

public class ShowResult : MonoBehaviour
{
    [SerializeField] private Text text;

    private KanaSystem kanaSystem;
    private PlayerKana playerKana;

    private void OnDisable()
    {
        GameSystem.Instance.FinishEvent -= OnFinish;
    }

    public void Init(KanaSystem kanaSystem, PlayerKana playerKana)
    {
        this.kanaSystem = kanaSystem;
        this.playerKana = playerKana;
        GameSystem.Instance.FinishEvent += OnFinish;
    }

    /// <summary>
    /// Shows how the round ended and the carried kana with its partner, e.g. 正确 あ-ア.
    /// </summary>
    private void OnFinish(FinishReason reason)
    {
        string kana = playerKana.Kana;
        // The carried kana is a KanaDict key or one of its values.
        string partner = kanaSystem.KanaDict.ContainsKey(kana) ? kanaSystem.KanaDict[kana] : kanaSystem.KanaValueDict[kana];
        text.text = string.Format("{0} {1}-{2}", GetReasonText(reason), kana, partner);
    }

    private string GetReasonText(FinishReason reason)
    {
        switch (reason)
        {
            case FinishReason.Correct:
                return "正确";
            case FinishReason.Error:
                return "错误";
            case FinishReason.OutOfBounds:
                return "超出边界";
        }
        return string.Empty;
    }
}
