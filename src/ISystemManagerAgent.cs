namespace ControlStationManagement
{
  /// <summary>
  /// Interface for working with SystemManagerAgents.
  /// </summary>
  public interface ISystemManagerAgent
  {
    /// <summary>
    /// Starts the SystemManager service on the control station.
    /// </summary>
    /// <param name="controlStationPath">The name of the control station.</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the starting of the SystemManager service.
    /// </exception>
    void Start(string controlStationPath);

    /// <summary>
    /// Stops the SystemManager service on the control station.
    /// </summary>
    /// <param name="controlStationPath">The name of the control station.</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the stopping of the SystemManager service.
    /// </exception>
    void Stop(string controlStationPath);

    /// <summary>
    /// Determines whether the SystemManager service on the control station is running.
    /// </summary>
    /// <param name="controlStationPath">The name of the control station.</param>
    /// <exception cref="ControlStationManagementException">
    /// Thrown when anything goes wrong during the retrieving of the information regarding the running state 
    /// of the SystemManager service.
    /// </exception>
    bool IsRunning(string controlStationPath);
  }
}
