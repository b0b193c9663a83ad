namespace NORTENO.Repositories
{
    /// <summary>
    /// FTP/FTPS transfers (through WinSCP's API and through FluentFTP) and chunked uploads to a web
    /// API. Every call answers with text.
    /// </summary>
    public interface IFileRepository
    {
        string FTPsUpload(string host, int port, string username, string password, string localFileName, string remoteLocation,
            string iHostCertificateFingerprint, int protocol, int ftpSecure, bool giveUpSecurityAndAcceptAnyTlsHostCertificate);
        string FTPDeleteFile(string Host, int Port, string Username, string Password, string RemoteLocation, string HostCertificateFingerprint, int protocol, int ftpSecure, bool giveUpSecurityAndAcceptAnyTlsHostCertificate);
        string FTPFileExists(string Host, int Port, string Username, string Password, string RemoteLocation, string HostCertificateFingerprint, int protocol, int ftpSecure, bool giveUpSecurityAndAcceptAnyTlsHostCertificate);
        string UploadWebApiAsync(string apiUrl, string filePath, string savePath, string accessToken, string data);
        string FluenFtpUploadFile(string jsonOptions);
        string FluenFtpDeleteFile(string jsonOptions);
    }
}
