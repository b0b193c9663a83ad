/*
 * Declares the dialog operations the program calls: confirmations, a calendar, input and drop-down
 * boxes, progress bars, a file download and boxes for picking or dropping files. Confirmations
 * return the integer value of the chosen button and text-entry boxes return strings. The progress
 * bar methods return a long handle that SetProgressBar and CloseProgressBar take back.
 */
using System;
using NORTENO.Domain;

namespace NORTENO.Repositories
{
    /// <summary>
    /// Dialogs, progress bars, downloads and file pickers. Dialog answers come back as the int of a
    /// DialogResult, progress bars as window handles.
    /// </summary>
    public interface IDialogRepository
    {
        int AreYouSure(int iHWND);
        int AreYouSureE(int HWND, string ThemeBg, string ThemeForeColour, string PositiveColour, string NegativeColour);
        /// <summary>
        /// The low four bits of dialogType pick the button set, as frmDialog shows. defaultButton
        /// is the result whose button Enter presses.
        /// </summary>
        int ShowConfirm(string caption, string message, string buttonTextForYes, string buttonTextForNo, int dialogType,
            string ThemeBg, string ThemeForeColour, string bodyBg, vbMsgBoxResult defaultButton = vbMsgBoxResult.vbOK);
        DateTime ShowCalendar();
        int ShowConfirmRich(string caption, string message, string buttonTextForYes, string buttonTextForNo);
        string ShowConfirmRichJSON(string JsonConfig);
        /// <summary>
        /// PosX and PosY both 0 centre the box on screen. Type chooses the input control and how
        /// the value is checked, as in FrmInputBox.
        /// </summary>
        string InputBox(InputBoxType Type = InputBoxType.Text, string Title = "", string Message = "",
            int PosX = 0, int PosY = 0, string ThemeBg = "", string ThemeForeColour = "",
            string doneButtonCaption = "Done");
        /// <summary>
        /// boundColumn is 1-based. With isRawSql false, tableSource is a table or query name;
        /// otherwise it is a full SQL statement. A width of 0 in columnWidths hides that column.
        /// </summary>
        string ShowDropDownBox(string title, string message, string dbSource, string tableSource, int boundColumn,
            int[] columnWidths, bool isRawSql = false,
            int posX = 0, int posY = 0, string themeColour = "#007E33",
            string themeForeColour = "#FFFFFF", string doneButtonCaption = "Done");
        /// <summary>
        /// The four OpenProgressBar variants share their parameters. Only this general one lets the
        /// caller decide whether the user may close the bar, and it defaults to allowing it.
        /// </summary>
        long OpenProgressBar(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour, bool canClose = true);
        long OpenProgressBarWarning(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour);
        long OpenProgressBarSuccess(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour);
        long OpenProgressBarDanger(string title, string message, int total, bool autoClose,
            string themeBg, string titleForeColour, string bodyBg, string pBarColour);
        /// <summary>
        /// Takes a handle returned by an OpenProgressBar method and also returns a long. Its colour
        /// arguments default to empty strings, and autoClose and canClose default to false.
        /// </summary>
        long SetProgressBar(long handle, int currentValue, string message, int newMaxValue,
            bool autoClose = false,
            string themeBg = "", string titleForeColour = "", string bodyBg = "", string pBarColour = "", bool canClose = false);
        void CloseProgressBar(long Handle);
        void CloseAllProgressBars();
        string DownloadAFile(string url, string destination, bool overWrite, bool ShowProgress);
        /// <summary>
        /// optionalData is the JSON of DragAndDropOptionalData. Its fields override the message,
        /// position, size and filters passed as arguments, as FrmFileDrag shows.
        /// </summary>
        string ShowDialogForFile(string message, bool allowMulti, string[] Filters, int posX, int posY, string themeBg, string themeForeColour, bool closeAfterFileDrop = true, int cX = 0, int cY = 0, string optionalData = "");
        /// <summary>
        /// Takes the same parameters as ShowDialogForFile but returns the chosen paths as an array
        /// instead of one string.
        /// </summary>
        string[] ShowDialogForFileArray(string Message, bool AllowMulti, string[] Filters, int PosX, int PosY, string ThemeBg, string ThemeForeColour, bool CloseAfterFileDrop = true, int cX = 0, int cY = 0, string optionalData = "");
    }
}
