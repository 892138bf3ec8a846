namespace ControlStationManagement
{
    using System;
    using System.IO;

    using ControlStationManagement.Properties;

    /// <summary>
    /// A backup directory filled as a transaction: an earlier backup in the target directory is
    /// replaced only when the new one is committed.
    /// </summary>
    public class BackupDirectory
    {
        private readonly string targetDirectory;

        private string fullTargetDirectory;

        private string workingDirectory;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupDirectory"/> class.
        /// </summary>
        /// <param name="targetDirectory">The directory that holds the backup once it is committed.</param>
        public BackupDirectory(string targetDirectory)
        {
            this.targetDirectory = targetDirectory;
        }

        /// <summary>
        /// Makes the working directory beside the target directory.
        /// </summary>
        /// <returns>The path of the working directory, to be filled with the backup.</returns>
        /// <exception cref="ArgumentException">Thrown when the target directory is null or empty.</exception>
        public string Start()
        {
            if (string.IsNullOrEmpty(this.targetDirectory))
            {
                throw new ArgumentException(Untranslated.ValueIsNullOrEmpty, "targetDirectory");
            }

            this.fullTargetDirectory = Path.GetFullPath(this.targetDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            this.workingDirectory = this.fullTargetDirectory + ".inprogress";
            Directory.CreateDirectory(this.workingDirectory);
            return this.workingDirectory;
        }

        /// <summary>
        /// Puts the working directory in the target directory's place.
        /// </summary>
        public void Commit()
        {
            if (Directory.Exists(this.fullTargetDirectory))
            {
                Directory.Delete(this.fullTargetDirectory, true);
            }

            Directory.Move(this.workingDirectory, this.fullTargetDirectory);
            this.workingDirectory = null;
        }

        /// <summary>
        /// Removes the working directory; the target directory stays as it was.
        /// </summary>
        public void Rollback()
        {
            if (this.workingDirectory != null && Directory.Exists(this.workingDirectory))
            {
                Directory.Delete(this.workingDirectory, true);
            }
        }
    }
}
