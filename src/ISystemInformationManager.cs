using System;

namespace ControlStationManagement
{
  /// <summary>
  /// Should be implemented by classes that provide access to System Information of the system.
  /// </summary>
  public interface ISystemInformationManager
  {
    /// <summary>
    /// Returns the full share + file name of the system information file on the control station.
    /// </summary>
    /// <param name="controlStationPath">The network name of the control station.</param>
    /// <returns>The full share + file name</returns>
    string GetFullFileName(string controlStationPath);

    /// <summary>
    /// Determines if the file exists.
    /// </summary>
    /// <param name="controlStationPath">The network name of the control station.</param>
    /// <returns>True if it exists, false if not.</returns>
    bool FileExists(string controlStationPath);

    /// <summary>
    /// Retrieves the version from the information within the System Param File.
    /// </summary>
    /// <param name="controlStationPath">The network name of the control station.</param>
    /// <returns>The version based on the System Param file.</returns>
    Version GetVersion(string controlStationPath);

    /// <summary>
    /// Determines whether or not a controlstation is a WES7 station.
    /// </summary>
    /// <param name="controlStationPath">The network name of the control station.</param>
    /// <returns>True if it is a WES7 station, otherwise false.</returns>
    bool IsWes7Station(string controlStationPath);
  }
}
