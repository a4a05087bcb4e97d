using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Turns typed commands into clicks, drags, scrolls, slides and waits, and shows what a player sees.
/// </summary>
public static class Host
{
    public const float Step = 0.05f;
    public static bool quit;

    static Host()
    {
        Application.quitting += () => quit = true;
    }

    /// <summary>Registers every scene, loads the main menu and runs its first frames.</summary>
    public static void Start(int seed)
    {
        Engine.Reset();
        quit = false;
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadScene("MainMenuScene");
        Wait(2 * Step);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string Rest(int from, int last = 0) => string.Join(" ", words[from..(words.Length - last)]);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words[0])
            {
                case "click": Click(Rest(1)); break;
                case "drag" when words.Length == 5 && words.Skip(1).All(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _)):
                    Drag(new Vector3(Number(1), Number(2)), new Vector3(Number(3), Number(4))); break;
                case "drag" when words.Length >= 4: Drag(Find(Rest(1, 2)).transform.position, new Vector3(Number(words.Length - 2), Number(words.Length - 1))); break;
                case "scroll": Input.scrollWheel = Number(1); Wait(Step); break;
                case "slide": Find(Rest(1, 1)).GetComponent<Slider>().value = Number(words.Length - 1); Wait(Step); break;
                case "wait": Wait(Number(1)); break;
                case "show" when words.Length == 1: Show(); break;
                case "show": Show(Find(Rest(1)).transform, ""); break;
                case "quit": quit = true; break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            Console.WriteLine(e is ArgumentException ? e.Message : "cannot do that: " + line);
        }
    }

    /// <summary>The first active object of that name, oldest first.</summary>
    public static GameObject Find(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name)
        ?? throw new ArgumentException("no active object named " + name);

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Step)); i++) Engine.Frame(Step);
    }

    /// <summary>A button's onClick on a button; else OnMouseDown and the pointer's down and up.</summary>
    public static void Click(string name)
    {
        var target = Find(name);
        var pointer = new PointerEventData(EventSystem.current);
        Engine.Call(() =>
        {
            if (target.GetComponent<Button>() is Button button) button.OnPointerClick(pointer);
            else
            {
                target.SendMessage("OnMouseDown");
                target.GetComponent<IPointerDownHandler>()?.OnPointerDown(pointer);
                target.GetComponent<IPointerUpHandler>()?.OnPointerUp(pointer);
            }
        });
        Wait(Step);
    }

    /// <summary>Presses at a world point, moves to another over ten frames and releases.</summary>
    public static void Drag(Vector3 from, Vector3 to)
    {
        var cam = Camera.main ?? throw new ArgumentException("no camera");
        Vector3 start = cam.WorldToScreenPoint(from), end = cam.WorldToScreenPoint(to);
        start.z = end.z = 0;
        Input.mousePosition = start;
        Input.SetMouseButton(true);
        Wait(Step);
        for (int i = 1; i <= 10; i++)
        {
            Input.mousePosition = start + (end - start) * (i / 10f);
            Wait(Step);
        }
        Input.SetMouseButton(false);
        Wait(Step);
    }

    /// <summary>What a player sees: the active texts, buttons and images by name, camera sizes and animator bools that are on.</summary>
    static void Show()
    {
        foreach (var g in Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            var words = Describe(g, false);
            if (words != "") Console.WriteLine((g.transform.parent is Transform parent ? parent.name + "/" : "") + g.name + words);
        }
    }

    static void Show(Transform t, string indent)
    {
        Console.WriteLine(indent + t.name + (t.gameObject.activeInHierarchy ? "" : " (inactive)") + " at " + (Vector2)t.position + Describe(t.gameObject, true));
        foreach (var child in Enumerable.Range(0, t.childCount).Select(t.GetChild)) Show(child, indent + "  ");
    }

    static string Describe(GameObject g, bool all)
    {
        string text = g.GetComponent<Text>() is Text t && (t.enabled || all) ? t.text : g.GetComponent<TMP_Text>()?.text;
        var button = g.GetComponent<Button>();
        var sprite = g.GetComponent<Image>()?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
        return (text != null ? " \"" + text.Replace("\n", " ").Replace("\r", "") + "\"" : "")
            + (button != null ? (button.enabled && button.interactable ? " [button]" : " [button, disabled]") : "")
            + (g.GetComponent<Slider>() is Slider slider ? " [slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "]" : "")
            + (sprite != null ? " <" + sprite.name + ">" : "")
            + (g.GetComponent<Camera>() is Camera cam ? " [size " + cam.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture) + "]" : "")
            + (g.GetComponent<Animator>() is Animator animator ? string.Concat(animator.boolsOn.Select(b => " {" + b + "}")) : "")
            + (all && g.GetComponent<Image>() is Image image && image.color.a < 1 ? " faded" : "");
    }
}
