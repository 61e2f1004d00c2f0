// The start: does Unity's part for the game's scripts. It loads a scene built in Scenes, runs the
// frame loop, and turns typed lines (from the keyboard or a file) into touches and game time.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    static readonly Dictionary<string, Vector3> swipes = new Dictionary<string, Vector3> {
        ["left"] = new Vector3(-200f, 0f), ["right"] = new Vector3(200f, 0f), ["up"] = new Vector3(0f, 200f), ["down"] = new Vector3(0f, -200f) };

    public static void Main()
    {
        System.Console.WriteLine(Do("load game"));
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            System.Console.WriteLine("> " + line);
            System.Console.WriteLine(Do(line));
        }
    }

    /// <summary>
    /// Carries out one typed line, lets one frame pass and returns what the screen shows.
    /// </summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        GameObject target = Host.Objects.FirstOrDefault(o => o.name == name);
        string said = "";
        if (words[0] == "load" && (name == "game" || name == "shop"))
        {
            Host.Unload();
            if (name == "game") Scenes.Gameplay(); else Scenes.Shop();
            Host.Load();
        }
        else if (words[0] == "tap" && target != null && target.GetComponent<UIButton>() != null)
            target.GetComponent<UIButton>().OnClick();
        else if (words[0] == "drag" && target != null && target.transform.parent?.GetComponent<UICenterOnChild>() != null)
            target.transform.parent.GetComponent<UICenterOnChild>().CenterOn(target.transform);
        else if (words[0] == "swipe" && swipes.ContainsKey(name))
        {
            // Finger down at the middle of the screen, moved over a few frames, then lifted.
            Vector3 middle = new Vector3(400f, 300f);
            Host.Mouse(middle, true, false);
            Host.Frame();
            Host.Mouse(middle + swipes[name] * 0.5f, false, false);
            Host.Frame();
            Host.Mouse(middle + swipes[name], false, true);
        }
        else if (words[0] == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            Host.Wait(seconds);
        else if (words[0] == "tap" || words[0] == "drag")
            said = "nothing to " + words[0] + " named " + name + "\n";
        else
            said = "lines: tap NAME, swipe left|right|up|down, drag NAME, wait SECONDS, load game|shop\n";
        Host.Frame();
        return said + Screen();
    }

    /// <summary>
    /// Every active object that shows something, then the sounds played since the last call.
    /// </summary>
    public static string Screen()
    {
        List<string> lines = new List<string> { "skybox: " + RenderSettings.skybox?.name };
        foreach (Component component in Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()))
        {
            string shown = Show(component);
            if (shown != null)
                lines.Add("  " + shown);
        }
        lines.Add("sounds: " + string.Join(", ", MasterAudio.played) + (MasterAudio.soundsMuted ? " (sound effects muted)" : "")
                  + (MasterAudio.playlistMuted ? " (music muted)" : ""));
        MasterAudio.played.Clear();
        return string.Join("\n", lines);
    }

    static string Show(Component component)
    {
        switch (component)
        {
            case UILabel label:
                return label.name + ": \"" + label.text + "\"" + (label.color.Equals(Color.white) ? "" : " " + label.color);
            case Text text:
                return text.name + ": \"" + text.text + "\"";
            case UIButton button:
                // [name] can be tapped; (name) is a disabled button.
                string scale = button.transform.localScale.x == 1f ? "" : string.Format(" scale {0:0.00}", button.transform.localScale.x);
                return (button.enabled ? "[" + button.name + "]" : "(" + button.name + ")") + scale;
            case UISprite sprite when sprite.GetComponent<UIButton>() == null:
                return sprite.name;
            case SpriteRenderer renderer:
                return renderer.name + " at " + renderer.transform.position + ": " + renderer.sprite?.name;
            case ParticleSystem particles when particles.isPlaying:
                return particles.name + ": particles";
            case Animator animator:
                return animator.name + ": " + animator.trigger + string.Concat(animator.integers.Select(i => " " + i.Key + "=" + i.Value));
            case AudioSource audio when audio.enabled:
                return audio.name + ": audio";
            case Camera camera:
                return camera.name;
        }
        return null;
    }
}
