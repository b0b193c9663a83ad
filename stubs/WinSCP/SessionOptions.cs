// Replacement for the WinSCP .NET assembly (not served by NuGet): only the members NORTENO calls.
// It does FTP and FTPS for real by handing on to FluentFTP; the other protocols are not supported here.
namespace WinSCP
{
    public enum Protocol
    {
        Sftp = 0,
        Scp = 1,
        Ftp = 2,
        Webdav = 3,
        S3 = 4
    }

    public enum FtpSecure
    {
        None = 0,
        Implicit = 1,
        Explicit = 3
    }

    public sealed class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public int PortNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public FtpSecure FtpSecure { get; set; }
        public bool GiveUpSecurityAndAcceptAnyTlsHostCertificate { get; set; }
        public string TlsHostCertificateFingerprint { get; set; }
    }
}
