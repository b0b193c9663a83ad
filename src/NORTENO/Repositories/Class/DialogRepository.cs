/*
 * Shows modal WinForms dialogs (yes/no, confirm, calendar, input, drop-down, file drop) and
 * returns what the user chose as an int, string, date or array, and runs progress bars that stay
 * open between calls. Each modal method builds its form, sets display options, blocks in
 * ShowDialog, reads the result after the form closes, then lets the using block dispose it.
 * Progress bars are opened without ShowDialog and identified by their window handle as a long.
 * SetProgressBar and CloseProgressBar turn that long back into the form with Control.FromHandle.
 * DownloadAFile joins both parts by feeding WebClient progress into a bar while pumping messages
 * until the download task ends.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using NORTENO.Domain;
using NORTENO.Helper;
using NORTENO.Views;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace NORTENO.Repositories.Class
{
    /// <summary>
    /// A repository for showing dialogs, progress bars and file pickers
    /// </summary>
    public class DialogRepository : IDialogRepository
    {
        public int AreYouSure(int iHWND)
        {
            using (var DialogWindow = new frmYesNo())
            {
                DialogWindow.TopMost = true;
                DialogWindow.ShowInTaskbar = true;
                // ShowDialog blocks until the form closes, so DialogResult below is read after the
                // user has answered but before the using block disposes the form.
                DialogWindow.ShowDialog();
                // The DialogResult enum is returned as an int so that COM/MELSALIA callers can compare
                // it to numeric constants.
                return (int)DialogWindow.DialogResult;
            }
        }

        public int AreYouSureE(int HWND, string ThemeBg, string ThemeForeColour, string PositiveColour, string NegativeColour)
        {
            // Same flow as AreYouSure, except the handle and the four theme colours go to the
            // form's constructor.
            using (var DialogWindow = new frmYesNo(HWND, ThemeBg, ThemeForeColour, PositiveColour, NegativeColour))
            {
                DialogWindow.TopMost = true;
                DialogWindow.ShowInTaskbar = true;
                DialogWindow.ShowDialog();
                return (int)DialogWindow.DialogResult;
            }
        }

        public int ShowConfirm(string caption, string message, string buttonTextForYes, string buttonTextForNo, int dialogType,
            string ThemeBg, string ThemeForeColour, string bodyBg, vbMsgBoxResult defaultButton = vbMsgBoxResult.vbOK)
        {
            using (var DialogWindow = new frmDialog(caption,
                message, buttonTextForYes, buttonTextForNo, dialogType, ThemeBg,
                ThemeForeColour, bodyBg, defaultButton))
            {
                DialogWindow.TopMost = true;
                DialogWindow.ShowInTaskbar = true;
                DialogWindow.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog is called with no owner, so WinForms uses the currently active window
                // as owner, and CenterParent centres the dialog on that window.
                DialogWindow.ShowDialog();
                return (int)DialogWindow.DialogResult;
            }
        }

        public DateTime ShowCalendar()
        {
            using (var DialogWindow = new frmCalendar())
            {
                DialogWindow.ShowDialog();
                // The date picked in the calendar, today when none was picked.
                return DialogWindow.SelectedDate;

            }
        }

        public int ShowConfirmRich(string caption, string message, string buttonTextForYes, string buttonTextForNo)
        {
            // Null or empty arguments are given default text before they are passed on to the form.
            if (string.IsNullOrEmpty(caption)) caption = "Confirm";
            if (string.IsNullOrEmpty(message)) message = "Please confirm whether you want to proceed.";
            if (string.IsNullOrEmpty(buttonTextForYes)) buttonTextForYes = "Yes";
            if (string.IsNullOrEmpty(buttonTextForNo)) buttonTextForNo = "No";

            using (var DialogWindow = new frmDialogRich())
            {
                DialogWindow.TopMost = true;
                DialogWindow.ShowInTaskbar = true;
                DialogWindow.StartPosition = FormStartPosition.CenterParent;
                DialogWindow.DialogCaption.Text = caption;
                DialogWindow.DialogMessage.Text = message;
                DialogWindow.ButtonYes.Text = buttonTextForYes;
                DialogWindow.ButtonNo.Text = buttonTextForNo;

                DialogWindow.ShowDialog();
                return (int)DialogWindow.DialogResult;
            }
        }
        public string ShowConfirmRichJSON(string JsonConfig)
        {
            // A null or empty config returns "" without creating or showing the form.
            if (string.IsNullOrEmpty(JsonConfig)) return "";
           
            var DialogWindow = new frmDialogRich(JsonConfig)
            {
                TopMost = true,
                ShowInTaskbar = true,
                StartPosition = FormStartPosition.CenterParent,
            };
            DialogWindow.ShowMe();
            // The string result comes from the form's own CustomDialogResult, read after ShowMe
            // returns, rather than from DialogResult.
            return DialogWindow.CustomDialogResult;
        }

        public string InputBox(InputBoxType Type = InputBoxType.Text, string Title = "", string Message = "",
            int PosX = 0, int PosY = 0, string ThemeBg = "", string ThemeForeColour = "",
            string doneButtonCaption = "Done")
        {
            using (var rForm = new FrmInputBox(Type, Title, Message, PosX, PosY, ThemeBg, ThemeForeColour, doneButtonCaption))
            {
                rForm.ShowDialog();
                // ReturnMessage is read after the modal form has closed, so it holds whatever the
                // user entered before closing.
                return rForm.ReturnMessage;
            }
        }

        public string ShowDropDownBox(string title, string message, string dbSource, string tableSource, int boundColumn,
            int[] columnWidths, bool isRawSql = false,
            int posX = 0, int posY = 0, string themeColour = "#007E33",
            string themeForeColour = "#FFFFFF", string doneButtonCaption = "Done")
        {
            using (var rForm = new FrmDropDownBox(title, message, dbSource, tableSource, boundColumn, columnWidths, isRawSql,
                posX,
                posY,
                themeColour,
                themeForeColour,
                doneButtonCaption))
            {
                rForm.ShowDialog();
                return rForm.ReturnMessage;
            }

        }

        /// <summary>
        /// The handle is returned as a long so MELSALIA can keep it and pass it back to SetProgressBar
        /// and CloseProgressBar.
        /// </summary>
        public long OpenProgressBar(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour, bool canClose = true)
        {
            // Empty colours get defaults, but bodyBg is passed on unchanged even when null or
            // empty, as DownloadAFile does.
            if (string.IsNullOrEmpty(themeBg)) themeBg = "#F65656";
            if (string.IsNullOrEmpty(titleForeColour)) titleForeColour = "#FFFFFF";
            if (string.IsNullOrEmpty(pBarColour)) pBarColour = "#00C851";

            var pbar = new FrmProgressBarGeneral(themeBg, titleForeColour, bodyBg, pBarColour);
            // The bar's maximum is the caller's total; for example, total 100 lets callers pass
            // percentages straight to SetProgressBar.
            pbar.DialogProgress.Maximum = total;
            pbar.DialogMessage.Text = message;
            pbar.DialogCaption.Text = title;
            pbar.AutoClose = autoClose;
            pbar.StartPosition = FormStartPosition.CenterParent;
            pbar.CanClose = canClose;


            // No ShowDialog is used; the bar is displayed through
            // NativeMethods.ShowInactiveTopmost and its handle is returned so later calls can find
            // it.
            NativeMethods.ShowInactiveTopmost(pbar);
            return pbar.Handle.ToInt64();
        }

        /// <summary>
        /// The Warning, Success and Danger variants forward the same arguments with canClose true,
        /// so they differ only in name.
        /// </summary>
        public long OpenProgressBarWarning(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour) => OpenProgressBar(title, message, total, autoClose, themeBg, titleForeColour, bodyBg, pBarColour, true);

        public long OpenProgressBarSuccess(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour) => OpenProgressBar(title, message, total, autoClose, themeBg, titleForeColour, bodyBg, pBarColour, true);

        public long OpenProgressBarDanger(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour) => OpenProgressBar(title, message, total, autoClose, themeBg, titleForeColour, bodyBg, pBarColour, true);

        public long SetProgressBar(long handle, int currentValue, string message, int newMaxValue,
            bool autoClose = false,
            string themeBg = "", string titleForeColour = "", string bodyBg = "", string pBarColour = "", bool canClose = false)
        {
            // A zero handle or a zero value changes nothing and hands the same handle back, so a
            // progress of 0 is never drawn.
            if (handle == 0 || currentValue == 0)
                return handle;

            try
            {
                // FromHandle gives null for a handle that maps to no control in this process; a
                // handle that maps to another control type makes the cast throw, and the catch
                // below returns the handle unchanged.
                var p = (FrmProgressBarGeneral)Control.FromHandle(new IntPtr(handle));

                if (p != null)
                {
                    // canClose defaults to false, so any call that omits it makes the bar
                    // non-closable again.
                    p.CanClose = canClose;
                    // For example, with maximum 100 and autoClose true, a value of 100 closes the
                    // bar and returns 0, the caller's cue to stop updating it; a value of 60 goes
                    // on to ChangeProgress.
                    if (autoClose && currentValue >= p.GetMaximum())
                    {
                        p.Close();
                        return 0;
                    }
                    p.ChangeProgress(currentValue, newMaxValue, message);

                    // Empty colour arguments are passed to RePaint as they are.
                    p.RePaint(themeBg, titleForeColour, bodyBg, pBarColour);
                    // The bar's own AutoClose may have closed it at the maximum.
                    return p.IsDisposed ? 0 : p.Handle.ToInt64();
                }
            }
            catch (Exception)
            {
            }

            // Reached when no bar was found or an exception was swallowed; the caller keeps its
            // old handle.
            return handle;
        }

        public void CloseProgressBar(long Handle)
        {
            // Zero is the value SetProgressBar returns for a bar it closed, so it is ignored here.
            if (Handle == 0) return;
            try
            {
                var p = (FrmProgressBarGeneral)Control.FromHandle(new IntPtr(Handle));
                // A handle with no live control gives null and is skipped, and a handle of another
                // control type throws on the cast and is ignored by the catch.
                p?.Close();
            }
            catch (Exception)
            {
            }
        }

        public void CloseAllProgressBars()
        {
            // This goes through a copy of the shared list of dialog handles, since each bar leaves
            // the list as it closes. Entries that do not belong to a progress bar are ignored by the
            // catch in CloseProgressBar.
            foreach (IntPtr dialogHandle in PELLELIN_NORTENO.DialogBoxList.ToArray())
            {
                CloseProgressBar(dialogHandle.ToInt64());
            }
        }

        void DownloadAFileProgressChanged(object sender, DownloadProgressChangedEventArgs e, long ProgressBarId)
        {
            // The handle returned is stored only in the parameter, so each event starts from the
            // handle captured when the bar was opened. At 100 percent the auto-close path closes
            // the bar, and a percentage of 0 is skipped by SetProgressBar.
            ProgressBarId = SetProgressBar(ProgressBarId, e.ProgressPercentage,
                "Download in progress", 0, autoClose: true, canClose: false);
        }

        public string DownloadAFile(string url, string destination, bool overWrite, bool ShowProgress)
        {
            // With no destination the file goes next to the assembly under the URL's file name,
            // for example ".../files/report.pdf" becomes "<assembly path>\report.pdf".
            if (string.IsNullOrEmpty(destination)) destination = $"{AppHelper.AssemblyPath()}\\{System.IO.Path.GetFileName(url)}";

            // The download runs asynchronously while this thread pumps its messages, so the bar
            // follows it and the WebClient is disposed only once it has ended.
            using (var webClient = new WebClient())
            {
                long ProgressbarId = 0;
                if (ShowProgress)
                {
                    // The total of 100 matches WebClient percentages. The bar is opened with
                    // autoClose false, but each progress event asks SetProgressBar to close it
                    // once it reaches the maximum.
                    ProgressbarId = OpenProgressBar("Processing", "Download in process", 100,
                        false, "", "", null, null);
                    webClient.DownloadProgressChanged += (sender, e) =>
                        DownloadAFileProgressChanged(sender, e, ProgressbarId);
                }
                // A URL that is not absolute makes new Uri throw here, before the loop starts, and
                // the exception leaves the method.
                var download = webClient.DownloadFileTaskAsync(new Uri(url), destination);
                while (!download.IsCompleted)
                {
                    // DoEvents lets this thread process its message queue so WebClient progress
                    // events and the bar can run while waiting, and the 20 ms sleep keeps the loop
                    // from spinning flat out.
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // The bar closes itself at 100; after a failure it is closed here and "" returned.
                CloseProgressBar(ProgressbarId);
                // A faulted or cancelled download returns "" rather than throwing.
                return download.Status == TaskStatus.RanToCompletion ? destination : "";
            }
        }

        public string ShowDialogForFile(string message, bool allowMulti, string[] Filters, int posX, int posY, string themeBg, string themeForeColour, bool closeAfterFileDrop = true, int cX = 0, int cY = 0, string optionalData = "")
        {
            using (var ff = new FrmFileDrag(message, allowMulti, Filters, posX, posY, themeBg, themeForeColour, closeAfterFileDrop, cX, cY, optionalData))
            {
                ff.ShowDialog();
                // The dropped file paths are returned as one JSON string built by
                // StringHelper.ToJson.
                return StringHelper.ToJson(ff.DroppedFiles);
            }
            
        }

        public string[] ShowDialogForFileArray(
            string Message, 
            bool AllowMulti, 
            string[] Filters, 
            int PosX, 
            int PosY, 
            string ThemeBg, 
            string ThemeForeColour, 
            bool CloseAfterFileDrop = true, 
            int cX = 0, int cY = 0, 
            string optionalData = "")
        {
            using (var ff = new FrmFileDrag(Message, AllowMulti, Filters, PosX, PosY, ThemeBg, ThemeForeColour,
                CloseAfterFileDrop, cX, cY, optionalData))
            {
                ff.ShowDialog();
                // Same dialog as ShowDialogForFile, but the dropped paths are returned as a string
                // array instead of JSON.
                return ff.DroppedFiles.ToArray();
            }
        }

        /// <summary>
        /// Exposes a raw window handle through IWin32Window, the type WinForms accepts as a dialog
        /// owner.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            private IntPtr _hwnd;
            public IntPtr Handle => _hwnd;

            public WindowWrapper(IntPtr handle) => _hwnd = handle;
        }

        private delegate void SafeCallDelegate(string text);
    }
}
