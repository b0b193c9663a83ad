/*
 * Lets the user pick one row from an Access table, query or SQL result shown in a read-only grid
 * with single-row selection, and returns one column of that row as text. The constructor builds
 * the themed box, checks for an Access OLE DB provider and loads the rows through a Select call on
 * an OleDbConnection. Once binding completes, it hides or sizes the columns. Done is reached by
 * the button, by Enter or by a double-click on a cell; it reads the current row and closes with
 * OK.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using NORTENO.Helper;

namespace NORTENO.Views
{
    /// <summary>
    /// Rows of an Access table, query or raw SQL to choose from; ReturnMessage is the chosen row's
    /// boundColumn (1-based), "" when none was chosen or no Access OLE DB provider is found.
    /// </summary>
    public class FrmDropDownBox : Form
    {
        public string ReturnMessage { get; private set; } = "";

        private readonly DataGridView _grid = new DataGridView
        {
            Bounds = new Rectangle(10, 80, 460, 220), ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = Color.White,
        };
        private readonly int _boundColumn;

        public FrmDropDownBox(string title, string message, string dbSource, string tableSource, int boundColumn,
            int[] columnWidths, bool isRawSql, int posX, int posY, string themeColour, string themeForeColour,
            string doneButtonCaption)
        {
            _boundColumn = boundColumn;
            Text = title;
            ThemedBox.Prepare(this, posX, posY);
            ClientSize = new Size(480, 350);
            var header = ThemedBox.Header(title, themeColour, BootstrapColours.success_dark, themeForeColour);
            var info = new Label { Text = message, Bounds = new Rectangle(10, 44, 460, 30) };
            var done = new Button { Text = doneButtonCaption, Size = new Size(90, 30), Location = new Point(380, 310) };
            done.Click += Done;
            _grid.CellDoubleClick += Done;
            AcceptButton = done;
            Controls.AddRange(new Control[] { info, _grid, done, header });

            // Without a provider no OleDbConnection is made at all (Mono's finalizer of one throws).
            if (string.IsNullOrEmpty(AppHelper.GetAccessOleDbProvider()))
            {
                info.Text = "No OLEDB Provider found to connect to db";
                return;
            }
            try
            {
                // With isRawSql false, tableSource is wrapped as SELECT * FROM name, so it must be
                // a table or saved query name.
                var sql = isRawSql ? tableSource : $"SELECT * FROM {tableSource};";
                _grid.DataSource = new OleDbConnection(AppHelper.GetAccessOleDbConnectionString(dbSource)).Select(sql);
                // Widths are applied after binding because the grid creates its columns only then.
                // A width of 0 or less hides the column, and entries beyond the column count are
                // ignored. For example, {0, 120} hides the first column and makes the second 120
                // px wide.
                _grid.DataBindingComplete += (s, e) =>
                {
                    for (var i = 0; columnWidths != null && i < columnWidths.Length && i < _grid.Columns.Count; i++)
                    {
                        _grid.Columns[i].Visible = columnWidths[i] > 0;
                        if (columnWidths[i] > 0) _grid.Columns[i].Width = columnWidths[i];
                    }
                };
            }
            catch (Exception ex)
            {
                // Connection and query errors do not escape the constructor. The message label
                // shows the error and the grid stays empty.
                info.Text = ex.Message;
            }
        }

        private void Done(object sender, EventArgs e)
        {
            var row = _grid.CurrentRow?.DataBoundItem as DataRowView;
            // boundColumn is 1-based, so a value of 2 reads row[1]. With no current row or a
            // column out of range, ReturnMessage stays empty even though the result is still OK.
            if (row != null && _boundColumn >= 1 && _boundColumn <= row.Row.Table.Columns.Count)
                ReturnMessage = Convert.ToString(row[_boundColumn - 1]);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
