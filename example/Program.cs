using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part. It loads the menu scene and runs the engine's loop on
/// commands typed on standard input, one a line.
/// </summary>
public static class Program
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Scenes.Register();
        Input.mousePosition = new Vector3(360, 640, 0);
        SceneManager.LoadScene("MenuScene");
        Console.WriteLine(Status());

        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Run(words);
            }
        }
    }

    static void Run(string[] words)
    {
        try
        {
            switch (words[0])
            {
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    break;
                case "key":
                    Input.Press(words.Skip(1).Select(k => Enum.Parse<KeyCode>(k)).ToArray());
                    break;
                case "send":
                    object[] args = words.Length == 5 ? new object[] { new Vector2(Number(words[3]), Number(words[4])) }
                        : words.Length == 4 ? new[] { Argument(words[3]) } : new object[0];
                    foreach (GameObject go in Named(words[1]).Where(g => g.activeInHierarchy))
                    {
                        if (args.Length == 0)
                        {
                            go.SendMessage(words[2]);
                        }
                        else
                        {
                            go.SendMessage(words[2], args[0]);
                        }
                    }
                    break;
                case "slide":
                    foreach (GameObject go in Named(words[1]))
                    {
                        go.GetComponent<Slider>().value = Number(words[2]);
                    }
                    break;
                case "move":
                    foreach (GameObject go in Named(words[1]).Where(g => g.activeInHierarchy))
                    {
                        go.transform.position = new Vector3(Number(words[2]), 0, Number(words[3]));
                    }
                    break;
                case "wait":
                    Engine.Run(Number(words[1]));
                    Console.WriteLine(Status());
                    break;
                case "look":
                    foreach (GameObject go in Named(words[1]))
                    {
                        Console.WriteLine(Look(go));
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
        {
            Console.WriteLine("can't do '" + string.Join(" ", words) + "': " + e.Message);
        }
    }

    static float Number(string word) => float.Parse(word, Invariant);

    // An int, else a float, else text.
    static object Argument(string word)
    {
        if (int.TryParse(word, NumberStyles.Integer, Invariant, out int i))
        {
            return i;
        }
        return float.TryParse(word, NumberStyles.Float, Invariant, out float f) ? f : word;
    }

    static List<GameObject> Named(string name)
    {
        List<GameObject> found = Engine.Objects.Where(go => go.name == name).ToList();
        if (found.Count == 0)
        {
            throw new ArgumentException("no object named " + name);
        }
        return found;
    }

    static int Count(Func<GameObject, bool> match) => Engine.Objects.Count(go => go.activeInHierarchy && match(go));

    static string Status()
    {
        Sound music = AudioManager.controller == null ? null : Array.Find(AudioManager.controller.soundArray, s => s.name == "Music");
        string musicText = music?.source == null ? "-" : music.source.clip.name + (music.source.isPlaying ? "" : "(stopped)");
        string panels = string.Join(",", Engine.Objects.Where(go => go.activeInHierarchy && go.name.EndsWith("Panel")).Select(go => go.name));
        GameObject score = Engine.Objects.FirstOrDefault(go => go.name == "ScoreText");
        GameObject ship = Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<PlayerController>() != null);
        EnemySpawner spawner = Engine.Objects.Select(go => go.GetComponent<EnemySpawner>()).FirstOrDefault(s => s != null);
        return string.Format(Invariant,
            "time={0:0.00} scene={1} timeScale={2} cursor={3} music={4} panels={5} score={6} health={7} ship={8} enemies={9} boss={10} playerBullets={11} enemyBullets={12} pickups={13}",
            Time.time, SceneManager.GetActiveScene().name, Time.timeScale, Cursor.visible ? "shown" : "hidden", musicText,
            panels == "" ? "-" : panels, score?.GetComponent<Text>().text ?? "-", Count(go => go.name.StartsWith("HealthIcon")),
            ship == null ? "-" : ship.name + "@" + ship.transform.position, Count(go => go.tag == "Enemy" || go.tag == "EnemyCat"),
            string.IsNullOrEmpty(spawner?.bossType) ? "none" : spawner.bossType, Count(go => go.tag == "PlayerBullet"),
            Count(go => go.tag == "EnemyBullet"), Count(go => go.GetComponent<PickupController>() != null || go.GetComponent<SummonPlayerType>() != null));
    }

    static string Look(GameObject go)
    {
        Vector3 position = go.transform is RectTransform rect ? rect.anchoredPosition : go.transform.position;
        List<string> parts = new List<string> { go.name, "active=" + go.activeInHierarchy, "position=" + position, "rotation=" + go.transform.rotation.eulerAngles };
        if (go.GetComponent<Text>() is Text text)
        {
            parts.Add("text=\"" + text.text + "\"");
        }
        if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmp)
        {
            parts.Add("text=\"" + tmp.text + "\"" + (tmp.enabled ? "" : "(hidden)"));
        }
        if (go.GetComponent<Image>() is Image image)
        {
            parts.Add("sprite=" + (image.sprite == null ? "-" : image.sprite.name) + " colour=" + image.color);
        }
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
        {
            parts.Add("colour=" + sprite.color);
        }
        if (go.GetComponent<Slider>() is Slider slider)
        {
            parts.Add(string.Format(Invariant, "slider={0}/{1}", slider.value, slider.maxValue));
        }
        if (go.GetComponent<Button>() is Button button)
        {
            parts.Add("interactable=" + button.interactable);
        }
        if (go.GetComponent<Renderer>()?.material is Material material)
        {
            parts.Add("offset=" + material.mainTextureOffset);
        }
        foreach (AudioSource audio in go.GetComponents<AudioSource>())
        {
            parts.Add("clip=" + (audio.clip == null ? "-" : audio.clip.name) + " playing=" + audio.isPlaying);
        }
        return string.Join(" ", parts);
    }
}
