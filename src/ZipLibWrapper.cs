namespace ControlStationManagement
{
    using System.IO;

    using ControlStationManagement.Properties;

    using ICSharpCode.SharpZipLib.Zip;

    /// <summary>
    /// Compresses and decompresses zip files through SharpZipLib.
    /// </summary>
    public class ZipLibWrapper
    {
        /// <summary>
        /// Puts the files of the directory that match the pattern into a zip file.
        /// </summary>
        /// <param name="directory">The directory to search for files.</param>
        /// <param name="filePattern">The pattern of the files, for example *.xml.</param>
        /// <param name="zipFileName">The resulting zip file name.</param>
        /// <exception cref="DirectoryNotFoundException">Thrown when the directory cannot be found.</exception>
        public virtual void Compress(string directory, string filePattern, string zipFileName)
        {
            string[] files = Directory.GetFiles(directory, filePattern);

            using (ZipFile zipFile = ZipFile.Create(zipFileName))
            {
                zipFile.BeginUpdate();
                foreach (string file in files)
                {
                    zipFile.Add(file, Path.GetFileName(file));
                }

                zipFile.CommitUpdate();
            }
        }

        /// <summary>
        /// Extracts the zip file into the directory.
        /// </summary>
        /// <param name="zipFileName">The zip file to decompress.</param>
        /// <param name="directory">The directory to decompress into.</param>
        /// <exception cref="FileNotFoundException">Thrown when the zip file cannot be found.</exception>
        /// <exception cref="DirectoryNotFoundException">Thrown when the directory cannot be found.</exception>
        public virtual void Decompress(string zipFileName, string directory)
        {
            if (!File.Exists(zipFileName))
            {
                throw new FileNotFoundException(Untranslated.FileNotFound, zipFileName);
            }

            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException(Untranslated.DirectoryDoesNotExist);
            }

            new FastZip().ExtractZip(zipFileName, directory, null);
        }
    }
}
