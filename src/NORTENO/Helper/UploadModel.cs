using System.IO;

namespace NORTENO.Helper
{
    /// <summary>
    /// Holds one upload's settings and progress; CancelUpload starts false.
    /// </summary>
    public class UploadModel
    {
        public UploadModel() => CancelUpload = false;

        //URL
        public string ApiUrl { get; set; }
        public string SourceFilePath { get; set; }
        public string ChunkedFilePath { get; set; }

        public string SourceFileName { get; set; }
        //Where the uploaded files should be saved
        public string SavePath { get; set; }

        public string CallerAccessToken { get; set; }
        public string TransportAccessToken { get; set; }
        public int CurrentIndex { get; set; }
        public int TotalFiles { get; set; }
        public bool CancelUpload { get; set; }
        public string Options { get; set; }

        /// <summary>
        /// Any extension counts, so a folder path whose last part contains a dot is read as a file
        /// name.
        /// </summary>
        public bool SavePathContainsFilename() => Path.HasExtension(SavePath);

        /// <summary>
        /// For C:\out\report.pdf the save name is report.pdf and the save path is C:\out; for C:\out
        /// alone the save path is C:\out.
        /// </summary>
        public string GetSaveFileName()
        {
            if (SavePathContainsFilename())
                return Path.GetFileName(SavePath);

            return SourceFileName;
        }

        public string GetSavePath() => SavePathContainsFilename() ? Path.GetDirectoryName(SavePath) : SavePath;

    }

}
