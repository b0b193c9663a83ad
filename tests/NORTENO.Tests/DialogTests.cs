/*
 * Exercises each Repository.Dialog method. Each dialog call is passed to Ui.WithDialog together
 * with an action on the form it opens, and the asserted value is what Ui.WithDialog returns for
 * that pair. The actions find controls by type or text, set their values, click buttons, or close
 * the form to cover the cancel path. Results are compared as the dialogs return them: VB message
 * box codes, dates, clicked texts, typed strings and dropped paths.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using NORTENO.Domain;
using NORTENO.Repositories;
using Xunit;

namespace NORTENO.Tests
{
    public class DialogTests : FormsTest
    {
        private static IDialogRepository Dialog => Repository.Dialog;

        [Fact]
        public void AreYouSureAnswersYesNoOrClosed()
        {
            // 6, 7 and 2 are the vbMsgBoxResult codes for Yes, No and Cancel; closing the window
            // counts as Cancel.
            Assert.Equal(6, Ui.WithDialog(() => Dialog.AreYouSure(0), f => Ui.Click(f, "Yes")));
            Assert.Equal(7, Ui.WithDialog(() => Dialog.AreYouSureE(0, "#212121", "#FFFFFF", "#00C851", "#ff4444"), f =>
            {
                // The first theme colour, #212121, becomes the header label's background.
                Assert.Equal(System.Drawing.Color.FromArgb(0x21, 0x21, 0x21).ToArgb(), Ui.Find<Label>(f).BackColor.ToArgb());
                Ui.Click(f, "No");
            }));
            Assert.Equal(2, Ui.WithDialog(() => Dialog.AreYouSure(0), f => f.Close()));
        }

        [Fact]
        public void ShowConfirmPicksButtonsTextsAndDefault()
        {
            // vbYesNoCancel adds a Cancel button beside the custom Keep and Drop texts. Passing
            // vbNo as the default makes Drop, the No button, the AcceptButton, and clicking it
            // returns vbNo.
            Assert.Equal((int)vbMsgBoxResult.vbNo, Ui.WithDialog(() => Dialog.ShowConfirm("Save", "Save it?", "Keep", "Drop",
                (int)(vbMsgboxStyle.vbYesNoCancel | vbMsgboxStyle.vbQuestion), "", "", "", vbMsgBoxResult.vbNo), f =>
            {
                Assert.NotNull(Ui.Find<Button>(f, b => b.Text == "Cancel"));
                Assert.Equal("Drop", ((Button)f.AcceptButton).Text);
                ((Button)f.AcceptButton).PerformClick();
            }));
            // With empty texts and vbAbortRetryIgnore the buttons keep their standard captions, so
            // Retry can be clicked by name.
            Assert.Equal((int)vbMsgBoxResult.vbRetry, Ui.WithDialog(() => Dialog.ShowConfirm("", "", "", "",
                (int)vbMsgboxStyle.vbAbortRetryIgnore, "", "", ""), f => Ui.Click(f, "Retry")));
        }

        [Fact]
        public void ShowCalendarReturnsThePickedDate()
        {
            var picked = new DateTime(2026, 12, 24);
            Assert.Equal(picked, Ui.WithDialog(() => Dialog.ShowCalendar(), f =>
            {
                Ui.Find<MonthCalendar>(f).SetDate(picked);
                Ui.Click(f, "OK");
            }));
            // OK without picking a date returns today.
            Assert.Equal(DateTime.Today, Ui.WithDialog(() => Dialog.ShowCalendar(), f => Ui.Click(f, "OK")));
        }

        [Fact]
        public void ShowConfirmRichShowsMessageAndButtonTexts()
        {
            // The ** markers stay as literal message text, and Go and Stop replace the Yes and No
            // captions, so Go answers 6.
            Assert.Equal(6, Ui.WithDialog(() => Dialog.ShowConfirmRich("Delete", "Delete **all** rows?", "Go", "Stop"), f =>
            {
                Assert.Equal("Delete **all** rows?", Ui.Find<RichTextBox>(f).Text);
                Assert.NotNull(Ui.Find<Button>(f, b => b.Text == "Stop"));
                Ui.Click(f, "Go");
            }));
        }

        [Fact]
        public void ShowConfirmRichJsonReturnsTheClickedText()
        {
            var json = JsonConvert.SerializeObject(new { Caption = "Pick", Message = "Which one?", Buttons = new[] { "Red", "Blue", "Green" } });
            // The answer is the clicked button's text and closing gives an empty string. Empty or
            // broken JSON returns at once without opening a form, since ShowMe skips an invalid
            // dialog.
            Assert.Equal("Blue", Ui.WithDialog(() => Dialog.ShowConfirmRichJSON(json), f => Ui.Click(f, "Blue")));
            Assert.Equal("", Ui.WithDialog(() => Dialog.ShowConfirmRichJSON(json), f => f.Close()));
            Assert.Equal("", Dialog.ShowConfirmRichJSON(""));
            Assert.Equal("", Dialog.ShowConfirmRichJSON("{not json"));
        }

        private static string Input(InputBoxType type, string message, Action<Form> act) =>
            Ui.WithDialog(() => Dialog.InputBox(type, "Title", message), act);

        private static Action<Form> Type(string text) => f => { Ui.Find<TextBox>(f).Text = text; Ui.Click(f, "Done"); };

        [Fact]
        public void InputBoxReturnsTheValueOfEachType()
        {
            Assert.Equal("hidden", Input(InputBoxType.Password, "", f =>
            {
                Assert.True(Ui.Find<TextBox>(f).UseSystemPasswordChar);
                Type("hidden")(f);
            }));
            Assert.Equal("one", Input(InputBoxType.Text, "", Type("one")));
            Assert.Equal("a\r\nb", Input(InputBoxType.MultilineText, "", f =>
            {
                Assert.True(Ui.Find<TextBox>(f).Multiline);
                Type("a\r\nb")(f);
            }));
            Assert.Equal("12.5", Input(InputBoxType.Number, "", Type("12.5")));
            Assert.Equal("anna@example.org", Input(InputBoxType.Email, "", Type("anna@example.org")));
            // For DropDown the message argument carries the items, here "Red;Blue".
            Assert.Equal("Blue", Input(InputBoxType.DropDown, "Red;Blue", f =>
            {
                Ui.Find<ComboBox>(f).SelectedItem = "Blue";
                Ui.Click(f, "Done");
            }));
            var day = new DateTime(2026, 12, 14, 9, 30, 0);
            Action<Form> pick = f => { Ui.Find<DateTimePicker>(f).Value = day; Ui.Click(f, "Done"); };
            // ShortDate and LongDate return the picked value in the current culture's date
            // patterns. DateTime returns text that parses back to the same value, 9:30 included.
            Assert.Equal(day.ToShortDateString(), Input(InputBoxType.ShortDate, "", pick));
            Assert.Equal(day.ToLongDateString(), Input(InputBoxType.LongDate, "", pick));
            Assert.Equal(day, DateTime.Parse(Input(InputBoxType.DateTime, "", pick)));
            // The last two arguments place the form at (120, 80); closing without Done gives an
            // empty answer.
            Assert.Equal("", Ui.WithDialog(() => Dialog.InputBox(InputBoxType.Text, "Placed", "", 120, 80), f =>
            {
                Assert.Equal(new System.Drawing.Point(120, 80), f.Location);
                f.Close();
            }));
        }

        [Theory]
        [InlineData(InputBoxType.Number, "twelve", "7")]
        [InlineData(InputBoxType.Email, "abc", "a@b.org")]
        public void InputBoxKeepsARefusedValueOpenAndSaysWhy(InputBoxType type, string refused, string accepted)
        {
            // The refused value leaves the form visible with a label starting "Please enter".
            // Typing the accepted value then closes the form with that value as the answer.
            Assert.Equal(accepted, Input(type, "", f =>
            {
                Type(refused)(f);
                Assert.True(f.Visible);
                Assert.NotNull(Ui.Find<Label>(f, l => l.Text.StartsWith("Please enter")));
                Type(accepted)(f);
            }));
        }

        [Fact]
        public void DropDownBoxWithoutAProviderSaysSoAndReturnsEmpty()
        {
            Assert.Equal("", Ui.WithDialog(() => Dialog.ShowDropDownBox("Rows", "Pick one", "db.accdb", "Customers", 1, new[] { 0, 100 }), f =>
            {
                Assert.NotNull(Ui.Find<Label>(f, l => l.Text == "No OLEDB Provider found to connect to db"));
                Ui.Click(f, "Done");
            }));
        }

        /// <summary>
        /// OnDragDrop is protected, so it is reached by reflection with a FileDrop data object
        /// holding the paths, which raises the form's DragDrop handling as a real drop would.
        /// </summary>
        private static void Drop(Form form, params string[] files) =>
            typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });

        [Fact]
        public void FileDialogReturnsDroppedFiles()
        {
            var a = Path.GetTempFileName();
            var b = Path.GetTempFileName();
            // With the multi-select flag false, dropping two files ends the dialog at once,
            // without Done, with only the first path as a one-element JSON array. The 400 by 300
            // arguments set the client size.
            Assert.Equal(JsonConvert.SerializeObject(new[] { a }), Ui.WithDialog(
                () => Dialog.ShowDialogForFile("Drop here", false, new[] { "All|*.*" }, 0, 0, "", "", true, 400, 300), f =>
                {
                    Assert.Equal(400, f.ClientSize.Width);
                    Drop(f, a, b);
                }));
            var options = JsonConvert.SerializeObject(new { MinRequiredFiles = 2, MaxRequiredFiles = 2, FileCounterMessage = "picked", BrowseButtonText = "Find" });
            Assert.Equal(new[] { a, b }, Ui.WithDialog(
                () => Dialog.ShowDialogForFileArray("Drop", true, null, 0, 0, "", "", false, 0, 0, options), f =>
                {
                    Assert.NotNull(Ui.Find<Button>(f, x => x.Text == "Find"));
                    Drop(f, a);
                    Assert.NotNull(Ui.Find<Label>(f, l => l.Text == "1 picked"));
                    Ui.Click(f, "Done");
                    // With one of the two required files, Done leaves the form open. The second
                    // drop meets MinRequiredFiles, and Done then returns both paths in drop order.
                    Assert.True(f.Visible);
                    Drop(f, b);
                    Ui.Click(f, "Done");
                }));
        }
    }
}
