// The host's part that Unity's player does: builds the scene, runs its frames and feeds it the commands typed
// on standard input as a player's clicks, taps, swipes and keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly Vector2 ScreenCentre = new Vector2(540f, 960f);

    public static void Main(string[] args)
    {
        // Random is seeded only for exactly "--seed N"; with a seed, Road's left or right and
        // crystal or trap choices repeat from run to run.
        int seed;
        if (args.Length == 2 && args[0] == "--seed" && int.TryParse(args[1], out seed))
        {
            UnityEngine.Random.InitState(seed);
        }
        Launch();
        string line;
        // Input ends at end of stream or at "quit", with surrounding spaces ignored.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.FirstOrDefault();
            // There is an argument only when the line has exactly two words, so "frames 5 x" falls
            // through to the help line.
            string argument = words.Length == 2 ? words[1] : null;
            int count;
            if (command == "frames" && int.TryParse(argument, out count))
            {
                // A negative count runs no frames.
                Frames(count);
            }
            else if (command == "click" && argument != null)
            {
                Click(argument);
            }
            else if (line.Trim() == "tap")
            {
                // Each change needs its own frame: the press is seen as GetMouseButtonDown in the
                // first frame, and the release as GetMouseButtonUp in the second.
                Engine.MouseDown(ScreenCentre);
                Engine.Frame();
                Engine.MouseUp();
                Engine.Frame();
            }
            else if (command == "swipe" && (argument == "left" || argument == "right"))
            {
                Swipe(argument == "left" ? -1 : 1);
            }
            else if (line.Trim() == "key escape")
            {
                // The key counts as pressed only in the frame that follows.
                Engine.PressKey(KeyCode.Escape);
                Engine.Frame();
            }
            else if (line.Trim() == "screen")
            {
                Screen();
            }
            else if (line.Trim() == "reload")
            {
                // The scene is rebuilt, but PlayerPrefs, and with them the saved crystal total,
                // survive.
                Launch();
            }
            else
            {
                Console.WriteLine("commands: frames N | click NAME | tap | swipe left | swipe right | key escape | screen | reload | quit");
            }
        }
    }

    // A new launch: the scene anew and its first frame; PlayerPrefs stay.
    public static void Launch()
    {
        // The old scene is reset before the new one is built; the frame that follows runs Awake
        // and Start, so GameManager.Start loads the balls and crystals.
        Engine.Reset();
        GameScene.Build();
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target == null ? null : target.GetComponent<Button>();
        // A missing object, one without a Button, or a disabled button are all reported alike. In
        // every case one frame still runs.
        if (button != null && button.interactable)
        {
            button.onClick.Invoke();
        }
        else
        {
            Console.WriteLine(name + ": not clickable");
        }
        Engine.Frame();
    }

    // A press, a 200-pixel drag that way over four frames, a release.
    static void Swipe(int direction)
    {
        Engine.MouseDown(ScreenCentre);
        Engine.Frame();
        for (int i = 1; i <= 4; i++)
        {
            // Going left, the pointer moves to x = 490, 440, 390 and 340.
            Engine.MouseMove(ScreenCentre + new Vector2(direction * 50f * i, 0f));
            Engine.Frame();
        }
        Engine.MouseUp();
        Engine.Frame();
    }

    static void Screen()
    {
        PrintUI(GameObject.Find("Canvas").transform);

        // A top-down map, one cell a diagonal step, around the point that the camera follows.
        const int Size = 15;
        // This matches Road.offset, so each road step moves one column and one row.
        const float Step = 0.707f;
        FollowCam cam = UnityEngine.Object.FindObjectOfType<FollowCam>();
        // FollowCam puts itself at target plus offset, so subtracting the offset recovers the
        // followed point.
        Vector3 centre = cam.transform.position - cam.offset;
        char[,] map = new char[Size, Size];
        for (int row = 0; row < Size; row++)
        {
            for (int column = 0; column < Size; column++)
            {
                map[row, column] = '.';
            }
        }
        Action<Transform, char> mark = (t, c) =>
        {
            int column = (int)Math.Round((t.position.x - centre.x) / Step) + Size / 2;
            // The centre maps to cell (7, 7) and +z points up the map: a part 0.707 right and
            // 1.414 ahead lands at column 8, row 5.
            int row = Size / 2 - (int)Math.Round((t.position.z - centre.z) / Step);
            // Inactive objects, objects fallen below y = -1, and cells off the 15 by 15 map are
            // skipped.
            if (t.gameObject.activeInHierarchy && t.position.y > -1f && column >= 0 && column < Size && row >= 0 && row < Size)
            {
                map[row, column] = c;
            }
        };
        mark(GameObject.Find("StartTile").transform, '#');
        foreach (GameObject part in UnityEngine.Object.FindObjectOfType<Road>().roads)
        {
            mark(part.transform, '#');
            Transform crystal = part.transform.Find("Crystal");
            if (crystal != null)
            {
                mark(crystal, '*');
            }
            mark(part.transform.Find("Trap"), 'x');
        }
        // Later marks overwrite earlier ones, so the ball's 'o' wins over a tile, crystal or trap.
        // It is drawn only once GameManager holds a character.
        CharController ball = UnityEngine.Object.FindObjectOfType<GameManager>().character;
        if (ball != null)
        {
            mark(ball.transform, 'o');
        }
        for (int row = 0; row < Size; row++)
        {
            Console.WriteLine(new string(Enumerable.Range(0, Size).Select(column => map[row, column]).ToArray()));
        }
    }

    static void PrintUI(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // Skipping an inactive child also skips everything under it.
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Button button = child.GetComponent<Button>();
            Text text = child.GetComponent<Text>();
            if (button != null)
            {
                // An object with both a Button and a Text prints both lines, with the button line
                // first.
                Console.WriteLine("[" + child.name + "]" + (button.interactable ? "" : " (disabled)"));
            }
            if (text != null)
            {
                Console.WriteLine(child.name + ": " + text.text);
            }
            PrintUI(child);
        }
    }
}
