/*
 * Drives the editor's grid, menus and options in an STA fixture, then checks what typed values,
 * single keys, clipboard actions and view filters leave in the memory rows, the grid columns or
 * the settings. Tests act through the shared helpers for typing into cells, clicking menu paths,
 * selecting rows and reading a memory back. Several tests switch to the quick-memory view first,
 * because the grid starts on 100 rows and only that view shows all 180. KeyInto is the one local
 * helper: it feeds a single key to a cell editor and reports what the editor did with it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Dralarel.FrequencyMemoryEditor.Tests
{
    [TestFixture, RequiresSTA]
    internal class EditTests : FormTestBase
    {
        /// <summary>
        /// ID of an 80 m quick memory: the tests below expect 3.573 MHz to be taken here, 14.5 MHz
        /// to be refused, and a pasted 20 m record to be skipped.
        /// </summary>
        private const short memory80M1 = 104;

        /// <summary>
        /// Returns '\0' when a KeyPress handler marked the key handled, meaning dropped, and
        /// otherwise the KeyChar after the handlers ran, which they may have changed; 'q' in the
        /// label column comes back as 'Q'.
        /// </summary>
        private char KeyInto(short memoryID, string columnName, char key)
        {
            grid.CurrentCell = Row(memoryID).Cells[columnName];
            grid.BeginEdit(true);
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            // OnKeyPress is protected on Control, so it is reached by reflection; calling it on
            // the editing control raises KeyPress there, so the handlers attached to that control
            // run without a real keyboard event.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid.EditingControl, new object[] { e });
            // The edit is cancelled before it ends, so the key is only inspected and nothing
            // reaches the row.
            grid.CancelEdit();
            grid.EndEdit();
            return e.Handled ? '\0' : e.KeyChar;
        }

        [Test]
        public void LabelKeysAreRaisedOrDropped()
        {
            Assert.AreEqual('Q', KeyInto(1, "gridColumnLabel", 'q'));
            Assert.AreEqual('\0', KeyInto(1, "gridColumnLabel", '#'));
            Assert.AreEqual('\0', KeyInto(1, "gridColumnVfoA", 'x'));
            grid.CurrentCell = Row(1).Cells["gridColumnLabel"];
            grid.BeginEdit(true);
            // The label editor allows five characters, the same five the byte round trip in
            // LayoutTests keeps of a longer label.
            Assert.AreEqual(5, ((TextBox)grid.EditingControl).MaxLength);
        }

        [Test]
        public void VfoIsCheckedForTheMemoryType()
        {
            Click("View", "Quick Memories");
            // Type returns the error text for the cell; a refused frequency leaves VfoA null
            // instead of storing it.
            Assert.AreEqual("Frequency within this band", Type(memory80M1, "gridColumnVfoA", "14.5"));
            Assert.IsTrue(Memory(memory80M1).IsVfoANull());
            Assert.IsNullOrEmpty(Type(memory80M1, "gridColumnVfoA", "3.573"));
            Assert.AreEqual(3.573M, Memory(memory80M1).GetVfoA());
            // An empty entry is accepted and sets the frequency back to null.
            Assert.IsNullOrEmpty(Type(memory80M1, "gridColumnVfoA", ""));
            Assert.IsTrue(Memory(memory80M1).IsVfoANull());
        }

        [Test]
        public void RepeaterOffsetIsCheckedAndListed()
        {
            Type(5, "gridColumnModeA", "FM");
            Assert.IsTrue(grid.Columns["gridColumnRepeaterOffset"].Visible);
            int messages = 0;
            string error = null;
            // 0.633 MHz is not a whole multiple of 20 kHz, so it is refused: exactly one message
            // box appears, it is answered OK, and Type still returns the error text.
            RunAnswering(delegate { error = Type(5, "gridColumnRepeaterOffset", "0.633"); },
                         delegate(Form box) { ++messages; Press("OK")(box); });
            Assert.AreEqual(1, messages);
            Assert.AreEqual("Repeater offset +/- MHz, <= 5.0", error);
            // '+.6' is accepted, stored normalized as '+0.600', and added to the column's
            // drop-down list.
            Type(5, "gridColumnRepeaterOffset", "+.6");
            Assert.AreEqual("+0.600", Memory(5).GetRepeaterOffset());
            Assert.Contains("+0.600", ((DataGridViewComboBoxColumn)grid.Columns["gridColumnRepeaterOffset"]).Items);
        }

        [Test]
        public void ModesSetTheirFlags()
        {
            Type(2, "gridColumnVfoA", "7.03");
            // 'CW REV' is stored as mode 'CW' with the ModeCW bit set; Flags1 is masked so that
            // other bits do not affect the check.
            Type(2, "gridColumnModeA", "CW REV");
            Assert.AreEqual("CW", Memory(2).GetModeA());
            Assert.AreEqual(BandMemory.BDat1.ModeCW, Memory(2).GetFlags1() & BandMemory.BDat1.ModeCW);
            // Flags0 is preset to 0x1A so the check below can show that choosing PSK-D adds its
            // bits and keeps the rest: 0x1A | 0x60 = 0x7A.
            Memory(2).SetFlags0((BandMemory.BDat0)0x1A);
            Type(2, "gridColumnModeA", "DATA");
            Assert.IsTrue(grid.Columns["gridColumnDataMode"].Visible);
            Type(2, "gridColumnDataMode", "PSK-D");
            Assert.AreEqual(0x1A | 0x60, (byte)Memory(2).GetFlags0());
            Assert.AreEqual(BandMemory.DataMode.PSKD, BandMemory.DataModeFromBDat0(Memory(2).GetFlags0()));
        }

        [Test]
        public void SplitSetsItsFlag()
        {
            Type(2, "gridColumnVfoA", "7.03");
            grid.CurrentCell = Row(2).Cells["gridColumnSplit"];
            // Setting the check-box cell's value directly, with no edit open, is enough to set the
            // Split bit.
            grid.CurrentCell.Value = true;
            Assert.AreEqual(BandMemory.BDat1.Split, Memory(2).GetFlags1() & BandMemory.BDat1.Split);
        }

        [Test]
        public void CopyAndPasteFromAnotherRow()
        {
            Click("View", "Quick Memories");
            Type(0, "gridColumnVfoA", "14.074");
            Type(0, "gridColumnModeA", "USB");
            Type(1, "gridColumnVfoA", "3.573");
            Type(1, "gridColumnDescription", "FT8");
            // Copy writes rows 0 and 1 as tab-separated text, led by a header line.
            Select(0, 1);
            Click("Edit", "Copy");
            StringAssert.StartsWith("ID\tLabel", Clipboard.GetText());
            // Paste starts at the current cell's row and fills the following rows in order, so
            // memory 0 lands on 10 and memory 1 on 11.
            grid.CurrentCell = Row(10).Cells["gridColumnLabel"];
            Click("Toolbar", "Paste");
            Assert.AreEqual(14.074M, Memory(10).GetVfoA());
            Assert.AreEqual("USB", Memory(10).GetModeA());
            Assert.AreEqual("FT8", Memory(11).GetDescription());
            // On the 80 m quick memory the 14.074 MHz record is skipped, so the 3.573 MHz record
            // takes memory 104 and memory 105 stays empty.
            grid.CurrentCell = Row(memory80M1).Cells["gridColumnLabel"];
            Click("Context", "Paste");
            Assert.AreEqual(3.573M, Memory(memory80M1).GetVfoA(), "the 20 m record is skipped on an 80 m quick memory");
            Assert.IsTrue(Memory(memory80M1 + 1).IsVfoANull());
        }

        [Test]
        public void CutClearsTheSelectedRows()
        {
            Type(4, "gridColumnVfoA", "10.1");
            Select(4);
            Click("Edit", "Cut");
            Assert.IsTrue(Memory(4).IsVfoANull());
            StringAssert.Contains("10.1", Clipboard.GetText());
        }

        [Test]
        public void SelectAllSelectsEveryRow()
        {
            Click("Edit", "Select All");
            Assert.IsTrue(grid.AreAllCellsSelected(true));
        }

        [Test]
        public void ViewQuickMemoriesAndUnused()
        {
            Click("View", "Quick Memories");
            // All 180 memories show in this view and the choice is stored in the settings; quick
            // memories display as band plus slot, for example '80 M2' for 105.
            Assert.AreEqual(180, grid.Rows.Count);
            Assert.IsTrue(Properties.Settings.Default.viewQuickMemories);
            Assert.AreEqual("80 M2", Row(105).Cells["gridColumnDisplayID"].Value);
            Assert.AreEqual("XV2 M3", Row(170).Cells["gridColumnDisplayID"].Value);
            Type(105, "gridColumnVfoA", "3.6");
            // With only memory 105 filled, hiding unused memories leaves one row, and the toolbar
            // item's text flips to the opposite action.
            Click("Toolbar", "Hide Unused");
            Assert.AreEqual(1, grid.Rows.Count);
            Assert.AreEqual("Show Unused", Item("Toolbar", "Show Unused").Text);
            Click("View", "Show Unused Memories");
            Assert.AreEqual(180, grid.Rows.Count);
        }

        [Test]
        public void UnusedToggleEndsTheEditOfAClickedCell()
        {
            Type(0, "gridColumnVfoA", "14.074");
            Type(1, "gridColumnVfoA", "7.074");
            // Clicking memory 5's description cell opens an edit, so the filter below runs while
            // an edit is open.
            ClickGrid(grid.Columns["gridColumnDescription"].Index, Row(5).Index);
            Assert.IsTrue(grid.IsCurrentCellInEditMode);
            Click("Toolbar", "Hide Unused");
            Assert.AreEqual(2, grid.Rows.Count);
            Assert.AreEqual("00", grid.Rows[0].Cells["gridColumnDisplayID"].Value);
            Assert.AreEqual("01", grid.Rows[1].Cells["gridColumnDisplayID"].Value);
            Click("Toolbar", "Show Unused");
            Assert.AreEqual(100, grid.Rows.Count);
            // Once unused rows are shown again, each row's display ID must match FormDisplayID of
            // its own ID, so no row keeps a label from its filtered position.
            foreach (DataGridViewRow row in grid.Rows)
            {
                Assert.AreEqual(Form1.FormDisplayID((short)row.Cells["gridColumnID"].Value), row.Cells["gridColumnDisplayID"].Value);
            }
            Assert.IsNull(grid.EditingControl);
        }

        [Test]
        public void FilterStoresAnOpenEditInItsOwnMemoryOnly()
        {
            Type(0, "gridColumnVfoA", "14.074");
            Type(5, "gridColumnVfoA", "7.074");
            Type(5, "gridColumnDescription", "B");
            ClickGrid(grid.Columns["gridColumnDescription"].Index, Row(1).Index);
            // The text is placed in the editor and marked dirty, leaving an uncommitted edit on
            // memory 1 when the filter changes.
            grid.EditingControl.Text = "X";
            grid.NotifyCurrentCellDirty(true);
            Click("Toolbar", "Hide Unused");
            // Hiding unused rows moves memory 5 into the row that memory 1 held, so the pending
            // 'X' must not be written into memory 5.
            Assert.AreEqual("B", Memory(5).GetDescription(), "memory 5 now shows where memory 1 was");
            ClickGrid(grid.Columns["gridColumnDescription"].Index, Row(0).Index);
            grid.EditingControl.Text = "A";
            grid.NotifyCurrentCellDirty(true);
            // The pending 'A' survives the filter change and is stored in memory 0.
            Click("Toolbar", "Show Unused");
            Assert.AreEqual("A", Memory(0).GetDescription());
        }

        [Test]
        public void TraceIsKeptInTheSettings()
        {
            Click("Tools", "Options", "Trace");
            Assert.IsTrue(Properties.Settings.Default.trace);
            Assert.IsTrue(((ToolStripMenuItem)Item("Tools", "Options", "Trace")).Checked);
        }

        [Test]
        public void PortChoiceIsKeptInTheSettings()
        {
            ToolStripComboBox ports = Ports();
            CollectionAssert.AreEquivalent(System.IO.Ports.SerialPort.GetPortNames(), ports.Items);
            // With fewer than two serial ports the test is reported as inconclusive instead of
            // failed.
            Assume.That(ports.Items.Count > 1);
            ports.SelectedIndex = ports.Items.Count - 1;
            Assert.AreEqual(ports.Items[ports.Items.Count - 1], Properties.Settings.Default.portName);
        }
    }
}
