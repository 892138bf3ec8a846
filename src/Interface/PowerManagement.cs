namespace ControlStationManagement.Interface
{
    using System;

    using ControlStationManagement.Properties;

    /// <summary>
    /// Shuts down and restarts a machine by running its power management application there.
    /// </summary>
    public abstract class PowerManagement
    {
        private readonly string destinationMachinePath;

        private readonly IRemoteProgramManager remoteProgramManager = new RemoteProgramManager();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="destinationMachinePath">The path to the machine, as "\\COMPUTERNAME" or "\\COMPUTERNAME\share".</param>
        /// <exception cref="ArgumentException">Thrown when the path holds no machine name.</exception>
        protected PowerManagement(string destinationMachinePath)
        {
            string machineName = (destinationMachinePath ?? string.Empty).TrimStart('\\').Split('\\')[0];
            if (machineName.Length == 0)
            {
                throw new ArgumentException(Untranslated.InvalidDestinationMachineArgument, "destinationMachinePath");
            }

            this.destinationMachinePath = "\\\\" + machineName;
        }

        /// <summary>
        /// Shuts down the system.
        /// </summary>
        public abstract void Shutdown();

        /// <summary>
        /// Restarts the system.
        /// </summary>
        public abstract void Restart();

        /// <summary>
        /// Runs the application on the machine to shut it down.
        /// </summary>
        /// <param name="application">The power management application.</param>
        /// <param name="arguments">Its arguments.</param>
        /// <exception cref="ExternalProgramException">Thrown when the application cannot be run or fails.</exception>
        protected void Shutdown(string application, string arguments)
        {
            this.Execute(application, arguments, Untranslated.ShutdownSystemError);
        }

        /// <summary>
        /// Runs the application on the machine to restart it.
        /// </summary>
        /// <param name="application">The power management application.</param>
        /// <param name="arguments">Its arguments.</param>
        /// <exception cref="ExternalProgramException">Thrown when the application cannot be run or fails.</exception>
        protected void Restart(string application, string arguments)
        {
            this.Execute(application, arguments, Untranslated.RestartSystemError);
        }

        private void Execute(string application, string arguments, string errorMessage)
        {
            try
            {
                // No credentials: the callers impersonate the station user.
                this.remoteProgramManager.ExecuteWithWait(
                    RemoteProgramManager.PsExecFullName, this.destinationMachinePath, null, null, application, arguments);
            }
            catch (Exception exception)
            {
                throw new ExternalProgramException(errorMessage, exception);
            }
        }
    }
}
