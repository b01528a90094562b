/*
 * Copies the files from each "_secure" subfolder of a fixed release folder and seven of its
 * subfolders up one level, overwriting matches, then deletes those subfolders, finishing all
 * copies for a root before deleting.
 */
using System.IO;

namespace CopySecureFiles
{
    /// <summary>
    /// This application copies the files present in the _secure folders
    /// to the corresponding regular location. It then deletes the _secure folders.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Relative, so it resolves against the current working directory.
            string releaseDirectory = "ElreVanPasswordSelfService\\JIJISSPRSetUp\\bin\\Release\\";
            CopySecureFiles(releaseDirectory);
            CopySecureFiles(Path.Combine(releaseDirectory, "WebServiceFiles"));
            CopySecureFiles(Path.Combine(releaseDirectory, "WebServiceFiles\\bin"));
            CopySecureFiles(Path.Combine(releaseDirectory, "WindowsServiceFiles"));

            CopySecureFiles(Path.Combine(releaseDirectory, "x64"));
            CopySecureFiles(Path.Combine(releaseDirectory, "x64\\WebServiceFiles"));
            CopySecureFiles(Path.Combine(releaseDirectory, "x64\\WebServiceFiles\\bin"));
            CopySecureFiles(Path.Combine(releaseDirectory, "x64\\WindowsServiceFiles"));
        }

        private static void CopySecureFiles(string root)
        {
            // Converting backslashes to the platform separator lets these paths work where '/' is
            // used.
            DirectoryInfo rootDirectory = new DirectoryInfo(root.Replace('\\', Path.DirectorySeparatorChar));
            DirectoryInfo[] directories = rootDirectory.GetDirectories();
            foreach (DirectoryInfo directoryInfo in directories)
            {
                // Case-insensitive, so "Data_SECURE" matches too; only top-level files are copied,
                // not nested folders.
                if (directoryInfo.Name.EndsWith("_secure", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                    {
                        // Overwrite is true, so a same-named file in the parent is replaced.
                        fileInfo.CopyTo(Path.Combine(directoryInfo.Parent.FullName, fileInfo.Name), true);
                    }
                }
            }

            directories = rootDirectory.GetDirectories();
            foreach (DirectoryInfo directoryInfo in directories)
            {
                if (directoryInfo.Name.EndsWith("_secure", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // Recursive delete, run only after every copy has finished.
                    directoryInfo.Delete(true);
                }
            }
        }
    }
}
