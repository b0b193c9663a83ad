using System;

namespace NORTENO.Domain
{
    /// <summary>
    /// Settings for a drag-and-drop file picker window; the constructor seeds text, filter and
    /// count defaults, while unset properties keep null, 0 or false.
    /// </summary>
    public class DragAndDropOptionalData
    {
        public DragAndDropOptionalData()
        {
            CloseAfterSelection = true;
            AllowMultipleFiles = true;
            BrowseButtonText = "Browse";
            // Environment.NewLine splits this into two lines, the drop prompt and then "or" before
            // the browse button.
            DragAndDropText = $"Drag&&Drop files here{Environment.NewLine}or";
            MinRequiredFiles = 1;
            FileCounterMessage = "Files selected" ;
            // Each entry pairs a label with a wildcard pattern, separated by '|'; "*.*" matches
            // any file name.
            Filers = new[] { "Everything |*.*" };
        }

        public string MessageToUser { get; set; }
        public string FileCounterMessage { get; set; }
        public string[] Filers { get; set; }
        public bool CloseAfterSelection { get; set; }
        public bool AllowMultipleFiles { get; set; }
        /// <summary>
        /// The position and size values stay 0 unless a caller sets them.
        /// </summary>
        public int WindowPositionTop { get; set; }
        public int WindowPositionLeft { get; set; }
        public int WindowWith { get; set; }
        public int WindowHeight { get; set; }
        public string BrowseButtonText { get; set; }
        public string BrowseButtonForeColour { get; set; }
        public string DragAndDropText { get; set; }
        public string DragAndDropForeColour { get; set; }
        public float DragAndDropTextFontSize { get; set; }
        public string DragAndDropTextFontName { get; set; }
        public int MinRequiredFiles { get; set; }
        /// <summary>
        /// This keeps 0 unless set, while MinRequiredFiles starts at 1.
        /// </summary>
        public int MaxRequiredFiles { get; set; }
    }
}
