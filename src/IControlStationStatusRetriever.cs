using System.Runtime.InteropServices;

namespace ControlStationManagement
{
  /// <summary>
  /// An interface for working with ControlStationManager.
  /// </summary>
  [ComVisible(true)]
  public interface IControlStationStatusRetriever
  {
    /// <summary>
    /// Retrieves the status of the controlStation.
    /// </summary>
    /// <returns>The current status of the controlStation.</returns>
    ControlStationStatus RetrieveStatus();
  }
}
