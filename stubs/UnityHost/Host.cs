// Stand-in for the Unity player: it loads the scene that the game looks up, runs frames at 50 a second,
// and reads commands from standard input: wait N, click NAME, tap AISLE COL, look.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    StringBuilder output = new StringBuilder();

    public static void Main(string[] args)
    {
        Host host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(host.run(line));
    }

    // the scene: the camera with the game on it, the music, the canvas, and a backdrop under the board
    public Host()
    {
        Scene.clear();
        // fixed here, while in Unity the screen size comes from the display and deltaTime varies
        // from frame to frame
        Screen.width = 1080;
        Screen.height = 1920;
        Time.deltaTime = 0.02f;

        GameObject cam = new GameObject("Main Camera", true);
        cam.AddComponent<Camera>().orthographicSize = 9.6f;
        cam.transform.position = new Vector3(4.5f, 20, 4.5f);
        new GameObject("Music", true).AddComponent<AudioSource>();
        new GameObject("Canvas", true);
        GameObject backdrop = new GameObject("Backdrop", true);
        backdrop.AddComponent<BoxCollider>();
        backdrop.transform.position = new Vector3(4.5f, -20, 4.5f);
        backdrop.transform.localScale = new Vector3(100, 1, 100);
        cam.AddComponent<GameController>();
        // the first frame runs before the player can do anything
        frame();
    }

    public string run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n;
        if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out n))
        {
            for (int i = 0; i < n; i++)
                frame();
        }
        else if (words.Length == 2 && words[0] == "click")
        {
            click(words[1]);
        }
        else if (words.Length == 3 && words[0] == "tap" && int.TryParse(words[1], out n) && int.TryParse(words[2], out int col))
        {
            // in place of device input, a tap aims the mouse at world point (AISLE, 0, COL) and
            // stays pressed for one frame, because Scene.frame clears it
            Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(n, 0, col));
            Input.pressed = true;
            frame();
        }
        else if (words.Length == 1 && words[0] == "look")
        {
            foreach (GameObject go in Scene.objects)
                if (go.transform.parent == null)
                    look(go, string.Empty);
            output.AppendLine("music " + volume("Music") + ", sound " + volume("Main Camera"));
        }
        else if (words.Length > 0)
        {
            output.AppendLine("commands: wait N, click NAME, tap AISLE COL, look");
        }
        string text = output.ToString();
        output.Clear();
        return text;
    }

    void frame()
    {
        Scene.frame();
        foreach (string sound in AudioSource.played)
            output.AppendLine("sound " + sound);
        AudioSource.played.Clear();
    }

    // only an active, interactable button is pressed
    void click(string name)
    {
        foreach (GameObject go in Scene.objects)
        {
            Button button = go.GetComponent<Button>();
            if (go.name == name && button != null && go.activeInHierarchy && button.interactable)
            {
                button.onClick.Invoke();
                frame();
                return;
            }
        }
        output.AppendLine("no button " + name + " to press");
    }

    void look(GameObject go, string indent)
    {
        if (!go.activeSelf)
            return;
        Vector3 p = go.transform.position;
        StringBuilder line = new StringBuilder(indent + go.name + " (" + number(p.x) + ", " + number(p.y) + ", " + number(p.z) + ")");
        if (go.GetComponent<Text>() != null)
            line.Append(" text \"" + go.GetComponent<Text>().text + "\"");
        if (go.GetComponent<Image>() != null)
            line.Append(" alpha " + number(go.GetComponent<Image>().color.a));
        if (go.GetComponent<Button>() != null)
            line.Append(go.GetComponent<Button>().interactable ? " button" : " button off");
        output.AppendLine(line.ToString());
        foreach (Transform child in go.transform.children)
            look(child.gameObject, indent + "  ");
    }

    string volume(string name)
    {
        return number(GameObject.Find(name).GetComponent<AudioSource>().volume);
    }

    static string number(float f)
    {
        return Math.Round(f, 2).ToString(CultureInfo.InvariantCulture);
    }
}
