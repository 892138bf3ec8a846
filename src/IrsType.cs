namespace ControlStationManagement
{
  /// <summary>
  /// The controlstation's irs type  
  /// </summary>
  public enum IrsType
  {
    /// <summary>
    /// windows embedded standard (7)
    /// </summary>
    wes7,
    /// <summary>
    /// windows xp embedded
    /// </summary>
    xpe,
    /// <summary>
    /// unknown irs type
    /// </summary>
    nul
  }
}
