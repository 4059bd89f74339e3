/*
 * Runs the kana quiz round by round. Init finds the other components, wires the displays to them,
 * initialises the systems in a fixed order and deals the first round. A round shows one kana form
 * on the player, plays its sound and lays out a ring of shuffled answer options. Restart reports
 * how the round ended and updates RightNum, which counts correct answers since the last miss. It
 * then recentres the camera and border on the player, deals a new round and raises RestartEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Why a round ended. The value is passed to Restart and on to FinishEvent listeners.
/// </summary>
public enum FinishReason
{
    None = 0,
    Correct,
    Error,
    OutOfBounds,
}

public class GameSystem : MonoBehaviour
{
    public static GameSystem Instance { get; private set; }

    private PlayerKana playerKana;
    private KanaSystem kanaSystem;
    private OptionSystem optionSystem;
    private Level level;
    private PlayerKanaLib playerKanaLib;

    public int RightNum { get; private set; }

    public event Action<int> RightNumChangedEvent;
    public event Action RestartEvent;
    public event Action<FinishReason> FinishEvent;

    private string lastKanaPronunciation;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // The first GameSystem becomes Instance. A duplicate removes this component and skips
        // setup.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
            return;
        }

        lastKanaPronunciation = string.Empty;

        playerKana = FindObjectOfType<PlayerKana>();
        kanaSystem = FindObjectOfType<KanaSystem>();
        optionSystem = FindObjectOfType<OptionSystem>();
        level = FindObjectOfType<Level>();
        playerKanaLib = FindObjectOfType<PlayerKanaLib>();

        // The displays subscribe before the systems initialise, so they receive the events raised
        // during setup: the first level, the first library size and the first kana.
        FindObjectOfType<ShowPronunciation>().Init(playerKana, kanaSystem);
        FindObjectOfType<ShowResult>().Init(kanaSystem, playerKana);
        FindObjectOfType<ShowRightNum>().Init();
        FindObjectOfType<ShowLevel>().Init(level);
        FindObjectOfType<ShowContains>().Init(playerKanaLib);

        // KanaSystem must be ready before PlayerKanaLib reads its KanaDict. Level must exist
        // before PlayerKanaLib subscribes to its level-ups. Both PlayerKanaLib and Level rely on
        // Instance, which is already set above.
        playerKana.Init();
        kanaSystem.Init();
        optionSystem.Init();
        level.Init();
        playerKanaLib.Init(kanaSystem, level);

        SetRightNum(0);

        ResetKana();
    }

    public void Restart(FinishReason reason = FinishReason.None)
    {
        // FinishEvent fires before RightNum changes, so Level scores the result first.
        FinishEvent?.Invoke(reason);

        if (reason == FinishReason.Correct)
        {
            SetRightNum(RightNum + 1);
        }
        else
        {
            SetRightNum(0);
        }

        // The camera keeps its own z. The GameBorder object is moved to the player's position.
        Camera.main.transform.position = new Vector3(playerKana.transform.position.x, playerKana.transform.position.y, Camera.main.transform.position.z);
        GameBorder.Instance.transform.position = playerKana.transform.position;

        // The new round is dealt before RestartEvent, so listeners that stop movement and resume
        // rotation act after the new options exist.
        ResetKana();
        RestartEvent?.Invoke();
    }

    public void ResetKana()
    {
        // Random keys are drawn from the player's library and redrawn while their sound matches
        // the previous round's sound.
        string key = string.Empty;
        do
        {
            key = playerKanaLib.MyKanaKeys[UnityEngine.Random.Range(0, playerKanaLib.MyKanaKeys.Count)];
        } while (kanaSystem.PronunciationDict[key] == lastKanaPronunciation); //这句话是为了发音不重复而加的。

        // At even odds the player shows the key itself; otherwise it shows the paired value from
        // KanaDict. The options then show the other form.
        bool isKana = UnityEngine.Random.Range(0f, 1f) < 0.5f;
        string value = string.Empty;

        if (isKana)
        {
            value = key;
        }
        else
        {
            value = kanaSystem.KanaDict[key];
        }

        playerKana.SetKana(value);

        // PronunciationDict holds both forms, so this lookup works whichever form was chosen.
        kanaSystem.PlayPronunciation(kanaSystem.PronunciationDict[value]);
        lastKanaPronunciation = kanaSystem.PronunciationDict[value];

        // The option count starts at 2 and grows by one for every three correct answers. It is
        // capped by the library size and by 12. For example, RightNum 7 with 5 keys gives
        // min(7/3+2 = 4, 5) = 4.
        int amount = Math.Min(RightNum / 3 + 2, Math.Min(playerKanaLib.MyKanaKeys.Count, 12));

        List<string> kanaKeys = new List<string>();
        List<string> kanaValues = new List<string>();

        kanaKeys.AddRange(playerKanaLib.MyKanaKeys);
        // The correct answer goes in first. The amount − 1 distractors come from the remaining
        // keys in shuffled order, each shown in the same form as the answer.
        kanaValues.Add(isKana ? kanaSystem.KanaDict[key] : key);

        kanaKeys.Remove(key);
        kanaKeys = ShuffleArray<string>(kanaKeys.ToArray()).ToList();

        for (int i = 0; i < amount - 1; i++)
        {
            if (isKana)
            {
                kanaValues.Add(kanaSystem.KanaDict[kanaKeys[i]]);
            }
            else
            {
                kanaValues.Add(kanaKeys[i]);
            }
        }

        // Shuffling keeps the correct answer from always taking the first slot in the ring.
        kanaValues = ShuffleArray(kanaValues.ToArray()).ToList();

        List<Option> options = optionSystem.CreateOptions(amount);

        for (int i = 0; i < amount; i++)
        {
            options[i].GetComponent<OptionKana>().SetKana(kanaValues[i]);
        }

    }

    /// <summary>
    /// Fisher–Yates shuffle done in place. Each position, from the end, swaps with a random index
    /// at or below it; the integer Range excludes its maximum, hence t + 1. The same array is
    /// returned.
    /// </summary>
    public T[] ShuffleArray<T>(T[] currentArray)
    {
        for (int t = currentArray.Length - 1; t > 0; t--)
        {
            int r = UnityEngine.Random.Range(0, t + 1);
            T tmp = currentArray[r];
            currentArray[r] = currentArray[t];
            currentArray[t] = tmp;
        }

        return currentArray;
    }

    /// <summary>
    /// Every change is broadcast, including the reset to 0 during setup.
    /// </summary>
    public void SetRightNum(int value)
    {
        RightNum = value;
        RightNumChangedEvent?.Invoke(RightNum);
    }
}
