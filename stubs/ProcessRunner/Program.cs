// Stand-in for the base station's ProcessRunner.exe: it starts or stops the service X of a stand-in
// station \\NAME, the folder of that name in the working directory, where X runs while \\NAME/X.running
// exists. Usage: ProcessRunner CMD=START_SERVICE|STOP_SERVICE ARGS="SERVICE_NAME=X SERVICE_ADDRESS=\\NAME"
// BUILDIN_CMD=1 [ADMIN_USER=..], with ADMIN_USER's password as the first line of standard input.
using System;
using System.Collections.Generic;
using System.IO;

internal static class Program
{
    private static int Main(string[] args)
    {
        Dictionary<string, string> options = Parse(args);
        string command;
        string arguments;
        options.TryGetValue("CMD", out command);
        if ((command != "START_SERVICE" && command != "STOP_SERVICE") || !options.TryGetValue("ARGS", out arguments))
        {
            Console.WriteLine("Unknown command: " + string.Join(" ", args));
            return 1;
        }

        // A password is taken from standard input only, where no process listing shows it.
        if (options.ContainsKey("ADMIN_PW") || (options.ContainsKey("ADMIN_USER") && Console.In.ReadLine() == null))
        {
            Console.WriteLine("The password of ADMIN_USER is read from standard input, and only there.");
            return 1;
        }

        Dictionary<string, string> service = Parse(arguments.Split(' '));
        // Mono hands \\NAME over as \NAME.
        string station = "\\\\" + service["SERVICE_ADDRESS"].TrimStart('\\');
        string running = Path.Combine(station, service["SERVICE_NAME"] + ".running");
        if (command == "START_SERVICE")
        {
            File.WriteAllText(running, string.Empty);
        }
        else
        {
            File.Delete(running);
        }

        return 0;
    }

    private static Dictionary<string, string> Parse(string[] pairs)
    {
        var result = new Dictionary<string, string>();
        foreach (string pair in pairs)
        {
            int separator = pair.IndexOf('=');
            if (separator > 0)
            {
                result[pair.Substring(0, separator)] = pair.Substring(separator + 1);
            }
        }

        return result;
    }
}
