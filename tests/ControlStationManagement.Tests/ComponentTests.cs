/*
 * Tests the components behind the station manager one at a time, against folders laid out in the
 * working directory: the backup validator, the event-log backup, zip compression, share paths, the
 * SystemInformation version check, the service agent and power management. Each test first clears
 * its folders through Fresh, so a leftover from an earlier run cannot make it pass.
 */
using System;
using System.IO;
using System.Text;

using QuaretoClassLibrary.IO.Directory;

using Xunit;

namespace ControlStationManagement.Tests
{
    public class ComponentTests : StationTest
    {
        [Fact]
        public void RequiredFileValidation_lists_every_missing_file()
        {
            // Fresh only deletes, and the folder is created on the next line, so the backup exists
            // but holds none of the required files.
            string backup = Fresh("emptybackup");
            Directory.CreateDirectory(backup);
            var conflicts = new StringBuilder();

            Assert.False(BackupValidator.RequiredFileValidation(backup, conflicts));
            // The validator writes one line for each missing file. An empty backup yields exactly
            // two lines, and RemoveEmptyEntries drops the empty piece after the trailing line
            // break.
            Assert.Equal(2, conflicts.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length);
            // A backup folder that does not exist at all is not reported as a conflict; it fails
            // with an exception.
            Assert.Throws<ControlStationManagementException>(() => BackupValidator.ContainsValidBackup("missingbackup", conflicts));
        }

        [Fact]
        public void VersionValidation_finds_a_conflicting_version_and_a_file_that_the_modules_lack()
        {
            string modules = Fresh("modules");
            string backup = Fresh("versionbackup");
            Directory.CreateDirectory(modules);
            Directory.CreateDirectory(Path.Combine(backup, "Software"));
            // The two library assemblies are used only as files whose versions the test expects to
            // differ, both named Module.dll. One sits in the modules folder and the other in the
            // backup's Software folder.
            File.Copy("log4net.dll", Path.Combine(modules, "Module.dll"));
            File.Copy("ICSharpCode.SharpZipLib.dll", Path.Combine(backup, "Software", "Module.dll"));
            // Unknown.dll has no counterpart among the modules, which produces the "Could not find
            // the file" line.
            File.Copy("log4net.dll", Path.Combine(backup, "Software", "Unknown.dll"));
            Directory.CreateDirectory(Path.Combine(backup, "Data"));
            File.Copy("ICSharpCode.SharpZipLib.dll", Path.Combine(backup, "Data", "Module.dll"));
            var conflicts = new StringBuilder();

            // The test checks only that both kinds of conflict appear, not how many lines were
            // written.
            Assert.False(BackupValidator.VersionValidation(modules, backup, conflicts));
            Assert.Contains("Version conflict detected", conflicts.ToString());
            Assert.Contains("Could not find the file", conflicts.ToString());
        }

        [Fact]
        public void EventLogManager_Backup_empties_a_stale_target()
        {
            string station = MakeStation("EVENTLOG", true);
            string target = EventLogManager.ConstructEventLogPath(station);
            // This file is left over in the event-log target, and Backup must clear it. The test
            // writes no event logs, so the target ends up empty.
            Write(Path.Combine(target, "stale.evt"), "stale");

            new EventLogManager().Backup(station);

            Assert.Empty(Directory.GetFileSystemEntries(target));
            // This overload takes an explicit target. The name is relative, so it resolves against
            // the working directory.
            new EventLogManager().Backup(station, Fresh("eventlogs"));
            Assert.True(Directory.Exists("eventlogs"));
        }

        [Fact]
        public void Compress_then_Decompress_give_back_the_matching_files()
        {
            string source = Fresh("zipsource");
            string target = Fresh("ziptarget");
            Write(Path.Combine(source, "a.xml"), "a");
            Write(Path.Combine(source, "b.xml"), "b");
            Write(Path.Combine(source, "c.txt"), "c");
            Directory.CreateDirectory(target);
            var manager = new FileCompressionManager(new ZipLibWrapper(), new DirectoryHelper());

            // Compress packs only the files that match the pattern. As the later listing shows, it
            // also removes them from the source, which leaves only c.txt there.
            manager.Compress(source, "*.xml", Path.Combine(target, "files.zip"));
            // The archive is unpacked into the folder that holds it. Afterwards only a.xml and
            // b.xml are listed, so files.zip itself is gone.
            manager.Decompress(Path.Combine(target, "files.zip"), target);

            // Listing returns paths relative to the folder, sorted, each starting with the
            // separator.
            Assert.Equal(new[] { Path.DirectorySeparatorChar + "c.txt" }, Listing(source));
            Assert.Equal(new[] { Path.DirectorySeparatorChar + "a.xml", Path.DirectorySeparatorChar + "b.xml" }, Listing(target));
            Assert.Equal("b", File.ReadAllText(Path.Combine(target, "b.xml")));
        }

