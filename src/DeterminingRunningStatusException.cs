using System;
using System.Runtime.Serialization;

namespace ControlStationManagement
{
  /// <summary>
  /// Defines the exception used the libraries of this solution.
  /// </summary>
  [Serializable]
  public class DeterminingRunningStatusException : ControlStationManagementException
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public DeterminingRunningStatusException() { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param> 
    public DeterminingRunningStatusException(string message) : base(message) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="innerException">The exception that triggered this exception.</param>
    public DeterminingRunningStatusException(string message, Exception innerException) : base(message, innerException) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
    protected DeterminingRunningStatusException(SerializationInfo info, StreamingContext context) : base(info, context) { }
  }
}
