namespace ControlStationManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Text;

    using ControlStationManagement.Properties;

    using QuaretoClassLibrary.Diagnostics.Error;
    using Quareto.T40.Common;

    /// <summary>
    /// The backup validator.
    /// </summary>
    public static class BackupValidator
    {
        #region Constants

        /// <summary>
        /// The process node table file name.
        /// </summary>
        private const string ProcessNodeTableFileName = "ProcessNodeTable.xml";

        /// <summary>
        /// The system manager file name.
        /// </summary>
        private const string SystemManagerFileName = "SystemManager.exe";

        #endregion

        /// <summary>
        /// Check if the backup directory contains a valid backup.
        /// </summary>
        /// <param name="backupDirectory">
        /// The backup directory.
        /// </param>
        /// <param name="conflicts">
        /// The conflicts.
        /// </param>
        /// <returns>
        /// A boolean value indicating if the backup is valid. 
        /// </returns>
        public static bool ContainsValidBackup(string backupDirectory, StringBuilder conflicts)
        {
            try
            {
                // Versions are only checked when both required files exist, so a missing file is
                // reported without version conflicts.
                if (RequiredFileValidation(backupDirectory, conflicts))
                {
                    // use the modules inside the Programdata-modules folder to validate the version.
                    var modulesFolder = BaseStationStorageLocations.ControlStationModules.FullName;

                    // The backup is compared against the locally installed modules, not against
                    // the station itself.
                    if (VersionValidation(modulesFolder, backupDirectory, conflicts))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                // Any failure, including a missing directory, is wrapped; conflicts may already
                // hold entries at that point.
                throw new ControlStationManagementException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Untranslated.AnErrorOccurredWhileValidatingTheBackup,
                        ExceptionHelper.GetFullExceptionMessage(exception)),
                    exception);
            }
        }

        /// <summary>
        /// Checks the required files.
        /// </summary>
        /// <param name="backupDirectory">
        /// The backup directory.
        /// </param>
        /// <param name="conflicts">
        /// The conflicts.
        /// </param>
        /// <returns>
        /// A boolean indicating if the validation is successfully.
        /// </returns>
        /// <exception cref="DirectoryNotFoundException">
        /// Throws a directory not found exception when the the directory is not found.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Throws a argument exception when the argument value is null or empty.
        /// </exception>
        public static bool RequiredFileValidation(string backupDirectory, StringBuilder conflicts)
        {
            if (string.IsNullOrEmpty(backupDirectory))
            {
                throw new ArgumentException(Untranslated.ValueIsNullOrEmpty, "backupDirectory");
            }

            if (!Directory.Exists(backupDirectory))
            {
                string message = string.Format(CultureInfo.CurrentCulture, Untranslated.DirectoryDoesNotExist, backupDirectory);
                throw new DirectoryNotFoundException(message);
            }

            // Assume the validation is successfull
            bool validationSuccessful = true;

            // check if the processnodetable file is present
            string processTableFileName = Path.Combine(
                ControlStationFileShares.RetrieveSharePath(backupDirectory, ShareType.Data), ProcessNodeTableFileName);

            // Both required files are always checked, so every missing file is listed in
            // conflicts, not just the first.
            if (!RequiredFileExists(processTableFileName, conflicts))
            {
                validationSuccessful = false;
            }

            // check if the system manager is present within the backup
            string systemManagerFileName = Path.Combine(
                ControlStationFileShares.RetrieveSharePath(backupDirectory, ShareType.Software), SystemManagerFileName);

            if (!RequiredFileExists(systemManagerFileName, conflicts))
            {
                validationSuccessful = false;
            }

            return validationSuccessful;
        }

        /// <summary>
        /// Check the versions of the backupset and its modules
        /// </summary>
        /// <param name="firstDirectory">
        /// The first directory.
        /// </param>
        /// <param name="secondDirectory">
        /// The second directory.
        /// </param>
        /// <param name="conflicts">
        /// The conflicts.
        /// </param>
        /// <returns>
        /// A boolean indicating if the backupset contains the same as the modules folder.
        /// </returns>
        public static bool VersionValidation(string firstDirectory, string secondDirectory, StringBuilder conflicts)
        {
            // Assume the validation is correct
            bool validationSuccessful = true;

            // Retrieve the files from both directories
            Dictionary<string, Version> firstFileList = GetFilesWithFileVersion(new DirectoryInfo(firstDirectory));
            // Keys are bare file names across all subdirectories; of two files with the same name in
            // one tree, the last one found is compared.
            Dictionary<string, Version> secondFileList = GetFilesWithFileVersion(new DirectoryInfo(secondDirectory));

            // Perform the validation
            // Only the second directory files are (double) checked
            foreach (KeyValuePair<string, Version> pair in secondFileList)
            {
                Version version;

                // Files present only in the first directory are ignored; only files in the backup
                // are checked.
                if (firstFileList.TryGetValue(pair.Key, out version))
                {
                    // the value within the first directory is retrieved
                    // continue with validating
                    if (pair.Value.Major != version.Major || pair.Value.Minor != version.Minor || pair.Value.Build != version.Build)
                    {
                        string message = string.Format(
                            CultureInfo.CurrentCulture,
                            Untranslated.VersionConflictDetected,
                            pair.Value.ToString(3),
                            version.ToString(3),
                            pair.Key);

                        conflicts.AppendLine(message);
                        validationSuccessful = false;
                    }
                }
                else
                {
                    // A backup file missing from the modules folder also counts as a conflict.
                    string message = string.Format(CultureInfo.CurrentCulture, Untranslated.FileNotFound, pair.Key, firstDirectory);

                    conflicts.AppendLine(message);
                    validationSuccessful = false;
                }
            }

            return validationSuccessful;
        }

        /// <summary>
        /// The required file exists.
        /// </summary>
        /// <param name="fullFileName">
        /// The full file name.
        /// </param>
        /// <param name="conflicts">
        /// The conflicts.
        /// </param>
        /// <returns>
        /// A boolean indicating if the required file exists.
        /// </returns>
        private static bool RequiredFileExists(string fullFileName, StringBuilder conflicts)
        {
            if (!File.Exists(fullFileName))
            {
                string message = string.Format(CultureInfo.CurrentCulture, Untranslated.RequiredFileNotFoundMessage, fullFileName);

                conflicts.AppendLine(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the files with file version, key=the filename, value=the file version.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The Files with file version.
        /// </returns>
        private static Dictionary<string, Version> GetFilesWithFileVersion(DirectoryInfo source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            var result = new Dictionary<string, Version>();
            foreach (FileInfo fileInfo in GetFilesWithMultipleSearchPatterns(source, "*.exe", "*.dll"))
            {
                // A file name found in different subfolders keeps the version of the last one found.
                result[fileInfo.Name] = GetFileVersion(fileInfo);
            }

            return result;
        }

        /// <summary>
        /// The get file version.
        /// </summary>
        /// <param name="fileInfo">
        /// The file info.
        /// </param>
        /// <returns>
        /// The <see cref="Version"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Throws an argument null exception when the file info is null.
        /// </exception>
        private static Version GetFileVersion(FileInfo fileInfo)
        {
            if (fileInfo == null)
            {
                throw new ArgumentNullException("fileInfo");
            }

            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fileInfo.FullName);
            return new Version(fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart, fileVersionInfo.FilePrivatePart);
        }

        /// <summary>
        /// Gets the files within the directory based on multiple filters
        /// </summary>
        /// <param name="directoryInfo">
        /// The directory info.
        /// </param>
        /// <param name="searchPatterns">
        /// The search patterns.
        /// </param>
        /// <returns>
        /// The <see cref="List"/> of <see cref="FileInfo"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "The validation is performed inside the public GetFilesWithFileVersion Method.")]
        private static List<FileInfo> GetFilesWithMultipleSearchPatterns(DirectoryInfo directoryInfo, params string[] searchPatterns)
        {
            var result = new List<FileInfo>();
            foreach (string searchPattern in searchPatterns)
            {
                // Each pattern is searched recursively and results are concatenated, so "*.exe"
                // and "*.dll" each appear once per match.
                result.AddRange(directoryInfo.GetFiles(searchPattern, SearchOption.AllDirectories));
            }

            return result;
        }
    }
}
