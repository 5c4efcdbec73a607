/*
 * Checks the file side of the editor: the blank start, saving, opening, New, closing, and the help
 * file. Each test gets its own temporary XML file name, and the file is deleted afterward. SaveAs
 * and Open put the name into the form's private file dialog and call that dialog's FileOk handler
 * directly, so no dialog appears. Tests then read back the memory rows, the grid cells, the window
 * title or the raw XML, while unsaved-change prompts and message boxes are answered by the shared
 * answering helpers.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Dralarel.FrequencyMemoryEditor.Tests
{
    [TestFixture, RequiresSTA]
    internal class FileTests : FormTestBase
    {
        private string fileName;

        [SetUp]
        public void NameFile()
        {
            // The GUID in 'N' form, 32 hex digits, keeps each test's file apart from every other
            // test's.
            fileName = Path.Combine(Path.GetTempPath(), "fme-test-" + Guid.NewGuid().ToString("N") + ".xml");
        }

        [TearDown]
        public void DeleteFile()
        {
            // File.Delete does not throw when the test never wrote the file.
            File.Delete(fileName);
        }

        private void SaveAs()
        {
            ((SaveFileDialog)Field(form, "saveFileDialog")).FileName = fileName;
            // Calling the handler with a fresh CancelEventArgs acts as the user accepting the
            // dialog with that name.
            Invoke(form, "saveFileDialog_FileOk", null, new CancelEventArgs());
        }

        private void Open(string name)
        {
            ((OpenFileDialog)Field(form, "openFileDialog")).FileName = name;
            Invoke(form, "openFileDialog_FileOk", null, new CancelEventArgs());
            // DoEvents processes pending window messages so the grid reflects the loaded file
            // before anything is checked.
            Application.DoEvents();
        }

        [Test]
        public void StartShowsTheBlankTableOfGeneralMemories()
        {
            // The data set holds all 180 memories, while the grid starts on 100 rows with
            // two-digit display IDs and a title with no file name.
            Assert.AreEqual(180, form.K3MEDataSet.FrequencyMemory.Rows.Count);
            Assert.AreEqual(100, grid.Rows.Count);
            Assert.AreEqual("07", grid.Rows[7].Cells["gridColumnDisplayID"].Value);
            Assert.AreEqual("Frequency Memory Editor", form.Text);
        }

        [Test]
        public void SaveNewOpenBringsTheMemoriesBack()
        {
            Type(3, "gridColumnVfoA", "14.195");
            Type(3, "gridColumnLabel", "DX");
            SaveAs();
            Click("File", "New");
            Assert.AreEqual(0M, Memory(3).GetVfoA());
            Open(fileName);
            Assert.AreEqual(14.195M, Memory(3).GetVfoA());
            Assert.AreEqual("DX", Memory(3).GetLabel());
            StringAssert.EndsWith(Path.GetFileName(fileName), form.Text);
        }

        [Test]
        public void NewFromTheToolbarBlanksTheTable()
        {
            Type(3, "gridColumnVfoA", "14.195");
            SaveAs();
            Type(3, "gridColumnVfoA", "7.1");
            // The unsaved-change question is answered Cancel first, which keeps the edit, and then
            // No, which discards it and blanks the table.
            ClickAnswering(Press("Cancel"), "Toolbar", "New");
            Assert.AreEqual(7.1M, Memory(3).GetVfoA(), "unsaved changes are asked about");
            ClickAnswering(Press("No"), "Toolbar", "New");
            Assert.IsTrue(Memory(3).IsVfoANull());
            Assert.AreEqual(180, form.K3MEDataSet.FrequencyMemory.Rows.Count);
            Assert.AreEqual("Frequency Memory Editor", form.Text, "the blank table has no file");
        }

        [Test]
        public void OpenOfABrokenFileLeavesABlankTableWithoutItsName()
        {
            // The XML stops inside an ID element, so reading it fails.
            const string broken = "<K3ME><FrequencyMemory><ID>2</ID><VfoA>14.1</VfoA></FrequencyMemory><FrequencyMemory><ID>x";
            File.WriteAllText(fileName, broken);
            RunAnswering(delegate { Open(fileName); }, Press("OK"));
            Assert.AreEqual(180, form.K3MEDataSet.FrequencyMemory.Rows.Count);
            // With no file name, Save asks for one; cancelling leaves the broken file unchanged,
            // which shows its name was dropped after the failed open.
            ClickAnswering(Press("Cancel"), "File", "Save");
            Assert.AreEqual(broken, File.ReadAllText(fileName), "Save asks for a name");
        }

        [Test]
        public void SavedFileHoldsNoDerivedColumnsAndOpenRebuildsThem()
        {
            Type(3, "gridColumnVfoA", "7.074");
            Type(3, "gridColumnModeA", "DATA");
            SaveAs();
            string xml = File.ReadAllText(fileName);
            // None of these derived columns may appear as elements in the saved XML.
            foreach (string derived in new string[] { "DataMode", "ModeADisplay", "ModeBDisplay", "Split" })
            {
                StringAssert.DoesNotContain("<" + derived + ">", xml);
            }
            // Renaming memory 4 to ID 150 checks both repairs made on open: 150 lies outside the
            // ID ranges and is dropped, and the missing 4 is added back, keeping 180 rows.
            File.WriteAllText(fileName, xml.Replace("<ID>4</ID>", "<ID>150</ID>"));
            Click("Toolbar", "New");
            Open(fileName);
            Assert.AreEqual("DATA", Memory(3).GetModeA());
            // The data-mode text is rebuilt as 'DATA-A' on open, although it was never written to
            // the file.
            Assert.AreEqual("DATA-A", Memory(3).GetDataModeText());
            Assert.AreEqual("DATA", Row(3).Cells["gridColumnModeA"].Value);
            Assert.IsNull(Memory(150), "an ID outside the ranges is dropped");
            Assert.IsNotNull(Memory(4), "a missing ID is added back");
            Assert.AreEqual(180, form.K3MEDataSet.FrequencyMemory.Rows.Count);
        }

        [Test]
        public void OpenShowsTheRepeaterColumnsAndListsTheFilesOffset()
        {
            // An FM memory that carries an offset and a PL tone makes both columns visible, and
            // the file's offset joins the offset drop-down list so the cell can display it.
            File.WriteAllText(fileName, "<K3ME><FrequencyMemory><ID>2</ID><VfoA>146.94</VfoA><ModeA>FM</ModeA>" +
                              "<RepeaterOffset>+1.200</RepeaterOffset><PLTone>100.0</PLTone></FrequencyMemory></K3ME>");
            Open(fileName);
            Assert.IsTrue(grid.Columns["gridColumnRepeaterOffset"].Visible);
            Assert.IsTrue(grid.Columns["gridColumnPLTone"].Visible);
            Assert.Contains("+1.200", ((DataGridViewComboBoxColumn)grid.Columns["gridColumnRepeaterOffset"]).Items);
            Assert.AreEqual("+1.200", Row(2).Cells["gridColumnRepeaterOffset"].FormattedValue);
            Assert.AreEqual("100.0", Row(2).Cells["gridColumnPLTone"].FormattedValue);
        }

        [Test]
        public void ClosingWithUnsavedChangesAsksAndKeepsThePlacement()
        {
            Type(3, "gridColumnVfoA", "14.195");
            form.Location = new System.Drawing.Point(30, 20);
            // Cancel at the unsaved-change prompt keeps the window open, but the location is still
            // stored in the settings.
            RunAnswering(form.Close, Press("Cancel"));
            Assert.IsTrue(form.Visible, "Cancel keeps the window open");
            Assert.AreEqual(form.Location, Properties.Settings.Default.Form1Location);
            RunAnswering(delegate { Click("File", "Exit"); }, Press("No"));
            Assert.IsFalse(form.Visible);
        }

        [Test]
        public void IdHeaderClickSortsByMemoryId()
        {
            // The file lists memory 5 before memory 2, and the grid keeps that order after open,
            // with row 0 as ID 5, until the display-ID header is clicked.
            File.WriteAllText(fileName, "<K3ME><FrequencyMemory><ID>5</ID></FrequencyMemory><FrequencyMemory><ID>2</ID></FrequencyMemory></K3ME>");
            Open(fileName);
            Assert.AreEqual((short)5, grid.Rows[0].Cells["gridColumnID"].Value);
            // Row index -1 is the column header, so this click sorts by ID and row 5 then shows
            // '05'.
            ClickGrid(grid.Columns["gridColumnDisplayID"].Index, -1);
            Assert.AreEqual((short)0, grid.Rows[0].Cells["gridColumnID"].Value);
            Assert.AreEqual("05", grid.Rows[5].Cells["gridColumnDisplayID"].Value);
        }

        [Test]
        public void HelpAboutShowsTheTitle()
        {
            string title = null;
            ClickAnswering(delegate(Form about) { title = about.Text; Press("OK")(about); }, "Help", "About...");
            Assert.AreEqual("About Frequency Memory Editor", title);
            // Help Contents and the toolbar Help item only have to run without throwing.
            Click("Help", "Contents");
            Click("Toolbar", "Help");
        }

        [Test]
        public void HelpFileIsACompiledHelpBesideTheProgram()
        {
            // helpFileName is a private static field, so it is read by reflection.
            string name = (string)typeof(Form1).GetField("helpFileName", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            string path = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), name);
            // ASCII decoding turns bytes above 127 into '?', which leaves the ASCII markers
            // searched for below intact.
            string text = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(path));
            // Compiled HTML Help files begin with 'ITSF'; the file must also name its contents
            // (.hhc) and index (.hhk) files and contain '$FIftiMain', its full-text search index.
            StringAssert.StartsWith("ITSF", text);
            StringAssert.Contains(Path.ChangeExtension(name, ".hhc"), text);
            StringAssert.Contains(Path.ChangeExtension(name, ".hhk"), text);
            StringAssert.Contains("$FIftiMain", text);
        }
    }
}
