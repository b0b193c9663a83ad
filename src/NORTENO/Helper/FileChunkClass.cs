using System;
using System.Collections.Generic;
using System.IO;


namespace NORTENO.Helper
{
    /// <summary>
    /// Splits a file into parts of MaxFileSizeMB (MaxChunkedFileSize by default) MB in the temp
    /// folder. FileParts lists them in order.
    /// </summary>
    public class FileChunkClass
    {
        public FileChunkClass()
        {
            this.TempFolder = Path.GetTempPath();
            this.MaxFileSizeMB = Settings.MaxChunkedFileSize;
            this.FileParts = new List<string>();
        }
        public string LocalFilePath { get; set; }
        public string FileName => Path.GetFileName(LocalFilePath);
        public string TempFolder { get; set; }
        public int MaxFileSizeMB { get; set; }
        public List<string> FileParts { get; set; }

        /// <summary>
        /// Errors on each delete are ignored, so one locked part does not stop the others from
        /// being deleted.
        /// </summary>
        public bool Cleanup()
        {
            foreach (var part in this.FileParts)
            {
                try
                {
                    File.Delete(part);
                }
                catch (Exception)
                {

                }
            }
            return true;
        }

        public bool SplitFile()
        {
            var finalFileName = this.FileName;
            // MaxFileSizeMB must be below 2048, because 2048 × 1048576 overflows int.
            int splitFileSize = this.MaxFileSizeMB * 1048576;
            byte[] buffer = new byte[512000];

            using (FileStream fs = new FileStream(this.LocalFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int totalParts = 0;

                // Total part count. Example: a 25 MB file with 10 MB parts gives 2.5, rounded up
                // to 3.
                if (fs.Length < splitFileSize)
                    totalParts = 1;
                else
                {
                    totalParts = (int)Math.Ceiling((float)fs.Length / splitFileSize);
                }

                int partIndex = 0;
                while (fs.Position < fs.Length)
                {
                    // Name pattern is "<name>.part_<n>.<total>". Example: report.zip.part_2.3 in
                    // the temp folder.
                    var partFilename = string.Format(@"{0}.part_{1}.{2}", finalFileName, partIndex + 1, totalParts);
                    partFilename = Path.Combine(this.TempFolder, partFilename);
                    this.FileParts.Add(partFilename);

                    using (FileStream partStream = new FileStream(partFilename, FileMode.Create))
                    {
                        int remaining = splitFileSize, bytesRead = 0;
                        // Copies in blocks of up to the buffer's size until the part is full or the
                        // source is exhausted, so only the last part can be smaller.
                        while (remaining > 0 && (bytesRead = fs.Read(buffer, 0, Math.Min(remaining, buffer.Length))) > 0)
                        {
                            partStream.Write(buffer, 0, bytesRead);
                            remaining -= bytesRead;
                        }
                    }
                    partIndex++;
                }
            }

            return true;
        }
    }
}
