using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a player does.
/// </summary>
static class Play
{
    /// <summary>
    /// The example's start, without the objects that the last test kept through its loads.
    /// </summary>
    public static void Start()
    {
        if (Restart.Instance != null)
        {
            UnityEngine.Object.Destroy(Restart.Instance.gameObject);
        }
        Program.Start();
    }

    /// <summary>
    /// Through the guide's pages and count-down into the game.
    /// </summary>
    public static void Begin()
    {
        Start();
        Program.Run("wait 0.2");
        for (int i = 0; i < 3; i++)
        {
            Program.Run("tap Guide");
        }
        Program.Run("wait 5.2");
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static float Fill => GameObject.Find("LevelBar").GetComponent<Image>().fillAmount;

    public static string Shown(Component component) => component.GetComponent<TextMesh>().text;

    public static Transform Player => GameObject.Find("Player").transform;

    public static Transform Arrow => GameObject.Find("Arrow").transform;

    public static Option Option(bool partner) =>
        UnityEngine.Object.FindObjectsOfType<Option>().First(option => KanaSystem.Instance.IsMatching(Shown(Player), Shown(option)) == partner);

    /// <summary>
    /// Waits until the arrow points along direction, taps the shoot area and lets the shot end.
    /// </summary>
    public static void Shoot(Vector3 direction)
    {
        for (int frame = 0; frame < 100 && Math.Abs(Angle(Arrow.right, direction)) > 3; frame++)
        {
            Engine.Frame();
        }
        Program.Run("tap Shoot");
        Program.Run("wait 0.5");
    }

    public static void ShootAt(bool partner) => Shoot(Option(partner).transform.position - Player.position);

    /// <summary>
    /// The signed angle in degrees from a to b, counter-clockwise.
    /// </summary>
    public static double Angle(Vector3 from, Vector3 to) =>
        Math.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * 180 / Math.PI;

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
