// Replacement for the maker's Quareto.T40.Common: only the members that src/ calls.
// SystemInformation and IPAddressCalculator are stand-ins for the base station's configuration.
namespace Quareto.T40.Common
{
    using System;
    using System.IO;
    using System.Net;

    using log4net;

    /// <summary>
    /// The controllers that exchange IPC messages.
    /// </summary>
    public enum ControllerIdentity
    {
        SystemManagerControlStation,
        ControlStationMonitor
    }

    /// <summary>
    /// Logs exceptions through log4net.
    /// </summary>
    public static class ExceptionLogger
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ExceptionLogger));

        /// <summary>
        /// Logs the exception as an error.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void LogErrorException(Exception exception)
        {
            Log.Error(exception.Message, exception);
        }

        /// <summary>
        /// Logs the exception as a warning.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void LogWarningException(Exception exception)
        {
            Log.Warn(exception.Message, exception);
        }
    }

    /// <summary>
    /// The folders of the base station.
    /// </summary>
    public static class BaseStationStorageLocations
    {
        /// <summary>
        /// Gets the installation folder: the running program's base directory.
        /// </summary>
        public static DirectoryInfo T40InstallationFolder
        {
            get { return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); }
        }

        /// <summary>
        /// Gets the folder of the locally installed control station modules.
        /// </summary>
        public static DirectoryInfo ControlStationModules
        {
            get { return new DirectoryInfo(Path.Combine(T40InstallationFolder.FullName, "Modules")); }
        }
    }

    /// <summary>
    /// Stand-in for the base station's system configuration.
    /// </summary>
    public static class SystemInformation
    {
        /// <summary>
        /// Gets the number of the configured system.
        /// </summary>
        public static int ConfigurationNumber
        {
            get { return 1; }
        }
    }

    /// <summary>
    /// Stand-in for the calculation of the configured control station's address.
    /// </summary>
    public static class IPAddressCalculator
    {
        /// <summary>
        /// Gets the address of the configured control station: this machine.
        /// </summary>
        /// <returns>The loopback address.</returns>
        public static IPAddress GetIPAddressControlStation()
        {
            return IPAddress.Loopback;
        }
    }
}
