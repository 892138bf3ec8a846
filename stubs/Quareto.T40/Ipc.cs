// Replacement for the maker's Quareto.T40.Ipc: only the members that src/ calls. The Communicator is
// a stand-in: it answers for the stand-in station folder of the configured control station.
namespace Quareto.T40.Ipc
{
    using System;
    using System.IO;

    using Quareto.T40.Common;
    using Quareto.T40.Ipc.Messages;

    /// <summary>
    /// Thrown when the host of a controller cannot be reached.
    /// </summary>
    [Serializable]
    public class HostUnavailableException : Exception
    {
        public HostUnavailableException(string message) : base(message) { }
    }

    /// <summary>
    /// Thrown when a message exchange fails.
    /// </summary>
    [Serializable]
    public class CommunicationException : Exception
    {
        public CommunicationException(string message) : base(message) { }
    }

    /// <summary>
    /// Stand-in for the IPC channel of a configured system.
    /// </summary>
    public class Communicator
    {
        private readonly int configurationNumber;

        public Communicator(int configurationNumber)
        {
            this.configurationNumber = configurationNumber;
        }

        /// <summary>
        /// Sends the request to the configured control station and returns its answer. A ProcessStatus
        /// request is answered from the stand-in station folder \\ADDRESS and its SystemManager.running file.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The answer.</returns>
        public MessageBase Transact(MessageBase request)
        {
            var processStatus = request as ProcessStatus;
            if (processStatus == null)
            {
                throw new CommunicationException("No answer to " + request.GetType().Name + ".");
            }

            string station = "\\\\" + IPAddressCalculator.GetIPAddressControlStation();
            if (!Directory.Exists(station))
            {
                throw new HostUnavailableException(
                    station + " of configuration " + this.configurationNumber + " is unavailable.");
            }

            return new ProcessStatus(processStatus.Source, processStatus.Destination)
            {
                Status = File.Exists(Path.Combine(station, "SystemManager.running")) ? ProcessState.Running : ProcessState.None
            };
        }
    }
}

namespace Quareto.T40.Ipc.Messages
{
    using System;

    using Quareto.T40.Common;

    /// <summary>
    /// The state flags of a process.
    /// </summary>
    [Flags]
    public enum ProcessState
    {
        None = 0,
        Running = 1
    }

    /// <summary>
    /// An IPC message.
    /// </summary>
    public abstract class MessageBase
    {
        protected MessageBase(ControllerIdentity destination, ControllerIdentity source)
        {
            this.Destination = destination;
            this.Source = source;
        }

        public ControllerIdentity Destination { get; private set; }

        public ControllerIdentity Source { get; private set; }
    }

    /// <summary>
    /// Asks for, and answers with, the state of the destination's process.
    /// </summary>
    public class ProcessStatus : MessageBase
    {
        public ProcessStatus(ControllerIdentity destination, ControllerIdentity source)
            : base(destination, source)
        {
        }

        public ProcessState Status { get; set; }
    }
}
