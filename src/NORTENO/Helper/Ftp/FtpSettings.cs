namespace NORTENO.Helper.Ftp
{
    /// <summary>
    /// The file frm_progressbar uploads and where it goes.
    /// </summary>
    public class FtpSettings
    {
        public string LocalFileName { get; set; }
        public string RemoteLocation { get; set; }
    }
}
