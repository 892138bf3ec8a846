namespace ControlStationManagement
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;

    using ControlStationManagement.Properties;

    using QuaretoClassLibrary.IO.Directory;

    /// <summary>
    /// The event log manager.
    /// </summary>
    public class EventLogManager : IEventLogManager
    {
        /// <summary>
        /// The event log directory name.
        /// </summary>
        private const string EventLogDirectoryName = "EventLogBackup";

        /// <summary>
        /// Construct the directory where the eventlogs for the controlstation
        /// are stored.
        /// </summary>
        /// <param name="rootPath">The root path of the controlstation.</param>
        public static string ConstructEventLogPath(string rootPath)
        {
            // The data share path of the station is the root for the backup folder, so event logs
            // land beside the station's data files.
            string localRootPath = ControlStationFileShares.RetrieveSharePath(rootPath, ShareType.Data);
            return Path.Combine(localRootPath, EventLogDirectoryName);
        }

        /// <summary>
        /// The backup.
        /// </summary>
        /// <param name="controlStationPath">
        /// The control station path.
        /// </param>
        public void Backup(string controlStationPath)
        {
            this.Backup(controlStationPath, ConstructEventLogPath(controlStationPath));
        }

        /// <summary>
        /// Backup eventlogs to a target directory.
        /// </summary>
        /// <param name="controlStationPath">
        /// The controlStationPath, in a format as: "\\COMPUTERNAME" or "COMPUTERNAME".
        /// </param>
        /// <param name="targetPath">
        /// The target directory.
        /// </param>
        /// <exception cref="ControlStationManagementException">When certain exception have been catched.</exception>
        public void Backup(string controlStationPath, string targetPath)
        {
            // A missing station path is reported with the library's own exception, while a missing
            // target is a plain argument error.
            if (string.IsNullOrEmpty(controlStationPath))
            {
                throw new ControlStationManagementException(Untranslated.ControlStationPathIsEmpty);
            }

            if (string.IsNullOrEmpty(targetPath))
            {
                throw new ArgumentNullException("targetPath");
            }

            var directoryHelper = new DirectoryHelper();
            // An existing target is emptied rather than recreated, so stale .evt files from an
            // earlier run never mix with this backup.
            if (Directory.Exists(targetPath))
            {
                directoryHelper.DeleteDirectoryContents(targetPath);
            }
            else
            {
                directoryHelper.CreateDirectory(targetPath);
            }

            // EventLog.GetEventLogs expects a bare machine name, so a leading double backslash is
            // removed; "\\STATION1" becomes "STATION1".
            string computerName = controlStationPath.Replace("\\\\", string.Empty);

            // Retrieve a list of remote eventlogs within the machine
            EventLog[] eventLogs = EventLog.GetEventLogs(computerName);

            // Within a loop process each eventlog backup
            foreach (EventLog currentEventLog in eventLogs)
            {
                // The logs named "Parameters" and "State" are skipped and never backed up.
                if (currentEventLog.Log != "Parameters" && currentEventLog.Log != "State")
                {
                    try
                    {
                        // The first log that fails aborts the whole loop; logs after it are not
                        // backed up and are not disposed here.
                        BackupEventLog(controlStationPath, targetPath, currentEventLog);
                    }
                    catch (Exception ex)
                    {
                        string exceptionMessage = string.Format(
                            CultureInfo.InvariantCulture, Untranslated.BackupEventLogExceptionMessage, currentEventLog.Log);

                        throw new ControlStationManagementException(exceptionMessage, ex);
                    }
                    finally
                    {
                        // Each processed log is disposed even when its backup throws.
                        currentEventLog.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Backup a specific eventlog to a target file.
        /// </summary>
        /// <param name="controlStationPath">The controlstationpath.</param>
        /// <param name="targetPath">The target path.</param>
        /// <param name="currentEventLog">The specific eventlog.</param>
        /// <exception cref="Win32Exception">
        /// Throws this exception when a win32 error code occurs.
        /// </exception>
        private static void BackupEventLog(string controlStationPath, string targetPath, EventLog currentEventLog)
        {
            // Within the loop a backup can also be made for each individual eventlog
            IntPtr eventLogHandle = UnsafeNativeMethods.OpenEventLog(controlStationPath, currentEventLog.Log);
            // The last Win32 error must be read straight after OpenEventLog, before any other call
            // can overwrite it.
            int win32ErrorCode = Marshal.GetLastWin32Error();

            // When this error is encountered the eventlog exist, but is corrupted.
            // Continuing with this eventlog will cause an exception within retrieving the EntryCollection
            if (win32ErrorCode == 0x6E4)
            {
                // This error code means the log exists but is corrupt; it is skipped silently so
                // the remaining logs can still be backed up. A handle that was opened is closed first.
                if (eventLogHandle != IntPtr.Zero)
                {
                    UnsafeNativeMethods.CloseEventLog(eventLogHandle);
                }

                return;
            }

            // Concatenate target path and eventlog name
            string backupFileName = currentEventLog.Log + ".evt";
            string backupFilePath = Path.Combine(targetPath, backupFileName);

            // A zero handle means the open failed, which falls through to the Win32Exception in
            // the else branch.
            if (eventLogHandle != IntPtr.Zero)
            {
                try
                {
                    if (UnsafeNativeMethods.BackupEventLog(eventLogHandle, backupFilePath) == false)
                    {
                        win32ErrorCode = Marshal.GetLastWin32Error();
                        throw new Win32Exception(win32ErrorCode);
                    }
                }
                finally
                {
                    // The handle is closed even when the backup call fails; a failing close throws
                    // and then replaces any exception from the backup.
                    if (!UnsafeNativeMethods.CloseEventLog(eventLogHandle))
                    {
                        throw new Win32Exception();
                    }
                }

                // The backup file may appear with a delay, so the loop polls once a second for up
                // to about six seconds and then gives up without error.
                int tryCount = 0;

                // wait until the file exists or till the max waittime is reached
                while (File.Exists(backupFilePath) == false)
                {
                    Thread.Sleep(1000);

                    tryCount++;
                    if (tryCount > 5)
                    {
                        return;
                    }
                }
            }
            else
            {
                throw new Win32Exception();
            }
        }
    }
}
