// The start: Unity would load the first scene; here the host adds the scenes, loads the menu,
// presses its buttons as a player would, and plays the level frame by frame, printing what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the game without a window: Main registers the scenes, loads the menu, calls its button
/// handlers directly as a click would, then drives the first level with Engine.Frame and Engine.Run
/// while setting input, printing each scene load and the state of the player, the bomb and the
/// Bald.
/// </summary>
public static class Program
{
    /// <summary>
    /// Counts the entries of SceneManager.loaded that Loads has already printed, so each call
    /// prints only the newer ones.
    /// </summary>
    static int seen;

    static void Loads()
    {
        foreach (string s in SceneManager.loaded.Skip(seen)) Console.WriteLine("scene loaded: " + s);
        seen = SceneManager.loaded.Count;
    }

    public static void Main()
    {
        Scenes.AddAll();
        SceneManager.LoadScene("START");
        // The frame applies the pending load before anything else, so Loads has to come after it
        // to see the menu.
        Engine.Frame();
        Loads();

        Console.WriteLine("press start");
        UnityEngine.Object.FindObjectOfType<START>().start();
        Engine.Frame();
        Loads();

        SceneManager.LoadScene("START");
        Engine.Frame();
        Loads();
        Console.WriteLine("press key1 (level 1)");
        UnityEngine.Object.FindObjectOfType<START>().key1();
        Engine.Frame();
        Loads();

        player p = UnityEngine.Object.FindObjectOfType<player>();
        // Run rounds 1 / (1/60) to 60 frames, one second for the player to settle on the ground.
        Engine.Run(1f);
        Console.WriteLine($"player lands at {p.transform.position}");
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1f);
        Input.SetAxis("Horizontal", 0);
        Console.WriteLine($"walks right to {p.transform.position}, speed {player.ani.GetFloat("speed")}");
        p.checkattack();
        Engine.Frame();
        GameObject b = GameObject.FindGameObjectsWithTag("on").FirstOrDefault();
        Console.WriteLine(b ? $"bomb placed at {b.transform.position}" : "no bomb placed");
        Engine.Run(bomb.time + 1f);
        Console.WriteLine($"after the blast: bomb {(b ? "still there" : "gone")}, player at {p.transform.position}, dead {player.ani.GetBool("dead")}, hits {explisionforce.sum}");
        Bald bald = UnityEngine.Object.FindObjectOfType<Bald>();
        Console.WriteLine($"the blast hits the bald at {bald.transform.position}: dead {bald.GetComponent<Animator>().GetBool("dead")}, bald hits {explisionforce.baldsum}");
    }
}
