/*
 * Turns each input line into one engine action: the first word picks the action, and up to two
 * more words name active objects found with GameObject.Find. One more frame then runs, even for an
 * unknown or empty command.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part: opens the menu, then runs each typed command and one frame after it.
public static class Program
{
    public static void Main()
    {
        Scenes.Open(0);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = word.Length > 0 ? word[0] : "";
        GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
        GameObject other = word.Length > 2 ? GameObject.Find(word[2]) : null;

        // wait, key and load come before the missing-object check, because their second word is a
        // number or a key name, not an object.
        if (command == "wait")
        {
            // Seconds times 60 frames, truncated: wait 1.5 runs 90 frames plus the one at the end.
            // While timeScale is 0, these frames add no game time.
            for (int frame = (int)(float.Parse(word[1]) * Application.targetFrameRate); frame > 0; frame--)
                Application.RunFrame();
        }

        else if (command == "key")
            Input.held.Add(Enum.Parse<KeyCode>(word[1]));

        else if (command == "load")
            Application.LoadLevel(int.Parse(word[1]));

        else if (target == null && word.Length > 1)
            Console.WriteLine("no object " + word[1]);

        else if (other == null && (command == "hit" || command == "enter"))
            Console.WriteLine("no object " + word[2]);

        else if (command == "click")
            target.SendMessage(word[2], word.Length > 3 ? bool.Parse(word[3]) : null);

        else if (command == "hit")
            target.SendMessage("OnCollisionEnter", new Collision { gameObject = other });

        else if (command == "enter")
            target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

        else if (command == "slide")
            target.GetComponent<Slider>().value = float.Parse(word[2]);

        else if (command == "where")
            Console.WriteLine(word[1] + " at " + target.transform.position);

        Application.RunFrame();
        // A key counts as held for the one frame that follows its command.
        Input.held.Clear();
    }
}