        [Fact]
        public void Compress_and_Decompress_refuse_what_they_cannot_use()
        {
            var manager = new FileCompressionManager(new ZipLibWrapper(), new DirectoryHelper());

            // Each unusable argument is refused with its own exception type: an empty path, a null
            // pattern, a null zip name, a missing zip and a missing target folder.
            Assert.Throws<ArgumentException>(() => manager.Compress(string.Empty, "*.xml", "a.zip"));
            Assert.Throws<ArgumentException>(() => manager.Compress(".", null, "a.zip"));
            Assert.Throws<ArgumentNullException>(() => manager.Compress(".", "*.xml", null));
            Assert.Throws<ArgumentException>(() => manager.Decompress(string.Empty, "."));
            Assert.Throws<ArgumentException>(() => manager.Decompress("a.zip", null));
            Assert.Throws<FileNotFoundException>(() => manager.Decompress("missing.zip", "."));
            // ControlStationManagement.dll is used only as a file known to exist in the working
            // directory, so the failure can only come from the missing target folder.
            Assert.Throws<DirectoryNotFoundException>(() => manager.Decompress("ControlStationManagement.dll", "missingdirectory"));
        }

        [Fact]
        public void RetrieveSharePath_refuses_an_empty_path_and_an_invalid_share()
        {
            // An empty station path is a management error, while a share value outside the enum,
            // here 3, is an argument error.
            Assert.Throws<ControlStationManagementException>(() => ControlStationFileShares.RetrieveSharePath(string.Empty, ShareType.Data));
            Assert.Throws<ArgumentException>(() => ControlStationFileShares.RetrieveSharePath("\\\\STATION", (ShareType)3));
        }

        /// <summary>
        /// According to the data, major version 4 or version 2.0.2 counts as Wes7 and 3.1.0 does
        /// not. The file always holds revision 0, so the expected Version is major.minor.build.0.
        /// </summary>
        [Theory]
        [InlineData("4", "0", "0", true)]
        [InlineData("2", "0", "2", true)]
        [InlineData("3", "1", "0", false)]
        public void IsWes7Station_follows_the_version_of_the_SystemInformation_file(string major, string minor, string build, bool wes7)
        {
            string station = MakeStation("VERSION", true);
            WriteSystemInformation(station, major, minor, build);
            var manager = new SystemInformationManager();

            Assert.Equal(new Version($"{major}.{minor}.{build}.0"), manager.GetVersion(station));
            Assert.Equal(wes7, manager.IsWes7Station(station));
        }

        [Fact]
        public void SystemInformationManager_without_the_file()
        {
            string station = MakeStation("NOVERSION", true);
            var manager = new SystemInformationManager();

            Assert.False(manager.FileExists(station));
            // Without SystemInformation.xml the Wes7 check cannot decide, so it throws instead of
            // returning false. A null station path is refused the same way.
            Assert.Throws<ControlStationManagementException>(() => manager.IsWes7Station(station));
            Assert.Throws<ControlStationManagementException>(() => manager.GetFullFileName(null));
        }

        [Fact]
        public void SystemManagerAgent_reports_a_station_that_it_cannot_reach()
        {
            // Fresh removes any folder named \\UNREACHABLE, so the station cannot be found.
            Fresh("\\\\UNREACHABLE");

            Assert.Throws<ControlStationManagementException>(() => new SystemManagerAgent().Stop("\\\\UNREACHABLE"));
        }

        [Fact]
        public void PowerManagement_reports_a_missing_machine_and_a_failing_program()
        {
            Fresh("\\\\UNREACHABLE");

            // Two backslashes alone name no machine.
            Assert.Throws<ArgumentException>(() => new XpePowerManagement("\\\\"));
            var exception = Assert.Throws<ExternalProgramException>(() => new Wes7PowerManagement("\\\\UNREACHABLE").Restart());
            // The outer exception carries a fixed message and wraps a second
            // ExternalProgramException that holds the program's own failure.
            Assert.Equal("The specified power management application has failed to restart.", exception.Message);
            Assert.IsType<ExternalProgramException>(exception.InnerException);
        }
    }
}
