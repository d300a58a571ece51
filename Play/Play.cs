// Play: Unity's host part: builds scene 0, runs frames, turns lines into clicks and keys.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// Set by BuildScene on each load; Board reads its texts and victory image.
    /// </summary>
    public static SceneManager manager;

    public static void Main()
    {
        // LoadScene(0) clears Engine's objects and routines, then calls BuildScene.
        Engine.scenes.Add(BuildScene);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        string line = "";
        while (line != null)
        {
            Type(line.Trim());
            System.Console.WriteLine(Board());
            // Quit is checked after the board prints, so the last board still shows; ReadLine's
            // null at end of input also ends the loop.
            line = Engine.quit ? null : System.Console.ReadLine();
        }
    }

    public static void BuildScene()
    {
        GameObject prefab = new GameObject();
        // Kept out of Engine.objects so Frame never runs its scripts and Cards never counts it.
        Engine.objects.Remove(prefab);
        prefab.AddComponent<SpriteRenderer>();
        manager = new GameObject().AddComponent<SceneManager>();
        manager.card = prefab.AddComponent<MemoryCard>();
        manager.card.cardbackImage = new Sprite { name = "back" };
        // Board prints sprite names, so faces read A to F and hidden cards read back.
        manager.images = "ABCDEF".Select(c => new Sprite { name = c.ToString() }).ToArray();
        manager.ScoreText = new GameObject().AddComponent<Text>();
        manager.ScoreText.text = "Score: 0";
        manager.StepText = new GameObject().AddComponent<Text>();
        manager.StepText.text = "Step: 0";
        manager.VictoryImage = new GameObject().AddComponent<Image>();
        manager.VictoryImage.gameObject.SetActive(false);
        new GameObject().AddComponent<Quit>();
        new GameObject().AddComponent<Restart>();
    }

    // Top row first, left to right.
    public static MemoryCard[] Cards() => Engine.objects.SelectMany(o => o.components).OfType<MemoryCard>()
        .OrderBy(c => -c.transform.position.y).ThenBy(c => c.transform.position.x).ToArray();

    public static string Shown(int number) => Cards()[number - 1].GetComponent<SpriteRenderer>().sprite.name;

    public static void Type(string line)
    {
        // Frame clears Engine.key at its end, so a key set here reaches Update only in the second
        // Frame.
        Engine.Frame();
        if (line == "r")
        {
            Object.FindObjectOfType<Restart>().RestartGame();
        }
        else if (line == "esc")
        {
            Engine.key = KeyCode.Escape;
        }
        else if (int.TryParse(line, out int number))
        {
            // Numbers such as 0 or 13 click nothing instead of throwing.
            Cards().ElementAtOrDefault(number - 1)?.OnMouseDown();
        }
        Engine.Frame();
    }

    public static string Board()
    {
        string board = "";
        for (int i = 1; i <= 12; i++)
        {
            // i % 4 == 0 ends a row, so twelve cards print as three rows of four.
            board += i + ":" + Shown(i) + (i % 4 == 0 ? "\n" : "\t");
        }
        board += manager.ScoreText.text + "  " + manager.StepText.text;
        return manager.VictoryImage.gameObject.activeSelf ? board + "\nVictory!" : board;
    }
}
