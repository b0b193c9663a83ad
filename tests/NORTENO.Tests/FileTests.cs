/*
 * Tests the file repository's FTP and upload calls against a local FTP server and a local upload
 * endpoint. Port and folders come from environment variables, with fixed fallbacks. Each test
 * writes a random file to the temp folder with LocalFile, sends it through the repository, and
 * compares bytes with the copy on disk found through Served. The FTPs calls answer with plain
 * strings ("true", "false", "failed" or "error:..."). The FluenFtp calls answer with JSON holding
 * result and message. UploadWebApiAsync answers with an empty string on success.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NORTENO.Repositories;
using Xunit;

namespace NORTENO.Tests
{
    public class FileTests : FormsTest
    {
        /// <summary>
        /// The same value is used as user name and password in every login; "wrong" as the password
        /// forces a refused login.
        /// </summary>
        private const string User = "nortenoftp";
        /// <summary>
        /// Parsed once when the class loads; a non-numeric environment value makes int.Parse throw,
        /// so every test in the class fails.
        /// </summary>
        private static readonly int Port = int.Parse(Ui.Setting("NORTENO_FTP_PORT", "18021"));
        private static IFileRepository Files => Repository.File;

        /// <summary>
        /// Random is seeded with the size, so equal sizes give equal bytes, e.g. every
        /// LocalFile(10) call writes the same 10 bytes; the file is not deleted afterwards.
        /// </summary>
        private static string LocalFile(int size)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            var bytes = new byte[size];
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// TrimStart is needed because Path.Combine drops the root when the second part is rooted:
        /// without it, "/fluent/data.bin" would come back unchanged instead of landing under the
        /// served root.
        /// </summary>
        private static string Served(string remote) => Path.Combine(Ui.Setting("NORTENO_FTP_ROOT", "/tmp/norteno-test/ftp"), remote.TrimStart('/'));

        /// <summary>
        /// Runs once with secure mode 0 and strict certificates, and once with secure mode 3 and
        /// any certificate accepted.
        /// </summary>
        [Theory]
        [InlineData(0, false)]
        [InlineData(3, true)]
        public void WinScpUploadExistsAndDelete(int ftpSecure, bool acceptAnyCertificate)
        {
            var local = LocalFile(200000);
            // Putting ftpSecure in the name keeps the two theory cases from sharing a remote file.
            var remote = $"/winscp-{ftpSecure}.bin";
            Assert.Equal("true", Files.FTPsUpload("127.0.0.1", Port, User, User, local, remote, "", 2, ftpSecure, acceptAnyCertificate));
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(Served(remote)));
            Assert.Equal("true", Files.FTPFileExists("127.0.0.1", Port, User, User, remote, "", 2, ftpSecure, acceptAnyCertificate));
            Assert.Equal("true", Files.FTPDeleteFile("127.0.0.1", Port, User, User, remote, "", 2, ftpSecure, acceptAnyCertificate));
            // After the delete, a missing file reads as "false" rather than an error, and a second
            // delete returns "failed", so a caller can tell absence apart from bad arguments.
            Assert.Equal("false", Files.FTPFileExists("127.0.0.1", Port, User, User, remote, "", 2, ftpSecure, acceptAnyCertificate));
            Assert.Equal("failed", Files.FTPDeleteFile("127.0.0.1", Port, User, User, remote, "", 2, ftpSecure, acceptAnyCertificate));
        }

        [Fact]
        public void WinScpCallsCheckTheirArguments()
        {
            // The checks run in order: the protocol is rejected before the secure mode, and the
            // secure mode before the host. "h" passes here only because the protocol check fails
            // first.
            Assert.Equal("error:Ftp ProtocolEnum is not properly defined", Files.FTPsUpload("h", 21, "", "", "a", "b", "", 9, 0, false));
            Assert.Equal("error:FtpSecure enum is not properly defined.", Files.FTPsUpload("h", 21, "", "", "a", "b", "", 2, 2, false));
            Assert.Equal("error:Host not provided", Files.FTPsUpload("", 21, "", "", "a", "b", "", 2, 0, false));
            // Unlike the upload errors, this message carries no "error:" prefix.
            Assert.Equal("Remote file not defined", Files.FTPFileExists("h", 21, "", "", "", "", 2, 0, false));
            Assert.Contains("not supported", Files.FTPFileExists("127.0.0.1", Port, User, User, "/a", "", 0, 0, false));
            Assert.StartsWith("error:", Files.FTPsUpload("127.0.0.1", Port, User, "wrong", LocalFile(10), "/x.bin", "", 2, 0, false));
        }

        [Fact]
        public void FluentFtpUploadsAndDeletes()
        {
            var local = LocalFile(150000);
            // The anonymous object's property names become the JSON keys the call reads; Port
            // takes its key from the field name.
            var options = JsonConvert.SerializeObject(new { Host = "127.0.0.1", Port, Username = User, Password = User, LocalPath = local, RemotePath = "/fluent/data.bin" });
            var upload = JObject.Parse(Files.FluenFtpUploadFile(options));
            // The returned message is the assertion text, so a failed upload shows its reason.
            Assert.True((bool)upload["result"], (string)upload["message"]);
            Assert.Equal("data.bin", (string)upload["message"]);
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(Served("/fluent/data.bin")));
            // The same options JSON drives the delete.
            Assert.True((bool)JObject.Parse(Files.FluenFtpDeleteFile(options))["result"]);
            Assert.False(File.Exists(Served("/fluent/data.bin")));
        }

        [Fact]
        public void FluentFtpChecksItsOptions()
        {
            // Each bad input stops at its own check: an empty string, then malformed JSON, then
            // valid JSON without LocalPath. No connection is attempted for these.
            Assert.Equal("Options missing", (string)JObject.Parse(Files.FluenFtpUploadFile(""))["message"]);
            Assert.StartsWith("Unable to convert json string", (string)JObject.Parse(Files.FluenFtpDeleteFile("{bad"))["message"]);
            Assert.Equal("Source path is missing.", (string)JObject.Parse(Files.FluenFtpUploadFile("{\"RemotePath\":\"/a\"}"))["message"]);
            // A refused login is expected to come back as result false in the JSON, not as a
            // thrown exception.
            var refused = JObject.Parse(Files.FluenFtpUploadFile(JsonConvert.SerializeObject(new { Host = "127.0.0.1", Port, Username = User, Password = "wrong", LocalPath = LocalFile(10), RemotePath = "/a" })));
            Assert.False((bool)refused["result"]);
        }

        [Fact]
        public void WebApiUploadJoinsThreeParts()
        {
            // 2500 KiB splits into three 1 MiB parts (1024 + 1024 + 452 KiB), which the server
            // must join in order.
            var local = LocalFile(2500 * 1024);
            var api = $"http://127.0.0.1:{Ui.Setting("NORTENO_UPLOAD_PORT", "18083")}/upload";
            // An empty string is the success value.
            Assert.Equal("", Files.UploadWebApiAsync(api, local, "reports/joined.bin", "token", ""));
            var joined = Path.Combine(Ui.Setting("NORTENO_UPLOAD_ROOT", "/tmp/norteno-test/uploads"), "reports", "joined.bin");
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(joined));
            // Parts are written next to the source file as ".part_{index}.{count}"; this checks
            // that the first one was removed after the upload.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), Path.GetFileName(local) + ".part_1.3")));
        }

        [Fact]
        public void WebApiUploadChecksItsArguments()
        {
            var local = LocalFile(10);
            // Arguments are checked before any request is made: an empty URL, then a source that
            // is a URL rather than a local path, then a save path without an extension.
            Assert.Equal("API url is not defined.", Files.UploadWebApiAsync("", local, "a.bin", "", ""));
            Assert.Equal("File is not local", Files.UploadWebApiAsync("http://127.0.0.1/", "http://x/a.bin", "a.bin", "", ""));
            Assert.Equal("Please provide savepath+filename.extension", Files.UploadWebApiAsync("http://127.0.0.1/", local, "reports/joined", "", ""));
            // "../outside.bin" does reach the server, and the answer is expected to begin with
            // "False:".
            Assert.StartsWith("False:", Files.UploadWebApiAsync($"http://127.0.0.1:{Ui.Setting("NORTENO_UPLOAD_PORT", "18083")}/upload", local, "../outside.bin", "", ""));
        }
    }
}
