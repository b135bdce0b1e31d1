// The start: does the Unity player's part for the scripts in src/. It builds the scenes they load,
// as the scene files would hold them, runs frames and carries out commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
    /// <summary>
    /// The length of one frame, in seconds.
    /// </summary>
    public const float FrameLength = 0.1f;
    static readonly string[] scenes = { "MainMenu", "ModeSelection", "LevelSelection", "Level1" };
    /// <summary>
    /// The objects built for the scene loaded last.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();
    static int scenesBuilt;
    static bool quit;

    static void Main()
    {
        Application.quitting += () => quit = true;
        Start("MainMenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// Creates the kept "AdController" object when there is none, then loads the scene and runs
    /// frames until its scripts have started.
    /// </summary>
    public static void Start(string scene)
    {
        SceneManager.sceneBuilder = Build;
        if (AdController.instance == null)
        {
            GameObject ads = new GameObject("AdController");
            AdController controller = ads.AddComponent<AdController>();
            controller.kefuUrl = "https://example.com/kefu";
            controller.yinsiUrl = "https://example.com/privacy";
            ads.AddComponent<Mediation>();
        }
        SceneManager.LoadScene(scene);
        Settle();
    }

    /// <summary>
    /// A frame that takes no time, at whose end a scene load asked for takes effect; when one did,
    /// another, in which the new scene's scripts start.
    /// </summary>
    static void Settle()
    {
        int built = scenesBuilt;
        SceneManager.RunFrame(0);
        if (scenesBuilt != built)
        {
            SceneManager.RunFrame(0);
        }
    }

    /// <summary>
    /// Lets that many seconds pass, frame by frame.
    /// </summary>
    public static void Wait(float seconds)
    {
        double frames = Math.Round(seconds / FrameLength);
        for (int i = 0; i < frames; i++)
        {
            SceneManager.RunFrame(FrameLength);
        }
    }

    /// <summary>
    /// Carries out one typed command, runs frames, then prints which objects of the scene it
    /// showed or hid.
    /// </summary>
    public static void Command(string line)
    {
        List<GameObject> shown = made.Where(g => g.activeSelf).ToList();
        List<GameObject> hidden = made.Except(shown).ToList();
        if (!Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
        {
            Console.WriteLine("Not a command here: " + line + " (click METHOD [N], wait SECONDS, destroy NAME, load SCENE, show)");
            return;
        }
        Settle();
        foreach (GameObject appeared in hidden.Where(g => made.Contains(g) && g.activeSelf))
        {
            Console.WriteLine(appeared.name + " appears");
        }
        foreach (GameObject gone in shown.Where(g => made.Contains(g) && !g.activeSelf))
        {
            Console.WriteLine(gone.name + " disappears");
        }
    }

    static bool Do(string[] words)
    {
        string verb = words.Length > 0 ? words[0] : "";
        float seconds;
        if (verb == "click" && words.Length > 1 && words.Length < 4)
        {
            return Click(words[1], words.Skip(2).ToArray());
        }
        if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Wait(seconds);
            return true;
        }
        if (verb == "destroy" && words.Length == 2)
        {
            GameObject target = GameObject.Find(words[1]);
            if (target != null)
            {
                Object.Destroy(target);
            }
            return target != null;
        }
        if (verb == "load" && words.Length == 2 && scenes.Contains(words[1]))
        {
            SceneManager.LoadScene(words[1]);
            return true;
        }
        if (verb == "show" && words.Length == 1)
        {
            Show();
            return true;
        }
        return false;
    }

    /// <summary>
    /// A button press: calls the public method on the first script of the scene that has it. Level
    /// N's button is child N-1 of "Levels": there is none past ten, and one that is not
    /// interactable takes no press.
    /// </summary>
    static bool Click(string method, string[] numbers)
    {
        int[] values = new int[numbers.Length];
        for (int i = 0; i < numbers.Length; i++)
        {
            if (!int.TryParse(numbers[i], out values[i]))
            {
                return false;
            }
        }
        GameObject levels = GameObject.Find("Levels");
        if (method == "levelToLoad" && levels != null && values.Length == 1)
        {
            if (values[0] < 1 || values[0] > levels.transform.childCount)
            {
                return false;
            }
            if (!levels.transform.GetChild(values[0] - 1).GetComponent<Button>().interactable)
            {
                Console.WriteLine("Level " + values[0] + " is locked");
                return true;
            }
        }
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo found = script.GetType().GetMethod(method, values.Select(v => typeof(int)).ToArray());
            if (found != null)
            {
                found.Invoke(script, values.Cast<object>().ToArray());
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Prints the active objects with the state of their components.
    /// </summary>
    static void Show()
    {
        Component[] components = Object.FindObjectsOfType<Component>();
        foreach (GameObject shown in Object.FindObjectsOfType<GameObject>())
        {
            string line = "  " + shown.name;
            foreach (Component component in components.Where(c => c.gameObject == shown))
            {
                line += " [" + Describe(component) + "]";
            }
            if (!shown.transform.position.Equals(default(Vector3)))
            {
                line += " at " + shown.transform.position;
            }
            Console.WriteLine(line);
        }
        Console.WriteLine("  time scale " + Time.timeScale + ", volume " + AudioListener.volume);
    }

    static string Describe(Component component)
    {
        if (component is Text text)
        {
            return "Text \"" + text.text + "\"";
        }
        if (component is Button button)
        {
            return button.interactable ? "Button" : "Button, not interactable";
        }
        if (component is Image image)
        {
            return "Image " + (image.sprite == null ? "none" : image.sprite.name);
        }
        return component.GetType().Name + (((Behaviour)component).enabled ? "" : ", disabled");
    }

    /// <summary>
    /// Builds the scene's objects, with the scripts' public fields set as a scene file sets them.
    /// ModeSelection's own script is not among these files, so that scene is empty.
    /// </summary>
    static void Build(string scene)
    {
        made.Clear();
        scenesBuilt++;
        if (scene == "MainMenu")
        {
            Make("BGSound").AddComponent<AudioSource>();
            Make("Btn_Sound").AddComponent<Image>();
            Make("MainMenu").AddComponent<MainMenu>().loading = Make("Loading", null, false);
        }
        else if (scene == "LevelSelection")
        {
            Make("BGSound").AddComponent<AudioSource>();
            GameObject levels = Make("Levels");
            for (int n = 1; n <= 10; n++)
            {
                Make("Level" + n, levels).AddComponent<Button>();
            }
            Make("LevelSelection").AddComponent<LevelSelection>().loading = Make("Loading", null, false);
        }
        else if (scene == "Level1")
        {
            Make("BGSound").AddComponent<AudioSource>();
            Make("UI").AddComponent<Canvas>();
            Make("MiniMapCanvas").AddComponent<Canvas>();
            Make("InformationPanel", Make("Information"), false);
            Gameplay gameplay = Make("Gameplay").AddComponent<Gameplay>();
            gameplay.PausePanel = Make("PausePanel", null, false);
            gameplay.LevelSucessPanel = Make("LevelSucessPanel", null, false);
            gameplay.LevelFailedPanel = Make("LevelFailedPanel", null, false);
            gameplay.ObjectivePanel = Make("ObjectivePanel", null, false);
            Make("ObjectiveText", gameplay.ObjectivePanel).AddComponent<Text>();
            gameplay.levelInformationCanvas = Make("LevelInformationCanvas");
            gameplay.player = Make("Player");
            GameObject prefabs = Make("Prefabs", null, false);
            gameplay.environment = Make("Environment", prefabs);
            gameplay.levelToInstantiate = new GameObject[10];
            for (int n = 1; n <= 10; n++)
            {
                Make("Level" + n + "Information", gameplay.levelInformationCanvas, false);
                gameplay.levelToInstantiate[n - 1] = Level(n, prefabs);
            }
        }
    }

    /// <summary>
    /// Level n's prefab, with the objects that Gameplay finds by name.
    /// </summary>
    static GameObject Level(int n, GameObject prefabs)
    {
        GameObject level = Make("Level" + n, prefabs);
        Make("PlayerPosition", level).transform.position = new Vector3(n, 0, 10 * n);
        GameObject enemies = Make("Enemies", level);
        bool enemiesActive = n != 4 && n != 6 && n != 9;
        Make("Enemy1", enemies, enemiesActive);
        Make("Enemy2", enemies, enemiesActive);
        GameObject items = Make("Items", level);
        Make("Item1", items, false);
        Make("Item2", items, false);
        Make("Camera", Make("LevelCamera", level), false);
        if (n == 4 || n == 6 || n == 8)
        {
            Make("Public", level).AddComponent<Animator>();
        }
        if (n == 4)
        {
            Make("Girl", level).AddComponent<Animator>();
        }
        if (n == 6)
        {
            Make("Companion", level).AddComponent<Animator>();
        }
        return level;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject created = new GameObject(name);
        created.SetActive(active);
        made.Add(created);
        if (parent != null)
        {
            created.transform.SetParent(parent.transform);
        }
        return created;
    }
}
