/*
 * Tracks level and experience from round results. Correct answers add experience that grows with
 * the level and the streak. Errors and out-of-bounds rounds subtract twice the level. Filling the
 * bar raises the level by one and resets experience to 0. The new maximum is (level+1)² × 10, for
 * example 40 at level 1 and 90 at level 2. Init must run once GameSystem.Instance is set, because
 * it subscribes to FinishEvent.
 */
using System;
using UnityEngine;

public class Level : MonoBehaviour
{
    public event Action<int> LevelChangeEvent;
    public event Action<int, int, int> ChangeExpEvent;
    public event Action<int> LevelUpEvent;

    public int MyLevel { get; private set; }
    public int MaxExp { get; private set; }
    public int CurExp { get; private set; }
    public int ContinuousRightNum { get; private set; }

    private void OnDisable()
    {
        GameSystem.Instance.FinishEvent -= OnFinish;
    }

    public void Init()
    {
        SetLevel(1);
        ContinuousRightNum = 0;

        GameSystem.Instance.FinishEvent += OnFinish;
    }

    private void OnFinish(FinishReason reason)
    {
        switch (reason)
        {
            case FinishReason.Correct:
                // Gain is level × streak², the streak counting this hit, at least 5; e.g. level 2 on a
                // third straight hit gives 2×3×3 = 18. A level up then starts the streak again.
                ContinuousRightNum++;
                ChangeCurExp(CurExp + Math.Max(5, (MyLevel * ContinuousRightNum * ContinuousRightNum)));
                break;
            case FinishReason.Error:
            case FinishReason.OutOfBounds:
                // ChangeCurExp clamps, so losses never take experience below 0.
                ChangeCurExp(CurExp - MyLevel * 2);
                ContinuousRightNum = 0;
                break;
        }
    }

    private void SetLevel(int targetLevel)
    {
        // Setting the same level again changes nothing and raises no events.
        if (MyLevel != targetLevel)
        {
            MyLevel = targetLevel;
            ChangeMaxExp((MyLevel + 1) * (MyLevel + 1) * 10);
            // With isSettingLevel set, ChangeExpEvent reports an offset of 0 for this reset.
            ChangeCurExp(0, true);
            LevelChangeEvent?.Invoke(MyLevel);
        }
    }

    private void ChangeMaxExp(int value)
    {
        MaxExp = Mathf.Max(0, value);
    }

    private void ChangeCurExp(int value, bool isSettingLevel = false)
    {
        int offset = 0;
        if (!isSettingLevel)
        {
            offset = value - CurExp;
        }

        // Experience beyond the maximum is cut off, not carried over. For example, at 35/40 a gain
        // of 18 gives 40, then a level up with 0 experience.
        CurExp = Mathf.Clamp(value, 0, MaxExp);

        if (CurExp == MaxExp)
        {
            SetLevel(MyLevel + 1);
            ContinuousRightNum = 0;
            // SetLevel has already raised MyLevel, so listeners receive the new level.
            LevelUpEvent?.Invoke(MyLevel);
        }
        else
        {
            ChangeExpEvent?.Invoke(offset, CurExp, MaxExp);
        }
    }
}
