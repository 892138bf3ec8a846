using System;

using Quareto.T40.Common;

namespace ControlStationManagement
{
  /// <summary>
  /// The ControlStation status.
  /// </summary>
  public enum ControlStationStatus
  {
    Undetermined,
    MonitorInitializing,
    MonitorDisabled,
    StationNotConnected,
    StationNotRunning,
    StationAvailable
  }

  /// <summary>
  /// ControlStation status retriever
  /// </summary>
  public class ControlStationStatusRetriever : IControlStationStatusRetriever
  {
    private IControlStationManager _ControlStationManager;

    /// <summary>
    /// <see cref="IControlStationManager"/>
    /// </summary>
    public IControlStationManager ControlStationManager
    {
      get { return _ControlStationManager; }
      private set { _ControlStationManager = value; }
    }

    /// <summary>
    /// Create a ControlStationStatusRetriever with a ControlStationManager
    /// </summary>
    public ControlStationStatusRetriever()
    {
      ControlStationManager = new ControlStationManager();
    }

    /// <summary>
    /// Create a ControlStationStatusRetriever with supplied ControlStationManager interface.
    /// </summary>
    /// <param name="controlStationManager"></param>
    public ControlStationStatusRetriever(IControlStationManager controlStationManager)
    {
      // If a null ControlStationManager instance is passed, create a new one
      ControlStationManager = controlStationManager ?? new ControlStationManager();
    }

    /// <summary>
    /// Retrieves the status of the ControlStation.
    /// </summary>
    /// <returns>The current status of the ControlStation.</returns>
    public ControlStationStatus RetrieveStatus()
    {
      try
      {
        // Availability is checked before running state, so an unreachable station reports
        // StationNotConnected without querying IsRunning.
        if (!ControlStationManager.IsAvailable())
        {
          return ControlStationStatus.StationNotConnected;
        }

        if (!ControlStationManager.IsRunning())
        {
          return ControlStationStatus.StationNotRunning;
        }

        return ControlStationStatus.StationAvailable;
      }
      catch (DeterminingRunningStatusException)
      {
        return ControlStationStatus.Undetermined;
      }
      catch (Exception ex)
      {
        // Any other failure is logged as a warning and reported as MonitorInitializing rather than
        // rethrown, so callers never see an exception from this method.
        ExceptionLogger.LogWarningException(ex);

        return ControlStationStatus.MonitorInitializing;
      }
    }
  }
}
