// Stand-in for Windows' service control tool sc.exe on a stand-in station: the station \\NAME is the
// folder of that name in the working directory, and its service X runs while \\NAME/X.running exists.
// Usage: sc \\NAME start|stop|query X
using System;
using System.IO;

internal static class Program
{
    private static int Main(string[] args)
    {
        string command = args.Length == 3 ? args[1] : null;
        if (command != "start" && command != "stop" && command != "query")
        {
            Console.WriteLine("Usage: sc \\\\NAME start|stop|query SERVICE");
            return 1;
        }

        // Mono hands \\NAME over as \NAME.
        string station = "\\\\" + args[0].TrimStart('\\');
        if (!Directory.Exists(station))
        {
            Console.WriteLine("[SC] OpenSCManager FAILED 1722: The RPC server is unavailable.");
            return 1722;
        }

        string running = Path.Combine(station, args[2] + ".running");
        if (command == "start")
        {
            File.WriteAllText(running, string.Empty);
        }
        else if (command == "stop")
        {
            File.Delete(running);
        }

        Console.WriteLine("STATE : " + (File.Exists(running) ? "4 RUNNING" : "1 STOPPED"));
        return 0;
    }
}
