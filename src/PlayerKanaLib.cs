/*
 * Keeps the keys the player has unlocked. Init shuffles all KanaDict keys into a pool and moves
 * three into the library; each level-up moves one or two more. Every extension raises
 * ExtendMyKanasEvent with the number added, the library size and the number left. Init needs
 * GameSystem.Instance for the shuffle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerKanaLib : MonoBehaviour
{
    public event Action<int, int, int> ExtendMyKanasEvent;

    private const int InitNum = 3;
    private const int MaxIncrement = 2;

    private List<string> notMasterKanaKeys;
    public List<string> MyKanaKeys { get; private set; }

    private KanaSystem kanaSystem;
    private Level level;

    private void OnDisable()
    {
        level.LevelUpEvent -= OnLevelUp;
    }

    public void Init(KanaSystem kanaSystem, Level level)
    {
        this.kanaSystem = kanaSystem;
        this.level = level;

        notMasterKanaKeys = kanaSystem.KanaDict.Keys.ToList();
        notMasterKanaKeys = GameSystem.Instance.ShuffleArray<string>(notMasterKanaKeys.ToArray()).ToList();
        MyKanaKeys = new List<string>();

        ExtendMyKanas(InitNum);

        level.LevelUpEvent += OnLevelUp;
    }

    private void OnLevelUp(int level)
    {
        // The integer Range excludes its maximum, so the increment is 1 or 2.
        int increment = UnityEngine.Random.Range(1, MaxIncrement + 1);
        ExtendMyKanas(increment);
    }

    private void ExtendMyKanas(int amount)
    {
        // Once the pool runs low, only what is left is added.
        amount = Math.Min(amount, notMasterKanaKeys.Count);
        for(int i = 0; i < amount; i++)
        {
            // Taking from the front of the shuffled pool gives a random order that stays fixed for
            // this run.
            MyKanaKeys.Add(notMasterKanaKeys[i]);
        }

        // The pool drops every key now in the library, so no key is added twice.
        notMasterKanaKeys = notMasterKanaKeys.Except(MyKanaKeys).ToList();

        ExtendMyKanasEvent?.Invoke(amount, MyKanaKeys.Count, notMasterKanaKeys.Count);
    }
}
