/*
 * Drives ControlStationManager and ControlStationStatusRetriever end to end against station
 * folders \\NAME in the working directory. A station's SystemManager service counts as running
 * while SystemManager.running exists in its folder, and sc.exe reads and writes that file. The
 * tests cover backup and restore, copying and erasing the Data and Software shares, the zipped
 * log, the SystemInformation file, start, stop, status, shutdown, restart and address changes. The
 * parameterless constructors act on the configured station, whose address is the loopback, which
 * is why two tests lay out \\127.0.0.1.
 */
using System;
using System.IO;
using System.Text;

using Quareto.T40.Common;
using QuaretoClassLibrary.IO.Directory;

using Xunit;

namespace ControlStationManagement.Tests
{
    public class ControlStationManagerTests : StationTest
    {
        [Fact]
        public void Backup_then_RestoreBackup_reproduce_the_station_and_leave_it_running()
        {
            string source = MakeStation("BACKUPSOURCE", false);
            Write(Path.Combine(source, "Data", "ProcessNodeTable.xml"), "<ProcessNodeTable/>");
            Write(Path.Combine(source, "Data", "Config", "a.cfg"), "cfg");
            // sc.exe is copied in as SystemManager.exe only to serve as a file with a readable
            // version. One copy goes into the station's Software share and one into the local
            // Modules folder, so the backup's version check finds matching versions.
            File.Copy("sc.exe", Path.Combine(source, "Software", "SystemManager.exe"));
            Directory.CreateDirectory(BaseStationStorageLocations.ControlStationModules.FullName);
            // The Modules folder lies in the shared base directory and may already exist from an
            // earlier test, hence the overwrite flag.
            File.Copy("sc.exe", Path.Combine(BaseStationStorageLocations.ControlStationModules.FullName, "SystemManager.exe"), true);
            string backup = Fresh("backup");

            new ControlStationManager(source).Backup(backup);

            // The station was stopped before, yet Backup leaves its service running.
            Assert.True(Runs(source));
            Assert.True(Directory.Exists(Path.Combine(backup, "Data", "EventLogBackup")));
            Assert.True(BackupValidator.ContainsValidBackup(backup, new StringBuilder()));

            string target = MakeStation("RESTORETARGET", false);
            // This stale file must be gone after the restore, because the listings of source and
            // target have to match exactly.
            Write(Path.Combine(target, "Software", "stale.txt"), "stale");
            new ControlStationManager(target).RestoreBackup(backup);

            Assert.Equal(Listing(source), Listing(target));
            Assert.Equal("cfg", File.ReadAllText(Path.Combine(target, "Data", "Config", "a.cfg")));
            Assert.True(Runs(target));
        }

        [Fact]
        public void A_failed_Backup_keeps_the_earlier_backup_and_reports_its_cause()
        {
            string station = MakeStation("NOSOFTWARE", true);
            // Without a Software share the backup cannot finish.
            Directory.Delete(Path.Combine(station, "Software"));
            string backup = Fresh("earlierbackup");
            // An earlier backup at the target path, which the failed Backup must leave untouched.
            Write(Path.Combine(backup, "earlier.txt"), "earlier");
            var manager = new ControlStationManager(station);

            var exception = Assert.Throws<ControlStationManagementException>(() => manager.Backup(backup));

            // The management exception repeats the message of the exception that caused it.
            Assert.Contains(exception.InnerException.Message, exception.Message);
            // The service was running before the failed backup and is running again afterwards.
            Assert.True(Runs(station));
            Assert.Equal(new[] { Path.DirectorySeparatorChar + "earlier.txt" }, Listing(backup));
            // Only the one folder named earlierbackup may exist, so a failed backup leaves no
            // extra folder beside it.
            Assert.Single(Directory.GetDirectories(".", "earlierbackup*"));
            Assert.Throws<ControlStationManagementException>(() => manager.Backup(string.Empty));
        }

