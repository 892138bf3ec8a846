// Replacement for the maker's QuaretoClassLibrary DirectoryHelper: only the members that src/ calls.
namespace QuaretoClassLibrary.IO.Directory
{
    using System.IO;

    /// <summary>
    /// Helpers for working with directories.
    /// </summary>
    public class DirectoryHelper
    {
        /// <summary>
        /// Creates the directory and any missing parent directories.
        /// </summary>
        /// <param name="path">The directory.</param>
        public void CreateDirectory(string path)
        {
            System.IO.Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes every file and subdirectory of the directory; the directory itself stays.
        /// </summary>
        /// <param name="path">The directory.</param>
        public void DeleteDirectoryContents(string path)
        {
            var directory = new DirectoryInfo(path);
            foreach (FileInfo file in directory.GetFiles())
            {
                file.Delete();
            }

            foreach (DirectoryInfo subdirectory in directory.GetDirectories())
            {
                subdirectory.Delete(true);
            }
        }

        /// <summary>
        /// Deletes the files of the directory that match the search pattern.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="searchPattern">The search pattern, for example *.xml.</param>
        public void DeleteFiles(string directory, string searchPattern)
        {
            foreach (string file in System.IO.Directory.GetFiles(directory, searchPattern))
            {
                File.Delete(file);
            }
        }
    }
}
