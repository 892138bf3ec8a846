using System.Runtime.InteropServices;

namespace ControlStationManagement
{
  /// <summary>
  /// An interface for working with ControlStationManager.
  /// </summary>
  [ComVisible(true)]
  public interface IControlStationManager
  {
    /// <summary>
    /// The base path to use towards the control station.
    /// </summary>
    string ControlStationPath { get; set; }

    /// <summary>
    /// The default IPAddress.
    /// </summary>
    string DefaultIPAddress { get; }

    /// <summary>
    /// The system information file name (accessable so this file can be versioned by some user iterface layer).
    /// </summary>
    string FullSystemInformationFileName { get; }

    /// <summary>
    /// Does the system information exists?
    /// </summary>
    bool SystemInformationFileExists { get; }

    /// <summary>
    /// Backs up the controlstation's files.
    /// </summary>
    /// <param name="targetDirectory">The directory to store the backup files in.</param>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath or targetDirectory is null or string.Empty.</exception>
    void Backup(string targetDirectory);

    /// <summary>
    /// Backs up a subset of the controlstation's files.
    /// </summary>
    /// <param name="targetDirectory">The directory to store the backup files in.</param>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath or targetDirectory is null or string.Empty.</exception>
    void QuickBackup(string targetDirectory);

    /// <summary>
    /// Restores the files to the controlstation's files.
    /// </summary>
    /// <param name="sourceDirectory">The directory to retrieve the backup files from.</param>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath or targetDirectory is null or string.Empty.</exception>
    void RestoreBackup(string sourceDirectory);

    /// <summary>
    /// Changes the IP address.
    /// </summary>
    /// <param name="newIPAddress">The new IP address.</param>
    /// <exception cref="System.ArgumentNullException">Thrown when a <see langword="null" /> <see cref="newIPAddress"/> is provided.</exception>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is null, String.Empty or the controlstation did not respond
    /// in the expected amount of seconds when changing the IP address.</exception>
    void ChangeIPAddress(string newIPAddress);

    /// <summary>
    /// Starts the SystemManager service on the controlstation.
    /// </summary>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is null or string.Empty.</exception>
    void StartControlStation();

    /// <summary>
    /// Stops the SystemManager service on the controlstation.
    /// </summary>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is null or string.Empty.</exception>
    void StopControlStation();

    /// <summary>
    /// Determines if the controlstation file system is available
    /// </summary>
    /// <returns>True if available, false if not</returns>
    bool IsAvailable();

    /// <summary>
    /// Determines if the SystemManager is running
    /// </summary>
    /// <returns>True if running, false if not</returns>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is null or string.Empty.</exception>
    /// <exception cref="ControlStationManagementException">Thrown when the status could not be determined.</exception>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is not connected.</exception>
    bool IsRunning();

    /// <summary>
    /// Kopie naar systeem.
    /// </summary>
    /// <param name="targetDirectory">The path to the destination machine and directory to which the files should be sent.</param>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is null or string.Empty.</exception>
    void RetrieveFiles(string targetDirectory);

    /// <summary>
    /// Sends the files to the controlstation.
    /// </summary>
    /// <param name="sourceDirectory">The directory from which the files should be sent.</param>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is null or string.Empty.</exception>
    void SendFiles(string sourceDirectory);

    /// <summary>
    /// Erases the active controlstation files.
    /// </summary>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationPath is null or string.Empty.</exception>
    void EraseFiles();
  }
}
