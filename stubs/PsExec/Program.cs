// Stand-in for PsExec.exe, which runs a program on another machine: on a stand-in station \\NAME, the
// folder of that name in the working directory, it runs nothing and appends "program arguments" as
// one line to \\NAME/PsExec.log, the record of what the station was told to run, and exits 0; where the
// folder is missing, the station is unreachable and it exits 53.
// Usage: PsExec \\NAME [-u USER -p PASSWORD] [-d] program [arguments]
using System;
using System.IO;
using System.Linq;

internal static class Program
{
    private static int Main(string[] args)
    {
        int next = 1;
        while (next < args.Length && (args[next] == "-u" || args[next] == "-p" || args[next] == "-d"))
        {
            next += args[next] == "-d" ? 1 : 2;
        }

        if (args.Length == 0 || next >= args.Length)
        {
            Console.WriteLine("Usage: PsExec \\\\NAME [-u USER -p PASSWORD] [-d] program [arguments]");
            return 1;
        }

        // Mono hands \\NAME over as \NAME.
        string station = "\\\\" + args[0].TrimStart('\\');
        if (!Directory.Exists(station))
        {
            Console.WriteLine("Couldn't access " + station + ": The network path was not found.");
            return 53;
        }

        File.AppendAllText(Path.Combine(station, "PsExec.log"), string.Join(" ", args.Skip(next)) + Environment.NewLine);
        return 0;
    }
}
