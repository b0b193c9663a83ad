/*
 * Checks helper classes and repository calls that need no network. These cover working-day
 * counting, temp names and file-name cleanup, splitting a file into parts, splitting an upload
 * save path, COM type names, form calls given handle 0, and argument checks for Access JSON import
 * and export. For the import and export calls, each expected message is the first check that
 * fails. The last expectation in each group assumes no OLEDB provider is installed on the test
 * machine.
 */
using System;
using System.IO;
using System.Linq;
using NORTENO.Helper;
using NORTENO.Repositories;
using Xunit;

namespace NORTENO.Tests
{
    public class HelperTests : FormsTest
    {
        /// <summary>
        /// 2026-12-14 is a Monday. Both ends are counted: 14th to 21st is five weekdays plus Monday
        /// the 21st, giving 6. The 19th to 20th is a weekend, giving 0. Reversed order and times of
        /// day do not change the count. Friday the 25th is counted, so only weekends are skipped.
        /// </summary>
        [Theory]
        [InlineData("2026-12-14", "2026-12-21", 6)]
        [InlineData("2026-12-14", "2026-12-16", 3)]
        [InlineData("2026-12-19", "2026-12-20", 0)]
        [InlineData("2026-12-14", "2026-12-27", 10)]
        [InlineData("2026-12-21", "2026-12-14", 6)]
        [InlineData("2026-12-14 18:00", "2026-12-21 09:00", 6)]
        public void CountsWorkingDaysInEitherOrder(string start, string end, int expected) =>
            Assert.Equal(expected, DateHelper.GetCountWorkingDays(DateTime.Parse(start), DateTime.Parse(end)));

        [Fact]
        public void TempNamesAndSanitizedFileNames()
        {
            // The folder path is returned without a trailing backslash.
            Assert.False(FileHelper.GetTemporaryFolderPath(false).EndsWith("\\"));
            var name = FileHelper.GetTemporaryFileName(true, "pdf");
            // With true, the name sits inside the folder returned for true and gets the extension
            // with a dot added.
            Assert.StartsWith(FileHelper.GetTemporaryFolderPath(true), name);
            Assert.EndsWith(".pdf", name);
            // With false and no extension, the result is a bare GUID string with no folder.
            Assert.True(Guid.TryParse(FileHelper.GetTemporaryFileName(false), out _));
            // The "/\0" run between a and b becomes a single underscore, and the trailing "/"
            // leaves nothing.
            Assert.Equal("a_b", "a/\0b/".SanitaizeFileName());
            Assert.Equal("report", "report...".SanitaizeFileName());
        }

        [Fact]
        public void SplitsAFileIntoOneMegabyteParts()
        {
            var source = Path.GetTempFileName();
            // 2500 KiB gives three parts: two of 1 MiB and a last part of 452 KiB.
            var bytes = new byte[2500 * 1024];
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(source, bytes);
            var chunker = new FileChunkClass { LocalFilePath = source };
            Assert.True(chunker.SplitFile());
            Assert.Equal(3, chunker.FileParts.Count);
            // Part names are 1-based, as ".part_{index}.{count}".
            Assert.EndsWith(".part_3.3", chunker.FileParts[2]);
            // Reading the parts in list order and joining them reproduces the source exactly.
            Assert.Equal(bytes, chunker.FileParts.SelectMany(File.ReadAllBytes).ToArray());
            chunker.Cleanup();
            // Cleanup deletes the part files but keeps their paths in FileParts.
            Assert.DoesNotContain(chunker.FileParts, File.Exists);
        }

        [Fact]
        public void UploadModelSplitsTheSavePath()
        {
            // A SavePath ending in a file name splits into folder and name.
            var model = new UploadModel { SavePath = Path.Combine("out", "report.pdf"), SourceFileName = "source.pdf" };
            Assert.Equal("report.pdf", model.GetSaveFileName());
            Assert.Equal("out", model.GetSavePath());
            // A SavePath without an extension is treated as a folder only, so the name falls back
            // to SourceFileName.
            model.SavePath = "out";
            Assert.Equal("source.pdf", model.GetSaveFileName());
            Assert.Equal("out", model.GetSavePath());
        }

        [Fact]
        public void ComTypeNameIsEmptyForNonComObjects()
        {
            // Both null and a non-COM object give an empty string rather than an exception.
            Assert.Equal("", ComHelper.GetTypeName(null));
            Assert.Equal("", ComHelper.GetTypeName(new object()));
        }

        [Fact]
        public void FormCallsWithHandleZeroAnswerBeforeWindows()
        {
            // Handle 0 is answered with false or 0 before any window is looked up.
            Assert.False(Repository.Form.RepaintAccessMDIClient(0, "#FFFFFF"));
            Assert.False(Repository.Form.RepaintAccessFooter(0, ""));
            Assert.False(Repository.Form.RepaintAFormWithEvents(0, "#000000"));
            Assert.False(Repository.Form.MakeWindowTransparent(0, "#112233", 128));
            Assert.Equal(0, Repository.Form.GetAccessMdiHandle(0));
        }

        [Fact]
        public void AccessImportAndExportCheckArgumentsThenTheProvider()
        {
            var db = Repository.DBCalls;
            Assert.Equal("false;dbSource is missing", db.ImportJSON("[]", "", "t", Domain.ImportOptions.acAppendData, false));
            Assert.Equal("false;jsonSource is missing", db.ImportJSON("", "a.accdb", "t", Domain.ImportOptions.acAppendData, false));
            Assert.Equal("false;Table name is missing", db.ImportJSON("[]", "a.accdb", "", Domain.ImportOptions.acAppendData, false));
            Assert.StartsWith("false;jsonSource is invalid:", db.ImportJSON("[{", "a.accdb", "t", Domain.ImportOptions.acAppendData, false));
            // A JSON object at the root is rejected like broken JSON; only an array passes to the
            // provider check.
            Assert.StartsWith("false;jsonSource is invalid:", db.ImportJSON("{\"a\":1}", "a.accdb", "t", Domain.ImportOptions.acAppendData, false));
            Assert.Equal("false;No OLEDB Provider found to connect to db", db.ImportJSON("[{\"a\":1}]", "a.accdb", "t", Domain.ImportOptions.acAppendData, false));
            Assert.Equal("false;Source database path missing", db.ExportToJSON("", "t", "", false, false));
            Assert.Equal("false;Source Table/Query name missing", db.ExportToJSON("a.accdb", "", "", false, false));
            Assert.Equal("false;No OLEDB Provider found to connect to db", db.ExportToJSON("a.accdb", "t", "", false, false));
        }
    }
}
