// The host: runs the game's player loop and turns the commands typed on standard input into what a
// player does on the device. After each command the game runs one second (wait S: S seconds).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

PlayerLoop.Initialize(typeof(GameManager).Assembly);
// Integer halves of the screen size, the press point for every swipe.
Vector3 middle = new Vector3(Screen.width / 2, Screen.height / 2, 0);
// Each swipe travels 200 pixels, well past InputManager's 20-pixel threshold; down is negative y.
Dictionary<string, Vector3> swipes = new Dictionary<string, Vector3>
{
    { "left", new Vector3(-200, 0, 0) }, { "right", new Vector3(200, 0, 0) },
    { "up", new Vector3(0, 200, 0) }, { "down", new Vector3(0, -200, 0) },
};
string line;
while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
{
    // At most two parts, so the argument keeps its inner spaces, e.g. "tap Play Again" looks for
    // "Play Again".
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
    float seconds = 1;
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        case "wait":
            // Invariant culture, so "0.5" means half a second on any locale; the value replaces
            // the default one second.
            seconds = float.Parse(argument, CultureInfo.InvariantCulture);
            break;
        case "tap":
            Tap(argument);
            break;
        case "swipe":
            PlayerLoop.MouseDown(middle);
            // The press gets a frame of its own so that press and release are seen in different
            // frames.
            PlayerLoop.RunFrame();
            // The argument must be one of the four keys above.
            PlayerLoop.MouseUp(middle + swipes[argument]);
            // That frame has already run, so the swipe still totals one second.
            seconds -= Time.deltaTime;
            break;
        case "key":
            // Any argument sends Escape.
            PlayerLoop.PressKey(KeyCode.Escape);
            break;
        case "dialog":
            // The argument must be an integer for int.Parse.
            if (!HEPlatform.AnswerDialog(int.Parse(argument)))
            {
                Console.WriteLine("no dialog is open");
            }
            break;
        case "pause":
        case "resume":
            PlayerLoop.ApplicationPause(words[0] == "pause");
            break;
        case "look":
            Look();
            break;
        case "":
            // Blank lines, like unknown commands, skip the run below, so no game time passes.
            continue;
        default:
            Console.WriteLine("unknown command");
            continue;
    }
    PlayerLoop.Run(seconds);
}

// Visible: active in the hierarchy, and neither it nor an ancestor scaled to zero.
static bool Visible(Transform t)
{
    for (Transform x = t; x != null; x = x.parent)
    {
        // Only x and y scale count; a zero z scale still counts as shown.
        if (x.localScale.x == 0 || x.localScale.y == 0)
        {
            return false;
        }
    }
    return t.gameObject.activeInHierarchy;
}

// The topmost visible, enabled button named or labelled so.
static void Tap(string name)
{
    Button target = null;
    // Later matches replace earlier ones, so the last button found is the one tapped.
    foreach (Button b in Object.FindObjectsOfType(typeof(Button)))
    {
        // Inactive Text children count as labels too.
        bool labelled = Array.Exists(b.GetComponentsInChildren<Text>(true), t => t.text == name);
        if (Visible(b.transform) && b.enabled && (b.name == name || labelled))
        {
            target = b;
        }
    }
    if (target == null)
    {
        Console.WriteLine("no button " + name);
        return;
    }
    // Calls the listeners directly, so anything drawn over the button does not stop the tap.
    target.onClick.Invoke();
}

static void Look()
{
    Camera camera = Camera.main;
    Console.WriteLine("camera " + camera.transform.position + " colour " + camera.backgroundColor);
    int tiles = 0;
    foreach (Transform tile in Singleton<GroundManager>.Instance.transform)
    {
        // Counts only the ground tiles that are shown.
        tiles += Visible(tile) ? 1 : 0;
    }
    foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
    {
        if (go.name.EndsWith("Arena(Clone)"))
        {
            Console.WriteLine("arena " + go.name + ", " + tiles + " tiles shown");
        }
    }
    foreach (CubeController cube in Object.FindObjectsOfType(typeof(CubeController)))
    {
        Console.WriteLine((cube.m_IsStatic ? "cube " : "jelly ") + cube.m_CubeTag + " " + cube.transform.position);
    }
    foreach (CheckPoint point in Object.FindObjectsOfType(typeof(CheckPoint)))
    {
        Console.WriteLine("checkpoint " + point.m_CubeTag + " " + point.transform.position + (point.m_Success ? " holds its jelly" : string.Empty));
    }
    // GameObject.Find returns only an active object named Canvas.
    foreach (Transform panel in GameObject.Find("Canvas").transform)
    {
        if (Visible(panel))
        {
            List<string> items = new List<string>();
            Describe(panel, items);
            Animator animator = panel.GetComponent<Animator>();
            string state = animator == null ? null : PlayerLoop.StateOf(animator);
            Console.WriteLine("panel " + panel.name + (state == null ? string.Empty : " (" + state + ")") + ": " + string.Join(" ", items));
        }
    }
}

static void Describe(Transform t, List<string> items)
{
    foreach (Transform child in t)
    {
        if (!Visible(child))
        {
            continue;
        }
        Button button = child.GetComponent<Button>();
        Text text = child.GetComponent<Text>();
        Slider slider = child.GetComponent<Slider>();
        // A slider is listed and is still checked as a button or walked into below.
        if (slider != null)
        {
            items.Add("slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        if (button != null)
        {
            List<string> labels = new List<string>();
            // Without the true argument inactive texts are skipped, unlike the search in Tap.
            foreach (Text label in child.GetComponentsInChildren<Text>())
            {
                labels.Add(label.text);
            }
            Sprite sprite = button.image == null ? null : button.image.sprite;
            if (sprite != null)
            {
                labels.Add("image " + sprite.texture.width + "x" + sprite.texture.height);
            }
            // A button's labels come from its own child texts, and its children are not described
            // further.
            items.Add("[" + child.name + (labels.Count > 0 ? ": " + string.Join(" ", labels) : string.Empty) + "]");
        }
        else
        {
            if (text != null && text.text != string.Empty)
            {
                // Newlines become " / " so a panel stays on one line; size 14 is not printed.
                items.Add("\"" + text.text.Replace("\n", " / ") + "\"" + (text.fontSize == 14 ? string.Empty : " (size " + text.fontSize + ")"));
            }
            Describe(child, items);
        }
    }
}
