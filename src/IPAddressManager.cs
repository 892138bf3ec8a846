namespace ControlStationManagement
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Threading;

    using ControlStationManagement.Interface;
    using ControlStationManagement.Properties;

    /// <summary>
    /// Changes the IP address of a control station.
    /// </summary>
    public class IPAddressManager : IIPAddressManager
    {
        /// <summary>
        /// The IP address of a new control station.
        /// </summary>
        public const string DefaultIPAddress = "192.168.1.10";

        /// <summary>
        /// The number of seconds that the station may take to answer at its new address.
        /// </summary>
        private const int TimeOutSeconds = 60;

        private const int PingTimeOut = 1000;

        private readonly IRemoteProgramManager remoteProgramManager = new RemoteProgramManager();

        /// <summary>
        /// Gives the control station a new static IP address and waits until it answers there.
        /// </summary>
        /// <param name="controlStationPath">The network path to the control station.</param>
        /// <param name="userName">The username of the account.</param>
        /// <param name="password">The password of the account.</param>
        /// <param name="newIPAddress">The new IP address.</param>
        /// <exception cref="ArgumentNullException">Thrown when the new IP address is null.</exception>
        /// <exception cref="ControlStationManagementException">Thrown when the new IP address answers already, or
        /// the station does not answer there in time.</exception>
        /// <exception cref="ExternalProgramException">Thrown when PsExec cannot be found.</exception>
        public void ChangeIPAddress(string controlStationPath, string userName, string password, IPAddress newIPAddress)
        {
            if (newIPAddress == null)
            {
                throw new ArgumentNullException("newIPAddress");
            }

            if (Answers(newIPAddress))
            {
                throw new ControlStationManagementException(Untranslated.TheNewIPAddressIsNotFree);
            }

            // The station leaves its old address, so PsExec cannot wait for netsh to report back.
            this.remoteProgramManager.ExecuteWithoutWait(
                RemoteProgramManager.PsExecFullName,
                controlStationPath,
                userName,
                password,
                "netsh",
                "interface ip set address name=\"Local Area Connection\" static " + newIPAddress + " 255.255.255.0");

            DateTime deadline = DateTime.UtcNow.AddSeconds(TimeOutSeconds);
            while (!Answers(newIPAddress))
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new ControlStationManagementException(
                        string.Format(CultureInfo.CurrentCulture, Untranslated.TheNewIPAddressWasNotFoundAfterSeconds, TimeOutSeconds));
                }

                Thread.Sleep(1000);
            }
        }

        private static bool Answers(IPAddress address)
        {
            using (var ping = new Ping())
            {
                return ping.Send(address, PingTimeOut).Status == IPStatus.Success;
            }
        }
    }
}
