// The host's part: starts scene "main", then reads a command a line and prints the screen after
// each. The commands are listed in README.md.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {

    public static void Main() {
        SceneManager.build = MainScene.Build;
        SceneManager.LoadScene("main");
        settle();
        while (PlayerLoop.running) {
            if (!Console.IsInputRedirected) Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null) break;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            PlayerLoop.Frame();
            if (!MainScene.Command(line)) Console.WriteLine("Commands: tap [N], boost, super, cool, mega, ribbon, gift, rate, test, ok, take, double, open, wait S, offline, online, pause, resume, quit");
            if (PlayerLoop.running) settle();
        }
    }

    /// <summary>Runs the frames that what was asked for needs, then prints the screen.</summary>
    private static void settle() {
        for (int frame = 0; frame < 10 && (frame < 2 || PlayerLoop.HasNextFrameCalls); frame++) PlayerLoop.Frame();
        Console.WriteLine(MainScene.Screen());
    }
}
