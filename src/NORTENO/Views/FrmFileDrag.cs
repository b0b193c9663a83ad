/*
 * Collects file paths from drag-and-drop or an open-file dialog into DroppedFiles, and closes with
 * OK once the count fits the configured limits. The constructor starts from the explicit arguments
 * and lets the optionalData JSON overwrite any of them. It then builds the header, drop label,
 * counter and buttons from the merged options. Both drop and Browse go through AddFiles, which
 * skips paths already listed and keeps one file when multiple selection is off; ShowCount then
 * refreshes the counter. Done checks the minimum and maximum counts, and when they fail it shows
 * the reason in the counter instead of closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using NORTENO.Domain;
using NORTENO.Helper;

namespace NORTENO.Views
{
    /// <summary>
    /// Takes files dropped on it or picked with Browse. optionalData (the JSON of
    /// DragAndDropOptionalData) overrides texts, colours, font, size, position, filters, the
    /// counter text and the number of files Done accepts.
    /// </summary>
    public class FrmFileDrag : Form
    {
        public List<string> DroppedFiles { get; } = new List<string>();

        private readonly DragAndDropOptionalData _options;
        private readonly bool _allowMulti;
        private readonly bool _closeAfterFileDrop;
        private readonly Label _counter = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleCenter };

        public FrmFileDrag(string message, bool allowMulti, string[] Filters, int posX, int posY, string themeBg,
            string themeForeColour, bool closeAfterFileDrop, int cX, int cY, string optionalData)
        {
            _allowMulti = allowMulti;
            _closeAfterFileDrop = closeAfterFileDrop;
            // The arguments fill the options first, so fields present in optionalData win over
            // them and absent fields keep the argument values.
            _options = new DragAndDropOptionalData
            {
                MessageToUser = message, WindowPositionLeft = posX, WindowPositionTop = posY, WindowWith = cX, WindowHeight = cY,
            };
            // Null or empty Filters leave the options' own Filers value in place.
            if (Filters != null && Filters.Length > 0) _options.Filers = Filters;
            // ObjectCreationHandling.Replace makes a JSON array such as Filers replace the
            // existing collection instead of being added to it.
            if (!string.IsNullOrEmpty(optionalData))
                JsonConvert.PopulateObject(optionalData, _options, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });

            Text = _options.MessageToUser;
            ThemedBox.Prepare(this, _options.WindowPositionLeft, _options.WindowPositionTop);
            AllowDrop = true;
            // A width or height of 0 or less falls back to 360 or 260 respectively.
            ClientSize = new Size(_options.WindowWith > 0 ? _options.WindowWith : 360, _options.WindowHeight > 0 ? _options.WindowHeight : 260);

            var header = ThemedBox.Header(_options.MessageToUser, themeBg, BootstrapColours.primary, themeForeColour);
            var dropText = new Label
            {
                Text = _options.DragAndDropText, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(_options.DragAndDropTextFontName ?? "Arial", _options.DragAndDropTextFontSize > 0 ? _options.DragAndDropTextFontSize : 12),
            };
            if (!string.IsNullOrEmpty(_options.DragAndDropForeColour)) dropText.ForeColor = StringHelper.ToColor(_options.DragAndDropForeColour);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            var done = new Button { Text = "Done", Size = new Size(90, 30) };
            var browse = new Button { Text = _options.BrowseButtonText, Size = new Size(90, 30) };
            if (!string.IsNullOrEmpty(_options.BrowseButtonForeColour)) browse.ForeColor = StringHelper.ToColor(_options.BrowseButtonForeColour);
            done.Click += (s, e) => Done();
            browse.Click += (s, e) => Browse();
            buttons.Controls.Add(done);
            buttons.Controls.Add(browse);
            Controls.AddRange(new Control[] { dropText, _counter, buttons, header });

            // Only drags that carry files get the copy effect; anything else is refused, so
            // DragDrop receives file lists.
            DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            DragDrop += (s, e) =>
            {
                AddFiles(e.Data.GetData(DataFormats.FileDrop) as string[]);
                // Done still applies the count limits after a drop, so a drop that leaves too few
                // or too many files keeps the box open with the reason shown.
                if (_closeAfterFileDrop) Done();
            };
            ShowCount();
        }

        private void Browse()
        {
            // The entries are joined with |, so together they must form description|pattern pairs,
            // e.g. {"Text|*.txt", "All|*.*"}. A null list gives an empty filter.
            using (var dialog = new OpenFileDialog { Filter = string.Join("|", _options.Filers ?? new string[0]), Multiselect = _allowMulti })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) AddFiles(dialog.FileNames);
            }
        }

        /// <summary>
        /// One file at a time unless allowMulti; a file already in the list is not added twice.
        /// </summary>
        private void AddFiles(string[] files)
        {
            if (files == null || files.Length == 0) return;
            // In single-file mode, a new drop or browse replaces the earlier file instead of
            // adding to it.
            if (!_allowMulti) DroppedFiles.Clear();
            // Only the first of several dropped files is kept unless allowMulti is set. Paths
            // already listed are skipped, so dropping the same file again does not raise the
            // count.
            DroppedFiles.AddRange((_allowMulti ? files : files.Take(1)).Where(f => !DroppedFiles.Contains(f)));
            ShowCount();
        }

        private void ShowCount() => _counter.Text = $"{DroppedFiles.Count} {_options.FileCounterMessage}";

        /// <summary>
        /// Closes only with MinRequiredFiles to MaxRequiredFiles (0: no limit) files chosen.
        /// </summary>
        private void Done()
        {
            // MaxRequiredFiles 0 means no upper limit. For example, min 1 and max 3 reject 0 or 4
            // files and accept 1 to 3.
            if (DroppedFiles.Count < _options.MinRequiredFiles || (_options.MaxRequiredFiles > 0 && DroppedFiles.Count > _options.MaxRequiredFiles))
            {
                _counter.Text = _options.MaxRequiredFiles > 0
                    ? $"Please choose {_options.MinRequiredFiles} to {_options.MaxRequiredFiles} files."
                    : $"Please choose at least {_options.MinRequiredFiles} files.";
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
