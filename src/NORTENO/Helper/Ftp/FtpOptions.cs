/*
 * Holds one FTP job's connection, path and transfer settings as settable properties filled from
 * JSON; a property the JSON leaves out keeps its initializer value.
 */
using System.Security.Authentication;
using FluentFTP;

namespace NORTENO.Helper.Ftp
{
    /// <summary>
    /// The JSON options of FluenFtpUploadFile and FluenFtpDeleteFile; enums take FluentFTP's names or
    /// numbers.
    /// </summary>
    public class FtpOptions
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string LocalPath { get; set; }
        public string RemotePath { get; set; }
        /// <summary>
        /// Left unset, a job connects without encryption, picks a passive mode automatically,
        /// overwrites an existing remote file, creates missing remote folders and does no
        /// verification.
        /// </summary>
        public FtpEncryptionMode EncryptionMode { get; set; } = FtpEncryptionMode.None;
        public bool ValidateAnyCertificate { get; set; }
        public FtpDataConnectionType DataConnectionType { get; set; } = FtpDataConnectionType.AutoPassive;
        public bool DataConnectionEncryption { get; set; } = true;
        public bool EnableThreadSafeDataConnections { get; set; }
        public SslProtocols SslProtocols { get; set; } = SslProtocols.None;
        public bool EnableProtP { get; set; }
        public FtpRemoteExists RemoteExistsOption { get; set; } = FtpRemoteExists.Overwrite;
        public bool CreateRemoteDir { get; set; } = true;
        public FtpVerify FtpVerifyOption { get; set; } = FtpVerify.None;
    }
}
