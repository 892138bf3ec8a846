using System;
using System.IO;

using QuaretoClassLibrary.IO.Directory;

using ControlStationManagement.Properties;

namespace ControlStationManagement
{
  /// <summary>
  /// This class is responsible for Compressing/ Decompressing files.
  /// </summary>
  public class FileCompressionManager
  {
    #region Constants
    private readonly ZipLibWrapper zipLibWrapper;
    private readonly DirectoryHelper directoryHelper;
    #endregion Constants

    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="zipLibWrapper">The zippLibWrapper instance that is used to wrap the zippLib, used to compress and decompress files.</param>
    /// <param name="directoryHelper">The directoryHelper instance to delete unnecessary files.</param>
    /// <exception cref="ArgumentNullException">Thrown when any of the arguments is null.</exception>
    public FileCompressionManager(ZipLibWrapper zipLibWrapper, DirectoryHelper directoryHelper)
    {
      // Both helpers are required up front so Compress and Decompress never meet a null
      // dependency.
      if (zipLibWrapper == null)
      {
        throw new ArgumentNullException("zipLibWrapper");
      }

      if (directoryHelper == null)
      {
        throw new ArgumentNullException("directoryHelper");
      }

      this.zipLibWrapper = zipLibWrapper;
      this.directoryHelper = directoryHelper;
    }
    #endregion Constructor

    #region Public members
    /// <summary>
    /// Uses the ZipLibWrapper to compress the files that match the supplied pattern within the supplied directory.
    /// The original files will be deleted.
    /// Example: compress the files *.xml within directory X into file Y.zip. 
    /// </summary>
    /// <param name="directory">The directoryname to search for files.</param>
    /// <param name="filePattern">The pattern used to search for files within the supplied directory.</param>
    /// <param name="zipFileName">The resulting zip file name.</param>
    /// <exception cref="ArgumentException">Thrown when one of the supplied arguments is invalid.</exception>
    /// <exception cref="ArgumentNullException">Thrown when one of the supplied arguments is null.</exception>
    /// <exception cref="SharpZipLibWrapperException">Thrown when the zipping of the given directory failed.</exception>
    /// <exception cref="FileAccessException">Thrown when the original files cannot be deleted.</exception>
    /// <exception cref="IOException">Thrown when an IO exception occurs.</exception>
    public virtual void Compress(string directory, string filePattern, string zipFileName)
    {
      if (string.IsNullOrEmpty(directory))
      {
        // Null or empty directory or pattern throw ArgumentException, but a null zip name throws
        // ArgumentNullException and an empty one is passed on to the wrapper.
        throw new ArgumentException(Untranslated.InvalidCompressionArgument, "directory");
      }

      if (string.IsNullOrEmpty(filePattern))
      {
        throw new ArgumentException(Untranslated.InvalidCompressionArgument, "filePattern");
      }

      if (zipFileName == null)
      {
        throw new ArgumentNullException("zipFileName");
      }

      // Order matters: the originals are deleted only after Compress returns, so a failed zip
      // leaves the source files in place. Deletion uses the same directory and pattern, so a zip
      // file written into that directory and matching the pattern, for example Y.xml.zip with
      // pattern *.zip, would be deleted as well.
      zipLibWrapper.Compress(directory, filePattern, zipFileName);
      directoryHelper.DeleteFiles(directory, filePattern);
    }

    /// <summary>
    /// Uses the ZipLibWrapper to decompress the supplied zipFile into the supplied target directory.
    /// The original zipFile will be deleted.
    /// </summary>
    /// <param name="zipFileName">The zip file to decompress.</param>
    /// <param name="directory">The directory to use to decompress the file.</param>
    /// <exception cref="ArgumentException">Thrown when any of the arguments is null.</exception>
    /// <exception cref="FileNotFoundException">Thrown when the zipFileName file system location cannot be found.</exception>
    /// <exception cref="DirectoryNotFoundException">Thrown when the target directory cannot be found.</exception>
    /// <exception cref="FileAccessException">Thrown when the original files cannot be deleted.</exception>
    /// <exception cref="IOException">Thrown when an IO exception occurs.</exception>
    public virtual void Decompress(string zipFileName, string directory)
    {
      if (string.IsNullOrEmpty(zipFileName))
      {
        throw new ArgumentException(Untranslated.InvalidDecompressionArgument, "zipFileName");
      }

      if (string.IsNullOrEmpty(directory))
      {
        throw new ArgumentException(Untranslated.InvalidDecompressionArgument, "directory");
      }

      // The zip is deleted at its own location, which need not be the target directory.
      zipLibWrapper.Decompress(zipFileName, directory);
      directoryHelper.DeleteFiles(Path.GetDirectoryName(Path.GetFullPath(zipFileName)), Path.GetFileName(zipFileName));
    }
    #endregion Public members
  }
}
