// The host example: it does the engine's part, running frames, feeding the typed input and printing
// what the screen shows as text.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Scenes.Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    // Runs one typed command; each runs at least one frame.
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            case "tap":
                Drag(F(1), F(2), F(1), F(2), 0);
                break;
            case "drag":
                Drag(F(1), F(2), F(3), F(4), 5);
                break;
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(w[1]));
                Frame();
                Input.keysDown.Clear();
                break;
            case "wait":
                for (int i = 0; i < Math.Max(1, (int)Math.Round(F(1) / Time.deltaTime)); i++)
                    Frame();
                break;
            case "click":
                Click(w[1], w.Length > 2 ? string.Join(' ', w.Skip(2)) : null);
                Frame();
                break;
            case "show":
                Frame();
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("commands: tap X Y | drag X1 Y1 X2 Y2 | key NAME | wait S | click TYPE.METHOD [OBJ] | show");
                break;
        }
    }

    // Press at one world point, move over some frames to the other, release there: the screen points
    // are taken once, as a finger on the glass.
    static void Drag(float x1, float y1, float x2, float y2, int moves)
    {
        Vector3 from = Camera.main.WorldToScreenPoint(new Vector3(x1, y1, 0f));
        Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(x2, y2, 0f));
        Input.mouseDown = Input.mouseHeld = true;
        Input.mousePosition = from;
        Frame();
        Input.mouseDown = false;
        for (int i = 1; i <= moves; i++)
        {
            Input.mousePosition = Vector3.Lerp(from, to, i / (float)moves);
            Frame();
        }
        Input.mouseHeld = false;
        Input.mouseUp = true;
        Input.mousePosition = to;
        Frame();
        Input.mouseUp = false;
    }

    static void Frame()
    {
        if (!Engine.quit)
            Engine.Frame();
    }

    // What a UI button does: the public method on the live component, given the named object.
    static void Click(string target, string objName)
    {
        string[] parts = target.Split('.');
        Type type = typeof(GameCtrl).Assembly.GetType(parts[0]);
        MethodInfo method = type?.GetMethod(parts.Last());
        MethodInfo get = typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type ?? typeof(Component));
        object component = Live().Where(g => g.activeInHierarchy).Select(g => get.Invoke(g, null)).FirstOrDefault(c => c != null);
        if (method == null || (component == null && !method.IsStatic))
        {
            Console.WriteLine("no live " + target);
            return;
        }
        object[] args = method.GetParameters().Length == 0 ? null : new object[] { Live().FirstOrDefault(g => g.name == objName) };
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static IEnumerable<GameObject> Live() => Engine.objects.ToList();

    // The scene, the camera, every shown text and image, and in a level the board.
    public static string Show()
    {
        var s = new System.Text.StringBuilder($"scene {Engine.sceneName}, camera {(Vector2)Camera.main.transform.position}\n");
        foreach (GameObject go in Live().Where(g => g.activeInHierarchy))
        {
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
            Image image = go.GetComponent<Image>();
            if (text != null)
                s.Append($"  {go.name}: {text.Replace("\n", "")}\n");
            if (image != null)
                s.Append($"  {go.name}: [{image.sprite?.name}]\n");
        }
        if (Engine.sceneName == "GameScene")
            s.Append(Board());
        return s.ToString();
    }

    // 10 rows of 9 squares read from the sprites by position: the piece, * visited, # unreachable, . empty.
    public static string Board()
    {
        var squares = new string[10, 9];
        foreach (GameObject go in Live().Where(g => g.activeInHierarchy))
        {
            string name = go.GetComponent<SpriteRenderer>()?.sprite?.name;
            Vector3 p = go.transform.position;
            int x = (int)Math.Round(p.x + 5f), y = (int)Math.Round(5.5f - p.y);
            if (name == null || x < 1 || x > 9 || y < 1 || y > 10)
                continue;
            string mark = name == "HasReached" ? "*" : name == "CantReach" ? "#" : name.StartsWith("H") ? name : null;
            string old = squares[y - 1, x - 1];
            if (mark != null && (old == null || Rank(mark) > Rank(old)))
                squares[y - 1, x - 1] = mark;
        }
        var s = new System.Text.StringBuilder();
        for (int y = 0; y < 10; y++)
            s.Append(string.Concat(Enumerable.Range(0, 9).Select(x => (squares[y, x] ?? ".").PadRight(10))).TrimEnd() + "\n");
        return s.ToString();
    }

    static int Rank(string mark) => mark == "#" ? 1 : mark == "*" ? 2 : 3;
}
