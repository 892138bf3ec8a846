namespace ControlStationManagement
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The advapi32 event log functions.
    /// </summary>
    internal static class UnsafeNativeMethods
    {
        /// <summary>
        /// Opens an event log on a machine.
        /// </summary>
        /// <param name="uncServerName">The machine, as "\\COMPUTERNAME"; null for this machine.</param>
        /// <param name="sourceName">The name of the event log.</param>
        /// <returns>A handle to the event log, or IntPtr.Zero.</returns>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr OpenEventLog(string uncServerName, string sourceName);

        /// <summary>
        /// Saves an event log to a backup file.
        /// </summary>
        /// <param name="eventLog">The handle of the event log.</param>
        /// <param name="backupFileName">The backup file, relative to the machine of the event log.</param>
        /// <returns>True on success.</returns>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool BackupEventLog(IntPtr eventLog, string backupFileName);

        /// <summary>
        /// Closes an event log handle.
        /// </summary>
        /// <param name="eventLog">The handle of the event log.</param>
        /// <returns>True on success.</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CloseEventLog(IntPtr eventLog);
    }
}
