/*
 * Shows the sound name of the player's current kana and replays that sound when tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowPronunciation : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private Text text;

    private PlayerKana playerKana;
    private KanaSystem kanaSystem;

    private void OnDisable()
    {
        playerKana.SetKanaEvent -= OnPlayerKanaChanged;
    }

    public void Init(PlayerKana playerKana, KanaSystem kanaSystem)
    {
        this.playerKana = playerKana;
        this.kanaSystem = kanaSystem;
        this.playerKana.SetKanaEvent += OnPlayerKanaChanged;
    }

    private void OnPlayerKanaChanged(string str)
    {
        text.text = kanaSystem.PronunciationDict[str];
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The displayed text is used as the ClipDict key, so it must match a sound name exactly.
        // Guide calls this method with null event data, which is not read.
        kanaSystem.PlayPronunciation(text.text);
    }
}
