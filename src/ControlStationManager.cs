namespace ControlStationManagement
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Reflection;

    using ControlStationManagement.Properties;

    using QuaretoClassLibrary.Diagnostics.Error;
    using QuaretoClassLibrary.IO.Directory;
    using QuaretoClassLibrary.Security.Principal.WindowsIdentity;

    using Quareto.T40.Common;
    using Quareto.T40.Ipc;
    using Quareto.T40.Ipc.Messages;

    using Diagnostics = System.Diagnostics;

    using log4net;
    using System.Security.Principal;

    /// <summary>
    /// The control station manager.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ControlStationManager : IControlStationManager
    {
        /// <summary>
        /// The default ping timeout.
        /// </summary>
        private const int PingTimeOut = 50;

        /// <summary>
        /// The user name used for impersonation on the controlstation.
        /// </summary>
        private const string ImpersonationUserName = "stationuser";

        /// <summary>
        /// The password used for impersonation on the controlstation.
        /// </summary>
        private const string ImpersonationPassword = "<password>";

        #region Fields

        /// <summary>
        /// The control station path.
        /// </summary>
        private string controlStationPath;

        /// <summary>
        /// The event log manager.
        /// </summary>
        private IEventLogManager eventLogManager;

        /// <summary>
        /// The system manager agent.
        /// </summary>
        private ISystemManagerAgent systemManagerAgent;

        /// <summary>
        /// The file manager.
        /// </summary>
        private IFileManager fileManager;

        private IIPAddressManager iPAddressManager;
        private ISystemInformationManager systemInformationManager;

        /// <summary>
        /// Log4net logger named after this class.
        /// </summary>
        private readonly ILog mylog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DirectoryHelper directoryHelper;
        private Interface.PowerManagement xpePowerManagement;
        private Interface.PowerManagement wes7PowerManagement;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlStationManager"/> class, uses a default
        /// controlstation path as controlstationpath.
        /// </summary>
        public ControlStationManager()
        {
            this.ControlStationPath = IPAddressCalculator.GetIPAddressControlStation().ToString();
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlStationManager"/> class.
        /// </summary>
        /// <param name="controlStationPath">The controlstation path.</param>
        public ControlStationManager(string controlStationPath)
        {
            this.ControlStationPath = controlStationPath;
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlStationManager"/> class.
        /// </summary>
        /// <param name="eventLogManager">
        /// The event log manager.
        /// </param>
        /// <param name="systemManagerAgent">
        /// The system manager agent.
        /// </param>
        /// <param name="fileManager">
        /// The file manager.
        /// </param>
        /// <param name="iPAddressManager">The IPaddress manager.</param>
        /// <param name="systemInformationManager">The system information manager.</param>
        public ControlStationManager(
            IEventLogManager eventLogManager,
            ISystemManagerAgent systemManagerAgent,
            IFileManager fileManager,
            IIPAddressManager iPAddressManager,
            ISystemInformationManager systemInformationManager)
        {
            // This constructor injects the managers for testing; directoryHelper and the power
            // management objects stay null, so Backup, QuickBackup, Shutdown and Restart cannot be
            // used on an instance built this way.
            this.eventLogManager = eventLogManager;
            this.systemManagerAgent = systemManagerAgent;
            this.fileManager = fileManager;
            this.iPAddressManager = iPAddressManager;
            this.systemInformationManager = systemInformationManager;
        }

        private void Initialize()
        {
            this.eventLogManager = new EventLogManager();
            this.systemManagerAgent = new SystemManagerAgent();
            this.directoryHelper = new DirectoryHelper();
            // The file manager receives the already normalised path, so ControlStationPath must be
            // set before Initialize is called.
            this.fileManager = new FileManager(this.ControlStationPath, this.directoryHelper, new FileCompressionManager(new ZipLibWrapper(), this.directoryHelper));
            this.iPAddressManager = new IPAddressManager();
            this.systemInformationManager = new SystemInformationManager();
            // Both power managers are created up front; GetIrsType decides later which one is
            // used.
            xpePowerManagement = new XpePowerManagement(controlStationPath);
            wes7PowerManagement = new Wes7PowerManagement(controlStationPath);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the controlstation path.
        /// </summary>
        public string ControlStationPath
        {
            get
            {
                return this.controlStationPath;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value", Untranslated.CannotSetANullOrEmptyPath);
                }

                // Any value is stored with a leading double backslash, so "STATION1" and
                // "\\STATION1" give the same path; null or empty input throws.
                this.controlStationPath = value.StartsWith("\\\\") ? value : "\\\\" + value;
            }
        }

        /// <summary>
        /// Gets the default IP address.
        /// </summary>
        public string DefaultIPAddress
        {
            get
            {
                return IPAddressManager.DefaultIPAddress;
            }
        }

        /// <summary>
        /// Gets the full name of the system information file.
        /// </summary>
        public string FullSystemInformationFileName
        {
            get
            {
                return this.systemInformationManager.GetFullFileName(this.controlStationPath);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the system information file exists.
        /// </summary>
        public bool SystemInformationFileExists
        {
            get
            {
                try
                {
                    return this.ValidateSystemInformationFileExistence();
                }
                catch (Exception exception)
                {
                    string message =
                        string.Format(
                            CultureInfo.CurrentCulture,
                            Untranslated.AnErrorOccurredWhileDeterminingIfTheSystemInformationFileExists,
                            ImpersonationUserName,
                            ExceptionHelper.GetFullExceptionMessage(exception));

                    throw new ControlStationManagementException(message, exception);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the log file is available.
        /// </summary>
        public bool LogFileAvailable
        {
            get
            {
                try
                {
                    // The log file check runs as the station user because the shares are protected
                    // by their ACLs.
                    using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                    {
                        return this.fileManager.LogFileAvailable;
                    }
                }
                catch (Exception exception)
                {
                    string message =
                        string.Format(
                            CultureInfo.CurrentCulture,
                            Untranslated.AnErrorOccurredWhileDeterminingIfTheLogFileExistsThisMethodIsExecutedWithImpersonationOfUser01,
                            ImpersonationUserName,
                            ExceptionHelper.GetFullExceptionMessage(exception));

                    throw new ControlStationManagementException(message, exception);
                }
            }
        }

        #endregion

        #region Implemented Interfaces

        #region IControlStationManager

        /// <summary>
        /// The backup controlstation.
        /// </summary>
        /// <param name="targetDirectory">
        /// The target directory.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The general exception is later rethrown as innerexception.")]
        public void Backup(string targetDirectory)
        {
            // construct a new backupdirectoy
            var backupDirectory = new BackupDirectory(targetDirectory);

            // Any failure rolls the backup directory back and is rethrown wrapped; a station stopped
            // for the copy is started again first.
            try
            {
                string dataBackupPath;

                // use impersonation because of security restrictions within the file acl's from the controlstation.
                using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                {
                    // first of all remove eventual remaining data in the desired backup directory
                    dataBackupPath = backupDirectory.Start();
                    // The backup folder is cleared before copying, so a previous partial backup
                    // cannot mix with the new one.
                    directoryHelper.DeleteDirectoryContents(dataBackupPath);

                    // stop the controlstation to unlock the files for copy
                    this.systemManagerAgent.Stop(this.controlStationPath);

                    try
                    {
                        // backup the eventlogs from the controlstation
                        this.eventLogManager.Backup(this.controlStationPath);

                        // retrieve data from controlstation
                        this.RetrieveFilesFromControlStation(dataBackupPath);
                    }
                    finally
                    {
                        // The service is restarted only after both event logs and files are copied,
                        // so no file is locked or changing during the copy; a failed copy restarts it too.
                        this.systemManagerAgent.Start(this.controlStationPath);
                    }

                    // Commit is the last step, so a backup is only kept once every step has
                    // succeeded.
                    backupDirectory.Commit();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    backupDirectory.Rollback();
                }
                catch (Exception exception)
                {
                    // A failing rollback is only logged, so the original exception stays the one
                    // reported to the caller.
                    ExceptionLogger.LogErrorException(exception);
                }

                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileBackingUpTheControlStationSoftware,
                        ExceptionHelper.GetFullExceptionMessage(ex)),
                    ex);
            }
        }

        /// <summary>
        /// Backs up the controlstation in a quickway.
        /// </summary>
        /// <param name="targetDirectory">The target directory.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The general exception is later rethrown as innerexception.")]
        public void QuickBackup(string targetDirectory)
        {
            // construct a new backupdirectory
            var backupDirectory = new BackupDirectory(targetDirectory);

            // Unlike Backup, this runs without stopping the service and without impersonation, so
            // locked or protected files can make it fail.
            try
            {
                // first of all remove eventual remaining data in the desired backup directory
                var dataBackupPath = backupDirectory.Start();
                this.directoryHelper.DeleteDirectoryContents(dataBackupPath);

                // backup the eventlogs from the controlstation
                this.eventLogManager.Backup(this.controlStationPath);

                // retrieve data from controlstation
                this.RetrieveFilesFromControlStation(dataBackupPath);

                // As in Backup, the directory is committed only after all copying has succeeded.
                backupDirectory.Commit();
            }
            catch (Exception ex)
            {
                try
                {
                    backupDirectory.Rollback();
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogErrorException(exception);
                }

                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileQuickBackingUpTheControlStationSoftware,
                        ExceptionHelper.GetFullExceptionMessage(ex)),
                    ex);
            }
        }

        /// <summary>
        /// Restores the backup of the controlstation.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        public void RestoreBackup(string sourceDirectory)
        {
            // The service stays stopped while the shares are erased and refilled; on failure it is
            // not started again.
            try
            {
                using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                {
                    // stop the controlstation to unlock the files for copy
                    this.systemManagerAgent.Stop(this.controlStationPath);

                    // Both shares are erased before sending, so the station ends with only the
                    // files from the source directory.
                    this.EraseFilesOnControlStation();

                    this.SendFilesToControlStation(sourceDirectory);

                    this.systemManagerAgent.Start(this.controlStationPath);
                }
            }
            catch (Exception exception)
            {
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileRestoringTheControlStationSoftware,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        /// <summary>
        /// Changes the IP address.
        /// </summary>
        /// <param name="newIPAddress">The new IP address.</param>
        public void ChangeIPAddress(string newIPAddress)
        {
            try
            {
                // Parse throws on malformed input, which is wrapped like every other failure here.
                var ipAddress = IPAddress.Parse(newIPAddress);

                this.iPAddressManager.ChangeIPAddress(
                    this.controlStationPath, ImpersonationUserName, ImpersonationPassword, ipAddress);
            }
            catch (Exception exception)
            {
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileChangingTheIPAddress,
                        ImpersonationUserName,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        private string buildServiceArguments(string cmd, string args, string userName)
        {
            // Embedded double quotes in args are escaped so the whole value stays one quoted
            // argument; for example args a"b becomes ARGS="a\"b".
            string retVal = "CMD=" + cmd + " ARGS=\"" + args.Replace("\"", "\\\"") + "\" BUILDIN_CMD=1";
            // The user name is appended only when it is not empty; a null user name also passes
            // this test. Its password goes over standard input, which no process listing shows.
            if (userName != "")
                retVal += " ADMIN_USER=" + userName;
            return retVal;
        }

        /// <summary>
        /// Starts the control station.
        /// </summary>
        public void StartControlStation()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                // Version 6.2 and later take the external process path; older systems call the
                // agent under impersonation instead.
                if (os.Version.Major > 6 || (os.Version.Major == 6 && os.Version.Minor >= 2))
                {
                    using (Diagnostics.Process process = new Diagnostics.Process())
                    {
                        mylog.InfoFormat("W10 StartControlStation: user [{0}]",WindowsIdentity.GetCurrent().Name);
                        process.StartInfo.FileName = Path.Combine(BaseStationStorageLocations.T40InstallationFolder.FullName, "ProcessRunner.exe");
                        process.StartInfo.Arguments = buildServiceArguments("START_SERVICE", "SERVICE_NAME=SystemManager SERVICE_ADDRESS=" + this.controlStationPath, ImpersonationUserName);
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardInput = true;
                        process.Start();
                        process.StandardInput.WriteLine(ImpersonationPassword);
                        process.StandardInput.Close();
                        // The call blocks until ProcessRunner exits; its exit code is not checked,
                        // so a failed start is not reported.
                        process.WaitForExit();
                    }
                }
                else
                {
                    using(new Impersonation(ImpersonationUserName, ImpersonationPassword))
                    {
                        this.systemManagerAgent.Start(this.controlStationPath);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileStartingTheSystemManagerServiceOnTheControlStation,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        /// <summary>
        /// Stops the control station.
        /// </summary>
        public void StopControlStation()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Version.Major > 6 || (os.Version.Major == 6 && os.Version.Minor >= 2))
                {
                    using (Diagnostics.Process process = new Diagnostics.Process())
                    {
                        mylog.InfoFormat("W10 StopControlStation: user [{0}]", WindowsIdentity.GetCurrent().Name);
                        process.StartInfo.FileName = Path.Combine(BaseStationStorageLocations.T40InstallationFolder.FullName, "ProcessRunner.exe");
                        mylog.InfoFormat("W10 StopControlStation: file name [{0}]", process.StartInfo.FileName);
                        process.StartInfo.Arguments = buildServiceArguments("STOP_SERVICE", "SERVICE_NAME=SystemManager SERVICE_ADDRESS=" + this.controlStationPath, ImpersonationUserName);
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardInput = true;
                        process.Start();
                        process.StandardInput.WriteLine(ImpersonationPassword);
                        process.StandardInput.Close();
                        // As for start, the exit code of ProcessRunner is not checked here.
                        process.WaitForExit();
                    }
                }
                else
                {
                    using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                    {
                        mylog.InfoFormat("StopControlStation: user [{0}]",WindowsIdentity.GetCurrent().Name);
                        this.systemManagerAgent.Stop(this.controlStationPath);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileStoppingTheSystemManagerServiceOnTheControlStation,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        /// <summary>
        /// The is available.
        /// </summary>
        /// <returns>
        /// A boolean indicating if the controlstation is available.
        /// </returns>
        public bool IsAvailable()
        {
            try
            {
                using (var ping = new Ping())
                {
                    // Ping needs a bare host name, so the leading double backslash is stripped;
                    // the timeout is 50 milliseconds.
                    PingReply reply = ping.Send(this.controlStationPath.Replace("\\\\", string.Empty), PingTimeOut);

                    if (reply.Status == IPStatus.Success)
                    {
                        return true;
                    }
                }

                // Any non-success reply, including a timeout, counts as unavailable.
                return false;
            }
            catch (Exception)
            {
                // A general exception is caught within this block because of several number of execeptions can be throwned.
                return false;
            }
        }

        /// <summary>
        /// The is running.
        /// </summary>
        /// <returns>
        /// A boolean indicating if the controlstation is running.
        /// </returns>
        /// <exception cref="DeterminingRunningStatusException">
        /// Throws a DeterminingRunningStatus exception when the process status cannot be determined.
        /// </exception>
        public bool IsRunning()
        {
            try
            {
                // The query goes through the IPC channel for the configured system, not through
                // controlStationPath.
                var communicator = new Communicator(SystemInformation.ConfigurationNumber);                
                var requestMessage = new ProcessStatus(
                    ControllerIdentity.SystemManagerControlStation, ControllerIdentity.ControlStationMonitor);
                MessageBase message = communicator.Transact(requestMessage);

                // No reply is treated as not running rather than as an error.
                if (message == null)
                {
                    return false;
                }

                var result = (ProcessStatus)message;
                // Status is a flag set; only the Running bit decides the result, other bits are
                // ignored.
                return (result.Status & ProcessState.Running) == ProcessState.Running;
            }
            catch (HostUnavailableException)
            {
                // An unreachable host and communication faults become
                // DeterminingRunningStatusException so callers can tell "unknown" apart from
                // "stopped".
                throw new DeterminingRunningStatusException();
            }
            catch (CommunicationException ex)
            {
                ExceptionLogger.LogWarningException(ex);
                throw new DeterminingRunningStatusException();
            }
            catch (Exception exception)
            {
                string message = string.Format(
                            CultureInfo.CurrentCulture,
                            Untranslated.AnErrorOccurredWhileDeterminingIfTheControlStationIsRunning,
                            ImpersonationUserName,
                            ExceptionHelper.GetFullExceptionMessage(exception));

                throw new ControlStationManagementException(message, exception);
            }
        }

        /// <summary>
        /// Retrieves the files from this controlstation.
        /// </summary>
        /// <param name="targetDirectory">The target directory.</param>
        public void RetrieveFiles(string targetDirectory)
        {
            try
            {
                using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                {
                    this.RetrieveFilesFromControlStation(targetDirectory);
                }
            }
            catch (Exception exception)
            {
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileRetrievingTheFilesFromTheControlStation,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        /// <summary>
        /// Sends the files to this controlstation.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        public void SendFiles(string sourceDirectory)
        {
            try
            {
                using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                {
                    this.SendFilesToControlStation(sourceDirectory);
                }
            }
            catch (Exception exception)
            {
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileSendingTheFilesToTheControlStation,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        /// <summary>
        /// Erases the files.
        /// </summary>
        public void EraseFiles()
        {
            try
            {
                using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                {
                    this.EraseFilesOnControlStation();
                }
            }
            catch (Exception exception)
            {
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileErasingTheFilesOnTheControlStation,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        /// <summary>
        /// Retrieves the log file.
        /// </summary>
        /// <param name="targetDirectory">The target directory.</param>
        /// <returns>A full path to the local retrieved log file.</returns>
        public string RetrieveLogFile(string targetDirectory)
        {
            try
            {
                using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
                {
                    return this.fileManager.RetrieveLogFile(targetDirectory);
                }
            }
            catch (Exception exception)
            {
                string message =
                        string.Format(
                            CultureInfo.CurrentCulture,
                            Untranslated.AnErrorOccurredWhileRetrievingTheLogFileThisMethodIsExecutedWithImpersonationOfUser01,
                            ImpersonationUserName,
                            ExceptionHelper.GetFullExceptionMessage(exception));

                throw new ControlStationManagementException(message, exception);
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The validate presence of the system Information file.
        /// </summary>
        /// <returns>
        /// A boolean indicating if the file could be found.
        /// </returns>
        private bool ValidateSystemInformationFileExistence()
        {
            // Impersonation is important here because of the authorisation 
            using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
            {
                // The file check must run as the station user because of the share permissions.
                return this.systemInformationManager.FileExists(this.controlStationPath);
            }
        }

        /// <summary>
        /// Erases the files on this controlstation.
        /// </summary>
        private void EraseFilesOnControlStation()
        {
            // first erase the data share
            this.fileManager.Erase(ShareType.Data);

            // after that the software share
            this.fileManager.Erase(ShareType.Software);
        }

        /// <summary>
        /// Sends files to the controlstation.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        private void SendFilesToControlStation(string sourceDirectory)
        {
            // first send the data to the data share
            this.fileManager.Send(sourceDirectory, ShareType.Data);

            // after that send the software to the software share
            this.fileManager.Send(sourceDirectory, ShareType.Software);
        }

        /// <summary>
        /// Retrieves the files.
        /// </summary>
        /// <param name="targetDirectory">
        /// The target Directory.
        /// </param>
        private void RetrieveFilesFromControlStation(string targetDirectory)
        {
            // first retrieve data files from share
            this.fileManager.Retrieve(targetDirectory, ShareType.Data);

            // after that retrieve the software files from share
            this.fileManager.Retrieve(targetDirectory, ShareType.Software);
        }

        public void Shutdown()
        {
            // Shutdown and Restart do not wrap errors; exceptions from stopping or from power
            // management reach the caller unchanged.
            using(new Impersonation(ImpersonationUserName, ImpersonationPassword))
            {
                StopControlStation();
                // GetIrsType is evaluated twice and may query the station twice; at most one
                // branch can match.
                if (GetIrsType(controlStationPath) == IrsType.xpe)
                {
                    xpePowerManagement.Shutdown();
                }
                if (GetIrsType(controlStationPath) == IrsType.wes7)
                {
                    wes7PowerManagement.Shutdown();
                }
            }
        }

        public void Restart()
        {
            using (new Impersonation(ImpersonationUserName, ImpersonationPassword))
            {
                StopControlStation();
                if (GetIrsType(controlStationPath) == IrsType.xpe)
                {
                    xpePowerManagement.Restart();
                }
                if (GetIrsType(controlStationPath) == IrsType.wes7)
                {
                    wes7PowerManagement.Restart();
                }
            }
        }
        
        /// <summary>
        /// Returns nul when the stored path contains the default IP address, so shutdown and
        /// restart do nothing for a station still on the default address.
        /// </summary>
        private IrsType GetIrsType(string controlStationPath)
        {
            if (!controlStationPath.Contains(IPAddressManager.DefaultIPAddress))
            {
                if (systemInformationManager.IsWes7Station(controlStationPath))
                {
                    return IrsType.wes7;
                }
                else
                {
                    return IrsType.xpe;
                }
            }
            else
            {
                return IrsType.nul;
            }
        }


        #endregion
    }
}
