/*
 * Starts Player.dll from the test assembly's folder as a child dotnet process, writes the commands
 * one per line and returns everything it printed; Count and Last search that text.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Runs the game as a player would, typing the commands, and returns what it printed.</summary>
static class Play {
    public static string Run(string commands, string prefs = null, string noFill = null) {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(Path.GetDirectoryName(typeof(Play).Assembly.Location), "Player.dll")) {
            RedirectStandardInput = true, RedirectStandardOutput = true
        };
        // Without a given path each run gets a fresh prefs file, so state carries over only when
        // tests share one.
        start.Environment["PLAYERPREFS"] = prefs ?? Path.GetTempFileName();
        start.Environment["ADS_NO_FILL"] = noFill ?? string.Empty;
        using (Process game = Process.Start(start)) {
            game.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            // Closing input lets the game see its end, so ReadToEnd can finish.
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            return output;
        }
    }

    public static int Count(string output, string text) {
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    /// <summary>What followed the last command.</summary>
    public static string Last(string output) {
        return output.Substring(output.LastIndexOf("\n> "));
    }
}