        [Fact]
        public void QuickBackup_copies_the_shares_and_leaves_the_service_alone()
        {
            string station = MakeStation("QUICK", false);
            // A SystemManager.exe that is only text is enough for QuickBackup to copy.
            Write(Path.Combine(station, "Software", "SystemManager.exe"), "x");
            string backup = Fresh("quickbackup");

            new ControlStationManager(station).QuickBackup(backup);

            Assert.True(File.Exists(Path.Combine(backup, "Software", "SystemManager.exe")));
            Assert.True(Directory.Exists(Path.Combine(backup, "Data", "EventLogBackup")));
            // The station was stopped and stays stopped, so QuickBackup neither starts nor stops
            // the service.
            Assert.False(Runs(station));
        }

        [Fact]
        public void RetrieveFiles_EraseFiles_and_SendFiles_move_both_shares()
        {
            string station = MakeStation("FILES", true);
            Write(Path.Combine(station, "Data", "d.txt"), "d");
            Write(Path.Combine(station, "Software", "sub", "s.txt"), "s");
            var manager = new ControlStationManager(station);
            string copy = Fresh("files");

            // RetrieveFiles copies both shares, subfolders included, into the copy folder.
            // EraseFiles then empties the shares but keeps the share folders themselves.
            manager.RetrieveFiles(copy);
            manager.EraseFiles();

            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(station, "Data")));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(station, "Software")));

            // SendFiles copies the saved contents back into the emptied shares.
            manager.SendFiles(copy);

            Assert.Equal("d", File.ReadAllText(Path.Combine(station, "Data", "d.txt")));
            Assert.Equal("s", File.ReadAllText(Path.Combine(station, "Software", "sub", "s.txt")));
        }

        [Fact]
        public void RetrieveLogFile_returns_the_decompressed_log_once_it_is_available()
        {
            string station = MakeStation("LOG", true);
            string data = Path.Combine(station, "Data");
            var manager = new ControlStationManager(station);
            // Data holds no zipped log yet.
            Assert.False(manager.LogFileAvailable);

            Write(Path.Combine(data, FileManager.LogFileName), "replay");
            // Compress removes the log it packs, so Data now holds only the zip that
            // LogFileAvailable looks for.
            new FileCompressionManager(new ZipLibWrapper(), new DirectoryHelper())
                .Compress(data, FileManager.LogFileName, Path.Combine(data, FileManager.LogZipFileName));
            Assert.True(manager.LogFileAvailable);

            string log = manager.RetrieveLogFile(Fresh("log"));

            // RetrieveLogFile returns the full path of the unpacked log. The listing shows that
            // the zip is not left behind in the target.
            Assert.Equal(Path.GetFullPath(Path.Combine("log", FileManager.LogFileName)), log);
            Assert.Equal("replay", File.ReadAllText(log));
            Assert.Equal(new[] { Path.DirectorySeparatorChar + FileManager.LogFileName }, Listing("log"));
        }

        [Fact]
        public void The_SystemInformation_file_lies_in_its_share()
        {
            string station = MakeStation("SYSTEMINFORMATION", true);
            var manager = new ControlStationManager(station);

            Assert.Equal(Path.Combine(station, "SystemInformation", "SystemInformation.xml"), manager.FullSystemInformationFileName);
            Assert.False(manager.SystemInformationFileExists);
            WriteSystemInformation(station, "4", "0", "0");
            Assert.True(manager.SystemInformationFileExists);
        }

        [Fact]
        public void StopControlStation_and_StartControlStation_switch_the_configured_station()
        {
            // The parameterless manager acts on the station at the configured loopback address, so
            // it is laid out under that name.
            MakeStation("127.0.0.1", true);
            var manager = new ControlStationManager();

            manager.StopControlStation();
            Assert.False(manager.IsRunning());
            manager.StartControlStation();
            Assert.True(manager.IsRunning());
        }

        [Fact]
        public void RetrieveStatus_tells_the_state_of_the_configured_station()
        {
            string station = MakeStation("127.0.0.1", true);
            var retriever = new ControlStationStatusRetriever();

            // The status follows the station folder. With the running file present it is
            // StationAvailable, and with the file removed it is StationNotRunning. With the folder
            // itself gone the station cannot be reached, and the status is Undetermined.
            Assert.Equal(ControlStationStatus.StationAvailable, retriever.RetrieveStatus());
            File.Delete(Path.Combine(station, "SystemManager.running"));
            Assert.Equal(ControlStationStatus.StationNotRunning, retriever.RetrieveStatus());
            Directory.Delete(station, true);
            Assert.Equal(ControlStationStatus.Undetermined, retriever.RetrieveStatus());
        }

        [Theory]
        [InlineData(false, ControlStationStatus.StationNotConnected)]
        [InlineData(true, ControlStationStatus.MonitorInitializing)]
        public void RetrieveStatus_of_a_station_that_does_not_answer(bool available, ControlStationStatus expected)
        {
            // SilentStation answers the availability check as told but fails on the running state.
            // RetrieveStatus maps that to StationNotConnected when the station is unavailable and
            // MonitorInitializing when it is available.
            Assert.Equal(expected, new ControlStationStatusRetriever(new SilentStation(available)).RetrieveStatus());
        }

        /// <summary>
        /// Stations of version 3.1 run xpepm.exe and stations of version 4.0 run shutdown.exe. In
        /// every case the service ends up stopped, and exactly one command line is expected in the
        /// station's PsExec.log.
        /// </summary>
        [Theory]
        [InlineData("3", "1", false, "xpepm.exe -Shutdown")]
        [InlineData("3", "1", true, "xpepm.exe -Restart")]
        [InlineData("4", "0", false, "shutdown.exe -s -t 0")]
        [InlineData("4", "0", true, "shutdown.exe -r -t 0")]
        public void Shutdown_and_Restart_stop_the_service_and_run_the_power_management(string major, string minor, bool restart, string expected)
        {
            string station = MakeStation("POWER", true);
            WriteSystemInformation(station, major, minor, "0");
            var manager = new ControlStationManager(station);

            if (restart)
            {
                manager.Restart();
            }
            else
            {
                manager.Shutdown();
            }

            Assert.False(Runs(station));
            Assert.Equal(new[] { expected }, File.ReadAllLines(Path.Combine(station, "PsExec.log")));
        }

        [Fact]
        public void Shutdown_runs_nothing_on_a_station_at_the_default_address()
        {
            // A station at DefaultIPAddress receives no power command, not even a log line.
            string station = MakeStation(IPAddressManager.DefaultIPAddress, true);
            WriteSystemInformation(station, "4", "0", "0");

            new ControlStationManager(station).Shutdown();

            Assert.False(File.Exists(Path.Combine(station, "PsExec.log")));
        }

        [Theory]
        [InlineData("not an address")]
        [InlineData("127.0.0.2")]
        public void ChangeIPAddress_refuses_a_malformed_or_taken_address(string newIPAddress)
        {
            string station = MakeStation("IPADDRESS", true);

            Assert.Throws<ControlStationManagementException>(() => new ControlStationManager(station).ChangeIPAddress(newIPAddress));
            Assert.False(File.Exists(Path.Combine(station, "PsExec.log")));
        }

        /// <summary>
        /// A station that answers no ping, or answers one but not the running state.
        /// </summary>
        private class SilentStation : IControlStationManager
        {
            private readonly bool available;

            public SilentStation(bool available) => this.available = available;

            public string ControlStationPath { get; set; }

            /// <summary>
            /// Members that RetrieveStatus is not expected to touch throw NotSupportedException, so
            /// any use of them fails the test.
            /// </summary>
            public string DefaultIPAddress => throw new NotSupportedException();

            public string FullSystemInformationFileName => throw new NotSupportedException();

            public bool SystemInformationFileExists => throw new NotSupportedException();

            public bool IsAvailable() => this.available;

            /// <summary>
            /// This always throws, so the status must come from IsAvailable alone.
            /// </summary>
            public bool IsRunning() => throw new InvalidOperationException("No answer.");

            public void Backup(string targetDirectory) => throw new NotSupportedException();

            public void QuickBackup(string targetDirectory) => throw new NotSupportedException();

            public void RestoreBackup(string sourceDirectory) => throw new NotSupportedException();

            public void ChangeIPAddress(string newIPAddress) => throw new NotSupportedException();

            public void StartControlStation() => throw new NotSupportedException();

            public void StopControlStation() => throw new NotSupportedException();

            public void RetrieveFiles(string targetDirectory) => throw new NotSupportedException();

            public void SendFiles(string sourceDirectory) => throw new NotSupportedException();

            public void EraseFiles() => throw new NotSupportedException();
        }
    }
}
