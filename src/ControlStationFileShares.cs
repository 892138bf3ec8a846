/*
 * Maps each ShareType to a folder name and combines it with a control station's base path to give
 * that share's path.
 */
using System;
using System.IO;

using Quareto.T40.Common;

using ControlStationManagement.Properties;

namespace ControlStationManagement
{
  /// <summary>
  /// The ControlStation's fileshares
  /// </summary>
  public sealed class ControlStationFileShares
  {
    #region Constants
    private const string DataShare = "Data";
    private const string SoftwareShare = "Software";
    private const string SystemInformationShare = "SystemInformation";
    #endregion Constants

    /// <summary>
    /// The private constructor stops instances from being created, since the class's only member is
    /// static.
    /// </summary>
    private ControlStationFileShares() { }

    /// <summary>
    /// Retrieves a fileshare path based on the basePath and the supplied shareType
    /// </summary>
    /// <param name="basePath">the base path</param>
    /// <param name="shareType">the share</param>
    public static string RetrieveSharePath(string basePath, ShareType shareType)
    {
      string share;

      // This check runs before the switch, so an empty path with an invalid share type throws
      // ControlStationManagementException, not ArgumentException.
      if (String.IsNullOrEmpty(basePath))
      {
        throw new ControlStationManagementException(Untranslated.ControlStationPathIsEmpty);
      }
      
      switch (shareType)
      {
        case ShareType.Data:
          share = DataShare;
          break;
        case ShareType.Software:
          share = SoftwareShare;
          break;
        case ShareType.SystemInformation:
          share = SystemInformationShare;
          break;
        default:
          // Reached by any value outside the three named members, such as an integer cast to
          // ShareType.
          throw new ArgumentException(Untranslated.ValueInNotAValidShareType, "shareType");
      }

      // For example, a base path of \\station with ShareType.Data gives \\station\Data.
      return Path.Combine(basePath, share);
    }
  }
}
