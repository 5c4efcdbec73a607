/*
 * Runs the radio jobs through the form's menus against the transceiver on the FME_PORT serial
 * port, whose traffic is appended to the file named by FME_STAND_IN_LOG. Each test fills rows and
 * clicks an item, and Request answers the message boxes and closes each ReadWriteDialog while
 * collecting the dialog's text in dialogLog. Results are checked in the memory rows, in that text,
 * and in the part of the log file written since setup. As the EEPROM write for memory 9 shows,
 * memory n's 64-byte record lies at bank 12 + n / 4, offset 64 × (n % 4), which gives the EW and
 * ER addresses the tests look for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;

namespace Dralarel.FrequencyMemoryEditor.Tests
{
    /// <summary>
    /// The radio jobs, against the transceiver stand-in that stubs/stand-in starts on $FME_PORT.
    /// </summary>
    [TestFixture, RequiresSTA]
    internal class RadioTests : FormTestBase
    {
        /// <summary>
        /// Both values are read once; when either is missing, setup ignores every test.
        /// </summary>
        private static readonly string port = Environment.GetEnvironmentVariable("FME_PORT");
        private static readonly string standInLog = Environment.GetEnvironmentVariable("FME_STAND_IN_LOG");

        /// <summary>
        /// Dialogs that already have a FormClosing handler, so each ReadWriteDialog gets one
        /// handler however often the answer callback sees it.
        /// </summary>
        private readonly List<Form> seen = new List<Form>();
        private string dialogLog;
        private DateTime dialogStart;
        /// <summary>
        /// Length of the log file at setup, so StandInLog returns only this test's traffic.
        /// </summary>
        private long standInLogStart;

        [SetUp]
        public void ChoosePort()
        {
            if (port == null || standInLog == null)
            {
                Assert.Ignore("run under stubs/stand-in");
            }
            Ports().SelectedItem = port;
            Assert.AreEqual(port, Properties.Settings.Default.portName);
            // Request appends to dialogLog, so it is cleared for each test.
            dialogLog = string.Empty;
            standInLogStart = new FileInfo(standInLog).Length;
        }

        /// <summary>
        /// Clicks an item that talks to the radio; the dialog's log is kept, a message box gets
        /// answer, and a dialog left open (or running for a minute) is cancelled and closed, or
        /// after two minutes closed by force.
        /// </summary>
        private void Request(string answer, params string[] path)
        {
            Request(answer, delegate { Item(path).PerformClick(); });
        }

        private void Request(string answer, Action action)
        {
            // The start time covers the whole request, so the one- and two-minute limits below
            // count from the click.
            dialogStart = DateTime.Now;
            RunAnswering(action, delegate(Form dialog)
            {
                // Message boxes and any other forms get the given answer; only a ReadWriteDialog
                // is handled below.
                if (!(dialog is ReadWriteDialog))
                {
                    Press(answer)(dialog);
                    return;
                }
                Control log = Find<TextBox>(dialog);
                if (!seen.Contains(dialog))
                {
                    seen.Add(dialog);
                    // The dialog's text is added to dialogLog as it closes, so the full output is
                    // kept even when the dialog is closed outright.
                    dialog.FormClosing += delegate { dialogLog += log.Text; };
                }
                if (DateTime.Now - dialogStart > TimeSpan.FromMinutes(2))
                {
                    dialog.Close();
                }
                if (DateTime.Now - dialogStart > TimeSpan.FromMinutes(1))
                {
                    Press("Cancel")(dialog);
                }
                Press("Close")(dialog);
            });
            // Every job must reach 'Request complete' in the dialog's text before the test's own
            // checks.
            StringAssert.Contains("Request complete", dialogLog);
        }

        private string StandInLog()
        {
            // The stand-in's output reaches its log through tee, a moment after it answers.
            System.Threading.Thread.Sleep(200);
            // FileShare.ReadWrite allows reading while the writer still has the file open; seeking
            // to standInLogStart skips the lines of earlier tests.
            using (FileStream stream = new FileStream(standInLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(standInLogStart, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>
        /// Writes bytes into the stand-in's EEPROM over the port, as the radio's own menus would.
        /// </summary>
        private static void WriteEeprom(int bank, int offset, params byte[] data)
        {
            // EW is followed by bank, offset and length as two hex digits each, then the data and
            // a checksum that makes all bytes sum to 0 mod 256; for bank 14, offset 64 and data
            // FF, 14 + 64 + 1 + 255 = 334 and (byte)-334 is 0xB2, giving 'EW0E4001FFB2;'.
            StringBuilder command = new StringBuilder("EW");
            int sum = bank + offset + data.Length;
            command.AppendFormat("{0:X2}{1:X2}{2:X2}", bank, offset, data.Length);
            foreach (byte b in data)
            {
                command.AppendFormat("{0:X2}", b);
                sum += b;
            }
            command.AppendFormat("{0:X2};", (byte)-sum);
            using (SerialPort serialPort = new SerialPort(port))
            {
                serialPort.ReadTimeout = 5000;
                serialPort.Open();
                serialPort.DiscardInBuffer();
                serialPort.Write(command.ToString());
                // The reply must echo the first eight characters: EW with the bank, offset and
                // length.
                StringAssert.StartsWith(command.ToString(0, 8), serialPort.ReadTo(";"));
            }
        }

        private void Fill(short memoryID, string vfoA, string modeA, string label)
        {
            Type(memoryID, "gridColumnVfoA", vfoA);
            Type(memoryID, "gridColumnModeA", modeA);
            Type(memoryID, "gridColumnLabel", label);
        }

        [Test]
        public void SendSelectedNewReadSelectedBringsTheMemoriesBack()
        {
            Click("View", "Quick Memories");
            Fill(5, "14.195", "USB", "DX");
            Fill(164, "144.2", "CW", "XV");
            Select(5, 164);
            // Memory 5's description is left mid-edit with both rows selected again, so the check
            // on 'NET' below shows the send commits the open edit.
            grid.CurrentCell = Row(5).Cells["gridColumnDescription"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "NET";
            Row(5).Selected = Row(164).Selected = true;
            Request(null, "File", "Send Selected to Radio");
            // Memory 164 lies at bank 12 + 164 / 4 = 53 (0x35), offset 0, length 0x40.
            StringAssert.Contains("EW3500401C140000", StandInLog(), "144.2 MHz is stored as 28.2 MHz, its IF");
            // No discards the unsaved table, so the read fills blank rows.
            ClickAnswering(Press("No"), "Toolbar", "New");
            Select(5, 164);
            Request(null, "Toolbar", "Read Selected");
            Assert.AreEqual(14.195M, Memory(5).GetVfoA());
            Assert.AreEqual("USB", Memory(5).GetModeA());
            Assert.AreEqual("DX", Memory(5).GetLabel());
            Assert.AreEqual("NET", Memory(5).GetDescription(), "the cell still being edited is sent");
            Assert.AreEqual(144.2M, Memory(164).GetVfoA());
            Assert.AreEqual("CW", Memory(164).GetModeA());
        }

        [Test]
        public void SendAllWritesFilledMemoriesAndErasesEmptyOnes()
        {
            Fill(7, "7.074", "DATA", "FT8");
            Request(null, "File", "Send All to Radio");
            string log = StandInLog();
            // Memory 0, at bank 0x0C offset 0, is erased by writing 64 0xFF bytes (128 F digits);
            // memory 7 lies at bank 13 (0x0D), offset 192 (0xC0).
            StringAssert.Contains("EW0C0040" + new string('F', 128), log, "memory 0 is erased");
            StringAssert.Contains("EW0DC04007072800", log, "memory 7 is written");
            // Splitting on a newline followed by EW gives one more piece than there are EW
            // commands, so 180 writes means one for each memory, empty or not.
            Assert.AreEqual(180, log.Split(new string[] { "\nEW" }, StringSplitOptions.None).Length - 1, "every memory is sent");
        }

        [Test]
        public void SendEndsAtAMemoryItCannotBuild()
        {
            Fill(5, "14.195", "USB", "");
            Fill(7, "70.1", "USB", "");
            Select(5, 7);
            Request(null, "Toolbar", "Send Selected");
            StringAssert.Contains("completed with Exception", dialogLog, "70.1 MHz is in no band");
        }

        [Test]
        public void SendTakesAShortOptionModuleAnswer()
        {
            Fill(6, "14.07", "USB", "");
            // A 14-character option-module answer is accepted, and memory 6 is still written at
            // bank 0x0D, offset 0x80.
            form.OptionModuleResponse = "OM-----------;";
            Select(6);
            Request(null, "Toolbar", "Send Selected");
            StringAssert.Contains("EW0D8040", StandInLog(), "14 characters hold no model");
        }

        [Test]
        public void ReadAllBringsBackEveryMemory()
        {
            Fill(8, "10.136", "USB", "WSPR");
            Select(8);
            Request(null, "Context", "Send Selected to Radio");
            // One 0xFF byte is written at the start of memory 9's record (bank 14, offset 64), and
            // it reads back as an erased memory.
            WriteEeprom(12 + 9 / 4, 64 * (9 % 4), 0xFF);
            ClickAnswering(Press("No"), "File", "New");
            // Memory 9 gets a local frequency, so the read has to clear it and not just leave it
            // untouched.
            Type(9, "gridColumnVfoA", "3.5");
            Request(null, "Toolbar", "Read All from Xcvr");
            Assert.AreEqual(10.136M, Memory(8).GetVfoA());
            Assert.AreEqual("WSPR", Memory(8).GetLabel());
            Assert.IsTrue(Memory(9).IsVfoANull(), "an erased memory reads back empty");
        }

        [Test]
        public void EraseSelectedYesNoCancel()
        {
            Fill(9, "21.074", "USB", "A");
            Select(9);
            Request(null, "Toolbar", "Send Selected");
            // Erase Selected asks first: Cancel changes nothing, No clears only the row, and Yes
            // also writes 64 0xFF bytes to memory 9 at bank 0x0E, offset 0x40.
            ClickAnswering(Press("Cancel"), "Toolbar", "Erase Selected");
            Assert.AreEqual(21.074M, Memory(9).GetVfoA(), "Cancel changes nothing");
            ClickAnswering(Press("No"), "Context", "Erase Selected");
            Assert.IsTrue(Memory(9).IsVfoANull(), "No clears the row");
            Request(null, "File", "Read Selected from Radio");
            Assert.AreEqual(21.074M, Memory(9).GetVfoA(), "No leaves the radio's memory");
            Request("Yes", "File", "Erase Selected");
            Assert.IsTrue(Memory(9).IsVfoANull(), "Yes clears the row");
            StringAssert.Contains("EW0E4040" + new string('F', 128), StandInLog());
            Request(null, "File", "Read Selected from Radio");
            Assert.IsTrue(Memory(9).IsVfoANull(), "Yes erases the radio's memory");
        }

        [Test]
        public void RefreshConfigurationReadsTheTransvertersAgain()
        {
            // Offset 172 of bank 2; after a refresh, the bytes written here make XV2 report as on.
            const int xv2Record = 162 + 10;
            Request(null, "File", "Refresh Configuration");
            Assert.IsFalse(form.Transverters[1].IsOn);
            try
            {
                // Only the configuration refresh, which reads no memory (no ER0C), makes
                // Transverters[1] on and maps a 28 MHz IF to 222 MHz on XV2.
                WriteEeprom(2, xv2Record, 1, 2, 22, (byte)Band.BandID.Band10);
                Request(null, "Toolbar", "Refresh Config");
                Assert.IsTrue(form.Transverters[1].IsOn);
                Assert.AreEqual(222M, form.ConvertIFtoRF(new VfoLong(28M).Vfo, Band.BandID.XV2));
                StringAssert.DoesNotContain("ER0C", StandInLog(), "no memory is read");
            }
            finally
            {
                // The record is written back with zeros whatever happened to the assertions.
                WriteEeprom(2, xv2Record, 0, 0, 0);
            }
        }

        [Test]
        public void QsyRecallsTheClickedMemory()
        {
            Fill(7, "7.074", "USB", "");
            Select(7);
            Request(null, "Toolbar", "Send Selected");
            DataGridViewRow row = Row(7);
            // Clicking memory 7's QSY cell sends MC007, which gets no answer, then reads the
            // frequency back with FA.
            Request(null, delegate { ClickGrid(row.Cells["gridColumnQsy"].ColumnIndex, row.Index); });
            Assert.AreEqual(true, row.Cells["gridColumnQsy"].Value);
            StringAssert.Contains("MC007;  ->  (no answer)", StandInLog());
            StringAssert.Contains("FA;  ->  FA00007074000;", StandInLog());
            Select(0);
            // The context item recalls the selected row instead, sending MC000 for memory 0.
            Request(null, "Context", "QSY to Selected Memory");
            StringAssert.Contains("MC000;", StandInLog());
        }

        [Test]
        public void TransverterMemoriesAreCheckedOnceTheConfigurationIsKnown()
        {
            Click("View", "Quick Memories");
            Type(168, "gridColumnVfoA", "144.2");
            Type(164, "gridColumnVfoA", "144.3");
            Select(0);
            // Reading a memory also brings in the configuration, after which memory 168's 144.2
            // MHz is flagged because XV2 is off, while memory 164's 144.3 MHz passes.
            Request(null, "Toolbar", "Read Selected");
            Assert.AreEqual("Invalid VFO A Frequency", Row(168).ErrorText, "XV2 is off");
            Assert.IsNullOrEmpty(Row(164).ErrorText);
        }

        [Test]
        public void CancelStopsTheRequest()
        {
            bool cancelled = false;
            // The first call presses Cancel while the read is running and any later call presses
            // Close; dialogLog is overwritten each time, so it ends with the final text.
            ClickAnswering(delegate(Form dialog)
            {
                dialogLog = Find<TextBox>(dialog).Text;
                Press(cancelled ? "Close" : "Cancel")(dialog);
                cancelled = true;
            }, "Toolbar", "Read All from Xcvr");
            StringAssert.Contains("OperationCanceledException", dialogLog);
            // Cancel must stop the read before it reaches memory 99.
            StringAssert.DoesNotContain("Reading memory 99", dialogLog);
        }

        [Test]
        public void TraceLogsTheCommands()
        {
            // With Trace on, the dialog lists each command sent, such as the read of memory 3 at
            // bank 0x0C offset 0xC0, and each state change.
            Click("Tools", "Options", "Trace");
            Select(3);
            Request(null, "Context", "Read Selected from Radio");
            StringAssert.Contains("send \"ER0CC040", dialogLog);
            StringAssert.Contains("Context.State: ReadMemory2State", dialogLog);
        }

        [Test]
        public void MissingPortEndsInTheLog()
        {
            // Setting portName directly after setup points the job at a port name that does not
            // exist; the failure must end up in the dialog's text, and the form must stay open.
            Properties.Settings.Default.portName = port + "-missing";
            Select(3);
            dialogLog = string.Empty;
            ClickAnswering(delegate(Form dialog)
            {
                dialogLog = Find<TextBox>(dialog).Text;
                Press("Close")(dialog);
            }, "Toolbar", "Read Selected");
            StringAssert.Contains("Cannot open port", dialogLog);
            Assert.IsTrue(form.Visible);
        }
    }
}
