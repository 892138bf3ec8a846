namespace ControlStationManagement
{
    using System.IO;

    using QuaretoClassLibrary.IO.Directory;

    /// <summary>
    /// Exchanges the files of the control station's shares.
    /// </summary>
    public class FileManager : IFileManager
    {
        /// <summary>
        /// The compressed log file for replay, in the station's Data share.
        /// </summary>
        public const string LogZipFileName = "LogFile.zip";

        /// <summary>
        /// The log file for replay inside the compressed log file.
        /// </summary>
        public const string LogFileName = "LogFile.log";

        private readonly string controlStationPath;
        private readonly DirectoryHelper directoryHelper;
        private readonly FileCompressionManager fileCompressionManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileManager"/> class.
        /// </summary>
        /// <param name="controlStationPath">The control station path, as "\\COMPUTERNAME".</param>
        /// <param name="directoryHelper">The directory helper.</param>
        /// <param name="fileCompressionManager">The file compression manager.</param>
        public FileManager(string controlStationPath, DirectoryHelper directoryHelper, FileCompressionManager fileCompressionManager)
        {
            this.controlStationPath = controlStationPath;
            this.directoryHelper = directoryHelper;
            this.fileCompressionManager = fileCompressionManager;
        }

        /// <summary>
        /// Gets a value indicating whether the compressed log file is in the station's Data share.
        /// </summary>
        public bool LogFileAvailable
        {
            get { return File.Exists(this.LogZipFileOnControlStation()); }
        }

        /// <summary>
        /// Empties the share.
        /// </summary>
        /// <param name="shareType">The share.</param>
        public void Erase(ShareType shareType)
        {
            this.directoryHelper.DeleteDirectoryContents(ControlStationFileShares.RetrieveSharePath(this.controlStationPath, shareType));
        }

        /// <summary>
        /// Copies the compressed log file into the target directory and decompresses it there.
        /// </summary>
        /// <param name="targetDirectory">The target directory.</param>
        /// <returns>The full path of the log file.</returns>
        public string RetrieveLogFile(string targetDirectory)
        {
            this.directoryHelper.CreateDirectory(targetDirectory);
            string zipFileName = Path.Combine(targetDirectory, LogZipFileName);
            File.Copy(this.LogZipFileOnControlStation(), zipFileName, true);

            // The compression manager deletes the copied zip file once it is extracted.
            this.fileCompressionManager.Decompress(zipFileName, targetDirectory);
            return Path.GetFullPath(Path.Combine(targetDirectory, LogFileName));
        }

        /// <summary>
        /// Copies the whole share into the same share folder of the target directory.
        /// </summary>
        /// <param name="targetDirectory">The target directory.</param>
        /// <param name="shareType">The share.</param>
        public void Retrieve(string targetDirectory, ShareType shareType)
        {
            this.CopyDirectory(
                ControlStationFileShares.RetrieveSharePath(this.controlStationPath, shareType),
                ControlStationFileShares.RetrieveSharePath(targetDirectory, shareType));
        }

        /// <summary>
        /// Copies the share folder of the source directory into the share.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        /// <param name="shareType">The share.</param>
        public void Send(string sourceDirectory, ShareType shareType)
        {
            this.CopyDirectory(
                ControlStationFileShares.RetrieveSharePath(sourceDirectory, shareType),
                ControlStationFileShares.RetrieveSharePath(this.controlStationPath, shareType));
        }

        private string LogZipFileOnControlStation()
        {
            return Path.Combine(ControlStationFileShares.RetrieveSharePath(this.controlStationPath, ShareType.Data), LogZipFileName);
        }

        private void CopyDirectory(string sourceDirectory, string targetDirectory)
        {
            var source = new DirectoryInfo(sourceDirectory);
            FileInfo[] files = source.GetFiles();
            this.directoryHelper.CreateDirectory(targetDirectory);
            foreach (FileInfo file in files)
            {
                file.CopyTo(Path.Combine(targetDirectory, file.Name), true);
            }

            foreach (DirectoryInfo subdirectory in source.GetDirectories())
            {
                this.CopyDirectory(subdirectory.FullName, Path.Combine(targetDirectory, subdirectory.Name));
            }
        }
    }
}
