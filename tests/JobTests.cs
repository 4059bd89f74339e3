/*
 * Each test drives the example game through the Play helpers and Program.Run command strings
 * ("wait", "tap", "click", "key"), then reads the scene back through object names, Text components
 * and the option objects. Play.Start destroys the Restart object kept from the previous test
 * before starting the example, so each test begins from a fresh start. Play.Begin goes on through
 * the guide into play. Play.Output swaps Console.Out for the duration of an action, so sound lines
 * can be compared as text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of the game, through the example's scene and commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_deals_the_first_round_muted()
    {
        // Start's console output is captured, and it must be a single clip line at volume 0.
        string output = Play.Output(Play.Start);

        Assert.Equal(2, Object.FindObjectsOfType<Option>().Length);
        // Exactly one of the two options matches the player's kana; the other is a decoy.
        Assert.Single(Object.FindObjectsOfType<Option>(), option => KanaSystem.Instance.IsMatching(Play.Shown(Play.Player), Play.Shown(option)));
        Assert.Equal(KanaSystem.Instance.PronunciationDict[Play.Shown(Play.Player)], Play.Text("Pronunciation"));
        Assert.Equal("0", Play.Text("RightNum"));
        Assert.Equal("1", Play.Text("LevelText"));
        Assert.Equal(0f, Play.Fill);
        // The library starts at 3 kana; the last test grows it to 46/46 at level 45.
        Assert.Equal("3/46", Play.Text("Contains"));
        Assert.Equal("plays clip " + Play.Text("Pronunciation") + " at volume 0" + Environment.NewLine, output);
    }

    [Fact]
    public void Guide_shows_its_pages_then_counts_down_and_starts_the_game()
    {
        Play.Start();
        Program.Run("wait 0.2");
        Program.Run("tap Guide");
        Assert.Null(GameObject.Find("GuidePage1"));
        Assert.NotNull(GameObject.Find("GuidePage2"));
        Program.Run("tap Guide");
        Program.Run("tap Guide");
        // The count-down reads 5 after the third tap, and the arrow is still not rotating.
        Assert.Equal("5", Play.Text("CountDown"));
        Assert.False(Object.FindObjectOfType<PlayerRotate>().IsRotate);

        Program.Run("tap Guide");
        Program.Run("wait 1");
        Assert.Equal("4", Play.Text("CountDown"));
        // Only the wait that crosses zero is captured, so the clip at volume 1 is the one played
        // when the game begins.
        string output = Play.Output(() => Program.Run("wait 4.2"));

        Assert.Null(GameObject.Find("Guide"));
        Assert.NotNull(GameObject.Find("InGame"));
        Assert.Equal("plays clip " + Play.Text("Pronunciation") + " at volume 1" + Environment.NewLine, output);
        Assert.True(Object.FindObjectOfType<PlayerRotate>().IsRotate);
    }

    [Fact]
    public void Aim_turns_the_arrow_and_a_tap_launches_the_player_along_it()
    {
        Play.Begin();
        Vector3 before = Play.Arrow.right;
        Program.Run("wait 0.1");
        // Play.Angle is positive counter-clockwise, so -29 to -31 degrees in 0.1 seconds means
        // clockwise at about 300 degrees per second.
        Assert.InRange(Play.Angle(before, Play.Arrow.right), -31, -29);

        Vector3 aim = Play.Arrow.right;
        Program.Run("tap Shoot");
        Program.Run("wait 0.05");
        // After the tap, the arrow must hold its aim to within 0.01 degrees.
        Assert.InRange(Play.Angle(aim, Play.Arrow.right), -0.01, 0.01);
        // Measuring the angle against the player's position as a vector from the origin checks
        // that the shot left from the origin along the aim.
        Assert.InRange(Play.Angle(aim, Play.Player.position), -0.01, 0.01);
        Assert.InRange(Vector3Distance(Play.Player.position, new Vector3()), 1, 1.5);
    }

    [Fact]
    public void Hitting_the_partner_scores_and_deals_the_next_round_around_the_player()
    {
        Play.Begin();
        string kana = Play.Shown(Play.Player), partner = Play.Shown(Play.Option(true));
        Play.ShootAt(true);

        Vector3 player = Play.Player.position;
        Assert.Equal("1", Play.Text("RightNum"));
        // A first right answer gives 5 experience, and 5/40 of the bar is filled at level 1.
        Assert.Equal(5f / 40, Play.Fill);
        Assert.Equal("正确 " + kana + "-" + partner, Play.Text("Result"));
        // Each option is placed 2.5 to 2.6 units from where the player landed.
        Assert.All(Object.FindObjectsOfType<Option>(), option => Assert.InRange(Vector3Distance(option.transform.position, player), 2.5, 2.6));
        // The precision argument 3 compares to three decimals: the camera and the border are
        // recentred on the player.
        Assert.Equal(0, Vector3Distance(Camera.main.transform.position, player), 3);
        Assert.Equal(0, Vector3Distance(GameBorder.Instance.transform.position, player), 3);
        Assert.Equal(Vector2.zero, Play.Player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Object.FindObjectOfType<PlayerRotate>().IsRotate);
    }

    [Fact]
    public void Hitting_a_decoy_resets_the_count_and_the_streak_and_costs_experience()
    {
        Play.Begin();
        Play.ShootAt(true);
        Play.ShootAt(false);

        Assert.Equal("0", Play.Text("RightNum"));
        Assert.StartsWith("错误 ", Play.Text("Result"));
        // The first right answer gives 5, and the decoy then takes 2, leaving 3 of 40.
        Assert.Equal(3f / 40, Play.Fill);
        Assert.Equal(0, Object.FindObjectOfType<Level>().ContinuousRightNum);
    }

    [Fact]
    public void Flying_past_the_border_ends_the_round_out_of_bounds()
    {
        Play.Begin();
        Play.ShootAt(true);
        // The two options sit left and right of the player.
        Play.Shoot(Vector3.up);

        Assert.Equal("0", Play.Text("RightNum"));
        Assert.StartsWith("超出边界 ", Play.Text("Result"));
        Assert.Equal(3f / 40, Play.Fill);
    }

    [Fact]
    public void Enough_experience_raises_the_level_and_grows_the_library()
    {
        Play.Begin();
        // The loop stops on the first change of level, so no shots land after the level-up; the
        // cap of 10 ends it if no level-up comes.
        for (int i = 0; i < 10 && Play.Text("LevelText") == "1"; i++)
        {
            Play.ShootAt(true);
        }

        Assert.Equal("2", Play.Text("LevelText"));
        Assert.Equal(0f, Play.Fill);
        // Either 4 or 5 kana are accepted after the first level-up.
        Assert.Contains(Play.Text("Contains"), new[] { "4/46", "5/46" });

        // 43 more level ups add 43 kana at least, so the last ones find none left.
        for (int i = 0; i < 2000 && Play.Text("LevelText") != "45"; i++)
        {
            // Calling Restart directly skips aiming and flying; the frame that follows lets the
            // next round be dealt before the level is read again.
            GameSystem.Instance.Restart(FinishReason.Correct);
            Engine.Frame();
        }
        Assert.Equal("45", Play.Text("LevelText"));
        Assert.Equal("46/46", Play.Text("Contains"));
    }

    [Fact]
    public void Tapping_the_pronunciation_plays_its_clip_again()
    {
        Play.Begin();
        string output = Play.Output(() => Program.Run("tap Pronunciation"));

        Assert.Equal("plays clip " + Play.Text("Pronunciation") + " at volume 1" + Environment.NewLine, output);
    }

    [Fact]
    public void Pause_stops_time_and_a_second_click_resumes()
    {
        Play.Begin();
        Program.Run("click Pause");
        Vector3 before = Play.Arrow.right;
        Program.Run("wait 0.5");

        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal("继续", Play.Text("PauseLabel"));
        // With time scale 0, half a second of waiting leaves the arrow unturned to three decimals.
        Assert.Equal(0, Play.Angle(before, Play.Arrow.right), 3);

        Program.Run("click Pause");
        Program.Run("wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.Equal("暂停", Play.Text("PauseLabel"));
        Assert.NotEqual(0, Play.Angle(before, Play.Arrow.right), 3);
    }

    [Fact]
    public void Restart_reloads_the_scene_and_skips_the_guide_without_sound()
    {
        Play.Begin();
        Play.ShootAt(true);
        string output = Play.Output(() =>
        {
            // Capture spans the click and the wait, so the reloaded scene's first clip is caught
            // and must play at volume 0.
            Program.Run("click Restart");
            Program.Run("wait 0.3");
        });

        Assert.Null(GameObject.Find("Guide"));
        // After the reload, only one Restart object exists.
        Assert.Single(Object.FindObjectsOfType<Restart>());
        Assert.Equal("0", Play.Text("RightNum"));
        Assert.Equal("1", Play.Text("LevelText"));
        Assert.Equal("3/46", Play.Text("Contains"));
        Assert.Equal("plays clip " + Play.Text("Pronunciation") + " at volume 0" + Environment.NewLine, output);
        // The AudioSource's volume is 1 again after the muted first clip.
        Assert.Equal(1f, GameObject.Find("KanaSystem").GetComponent<AudioSource>().volume);
        Assert.True(Object.FindObjectOfType<PlayerRotate>().IsRotate);
    }

    [Fact]
    public void Space_writes_numbered_screenshots()
    {
        // The files are deleted first, so that a leftover from an earlier run cannot make
        // File.Exists pass.
        File.Delete("饭的图0.png");
        File.Delete("饭的图1.png");
        Play.Start();
        Program.Run("key Space");
        Assert.True(File.Exists("饭的图0.png"));
        Assert.False(File.Exists("饭的图1.png"));
        Program.Run("key Space");
        Assert.True(File.Exists("饭的图1.png"));
        File.Delete("饭的图0.png");
        File.Delete("饭的图1.png");
    }

    /// <summary>
    /// Only x and y are used, so this is the distance in the plane, with z ignored.
    /// </summary>
    static double Vector3Distance(Vector3 a, Vector3 b) => Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
}
