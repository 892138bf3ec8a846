using System;
using System.Runtime.Serialization;

namespace ControlStationManagement
{
  /// <summary>
  /// Defines the exception used when an external program cannot be run or fails.
  /// </summary>
  [Serializable]
  public class ExternalProgramException : ControlStationManagementException
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public ExternalProgramException() { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param> 
    public ExternalProgramException(string message) : base(message) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="innerException">The exception that triggered this exception.</param>
    public ExternalProgramException(string message, Exception innerException) : base(message, innerException) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
    protected ExternalProgramException(SerializationInfo info, StreamingContext context) : base(info, context) { }
  }
}
