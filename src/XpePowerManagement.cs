using ControlStationManagement.Interface;

namespace ControlStationManagement
{
  /// <summary>
  /// Class responsible for shutting down and restarting the controlstation's XPe power management application.
  /// </summary>
  public class XpePowerManagement : PowerManagement
  {
    #region Constants
    /// <summary>
    /// The power management application's executable name.
    /// </summary>
    private const string XpePowerManagementApplication = "xpepm.exe";
    #endregion Constants

    #region Constructor / Method / Destructor Region

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="destinationMachinePath">The path to the machine that should be shutdown or restarted.</param>
    public XpePowerManagement(string destinationMachinePath)
      : base(destinationMachinePath)
    {
    }

    /// <summary>
    /// Shuts down the system.
    /// </summary>
    /// <exception cref="ExternalProgramException">Thrown upon exceptions during the execution or inexplicable results of the power management application.</exception>
    public override void Shutdown()
    {
      // The argument is passed as is to xpepm.exe; its exact spelling must match what that program
      // accepts.
      Shutdown(XpePowerManagementApplication, "-Shutdown");
    }

    /// <summary>
    /// Restarts the system.
    /// </summary>
    /// <exception cref="ExternalProgramException">Thrown upon exceptions during the execution or inexplicable results of the power management application.</exception>
    public override void Restart()
    {
      // Same executable as Shutdown, told apart only by this argument.
      Restart(XpePowerManagementApplication, "-Restart");
    }
    #endregion Constructor / Method / Destructor Region
  }
}
