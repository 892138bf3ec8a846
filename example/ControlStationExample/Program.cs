// Prints the status of the configured control station, backs it up into the folder named by the
// argument and prints whether that folder holds a valid backup.
using System;
using System.Text;

using ControlStationManagement;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("Usage: ControlStationExample.exe BACKUP_FOLDER");
            return 1;
        }

        var manager = new ControlStationManager();
        Console.WriteLine("Status of " + manager.ControlStationPath + ": " + new ControlStationStatusRetriever(manager).RetrieveStatus());

        manager.Backup(args[0]);
        var conflicts = new StringBuilder();
        if (BackupValidator.ContainsValidBackup(args[0], conflicts))
        {
            Console.WriteLine("Valid backup in " + args[0]);
            return 0;
        }

        Console.WriteLine("Invalid backup in " + args[0] + ":" + Environment.NewLine + conflicts);
        return 1;
    }
}
