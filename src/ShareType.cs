namespace ControlStationManagement
{
  /// <summary>
  /// The fileshare type
  /// </summary>
  public enum ShareType
  {
    /// <summary>
    /// The Data share (for DAMS files amongst others)
    /// </summary>
    Data,
    /// <summary>
    /// The Software share (for LCU and LCOP files amongst others)
    /// </summary>
    Software,
    /// <summary>
    /// The SystemInformation share (for all information in relation to the controlstation)
    /// </summary>
    SystemInformation
  }
}
