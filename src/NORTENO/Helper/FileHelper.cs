/*
 * Builds paths under the system temp folder and turns strings into usable file names.
 */
using System.IO;

namespace NORTENO.Helper
{
    public static class FileHelper
    {

        public static string GetTemporaryFolderPath(bool endsWithSlash = true)
        {
            string tempPath = Path.GetTempPath();

            if (endsWithSlash)
            {
                // A backslash is appended only when the temp path lacks one.
                if (!tempPath.EndsWith("\\"))
                    tempPath += "\\";
            }
            else
            {
                // All trailing backslashes are removed.
                tempPath = tempPath.TrimEnd('\\');
            }

            return tempPath;
        }

        public static string GetTemporaryFileName(bool fullPath = true, string extension = null)
        {
            // A new GUID makes each name unique; with fullPath false, only the GUID and any
            // extension are returned.
            string tempFileName = $"{(fullPath ? GetTemporaryFolderPath(true) : "")}{System.Guid.NewGuid().ToString()}";
            if (!string.IsNullOrEmpty(extension))
                tempFileName = $"{tempFileName}.{extension}";

            return tempFileName;
        }

        /// <summary>
        /// Replaces invalid filename characters and trims trailing dots
        /// </summary>
        public static string SanitaizeFileName(this string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;

            char[] invalid = Path.GetInvalidFileNameChars();
            // Runs of invalid characters become one underscore, edge ones vanish, and trailing
            // dots go: "a<>b." becomes "a_b".
            string newName = string.Join("_", fileName.Split(invalid, System.StringSplitOptions.RemoveEmptyEntries)).TrimEnd('.');

            return newName;
        }
    }
}
