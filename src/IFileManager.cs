namespace ControlStationManagement
{
  /// <summary>
  /// Interface for working with File Managers.
  /// </summary>
  public interface IFileManager
  {
    /// <summary>
    /// Stores information on whether the log file is available for replay.
    /// </summary>
    bool LogFileAvailable { get; }
    
    /// <summary>
    /// Erase files.
    /// </summary>
    /// <param name="shareType">Share type to erase</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the erasing of the files.
    /// </exception>
    void Erase(ShareType shareType);
    
    /// <summary>
    /// Gets the log file.
    /// </summary>
    /// <param name="targetDirectory">Target directory to store the retrieved file in</param>
    /// <returns>Local filepath to which the log-file has been copied</returns>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the retrieving of the files.
    /// </exception>
    string RetrieveLogFile(string targetDirectory);

    /// <summary>
    /// Gets all files from the specified share.
    /// </summary>
    /// <param name="targetDirectory">Target directory to store the retrieved files in</param>
    /// <param name="shareType">Share type to retrieve the files from</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the retrieving of the files.
    /// </exception>
    void Retrieve(string targetDirectory, ShareType shareType);

    /// <summary>
    /// Sends all files to the specified share.
    /// </summary>
    /// <param name="sourceDirectory">Source directory from which the files should be sent</param>
    /// <param name="shareType">Share type to send the files to</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the sending of the files.
    /// </exception>
    void Send(string sourceDirectory, ShareType shareType);
  }
}
