namespace ControlStationManagement
{
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;

    using ControlStationManagement.Interface;
    using ControlStationManagement.Properties;

    using Quareto.T40.Common;

    /// <summary>
    /// Executes programs on a remote computer using PsExec.
    /// </summary>
    internal class RemoteProgramManager : IRemoteProgramManager
    {
        /// <summary>
        /// Gets the full file name of PsExec, in the installation folder.
        /// </summary>
        internal static string PsExecFullName
        {
            get { return Path.Combine(BaseStationStorageLocations.T40InstallationFolder.FullName, "PsExec.exe"); }
        }

        /// <summary>
        /// Executes the program on the controlstation and waits until it exits.
        /// </summary>
        /// <exception cref="ExternalProgramException">Thrown when PsExec cannot be found or exits with an error.</exception>
        public void ExecuteWithWait(string fullProgramName, string controlStationPath, string userName, string password, string program, string arguments)
        {
            using (Process process = Start(fullProgramName, controlStationPath, userName, password, string.Empty, program, arguments))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new ExternalProgramException(
                        string.Format(CultureInfo.CurrentCulture, Untranslated.TheExternalProgramProducedTheExitCode, process.ExitCode));
                }
            }
        }

        /// <summary>
        /// Executes the program on the controlstation without waiting for it.
        /// </summary>
        /// <exception cref="ExternalProgramException">Thrown when PsExec cannot be found.</exception>
        public void ExecuteWithoutWait(string fullProgramName, string controlStationPath, string userName, string password, string program, string arguments)
        {
            Start(fullProgramName, controlStationPath, userName, password, "-d ", program, arguments).Dispose();
        }

        private static Process Start(string fullProgramName, string controlStationPath, string userName, string password, string options, string program, string arguments)
        {
            if (!File.Exists(fullProgramName))
            {
                throw new ExternalProgramException(
                    string.Format(CultureInfo.CurrentCulture, Untranslated.TheFileCouldNotBeFoundOnTheSystem, fullProgramName));
            }

            string credentials = string.IsNullOrEmpty(userName) ? string.Empty : "-u " + userName + " -p " + password + " ";
            var startInfo = new ProcessStartInfo(fullProgramName, controlStationPath + " " + credentials + options + program + " " + arguments)
            {
                CreateNoWindow = true,
                UseShellExecute = false
            };
            return Process.Start(startInfo);
        }
    }
}
