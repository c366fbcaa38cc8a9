/*
 * Manages a per-user temporary folder named VRF Selector under the local application data
 * directory, with Image and Document subfolders. Each getter builds its path from that special
 * folder and creates any missing directory before returning, so callers can write into the result
 * at once. InitApplicationCacheData empties the tree by deleting files recursively while leaving
 * the directories themselves in place.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace VRFCommon.Helper
{
    public class CacheFolderHelper
    {
        public static void InitApplicationCacheData()
        {
            ClearCacheFoler();
        }

        /// <summary>
        /// Get cache folder path to store temporary file.
        /// </summary>
        /// <returns>folder path.</returns>
        public static string GetCacheFoler()
        {
            string tempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // The separator is a literal backslash, giving for example ...\AppData\Local\VRF
            // Selector; ClearCacheFoler rebuilds the same suffix, so both must change together.
            tempFolderPath += @"\VRF Selector";

            if (!Directory.Exists(tempFolderPath))
            {
                Directory.CreateDirectory(tempFolderPath);
            }

            return tempFolderPath;
        }

        /// <summary>
        /// Clear cache folder.
        /// </summary>
        public static void ClearCacheFoler()
        {
            string tempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            tempFolderPath += @"\VRF Selector";
            // Unlike GetCacheFoler, this never creates the folder; when it is absent there is
            // nothing to clear.
            if (Directory.Exists(tempFolderPath))
            {
                CacheFolderHelper.DeleteFolderAndContents(tempFolderPath);
            }

        }

        /// <summary>
        /// Delete all files in the folder and in its subfolders.
        /// </summary>
        /// <param name="path">path to delete folder.</param>
        private static void DeleteFolderAndContents(string path)
        {
            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    // A file that cannot be deleted, such as one still open, is skipped silently
                    // so the rest of the tree is still processed.
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    {
                    }

                }
                // Recursion removes files at every depth, but no folder is deleted, so the empty
                // directory structure remains.
                string[] subfolders = Directory.GetDirectories(path);
                foreach (string subFolder in subfolders)
                {
                    CacheFolderHelper.DeleteFolderAndContents(subFolder);
                }

            }
        }

        public static string GetImageCacheFolder()
        {
            // The path ends in a backslash, so callers can append a file name directly without a
            // separator.
            string imageTempFolderPath = GetCacheFoler() + @"\Image\";

            if (!Directory.Exists(imageTempFolderPath))
            {
                Directory.CreateDirectory(imageTempFolderPath);
            }
            return imageTempFolderPath;
        }

        /// <summary>
        /// Get document cache folder path to store temporary file.
        /// </summary>
        /// <returns>folder path.</returns>
        public static string GetDocumentCacheFolder()
        {
            string imageTempFolderPath = GetCacheFoler() + @"\Document\";

            if (!Directory.Exists(imageTempFolderPath))
            {
                Directory.CreateDirectory(imageTempFolderPath);
            }
            return imageTempFolderPath;
        }

    }
}
