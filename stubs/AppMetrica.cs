// Stand-in for the AppMetrica analytics plug-in: each event is printed with its parameters.
using System;
using System.Collections.Generic;
using System.Linq;

public class AppMetrica {
    public static AppMetrica Instance { get; } = new AppMetrica();

    public void ReportEvent(string message, Dictionary<string, object> parameters) {
        Console.WriteLine("[AppMetrica] " + message + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
    }
}
