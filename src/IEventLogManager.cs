namespace ControlStationManagement
{
  /// <summary>
  /// Interface for the IEventLogManager
  /// </summary>
  public interface IEventLogManager
  {
    /// <summary>
    /// Retrieves the event logs.
    /// </summary>
    /// <param name="controlStationPath">The path to the controlStation.</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the retrieving of the event logs.
    /// </exception>
    void Backup(string controlStationPath);

    /// <summary>
    /// Retrieves the log file.
    /// </summary>
    /// <param name="controlStationPath">The path to the controlStation.</param>
    /// <param name="targetPath">The path to which the event logs should be copied.</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the retrieving of the event logs.
    /// </exception>
    void Backup(string controlStationPath, string targetPath);
  }
}
