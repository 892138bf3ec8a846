using System.Net;

namespace ControlStationManagement
{
  /// <summary>
  /// An IP address changer.
  /// </summary>
  public interface IIPAddressManager
  {
    /// <summary>
    /// Changes the IP address of the specified control station.
    /// </summary>
    /// <param name="controlStationPath">The network path to the control station.</param>
    /// <param name="userName">The username of the account.</param>
    /// <param name="password">The password of the account.</param>
    /// <param name="newIPAddress">The new IP address.</param>
    /// <exception cref="ControlStationManagement.ExternalProgramException">Thrown when the program cannot be found.</exception>
    void ChangeIPAddress(string controlStationPath, string userName, string password, IPAddress newIPAddress);
  }
}
