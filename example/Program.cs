// The example host: it builds the scene in code as Unity would load it, loads it, runs frames of 1/60 s and
// reads typed commands (tap, click, key, wait, show), one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Main runs Start once, then passes each input line to Run until ReadLine returns null at the
    /// end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // Set first, because BuildScene reads Screen.width and Screen.height to size and centre
        // ScreenRect: 1080 by 1920 puts its centre at (540, 960).
        Screen.SetResolution(1080, 1920, true);
        SceneManager.AddScene("Main", BuildScene);
        SceneManager.LoadScene("Main");
        // The load takes effect at the end of a frame.
        Engine.Frame();
    }

    /// <summary>
    /// An input command is followed by one frame.
    /// </summary>
    public static void Run(string line)
    {
        // Splitting at the first space only keeps the rest whole, so a name like Main Camera
        // reaches Find; an empty line gives one empty word, which falls to default.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : string.Empty;
        // Find runs for every command; only tap and click read target, and their when guards send
        // a missing or inactive object to default.
        GameObject target = GameObject.Find(argument);
        switch (words[0])
        {
            case "tap" when target != null:
                foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(new PointerEventData());
                }
                break;
            case "click" when target != null:
                target.GetComponent<Button>().onClick.Invoke();
                break;
            case "key":
                // The name must match a KeyCode member, as in key Space; PressKey only queues it,
                // and the frame at the end of Run is the one in which GetKeyDown reports it.
                Engine.PressKey(Enum.Parse<KeyCode>(argument));
                break;
            case "wait":
                // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames and wait
                // 0.01 runs 1; the invariant culture takes a dot as the decimal point.
                double frames = Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames; i++)
                {
                    Engine.Frame();
                }
                // Returning skips the frame at the end of Run, so wait runs exactly the counted
                // frames and wait 0 runs none.
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("not understood, or no active object of that name: " + line);
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// The screen's stand-in: each active object, its position and angle, and what it shows.
    /// </summary>
    static void Show()
    {
        // FindObjectsOfType walks only objects in Engine.objects that are active in the hierarchy,
        // so the Option template and the switched-off InGame object are not listed.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            Text text = t.GetComponent<Text>();
            Image image = t.GetComponent<Image>();
            // The first non-null wins: a TextMesh's text, then the text of an enabled Text, then
            // an Image's fill; a TextMesh whose text is null lets the later ones through.
            string shows = t.GetComponent<TextMesh>()?.text ?? (text != null && text.enabled ? text.text : null) ?? (image != null ? "fill " + image.fillAmount : null);
            // The third format section prints values that round to zero as 0, not -0; the angle is
            // that of the right vector, from -180 to 180, so a quarter turn about z prints 90.
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##;-0.##;0}, {2:0.##;-0.##;0}) {3:0;-0;0}° {4}",
                t.gameObject.name, t.position.x, t.position.y, Math.Atan2(t.right.y, t.right.x) * 180 / Math.PI, shows));
        }
    }

    static void BuildScene()
    {
        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("GameSystem", typeof(GameSystem));
        GameObject kanaSystem = new GameObject("KanaSystem", typeof(KanaSystem), typeof(AudioSource));
        Wire(kanaSystem.GetComponent<KanaSystem>(), "audioSource", kanaSystem.GetComponent<AudioSource>());
        new GameObject("Level", typeof(Level));
        new GameObject("PlayerKanaLib", typeof(PlayerKanaLib));

        // Player holds the Rigidbody2D, which Simulate moves by velocity and which lets its circle
        // raise OnTriggerEnter2D with other circles, since a pair needs at least one body.
        GameObject player = new GameObject("Player", typeof(Player), typeof(PlayerCheck), typeof(PlayerKana), typeof(TextMesh), typeof(Rigidbody2D), typeof(PlayerRb), typeof(CircleCollider2D));
        Wire(player.GetComponent<PlayerKana>(), "text", player.GetComponent<TextMesh>());
        new GameObject("Arrow", typeof(PlayerRotate)).transform.parent = player.transform;

        GameObject option = new GameObject("Option", typeof(Option), typeof(OptionKana), typeof(TextMesh), typeof(CircleCollider2D));
        Wire(option.GetComponent<OptionKana>(), "text", option.GetComponent<TextMesh>());
        // Prefab takes Option out of Engine.objects, so the template itself is never found,
        // updated or hit, yet OptionSystem still holds it through optionTemplate.
        Engine.Prefab(option);
        Wire(new GameObject("OptionSystem", typeof(OptionSystem)).GetComponent<OptionSystem>(), "optionTemplate", option.GetComponent<Option>(), "centerTrans", player.transform);

        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        var screenRect = (RectTransform)UI("ScreenRect", canvas).transform;
        screenRect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        screenRect.rect = new Rect { width = Screen.width, height = Screen.height };
        GameObject border = new GameObject("GameBorder", typeof(GameBorder));
        GameObject borderMin = new GameObject("BorderMin"), borderMax = new GameObject("BorderMax");
        borderMin.transform.parent = border.transform;
        borderMax.transform.parent = border.transform;
        Wire(border.GetComponent<GameBorder>(), "rectTrans", screenRect, "minTrans", borderMin.transform, "maxTrans", borderMax.transform);

        UI("Shoot", canvas, typeof(MyInput));
        Label<ShowPronunciation>("Pronunciation", canvas);
        Label<ShowResult>("Result", canvas);
        Label<ShowRightNum>("RightNum", canvas);
        // Label returns the ShowLevel behaviour, so Wire sets its img field to the Image on the
        // separate LevelBar object.
        Wire(Label<ShowLevel>("LevelText", canvas), "img", UI("LevelBar", canvas, typeof(Image)).GetComponent<Image>());
        Label<ShowContains>("Contains", canvas);

        GameObject pause = UI("Pause", canvas, typeof(Button), typeof(Pause));
        Wire(pause.GetComponent<Pause>(), "btn", pause.GetComponent<Button>(), "text", UI("PauseLabel", pause.transform, typeof(Text)).GetComponent<Text>(), "panelGo", UI("PausePanel", canvas));
        GameObject restart = new GameObject("Restart", typeof(RectTransform), typeof(Button), typeof(Restart));
        Wire(restart.GetComponent<Restart>(), "btn", restart.GetComponent<Button>());

        GameObject guide = UI("Guide", canvas, typeof(Guide));
        GameObject[] pages = { UI("GuidePage1", guide.transform), UI("GuidePage2", guide.transform), UI("GuidePage3", guide.transform) };
        GameObject inGame = UI("InGame", canvas);
        // InGame is off before any frame runs, so it gets no Start or Update and Find cannot reach
        // it until it is turned on; Guide holds it as showTimeGo.
        inGame.SetActive(false);
        Wire(guide.GetComponent<Guide>(), "allGuideGos", pages, "showCountDownText", UI("CountDown", guide.transform, typeof(Text)).GetComponent<Text>(), "showTimeGo", inGame);

        new GameObject("CaptureScreen", typeof(CaptureScreen));
    }

    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // RectTransform comes first so that AddComponent swaps it in for the plain Transform
        // before the other components are added; parenting comes after.
        var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// A UI element with a Text, wired to the behaviour's text field.
    /// </summary>
    static T Label<T>(string name, Transform parent) where T : Component
    {
        T behaviour = UI(name, parent, typeof(Text), typeof(T)).GetComponent<T>();
        // T must declare a field named text that accepts a Text, as ShowRightNum does.
        Wire(behaviour, "text", behaviour.GetComponent<Text>());
        return behaviour;
    }

    /// <summary>
    /// Sets [SerializeField] fields, as Unity does from the scene file: names and values in pairs.
    /// </summary>
    static void Wire(Component component, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            // Wire(x, "btn", b) sets the btn field of x to b; GetField searches the runtime type
            // and public fields of its bases, but a private field declared in a base class is not
            // found.
            component.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, namesAndValues[i + 1]);
        }
    }
}
