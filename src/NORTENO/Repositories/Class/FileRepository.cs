/*
 * Offers three groups of remote-file operations that report failures through their returned
 * string: WinSCP sessions built from integer enum values (FTPsUpload, FTPDeleteFile,
 * FTPFileExists), a chunked HTTP upload in which UploadWebApiAsync splits the file with
 * FileChunkClass and posts each part through UploadFile, and FluentFTP operations configured from
 * a JSON FtpOptions string that answer with JSON carrying result and message. Progress is shown
 * through the dialog field for FluentFTP, through Repository.Dialog for the chunked upload and
 * through a frm_progressbar form for FTPsUpload. Temporary part files are deleted after the
 * chunked upload whether it succeeds or fails.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using NORTENO.Helper;

using System.Windows.Forms;
using Newtonsoft.Json;
using WinSCP;
using System.IO;
using System.Net.Http.Headers;
using NORTENO.Domain;
using Newtonsoft.Json.Linq;
using System.Threading;
using NORTENO.Helper.Ftp;
using FluentFTP;
using System.Linq;
using System.Security.Authentication;

namespace NORTENO.Repositories.Class
{
    public class FileRepository : IFileRepository
    {
        /// <summary>
        /// Shared by the FluentFTP upload and its local helpers for opening, updating and closing
        /// the progress bar.
        /// </summary>
        private readonly IDialogRepository dialog = new DialogRepository();

        /// <summary>
        /// Checks the integer protocol and ftpSecure against the WinSCP enums before casting,
        /// because a cast to an enum accepts any int. Validation failures and exceptions come back
        /// prefixed with "error:"; otherwise the result is whatever the progress form leaves in
        /// mResult.
        /// </summary>
        public string FTPsUpload(
            string host, int port, string username, string password, string localFileName, string remoteLocation,
            string iHostCertificateFingerprint, int protocol, int ftpSecure, bool giveUpSecurityAndAcceptAnyTlsHostCertificate)
        {
            bool enable = Enum.IsDefined(typeof(Protocol), protocol);
            if (!enable) { return "error:Ftp ProtocolEnum is not properly defined"; }
            enable = Enum.IsDefined(typeof(FtpSecure), ftpSecure);
            if (!enable) { return "error:FtpSecure enum is not properly defined."; }
            if (string.IsNullOrEmpty(host)) { return "error:Host not provided"; }
            if (string.IsNullOrEmpty(localFileName)) { return "error:Local file name not provided"; }
            // Removes surrounding whitespace and trailing separators, e.g. " C:\data\a.txt\ "
            // becomes "C:\data\a.txt"; remoteLocation is passed on untrimmed.
            TrimPathSeparators(ref localFileName);
            //Actual uplaod
            SessionOptions lSessionOptions = new SessionOptions
            {
                Protocol = (Protocol)protocol,
                HostName = host,
                PortNumber = port,
                UserName = username,
                Password = password,
                FtpSecure = (FtpSecure)ftpSecure,
                GiveUpSecurityAndAcceptAnyTlsHostCertificate = giveUpSecurityAndAcceptAnyTlsHostCertificate,
                TlsHostCertificateFingerprint = iHostCertificateFingerprint,
            };

            var ftpSettings = new FtpSettings
            {
                LocalFileName = localFileName,
                RemoteLocation = remoteLocation,
            };

            try
            {
                // The form receives both the settings and the session options and is shown
                // modally, so ShowDialog blocks until it closes and mResult is final when read.
                using (var progressForm = new frm_progressbar())
                {
                    // Determine the screen size
                    var primaryScreenWidth = Screen.PrimaryScreen.WorkingArea.Width;
                    var primaryScreenHeight = Screen.PrimaryScreen.WorkingArea.Height;
                    // Calculate the x and y position to launch
                    var x = primaryScreenWidth - progressForm.Width;
                    // These coordinates put the form flush with the bottom-right corner of the
                    // working area, e.g. a 1920×1040 area and a 400×120 form give (1520, 920).
                    var y = primaryScreenHeight - progressForm.Height;
                    progressForm.mFTP_SETTINGS = ftpSettings;
                    progressForm.mSessionOptions = lSessionOptions;
                    progressForm.TopMost = true;
                    progressForm.ShowInTaskbar = true;
                    progressForm.SetDesktopLocation(x, y);
                    progressForm.ShowDialog();
                    return progressForm.mResult;
                }
            }
            catch (Exception ex)
            {
                return "error:" + ex.Message;
            }
        }

        /// <summary>
        /// Unlike FTPsUpload, messages here carry no "error:" prefix; success is the exact string
        /// "true", "failed" means WinSCP reported the removal unsuccessful, and any other text is a
        /// validation or exception message.
        /// </summary>
        public string FTPDeleteFile(string Host, int Port, string Username, string Password, string RemoteLocation, string HostCertificateFingerprint, int protocol, int ftpSecure, bool giveUpSecurityAndAcceptAnyTlsHostCertificate)
        {
            bool enable = Enum.IsDefined(typeof(Protocol), protocol);
            if (!enable) { return "Ftp ProtocolEnum is not properly defined"; }
            enable = Enum.IsDefined(typeof(FtpSecure), ftpSecure);
            if (!enable) { return "FtpSecure enum is not properly defined."; }
            if (string.IsNullOrEmpty(Host)) { return "Host not defined"; }
            if (string.IsNullOrEmpty(RemoteLocation)) { return "Remote file not defined"; }
            // Strips trailing separators so a path such as "/outbox/report.csv/" names the file
            // rather than a folder.
            TrimPathSeparators(ref RemoteLocation);
            SessionOptions sessionOptions = new SessionOptions
            {
                Protocol = (Protocol)protocol,
                HostName = Host,
                PortNumber = Port,
                UserName = Username,
                Password = Password,
                FtpSecure = (FtpSecure)ftpSecure,
                GiveUpSecurityAndAcceptAnyTlsHostCertificate = giveUpSecurityAndAcceptAnyTlsHostCertificate,
                TlsHostCertificateFingerprint = HostCertificateFingerprint,
            };

            try
            {
                using (Session session = new Session())
                {

                    // Connect
                    session.Open(sessionOptions);
                    var res = session.RemoveFiles(RemoteLocation);
                    return res.IsSuccess ? "true" : "failed";
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        //FTPFileExists
        public string FTPFileExists(string Host, int Port, string Username, string Password, string RemoteLocation, string HostCertificateFingerprint, int protocol, int ftpSecure, bool giveUpSecurityAndAcceptAnyTlsHostCertificate)
        {
            // Answers "true" or "false" once a session opens, or a validation or exception message
            // otherwise; the checks and trimming match FTPDeleteFile.
            bool enable = Enum.IsDefined(typeof(Protocol), protocol);
            if (!enable) { return "Ftp ProtocolEnum is not properly defined"; }
            enable = Enum.IsDefined(typeof(FtpSecure), ftpSecure);
            if (!enable) { return "FtpSecure enum is not properly defined."; }
            if (string.IsNullOrEmpty(Host)) { return "Host not defined"; }
            if (string.IsNullOrEmpty(RemoteLocation)) { return "Remote file not defined"; }
            TrimPathSeparators(ref RemoteLocation);
            SessionOptions sessionOptions = new SessionOptions
            {
                Protocol = (Protocol)protocol,
                HostName = Host,
                PortNumber = Port,
                UserName = Username,
                Password = Password,
                FtpSecure = (FtpSecure)ftpSecure,
                GiveUpSecurityAndAcceptAnyTlsHostCertificate = giveUpSecurityAndAcceptAnyTlsHostCertificate,
                TlsHostCertificateFingerprint = HostCertificateFingerprint,
            };
            try
            {
                using (Session session = new Session())
                {

                    // Connect
                    session.Open(sessionOptions);
                    var res = session.FileExists(RemoteLocation);
                    return res ? "true" : "false";
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Needs a non-null path, since Trim runs before the empty check; every caller checks
        /// IsNullOrEmpty first. Backslashes are trimmed before forward slashes, so "a/\" becomes
        /// "a" but "a\/" ends as "a\".
        /// </summary>
        private void TrimPathSeparators(ref string path)
        {
            path = path.Trim();
            //Trim seperator if one is provided at the end.
            if (!string.IsNullOrEmpty(path))
            {
                path = path.TrimEnd('\\').TrimEnd('/');
            }
        }

        /// <summary>
        /// Uploads file as chunked files
        /// </summary>
        /// <param name="apiUrl">API end point</param>
        /// <param name="filePath">wholepath to the file to upload</param>
        /// <param name="savePath">the path to save the remote file(on the server)</param>
        /// <param name="accessToken">Secret allocated to the end user. This is optional</param>
        /// <returns></returns>
        public string UploadWebApiAsync(string apiUrl, string filePath, string savePath, string accessToken, string data)
        {
            // The method blocks: the part uploads run on a pool thread and Wait holds the caller
            // until they finish.
            try
            {
                #region Validation
                if (string.IsNullOrEmpty(apiUrl)) { return "API url is not defined."; }
                if (string.IsNullOrEmpty(filePath)) { return "Source file path is not defined."; }
                if (string.IsNullOrEmpty(savePath)) { return "Remote location to save is not defined."; }
                // The path must pass NetHelper.IsLocalPath, because the parts are read from the
                // local file system.
                if (!NetHelper.IsLocalPath(filePath)) { return "File is not local"; }
                // savePath must end in a file name with an extension, e.g. "/uploads/report.pdf";
                // a bare folder path is refused.
                if (string.IsNullOrEmpty(Path.GetExtension(savePath))) { return "Please provide savepath+filename.extension"; }
                #endregion

                string uploadResult = null;
                IDialogRepository _dialog = Repository.Dialog;
                long hwndProgress = 0;

                var oriFilename = Path.GetFileName(savePath) ?? Path.GetFileName(filePath);

                FileChunkClass fileChunker = new FileChunkClass
                {
                    LocalFilePath = filePath,
                };

                //get a unique value
                var sessionSecretCode = Crypto.HashPassword(accessToken + DateTime.Now.ToShortDateString());
                // Writes the parts to the temp folder and fills FileParts in order, e.g. a 25 MB
                // data.bin with a 10 MB limit yields data.bin.part_1.3, data.bin.part_2.3 and
                // data.bin.part_3.3. An empty file yields no parts, so the loop below never runs
                // and the result is null.
                fileChunker.SplitFile();


                // Every part, and the cancel request on failure, carries the same
                // sessionSecretCode, built by Crypto.HashPassword from the access token joined
                // with the short date, so all requests of one upload share one
                // TransportAccessToken.
                var fileSendTask = Task.Run(() =>
                {
                    // The bar's maximum is the part count, so it advances one step per uploaded
                    // part.
                    hwndProgress = _dialog.OpenProgressBarSuccess("Uploading", "Please wait your task is being processed", fileChunker.FileParts.Count, true, "#00C851", "#FFFFFF", "#FFFFFF", "#00C851");
                    int i = 0;
                    foreach (var item in fileChunker.FileParts)
                    {
                        i++;
                        // UploadFile returns the server's reply text; any non-empty text, an
                        // exception message included, counts as a failure and ends the loop.
                        uploadResult = UploadFile(new UploadModel()
                        {
                            ApiUrl = apiUrl,
                            SourceFilePath = filePath,
                            ChunkedFilePath = item,
                            SourceFileName = oriFilename,
                            SavePath = savePath,
                            CallerAccessToken = accessToken,
                            TransportAccessToken = sessionSecretCode,
                            TotalFiles = fileChunker.FileParts.Count,
                            CurrentIndex = i,
                            Options = data,
                        });
                        //check for error
                        if (!string.IsNullOrEmpty(uploadResult))
                        {
                            UploadFailed(_dialog, hwndProgress, i, fileChunker, apiUrl, sessionSecretCode);
                            // $"{false}" renders as "False", so a failure on part 2 of 3 returns
                            // "False:" followed by the reply for that part.
                            return $"{false}:{uploadResult}";
                        }
                        _dialog.SetProgressBar(hwndProgress, i, "Uploaded.", fileChunker.FileParts.Count);
                    }
                    // After the last part this holds the last reply, which is null or empty when
                    // every part succeeded.
                    return uploadResult;
                });

                fileSendTask.Wait();
                // Runs after success and after failure; after a failure UploadFailed has already
                // deleted the parts, and deleting them again is harmless because File.Delete
                // ignores missing files.
                CleanUp(_dialog, hwndProgress, fileChunker);
                return fileSendTask.Result;
            }
            catch (Exception ex)
            {
                // Exceptions, including ones thrown while splitting the file, come back as their
                // message text.
                return ex.Message;
            }
        }


        /// <summary>
        /// Contains no await, so it runs to completion on the calling thread before returning; any
        /// exception is swallowed.
        /// </summary>
        private async void CleanUp(IDialogRepository progressDialog, long hwndProgress, FileChunkClass fileChunker)
        {
            try
            {
                fileChunker.Cleanup();
                progressDialog.CloseProgressBar(hwndProgress);
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Colours the bar red at the failed part, deletes the local parts, then sends a request
        /// with CancelUpload set that carries only ApiUrl and the transport token, ignoring its
        /// reply. Like CleanUp it has no await and finishes before returning.
        /// </summary>
        private async void UploadFailed(IDialogRepository progressDialog, long hwndProgress, int i, FileChunkClass fileChunker, string apiUrl, string sessionSecretCode)
        {
            try
            {
                progressDialog.SetProgressBar(hwndProgress, i, "upload failed. Removing temporary files", fileChunker.FileParts.Count, true, "#FF4444", "#FFFFFF", "#FFFFFF", "#FF4444");
                fileChunker.Cleanup();
                UploadFile(new UploadModel()
                {
                    ApiUrl = apiUrl,
                    TransportAccessToken = sessionSecretCode,
                    CancelUpload = true,
                });

                progressDialog.CloseProgressBar(hwndProgress);
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Builds a fresh HttpClient per call with the system proxy and a 120-second timeout, posts
        /// one multipart body and blocks on Result. Surrounding quotes are stripped from the reply,
        /// so a JSON string reply of "" becomes an empty string, which callers read as success.
        /// </summary>
        private string UploadFile(UploadModel model)
        {
            try
            {
                // A cancel request carries no chunk, so it sends an empty file part.
                byte[] fileContents = model.CancelUpload ? new byte[0] : File.ReadAllBytes(model.ChunkedFilePath);

                var clientHandler = new HttpClientHandler
                {
                    Proxy = WebRequest.GetSystemWebProxy(),
                };
                using (clientHandler)
                using (var httpClient = new HttpClient(clientHandler))
                {
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    httpClient.Timeout = new TimeSpan(0, 0, 120);
                    using (MultipartFormDataContent multiPartdata = new MultipartFormDataContent())
                    {
                        // The single part is named after the chunk, e.g. data.bin.part_2.3, while
                        // the whole UploadModel, with both tokens and the part index, travels as
                        // JSON in a "model" header on the multipart content.
                        ByteArrayContent fileContent = new ByteArrayContent(fileContents);
                        fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                        {
                            FileName = Path.GetFileName(model.ChunkedFilePath)
                        };
                        multiPartdata.Add(fileContent);

                        multiPartdata.Headers.Add("model", JsonConvert.SerializeObject(model));

                        var response = httpClient.PostAsync(model.ApiUrl, multiPartdata).Result;
                        var res = response.Content.ReadAsStringAsync().Result;
                        return res.Trim('"');
                    }
                }




            }
            catch (System.Exception ex) { return ex.Message + ex.InnerException?.Message; }
        }

        //Begin using fluentFtp
        public string FluenFtpUploadFile(string jsonOptions)
        {
            // Stays 0 until the bar is opened, so errorMessage called before that closes handle 0;
            // any exception from that close is ignored.
            long progressId = 0;
            // Every outcome, bad input included, is JSON of the form {"result":...,"message":...}.
            if (string.IsNullOrEmpty(jsonOptions)) { return errorMessage("Options missing"); }

            //Check for valiid json
            FtpOptions option;
            try
            {
                option = JsonConvert.DeserializeObject<FtpOptions>(jsonOptions);
            }
            catch (Exception)
            {
                return errorMessage($"Unable to convert json string to options.{jsonOptions}");
            }
            //option defined?
            if (option == null) { return errorMessage($"Unable to convert json string to options.{jsonOptions}"); }
            if (string.IsNullOrEmpty(option.RemotePath)) { return errorMessage("Remote file name is missing."); }
            if (string.IsNullOrEmpty(option.LocalPath)) { return errorMessage("Source path is missing."); }

            // The success message is the last '/'-separated segment of RemotePath, e.g.
            // "/in/data.csv" gives "data.csv".
            var remoteFile = option.RemotePath.Split('/').Last();
            try
            {
                using (FtpClient cl = new FtpClient(option.Host, option.Port, option.Username, option.Password))
                {
                    //options.
                    cl.EncryptionMode = option.EncryptionMode;
                    cl.ValidateAnyCertificate = option.ValidateAnyCertificate;
                    cl.DataConnectionType = option.DataConnectionType;
                    cl.DataConnectionEncryption = option.DataConnectionEncryption;
                    cl.EnableThreadSafeDataConnections = option.EnableThreadSafeDataConnections;

                    // SslProtocols is copied only when the options set one above None, otherwise
                    // the client keeps its own default.
                    if (option.SslProtocols > SslProtocols.None) { cl.SslProtocols = option.SslProtocols; }

                    // The bar runs from 0 to 100 to match the percentage in FtpProgress.Progress.
                    progressId = dialog.OpenProgressBarSuccess("Uplod is in progress", option.LocalPath, 100, true, "#00C851", "#FFFFFF", "#FFFFFF", "#00C851");
                    // FluentFTP calls this during the transfer; reaching 100 closes the bar, and
                    // dialog errors are swallowed so they cannot end the upload.
                    Action<FtpProgress> progress = p =>
                    {
                        try
                        {
                            if (p.Progress >= 100)
                            {
                                dialog.CloseProgressBar(progressId);
                            }
                            else
                            {
                                // Convert.ToInt16 rounds the percentage, e.g. 42.6 becomes 43.
                                dialog.SetProgressBar(progressId, Convert.ToInt16(p.Progress), option.LocalPath, 100);
                            }

                        }
                        catch (Exception)
                        {


                        }
                    };

                    cl.Connect();

                    // PROT P asks the server to protect the data channel, and it is sent on the
                    // control connection opened just above.
                    if (option.EnableProtP) { cl.Execute("PROT P"); }

                    // RemoteExistsOption, CreateRemoteDir and FtpVerifyOption come straight from
                    // the JSON, so the caller chooses overwrite, folder creation and verification
                    // behaviour.
                    cl.UploadFile(option.LocalPath, option.RemotePath, option.RemoteExistsOption, option.CreateRemoteDir, option.FtpVerifyOption, progress);
                }
            }
            catch (Exception ex)
            {
                return errorMessage(ex.Message + ex?.InnerException?.Message);
            }

            return successMessage(remoteFile);


            // Both local helpers close the bar before answering, so every return path removes it,
            // early validation included; a second close after the progress callback reached 100 is
            // absorbed by the try/catch.
            string errorMessage(string message)
            {
                try { dialog.CloseProgressBar(progressId); } catch (Exception) { }
                return JsonConvert.SerializeObject(new { result = false, message = message });
            }
            string successMessage(string message)
            {
                try { dialog.CloseProgressBar(progressId); } catch (Exception) { }
                return JsonConvert.SerializeObject(new { result = true, message = message });
            }
        }

        /// <summary>
        /// Takes the same JSON options and gives the same result shape as FluenFtpUploadFile, but
        /// opens no progress bar and applies neither SslProtocols nor PROT P.
        /// </summary>
        public string FluenFtpDeleteFile(string jsonOptions)
        {
            if (string.IsNullOrEmpty(jsonOptions)) { return errorMessage("Options missing"); }

            //Check for valiid json
            FtpOptions option;
            try
            {
                option = JsonConvert.DeserializeObject<FtpOptions>(jsonOptions);
            }
            catch (Exception)
            {
                return errorMessage($"Unable to convert json string to options.{jsonOptions}");
            }
            //option defined?
            if (option == null) { return errorMessage($"Unable to convert json string to options.{jsonOptions}"); }
            if (string.IsNullOrEmpty(option.RemotePath)) { return errorMessage("Remote file name is missing."); }
            var remoteFile = option.RemotePath.Split('/').Last();
            try
            {
                using (FtpClient cl = new FtpClient(option.Host, option.Port, option.Username, option.Password))
                {
                    //options.
                    cl.EncryptionMode = option.EncryptionMode;
                    cl.ValidateAnyCertificate = option.ValidateAnyCertificate;
                    cl.DataConnectionType = option.DataConnectionType;
                    cl.DataConnectionEncryption = option.DataConnectionEncryption;
                    cl.EnableThreadSafeDataConnections = option.EnableThreadSafeDataConnections;

                    // Deletes only when the file exists, so a missing file still yields a success
                    // result naming it.
                    if (cl.FileExists(option.RemotePath)) { cl.DeleteFile(option.RemotePath); }
                }
            }
            catch (Exception ex)
            {
                return errorMessage(ex.Message + ex?.InnerException?.Message);
            }

            return successMessage(remoteFile);

            // These helpers do not touch the dialog, since no progress bar is opened here.
            string errorMessage(string message) => JsonConvert.SerializeObject(new { result = false, message = message });
            string successMessage(string message) => JsonConvert.SerializeObject(new { result = true, message = message });
        }
    }
}
