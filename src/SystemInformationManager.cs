using System;
using System.IO;
using System.Xml;

using ControlStationManagement.Properties;

namespace ControlStationManagement
{
  /// <summary>
  /// ControlStation File System Information
  /// </summary>
  public class SystemInformationManager : ISystemInformationManager
  {
    #region Constants
    /// <summary>
    /// The file name this class is responsible for.
    /// </summary>
    private const string FileName = "SystemInformation.xml";

    #endregion Constants

    #region Public Members
    /// <summary>
    /// Returns the full share + file name of the system information file on the control station.
    /// </summary>
    /// <param name="controlStationPath">The network name of the control station.</param>
    /// <returns>The full share + file name</returns>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationpath is null, string.Empty</exception>
    public string GetFullFileName(string controlStationPath)
    {
      // Validating here makes a null or empty path fail with ControlStationManagementException
      // before any share path is built from it.
      ThrowIfControlStationPathIsEmpty(controlStationPath);
      return Path.Combine(
        ControlStationFileShares.RetrieveSharePath(controlStationPath, ShareType.SystemInformation),
        FileName);
    }

    /// <summary>
    /// Determines if the file exists
    /// </summary>
    /// <param name="controlStationPath">The network name of the control station.</param>
    /// <returns>True if it exists, false if not</returns>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationpath is null, string.Empty</exception>
    public bool FileExists(string controlStationPath)
    {
      ThrowIfControlStationPathIsEmpty(controlStationPath);

      return new FileInfo(GetFullFileName(controlStationPath)).Exists;
    }

    /// <summary>
    /// Retrieves the version from the information within the System Param File
    /// </summary>
    /// <param name="controlStationPath">The network name of the control station.</param>
    /// <returns>The version based on the System Param file.</returns>
    /// <exception cref="ControlStationManagementException">Thrown when the controlStationpath is null, string.Empty
    /// or when the System Param File does not exists.</exception>
    public Version GetVersion(string controlStationPath)
    {
      // Verify if the file exists
      if (!FileExists(controlStationPath))
      {
        throw new ControlStationManagementException(Untranslated.CouldNotFindTheSpecifiedDirectory);
      }

      // Loading the documents and retrieving the version node
      var xmlDocument = new XmlDocument();
      // The file is read twice over the share, once for the existence check and once here, so it
      // can vanish in between and make OpenRead throw. It is read through a stream: given the name,
      // XmlDocument takes the share path for a URI, and Mono then drops the machine name from it.
      using (var stream = File.OpenRead(GetFullFileName(controlStationPath)))
      {
        xmlDocument.Load(stream);
      }

      // Only the first matching version element is used; a file without one makes versions[0]
      // fail, and a missing child element makes InnerText fail on null.
      var versions = xmlDocument.DocumentElement.SelectNodes("/SystemInformation/version");

      // Retrieving the detailed nodes of the version node
      string major = versions[0].SelectSingleNode("Major").InnerText;
      // Each part must parse as a non-negative integer or the Version constructor throws; the
      // file's Build goes third and Revision fourth, e.g. Major 4, Minor 0, Revision 1, Build 7
      // gives 4.0.7.1.
      string minor = versions[0].SelectSingleNode("Minor").InnerText;
      string revision = versions[0].SelectSingleNode("Revision").InnerText;
      string build = versions[0].SelectSingleNode("Build").InnerText;

      // Constructing a new version based on the values retrieved
      return new Version(string.Format("{0}.{1}.{2}.{3}", major, minor, build, revision));
    }

    /// <summary>
    /// determines whether or not a controlstation is a WES7 station.
    /// </summary>
    /// <param name="controlStationPath">the name of the controlstation</param>
    /// <returns>true if this is a WES7 station, otherwise false</returns>
    public bool IsWes7Station(string controlStationPath)
    {
      // When the system version is equal to or higher than 4.0.0.0, this is a WES7 system.
      var cutOff = new Version(4, 0, 0, 0);
      // GetVersion throws ControlStationManagementException when the file is absent, so this
      // method never returns false for a missing file.
      Version sysInfoVersion = GetVersion(controlStationPath);
      // Rev 54365 / SVN19751 ugly compensation for a faulty construction (using the build number for revision etc),
      // resulting in a double numbering.
      if (sysInfoVersion.Major==2 && sysInfoVersion.Minor==0 && sysInfoVersion.Revision == 0 &&
          (sysInfoVersion.Build == 2 || sysInfoVersion.Build == 3))
        return true;

      return sysInfoVersion.Major >= cutOff.Major;
    }
    #endregion Public Members

    #region Private Implementation
    private void ThrowIfControlStationPathIsEmpty(string controlStationPath)
    {
      if (string.IsNullOrEmpty(controlStationPath))
      {
        throw new ControlStationManagementException(Untranslated.ControlStationPathIsEmpty);
      }
    }
    #endregion Private Implementation
  }
}
