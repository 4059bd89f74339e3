using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Experience_grows_with_the_streak_and_never_drops_below_zero()
    {
        Play.Start();
        Level level = Object.FindObjectOfType<Level>();
        GameSystem.Instance.Restart(FinishReason.Error);
        Assert.Equal(0, level.CurExp);

        // max(5, level × (streak + 1)²): 5, 5, then 9.
        GameSystem.Instance.Restart(FinishReason.Correct);
        GameSystem.Instance.Restart(FinishReason.Correct);
        GameSystem.Instance.Restart(FinishReason.Correct);
        Assert.Equal(19, level.CurExp);

        // Leaving the border costs 2 × level and resets the streak, so the next gain is 5 again.
        GameSystem.Instance.Restart(FinishReason.OutOfBounds);
        GameSystem.Instance.Restart(FinishReason.Correct);
        Assert.Equal(22, level.CurExp);
    }

    [Fact]
    public void Kana_match_their_partner_in_either_order()
    {
        Play.Start();
        Assert.True(KanaSystem.Instance.IsMatching("あ", "ア"));
        Assert.True(KanaSystem.Instance.IsMatching("ア", "あ"));
        Assert.False(KanaSystem.Instance.IsMatching("あ", "イ"));
        Assert.False(KanaSystem.Instance.IsMatching("イ", "あ"));
    }

    [Fact]
    public void Options_grow_by_one_every_three_right_answers_up_to_the_library_size()
    {
        Play.Start();
        // The library holds 3 kana: 9 right answers would give 5 options.
        foreach ((int rightNum, int options) in new[] { (2, 2), (3, 3), (9, 3) })
        {
            GameSystem.Instance.SetRightNum(rightNum);
            GameSystem.Instance.ResetKana();
            Engine.Frame();
            Assert.Equal(options, Object.FindObjectsOfType<Option>().Length);
        }
    }
}
