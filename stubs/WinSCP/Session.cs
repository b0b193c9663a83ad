// Replacement for the WinSCP .NET assembly (not served by NuGet): only the members NORTENO calls.
// It does FTP and FTPS for real by handing on to FluentFTP; the other protocols are not supported here.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using FluentFTP;

namespace WinSCP
{
    public sealed class FileTransferProgressEventArgs : EventArgs
    {
        /// <summary>Progress of the current file, 0 to 1.</summary>
        public double FileProgress { get; internal set; }
    }

    public class OperationResultBase
    {
        internal Exception Failure;
        public bool IsSuccess => Failure == null;

        /// <summary>Throws the failure of the operation, if any.</summary>
        public void Check()
        {
            if (Failure != null) throw Failure;
        }
    }

    public sealed class TransferOperationResult : OperationResultBase { }

    public sealed class RemovalOperationResult : OperationResultBase { }

    public sealed class Session : IDisposable
    {
        private FtpClient client;

        public event EventHandler<FileTransferProgressEventArgs> FileTransferProgress;

        public void Open(SessionOptions options)
        {
            // WinSCP's own Session also opens SFTP, SCP, WebDAV and S3 sessions; this stub throws
            // NotSupportedException for anything but FTP, with or without TLS.
            if (options.Protocol != Protocol.Ftp)
                throw new NotSupportedException($"Protocol {options.Protocol} is not supported by this WinSCP replacement; only FTP and FTPS are.");
            if (string.IsNullOrEmpty(options.HostName)) throw new ArgumentException("Host name is not set.");

            client = new FtpClient(options.HostName, options.PortNumber, options.UserName, options.Password);
            client.EncryptionMode = options.FtpSecure == FtpSecure.Implicit ? FtpEncryptionMode.Implicit
                : options.FtpSecure == FtpSecure.Explicit ? FtpEncryptionMode.Explicit : FtpEncryptionMode.None;
            client.ValidateCertificate += (c, e) => e.Accept = options.GiveUpSecurityAndAcceptAnyTlsHostCertificate
                || (string.IsNullOrEmpty(options.TlsHostCertificateFingerprint)
                    ? e.PolicyErrors == System.Net.Security.SslPolicyErrors.None
                    : FingerprintMatches(e.Certificate.GetRawCertData(), options.TlsHostCertificateFingerprint));
            client.Connect();
        }

        /// <summary>Compares a "xx:xx:..." SHA-256 or SHA-1 fingerprint with the certificate's.</summary>
        private static bool FingerprintMatches(byte[] certificate, string fingerprint)
        {
            var wanted = fingerprint.Replace(":", "").Replace("-", "").Trim();
            using (var sha256 = SHA256.Create())
            using (var sha1 = SHA1.Create())
                return new[] { sha256.ComputeHash(certificate), sha1.ComputeHash(certificate) }
                    .Any(h => string.Equals(BitConverter.ToString(h).Replace("-", ""), wanted, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A remote path ending with "/" is a folder: the local file keeps its name there.</summary>
        public TransferOperationResult PutFiles(string localPath, string remotePath)
        {
            var result = new TransferOperationResult();
            try
            {
                if (remotePath.EndsWith("/")) remotePath += Path.GetFileName(localPath);
                // WinSCP's PutFiles expands a wildcard mask in the local path and uploads
                // directories. This stub hands the path to a single-file upload, so neither
                // happens.
                var status = client.UploadFile(localPath, remotePath, FtpRemoteExists.Overwrite, true, FtpVerify.None,
                    p => FileTransferProgress?.Invoke(this, new FileTransferProgressEventArgs { FileProgress = p.Progress / 100 }));
                if (status != FtpStatus.Success) result.Failure = new IOException($"Upload of {localPath} failed.");
            }
            catch (Exception ex)
            {
                result.Failure = ex;
            }
            return result;
        }

        /// <summary>Removes the file, or every file of its folder that a "*"/"?" mask matches.</summary>
        public RemovalOperationResult RemoveFiles(string path)
        {
            var result = new RemovalOperationResult();
            try
            {
                var folder = path.Contains("/") ? path.Substring(0, path.LastIndexOf('/') + 1) : "";
                var mask = new Regex("^" + Regex.Escape(path.Substring(folder.Length)).Replace("\\*", ".*").Replace("\\?", ".") + "$");
                var files = client.GetListing(folder == "" ? "." : folder)
                    .Where(i => i.Type == FtpFileSystemObjectType.File && mask.IsMatch(i.Name)).ToList();
                if (files.Count == 0) throw new FileNotFoundException($"{path} not found.");
                foreach (var file in files) client.DeleteFile(folder + file.Name);
            }
            catch (Exception ex)
            {
                result.Failure = ex;
            }
            return result;
        }

        public bool FileExists(string path) => client.FileExists(path) || client.DirectoryExists(path);

        public void Dispose() => client?.Dispose();
    }
}
