namespace ControlStationManagement
{
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;

    using ControlStationManagement.Properties;

    /// <summary>
    /// Starts, stops and queries the SystemManager service on the control station through Windows'
    /// service control tool.
    /// </summary>
    public class SystemManagerAgent : ISystemManagerAgent
    {
        private const string ServiceName = "SystemManager";

        private const string ServiceControlProgram = "sc.exe";

        /// <summary>
        /// The number of seconds that a new state of the service may take.
        /// </summary>
        private const int StateTimeOutSeconds = 30;

        /// <summary>
        /// Starts the SystemManager service; a running service is left alone.
        /// </summary>
        /// <param name="controlStationPath">The name of the control station, as "\\COMPUTERNAME".</param>
        public void Start(string controlStationPath)
        {
            this.ChangeState(controlStationPath, "start", true);
        }

        /// <summary>
        /// Stops the SystemManager service; a stopped service is left alone.
        /// </summary>
        /// <param name="controlStationPath">The name of the control station, as "\\COMPUTERNAME".</param>
        public void Stop(string controlStationPath)
        {
            this.ChangeState(controlStationPath, "stop", false);
        }

        /// <summary>
        /// Determines whether the SystemManager service runs.
        /// </summary>
        /// <param name="controlStationPath">The name of the control station, as "\\COMPUTERNAME".</param>
        /// <returns>True when the service control tool shows the service RUNNING.</returns>
        public bool IsRunning(string controlStationPath)
        {
            return RunServiceControl(controlStationPath, "query").Contains("RUNNING");
        }

        private static string RunServiceControl(string controlStationPath, string command)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = ServiceControlProgram;
                process.StartInfo.Arguments = controlStationPath + " " + command + " " + ServiceName;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    throw new ControlStationManagementException(
                        string.Format(CultureInfo.CurrentCulture, Untranslated.TheExternalProgramProducedTheExitCode, process.ExitCode) + " " + output);
                }

                return output;
            }
        }

        private void ChangeState(string controlStationPath, string command, bool running)
        {
            if (this.IsRunning(controlStationPath) == running)
            {
                return;
            }

            RunServiceControl(controlStationPath, command);
            for (int second = 0; this.IsRunning(controlStationPath) != running; second++)
            {
                if (second == StateTimeOutSeconds)
                {
                    throw new ControlStationManagementException(Untranslated.DidNotRespondedInSeconds);
                }

                Thread.Sleep(1000);
            }
        }
    }
}
