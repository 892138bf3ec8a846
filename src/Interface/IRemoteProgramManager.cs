namespace ControlStationManagement.Interface
{
  /// <summary>
  /// Interface for executing local programs on a remote computer using PsExec.zip.
  /// </summary>
  internal interface IRemoteProgramManager
  {
    /// <summary>
    /// Executes the specified program on the specified controlstation. Waits until the program exits.
    /// </summary>
    /// <param name="controlStationPath">The controlStationPath (UNC name) of the controlStation</param>
    /// <param name="fullProgramName">Full file location of psExec</param>
    /// <param name="userName">The username of a user with administrator rights on the controlStation.</param>
    /// <param name="password">The password of the user.</param>
    /// <param name="program">The program name (full file name) of the program to execute.</param>
    /// <param name="arguments">The arguments used in commandline executions.</param>
    void ExecuteWithWait(string fullProgramName, string controlStationPath, string userName, string password, string program, string arguments);

    /// <summary>
    /// Executes the specified program on the specified controlstation.
    /// </summary>
    /// <param name="controlStationPath">The controlStationPath (UNC name) of the controlStation</param>
    /// <param name="fullProgramName">Full file location of psExec</param>
    /// <param name="userName">The username of a user with administrator rights on the controlStation.</param>
    /// <param name="password">The password of the user.</param>
    /// <param name="program">The program name (full file name) of the program to execute.</param>
    /// <param name="arguments">The arguments used in commandline executions.</param>
    void ExecuteWithoutWait(string fullProgramName, string controlStationPath, string userName, string password, string program, string arguments);
  }
}
