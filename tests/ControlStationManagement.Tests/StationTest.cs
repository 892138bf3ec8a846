using System;
using System.IO;
using System.Linq;

using Xunit;

// The tests share the working directory and the stand-in stations in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ControlStationManagement.Tests
{
    /// <summary>
    /// Base of the tests: they run in the tests' base directory, where sc.exe lies and the stand-in
    /// stations \\NAME are made.
    /// </summary>
    public abstract class StationTest
    {
        protected StationTest()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Lays out a new stand-in station \\name with empty shares.
        /// </summary>
        protected static string MakeStation(string name, bool running)
        {
            string station = Fresh("\\\\" + name);
            foreach (ShareType share in Enum.GetValues(typeof(ShareType)))
            {
                Directory.CreateDirectory(ControlStationFileShares.RetrieveSharePath(station, share));
            }

            if (running)
            {
                File.WriteAllText(Path.Combine(station, "SystemManager.running"), string.Empty);
            }

            return station;
        }

        protected static bool Runs(string station) => File.Exists(Path.Combine(station, "SystemManager.running"));

        protected static void WriteSystemInformation(string station, string major, string minor, string build) =>
            File.WriteAllText(
                Path.Combine(station, "SystemInformation", "SystemInformation.xml"),
                $"<SystemInformation><version><Major>{major}</Major><Minor>{minor}</Minor><Revision>0</Revision><Build>{build}</Build></version></SystemInformation>");

        /// <summary>
        /// Removes the directory, so that the test starts without it.
        /// </summary>
        protected static string Fresh(string directory)
        {
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }

            return directory;
        }

        protected static string[] Listing(string directory) =>
            Directory.GetFileSystemEntries(directory, "*", SearchOption.AllDirectories)
                .Select(entry => entry.Substring(directory.Length)).OrderBy(entry => entry).ToArray();

        protected static void Write(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }
    }
}
