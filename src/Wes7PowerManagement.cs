using ControlStationManagement.Interface;

namespace ControlStationManagement
{
  /// <summary>
  /// Class responsible for shutting down and restarting a WES7 controlstation through Windows' shutdown application.
  /// </summary>
  public class Wes7PowerManagement : PowerManagement
  {
    #region Constants
    /// <summary>
    /// The power management application's executable name.
    /// </summary>
    private const string Wes7PowerManagementApplication = "shutdown.exe";
    #endregion Constants

    #region Constructor / Method / Destructor Region

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="destinationMachinePath">The path to the machine that should be shutdown or restarted.</param>
    public Wes7PowerManagement(string destinationMachinePath)
      : base(destinationMachinePath)
    {
    }

    /// <summary>
    /// Shuts down the system.
    /// </summary>
    /// <exception cref="ExternalProgramException">Thrown upon exceptions during the execution or inexplicable results of the power management application.</exception>
    public override void Shutdown()
    {
      Shutdown(Wes7PowerManagementApplication, "-s -t 0");
    }

    /// <summary>
    /// Restarts the system.
    /// </summary>
    /// <exception cref="ExternalProgramException">Thrown upon exceptions during the execution or inexplicable results of the power management application.</exception>
    public override void Restart()
    {
      Restart(Wes7PowerManagementApplication, "-r -t 0");
    }
    #endregion Constructor / Method / Destructor Region
  }
}
