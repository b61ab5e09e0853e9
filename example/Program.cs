using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/*
 * The start: loads the game's scene and plays it from commands on stdin, one a line
 * (right S, left S, press KEY, wait S, hover [NAME], click NAME, slide NAME V, show [NAME])
 * After each command every active Text whose text changed is printed as name: text
 */
public static class Program
{
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main()
    {
        GameScene.Load();
        PrintChangedTexts(false);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Command(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException || e is ArgumentException)
            {
                Console.WriteLine("? " + line);
            }
            PrintChangedTexts(true);
        }
        if (Host.quit) Console.WriteLine("The game quit.");
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "right":
            case "left":
                Host.SetAxis("Horizontal", words[0] == "right" ? 1 : -1);
                Host.Run(Number(words[1]));
                Host.SetAxis("Horizontal", 0);
                break;
            case "press":
                Host.Press(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "hover":
                Host.Hover(words.Length > 1 ? GameObject.Find(words[1]) : null);
                Host.Step();
                break;
            case "click":
                GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                Host.Step();
                break;
            case "slide":
                GameObject.Find(words[1]).GetComponent<Slider>().value = Number(words[2]);
                Host.Step();
                break;
            case "show":
                Show(words.Length > 1 ? words[1] : null);
                break;
            default:
                throw new FormatException();
        }
    }

    static void Show(string name)
    {
        foreach (var go in Host.Objects().Where(o => name == null || o.name == name))
        {
            var parts = new List<string> { go.transform.position.ToString() };
            foreach (var text in go.GetComponents<Text>()) parts.Add($"text \"{text.text}\" alpha {text.color.a:F2}");
            foreach (var image in go.GetComponents<Image>()) parts.Add($"image alpha {image.color.a:F2}");
            foreach (var slider in go.GetComponents<Slider>()) parts.Add($"slider {slider.value:F1}");
            foreach (var light in go.GetComponents<Light>()) parts.Add($"light {light.intensity:F2}");
            foreach (var source in go.GetComponents<AudioSource>()) parts.Add($"audio {source.clip?.name} volume {source.volume:F2}");
            foreach (var animator in go.GetComponents<Animator>()) parts.AddRange(animator.bools.Select(b => $"{b.Key} {b.Value}"));
            Console.WriteLine($"{go.name}: {string.Join(", ", parts)}");
        }
        Console.WriteLine("selected: " + EventSystem.current?.currentSelectedGameObject?.name);
        Console.WriteLine("mixer: " + string.Join(", ", GameScene.mixer.parameters.Select(p => $"{p.Key} {p.Value:F1} dB")));
    }

    static void PrintChangedTexts(bool print)
    {
        foreach (var text in Host.Objects().SelectMany(o => o.GetComponents<Text>()))
        {
            if (shown.GetValueOrDefault(text, "") == text.text) continue;
            shown[text] = text.text;
            if (print) Console.WriteLine($"{text.name}: {text.text}");
        }
    }
}
