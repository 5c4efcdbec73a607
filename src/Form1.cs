/*
 * Edits a grid of transceiver frequency memories held in the typed K3MEDataSet, which
 * bindingSource filters and feeds to the grid. The same rows are loaded from and saved to XML
 * files, copied and pasted as tab-separated text, and read from, sent to or erased on the radio
 * through the modal ReadWriteDialog. Frequencies are checked against the memory's ID range and,
 * once known, the transverter configuration kept in Transverters, which read and erase runs can
 * fill in. The form also tracks openedFileName for Save and the grid row carrying the QSY mark.
 * InitializeComponent must run before the constructor adjusts grid columns, and OnLoad builds the
 * first blank table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Dralarel.FrequencyMemoryEditor
{
    partial class Form1 : Form
    {
        /// <summary>
        /// Compiled help file opened by ShowHelp and by the Search menu item.
        /// </summary>
        private const string helpFileName = "FrequencyMemoryEditor.chm";

        /// <summary>
        /// Names for the normal quick memories: entry n covers IDs 100+4n to 103+4n, so the 11
        /// names span IDs 100 to 143, the range IsNormalQuickMemory accepts.
        /// </summary>
        private static readonly string[] normalBandNames = new string[] { "160", "80", "60", "40", "30", "20", "17", "15", "12", "10", "6" };
        /// <summary>
        /// Names for transverter quick memories: 9 names of 4 slots each cover IDs 164 to 199, the
        /// range IsTransverterQuickMemory accepts.
        /// </summary>
        private static readonly string[] transverterBandNames = new string[] { "XV1", "XV2", "XV3", "XV4", "XV5", "XV6", "XV7", "XV8", "XV9" };
        /// <summary>
        /// Slot suffix within a band, picked by the ID offset modulo 4.
        /// </summary>
        private static readonly string[] quickMemoryNames = new string[] { "M1", "M2", "M3", "M4" };

        /// <summary>
        /// Separator of the current culture; textBox_KeyPress lets at most one of it into a VFO
        /// cell.
        /// </summary>
        internal static readonly string numberDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        /// <summary>
        /// Starting repeater offset choices in MHz; RepeaterOffsets sorts and formats them, and
        /// offsets found in loaded or read data are added later by UpdateRepeaterOffsetItems.
        /// </summary>
        private static readonly decimal[] repeaterOffsets = new decimal[] { 0.0M, -0.1M, -0.5M, -0.6M, -1.0M, -1.6M, -1.7M, -5.0M,
            +0.5M, +0.6M, +5.0M };

        /// <summary>
        /// Key column name, used by the designer for the hidden grid ID column, in the binding
        /// filter expressions, and as the one column ClearDataRow leaves alone.
        /// </summary>
        private const string dataRowColumnNameID = "ID";

        private List<BandMemory> bandMemories;
        private List<BandMemory> transverterBandMemories;
        /// <summary>
        /// Path that Save writes to; empty means Save falls back to the Save As dialog and the
        /// title bar shows no file name.
        /// </summary>
        private string openedFileName = String.Empty;
        /// <summary>
        /// Null makes IsValidRFFrequency, IsValidFreqForMemory and XvtrBandCheck skip or relax
        /// transverter rules; RefreshConfigClick sets it back to null.
        /// </summary>
        private List<Transverter> transverters;
        /// <summary>
        /// Serial speed with a default of 38400, read and written through RS232Speed.
        /// </summary>
        private int rs232Speed = 38400;
        /// <summary>
        /// Raw reply kept for IsKX3, which inspects the two characters at index 13.
        /// </summary>
        private string optionModuleResponse;
        /// <summary>
        /// Grid row index, not a memory ID, whose QSY radio button is on; -1 when none is on.
        /// </summary>
        private int qsyCheckedGridRowID = -1;
        /// <summary>
        /// Screen point where a left press began, handed to DragDetect in dataGridView_MouseMove.
        /// </summary>
        private NativeMethods.POINT dragEnterPoint;

        // Clipboard related constants
        private const int ClipboardColumnCount = 14;

        // Drag and drop key state flags
        private const int keyStateLeftMouseButton = 1;
        private const int keyStateRightMouseButton = 2;
        private const int keyStateShift = 4;
        private const int keyStateCtrl = 8;
        private const int keyStateMiddleMouseButton = 16;
        private const int keyStateAlt = 32;
        /// <summary>
        /// Ctrl plus Alt, 8 + 32; dataGridView_DragEnter tests it as one combined mask against the
        /// drag key state.
        /// </summary>
        private const int keyStateCtrlAlt = 40;

        /// <summary>
        /// InitializeComponent has to run first, because every grid column and menu item touched
        /// below is created there.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
            // Split is given Hidden mapping here, and SaveFile sets the same mapping again before
            // writing.
            freqMem.SplitColumn.ColumnMapping = MappingType.Hidden;

            // Header border style depends on the system message font, see
            // ProperGridColumnHeadersBorderStyle.
            dataGridView.ColumnHeadersBorderStyle = ProperGridColumnHeadersBorderStyle;

            // Both mode combo columns share one list of display names; a bound value that is not
            // among a combo column's items makes the grid raise DataError.
            gridColumnModeA.Items.AddRange(K3MEDataSet.FrequencyMemoryRow.modeDisplayNames);
            gridColumnModeB.Items.AddRange(K3MEDataSet.FrequencyMemoryRow.modeDisplayNames);
            gridColumnDataMode.Items.AddRange(K3MEDataSet.FrequencyMemoryRow.dataModeNames);

            // Offsets and PL tones are filled as formatted strings, the same form the cells are
            // compared with.
            PopulateRepeaterOffsets();
            PopulatePLTones();

            // These three columns start hidden; ShowHideDataModeGridColumn,
            // ShowHideRepeaterGridColumns and dataGridView_CellValidated reveal them when a row
            // uses a DATA or FM mode.
            gridColumnDataMode.Visible = false;
            gridColumnRepeaterOffset.Visible = false;
            gridColumnPLTone.Visible = false;

            // Settings are read in the constructor, so the view and trace menu check marks match
            // the saved options before the form is shown.
            ReadMySettingDefaults();

            this.Text = AboutBox.AssemblyTitle;
        }

        /// <summary>
        /// Builds the 180 IDs the radio memories use: 0 to 99 general, 100 to 143 normal quick, 164
        /// to 199 transverter quick, with 144 to 163 skipped. The loops already add in ascending
        /// order, so the list comes back sorted.
        /// </summary>
        private static short[] AllMemoryIDs
        {
            get
            {
                List<short> IDs = new List<short>(180);
                for (short i = 0; i < 100; ++i)
                {
                    IDs.Add(i);
                }
                for (short i = 100; i < 144; ++i)
                {
                    IDs.Add(i);
                }
                for (short i = 164; i < 200; ++i)
                {
                    IDs.Add(i);
                }
                IDs.Sort();
                return IDs.ToArray();
            }
        }

        /// <summary>
        /// A null, empty or shorter than 15 character reply counts as not KX3; otherwise the
        /// characters at index 13 and 14 must be "02".
        /// </summary>
        public bool IsKX3
        {
            get
            {
                if (String.IsNullOrEmpty(OptionModuleResponse))
                {
                    return false;
                }
                if (OptionModuleResponse.Length < 15)
                {
                    return false;
                }
                return (OptionModuleResponse.Substring(13, 2).Equals("02"));
            }
        }

        internal List<BandMemory> BandMemories
        {
            get { return bandMemories; }
            set { bandMemories = value; }
        }

        internal K3MEDataSet K3MEDataSet
        {
            get { return k3MEDataSet; }
        }

        internal string OptionModuleResponse
        {
            get { return optionModuleResponse; }
            set { optionModuleResponse = value; }
        }

        internal int RS232Speed
        {
            get { return rs232Speed; }
            set { rs232Speed = value; }
        }

        internal List<BandMemory> TransverterBandMemories
        {
            get { return transverterBandMemories; }
            set { transverterBandMemories = value; }
        }

        internal List<Transverter> Transverters
        {
            get { return transverters; }
            set { transverters = value; }
        }

        private Band.BandID BandIDFromDataRow(K3MEDataSet.FrequencyMemoryRow dataRow)
        {
            // The band comes from VFO A alone; an empty VFO A leads to MaxValue, which callers
            // treat as no band.
            return BandIDFromDecimalFreq(dataRow.GetVfoA());
        }

        private Band.BandID BandIDFromDecimalFreq(decimal decFreq)
        {
            Band.BandID bandID = Band.BandID.MaxValue;
            // Zero stands for no frequency and yields MaxValue without building a VfoLong.
            if (!decFreq.Equals(0.0M))
            {
                VfoLong vf = new VfoLong(decFreq);
                bandID = BandIDFromVfoLong(vf);
            }
            return bandID;
        }

        private Band.BandID BandIDFromVfoLong(VfoLong vfoLong)
        {
            Band.BandID bandID = Band.BandID.MaxValue;
            if (!vfoLong.IsEmpty)
            {
                // Transverter bands take precedence: only when no switched-on transverter claims
                // the frequency is the radio's own band table consulted, through VfoBandID with
                // the KX3 flag.
                if (vfoLong.IsPotentialXvtrFreq)
                {
                    Band.BandID id = XvtrBandCheck(vfoLong);
                    if (id != Band.BandID.MaxValue)
                    {
                        bandID = id;
                    }
                }
                if (bandID == Band.BandID.MaxValue)
                {
                    bandID = vfoLong.Vfo.VfoBandID(IsKX3);
                }
            }
            return bandID;
        }

        /// <summary>
        /// Returns No without asking when every row is Unchanged, so callers carry on as if the
        /// user had declined to save; otherwise returns the user's Yes, No or Cancel.
        /// </summary>
        private DialogResult CheckDataDirty()
        {
            if (!IsDataTableDirty())
            {
                return DialogResult.No;
            }
            return MessageBox.Show(this, "Do you want to save changes?", "Unsaved grid changes",
                                   MessageBoxButtons.YesNoCancel,
                                   MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Asks about unsaved data; Yes leads to the save dialog, as on closing. False when the
        /// user cancels either.
        /// </summary>
        private bool SaveChangesOrDiscard()
        {
            DialogResult result = CheckDataDirty();
            if (result == DialogResult.Yes)
            {
                result = ShowSaveFileDialog();
            }
            // The writing itself happens in saveFileDialog_FileOk, so an OK result means the write
            // was already attempted and any error shown.
            return result != DialogResult.Cancel;
        }

        /// <summary>
        /// Brings freshly read file data into the shape the grid expects: each row first gets its
        /// derived display columns, rows outside the three memory ranges are removed, in-range rows
        /// whose VFO A text does not parse are blanked, and every missing radio ID gets an empty
        /// row.
        /// </summary>
        private void CleanseDataSet()
        {
            K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;

            // before anything else, save a list of IDs
            List<short> ids = new List<short>(freqMem.Rows.Count);
            // IDs are collected first because the second loop may remove rows, which would disturb
            // enumeration of Rows.
            foreach (K3MEDataSet.FrequencyMemoryRow fmr in freqMem.Rows)
            {
                ids.Add(fmr.ID);
                fmr.FillDerivedColumns();
            }

            // since we might remove rows while iterating, use the list
            foreach (short id in ids)
            {
                K3MEDataSet.FrequencyMemoryRow freqMemRow = freqMem.FindByID(id);
                if (freqMemRow != null)
                {
                    if (IsGeneralPurposeMemory(id) || IsNormalQuickMemory(id) || IsTransverterQuickMemory(id))
                    {
                        // An in-range row whose VFO A text fails Vfo.IsValidVfoParse keeps its ID
                        // but loses every other value.
                        if (!Vfo.IsValidVfoParse(freqMemRow["VfoA"].ToString()))
                        {
                            ClearDataRow(freqMemRow);
                        }
                    }
                    else
                    {
                        // Example: a row with ID 150, inside the 144 to 163 gap, or ID 200 is
                        // removed here.
                        freqMem.RemoveFrequencyMemoryRow(freqMemRow);
                    }
                }
            }

            // Scans 0 to 255 although only IDs up to 199 pass the range tests, so exactly the 180
            // radio IDs end up present.
            for (short id = 0; id < 256; ++id)
            {
                if (IsGeneralPurposeMemory(id) || IsNormalQuickMemory(id) || IsTransverterQuickMemory(id))
                {
                    if (freqMem.FindByID(id) == null)
                    {
                        CreateEmptyDataRow(id);
                    }
                }
            }
        }

        /// <summary>
        /// An ID with no row is ignored.
        /// </summary>
        internal void ClearDataRow(short memoryID)
        {
            K3MEDataSet.FrequencyMemoryRow freqMemRow = K3MEDataSet.FrequencyMemory.FindByID(memoryID);
            if (freqMemRow != null)
            {
                ClearDataRow(freqMemRow);
            }
        }

        /// <summary>
        /// Resets a row in place: values from a new detached row, which carry the column defaults,
        /// are copied over every column except ID. The row keeps its key and grid position, and the
        /// change counts as unsaved in IsDataTableDirty.
        /// </summary>
        internal void ClearDataRow(K3MEDataSet.FrequencyMemoryRow dataRow)
        {
            if (dataRow != null)
            {
                K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
                K3MEDataSet.FrequencyMemoryRow newDataRow = freqMem.NewFrequencyMemoryRow();

                foreach (DataColumn dataCol in freqMem.Columns)
                {
                    if (!dataCol.ColumnName.Equals(dataRowColumnNameID))
                    {
                        dataRow[dataCol.ColumnName] = newDataRow[dataCol.ColumnName];
                    }
                }
            }
        }

        private void CompleteEdits()
        {
            // A cell still being edited is committed to its row, and the row to the table.
            dataGridView.EndEdit();
            bindingSource.EndEdit();
        }

        /// <summary>
        /// Turns a radio VFO reading into the RF frequency in MHz. On a switched-on transverter
        /// band the MHz digits and the hundreds part are rebuilt as f = 100·MHz100 + transverter
        /// MHz − IF band MHz + VFO MHz. Example with MHz100 1, MHz 44 and an IF band of 28 MHz: a
        /// VFO at 2 MHz gives 100 + 44 − 28 + 2 = 118, so vfo.MHz becomes 18 and mHz10 becomes 1,
        /// that is 118 MHz plus the lower digits.
        /// </summary>
        internal decimal ConvertIFtoRF(Vfo vfo, Band.BandID bandID)
        {
            // No band, an empty VFO or the minimum VFO value all give 0, the value treated
            // elsewhere as no frequency.
            if (bandID == Band.BandID.MaxValue || vfo.IsEmpty || vfo.IsMinValue)
            {
                return 0.0M;
            }
            byte mHz10 = 0;
            if (Band.IsTransverterBand(bandID))
            {
                // XV1 to XV9 map to list index 0 to 8; an index past the list or a switched-off
                // transverter leaves the VFO unshifted with a hundreds digit of 0.
                int xx = (byte)(bandID - Band.BandID.XV1);
                if (xx < Transverters.Count)
                {
                    Transverter xvtr = Transverters[xx];
                    if (xvtr.IsOn)
                    {
                        uint f = (100U * xvtr.MHz100);
                        uint res = f + xvtr.MHz - Band.BandToMHz(xvtr.IFBand);
                        f = res + vfo.MHz;
                        vfo.MHz = Convert.ToByte(f % 100);
                        mHz10 = Convert.ToByte(f / 100);
                    }
                }
            }
            VfoLong vfoLong = new VfoLong(mHz10, vfo);
            return vfoLong.DecimalMegaHertz;
        }

        /// <summary>
        /// Reverse direction of ConvertIFtoRF for the MHz digits: f works out to VFO MHz −
        /// transverter MHz + IF band MHz. Example with MHz100 1, MHz 44 and IF band 28: an RF
        /// reading of 146 MHz (VFO MHz 46) gives 100 + 46 − 116 = 30, so the radio is set to 30
        /// MHz. Only the Vfo part of vfoLong is returned.
        /// </summary>
        internal Vfo ConvertRFtoIF(VfoLong vfoLong, Band.BandID bandID)
        {
            if (bandID == Band.BandID.MaxValue || vfoLong.Vfo.IsEmpty || vfoLong.Vfo.IsMinValue)
            {
                return Vfo.Empty;
            }
            Vfo vfo = vfoLong.Vfo;
            if (Band.IsTransverterBand(bandID))
            {
                int xx = (byte)(bandID - Band.BandID.XV1);
                if (xx < Transverters.Count)
                {
                    Transverter xvtr = Transverters[xx];
                    if (xvtr.IsOn)
                    {
                        uint f = (100U * xvtr.MHz100);
                        uint res = f + xvtr.MHz - Band.BandToMHz(xvtr.IFBand);
                        f = f + vfo.MHz - res;
                        vfo.MHz = Convert.ToByte(f % 100);
                    }
                }
            }
            return vfo;
        }

        /// <summary>
        /// List change events are suppressed during the 180 inserts, and one ResetBindings
        /// afterwards refreshes the grid in a single pass.
        /// </summary>
        private void CreateBlankDataTable()
        {
            bindingSource.RaiseListChangedEvents = false;

            K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
            // Clear empties the table before the rows are rebuilt, so no earlier row survives.
            freqMem.Clear();

            for (short i = 0; i < 100; ++i)
            {
                CreateEmptyDataRow(i);
            }
            for (short i = 100; i < 144; ++i)
            {
                CreateEmptyDataRow(i);
            }
            for (short i = 164; i < 200; ++i)
            {
                CreateEmptyDataRow(i);
            }
            // Accepting makes the new rows Unchanged, so a blank table is not reported as unsaved
            // by IsDataTableDirty.
            freqMem.AcceptChanges();

            bindingSource.RaiseListChangedEvents = true;
            bindingSource.ResetBindings(false);
        }

        private void CreateEmptyDataRow(short memoryID)
        {
            K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
            K3MEDataSet.FrequencyMemoryRow newDataRow = freqMem.NewFrequencyMemoryRow();
            newDataRow.ID = memoryID;
            freqMem.AddFrequencyMemoryRow(newDataRow);
        }

        /// <summary>
        /// QSY command text for the row's memory, for example ID 7 gives "MC007;FA;"; the
        /// three-digit padding covers IDs up to 199.
        /// </summary>
        private string CreateQsyCommands(DataGridViewRow gridRow)
        {
            short memoryID = MemoryIDFromGridRow(gridRow);
            return string.Format(CultureInfo.InvariantCulture, "MC{0:D3};FA;", memoryID);
        }

        /// <summary>
        /// Display text for a memory ID. Normal quick memories: 105 has offset 5, band "80" (5 / 4
        /// = 1) and slot "M2" (5 % 4 = 1), giving "80 M2". Transverter quick memories: 170 has
        /// offset 6, giving "XV2 M3".
        /// </summary>
        internal static string FormDisplayID(short memoryID)
        {
            if (IsNormalQuickMemory(memoryID))
            {
                short suffixID = (short)(memoryID - 100);
                return normalBandNames[suffixID / 4] + ' ' + quickMemoryNames[suffixID % 4];
            }
            if (IsTransverterQuickMemory(memoryID))
            {
                short offsetID = (short)(memoryID - 164);
                return transverterBandNames[offsetID / 4] + ' ' + quickMemoryNames[offsetID % 4];
            }
            // General memories show two digits, 7 giving "07"; IDs outside every range get a
            // question mark, 150 giving "150?".
            string formatSpecifier = IsGeneralPurposeMemory(memoryID) ? "{0:D2}" : "{0}?";
            return string.Format(CultureInfo.InvariantCulture, formatSpecifier, memoryID);
        }

        /// <summary>
        /// A frequency belongs to transverter ixXvtr when that transverter is on, the
        /// hundreds-of-MHz digit matches and the MHz digit lies within 3 of the transverter's MHz.
        /// Example: a transverter at 144 (MHz100 1, MHz 44) accepts 141 to 147 MHz and rejects 148,
        /// where delta is 4. A K144XV on a KX3 widens the window to 24.
        /// </summary>
        private bool InTransverterBand(int ixXvtr, VfoLong vfoLong)
        {
            // Index 9 and above cannot be one of XV1 to XV9.
            if (ixXvtr >= 9)
            {
                return false;
            }
            if (transverters == null)
            {
                return false;
            }
            Transverter xvtr = transverters[ixXvtr];
            if (!xvtr.IsOn)
            {
                return false;
            }
            if (xvtr.MHz100 != vfoLong.MHz100)
            {
                return false;
            }
            int delta = vfoLong.Vfo.MHz - xvtr.MHz;
            if (delta < 0)
            {
                delta = -delta;
            }
            if (delta < 4)
            {
                return true;
            }
            return (xvtr.IsK144XV && IsKX3 && delta < 25);
        }

        /// <summary>
        /// Any row that is Added, Modified or Deleted counts. Since the blank table, file open and
        /// file save all call AcceptChanges, this reports changes made after the last of those.
        /// </summary>
        private bool IsDataTableDirty()
        {
            K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
            foreach (DataRow fmr in freqMem.Rows)
            {
                if (fmr.RowState != DataRowState.Unchanged)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// General purpose memories, IDs 0 to 99.
        /// </summary>
        private static bool IsGeneralPurposeMemory(short memoryID)
        {
            return (memoryID >= 0 && memoryID <= 99);
        }

        /// <summary>
        /// Normal quick memories, 11 bands of 4 slots, IDs 100 to 143.
        /// </summary>
        private static bool IsNormalQuickMemory(short memoryID)
        {
            return (memoryID >= 100 && memoryID <= 143);
        }

        /// <summary>
        /// Transverter quick memories, 9 bands of 4 slots, IDs 164 to 199.
        /// </summary>
        private static bool IsTransverterQuickMemory(short memoryID)
        {
            return (memoryID >= 164 && memoryID <= 199);
        }

        /// <summary>
        /// An empty frequency is always allowed so a cell can be cleared. General memories take any
        /// valid RF frequency; normal quick memories must lie in their own band, ID 107 being band
        /// index 1 from (107 − 100) / 4. Transverter quick memories are accepted when no
        /// configuration is known, rejected when their transverter is off, and otherwise need
        /// XvtrBandCheck to name the same XV band.
        /// </summary>
        internal bool IsValidFreqForMemory(VfoLong vfoLong, short memoryID)
        {
            if (vfoLong.IsEmpty)
            {
                return true;
            }
            if (IsGeneralPurposeMemory(memoryID))
            {
                return IsValidRFFrequency(vfoLong);
            }
            if (IsNormalQuickMemory(memoryID))
            {
                Band.BandID bandID = (Band.BandID)((memoryID - 100) / 4);
                return (vfoLong.Vfo.VfoBandID(IsKX3) == bandID);
            }
            if (IsTransverterQuickMemory(memoryID))
            {
                int xx = (memoryID - 164) / 4;
                Band.BandID bandID = (Band.BandID)((int)Band.BandID.XV1 + xx);
                if (transverters == null)
                {
                    return true;
                }
                if (!Transverters[xx].IsOn)
                {
                    return false;
                }
                return (XvtrBandCheck(vfoLong) == bandID);
            }
            return false;
        }

        /// <summary>
        /// Same range rule applied to an already known band, with no configuration checks; PasteTSV
        /// uses it after deriving the band from VFO A.
        /// </summary>
        internal static  bool IsValidFreqForMemory(Band.BandID bandID, short memoryID)
        {
            if (IsGeneralPurposeMemory(memoryID))
            {
                return true;
            }
            if (IsNormalQuickMemory(memoryID))
            {
                return (bandID == (Band.BandID)((memoryID - 100) / 4));
            }
            if (IsTransverterQuickMemory(memoryID))
            {
                int xx = (memoryID - 164) / 4;
                Band.BandID xid = (Band.BandID)((int)Band.BandID.XV1 + xx);
                return (bandID == xid);
            }
            return false;
        }

        /// <summary>
        /// With MHz100 and MHz both 0, a KHz10 value below 10 is rejected, and a MHz100 above 250
        /// is rejected. Without transverter configuration, anything else passes. With
        /// configuration, a frequency claimed by a transverter passes, and otherwise only
        /// frequencies below 100 MHz with a MHz digit of 54 or less pass, so 144 MHz with no
        /// transverter covering it is rejected.
        /// </summary>
        public bool IsValidRFFrequency(VfoLong vfoLong)
        {
            if (vfoLong.IsEmpty)
            {
                return true;
            }
            if (vfoLong.MHz100 == 0 && vfoLong.Vfo.MHz == 0 && (vfoLong.Vfo.KHz10 < 10))
            {
                return false;
            }
            if (vfoLong.MHz100 > 250)
            {
                return false;
            }
            if (Transverters == null)
            {
                return true;
            }
            if (vfoLong.IsPotentialXvtrFreq && XvtrBandCheck(vfoLong) != Band.BandID.MaxValue)
            {
                return true;
            }
            if (vfoLong.MHz100 == 0)
            {
                return vfoLong.Vfo.MHz <= 54;
            }
            return false;
        }

        /// <summary>
        /// Window placement is saved first and is kept even if closing is then cancelled.
        /// RestoreBounds is stored when maximized or minimized, so the next start gets the normal
        /// size and place.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Form1WindowState = WindowState;
            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.Form1Size = Size;
                Properties.Settings.Default.Form1Location = Location;
            }
            else
            {
                Properties.Settings.Default.Form1Size = RestoreBounds.Size;
                Properties.Settings.Default.Form1Location = RestoreBounds.Location;
            }
            Properties.Settings.Default.Save();

            // No closes at once. Yes opens the save dialog, whose FileOk handler writes the file;
            // Cancel here or in that dialog keeps the form open.
            DialogResult result = CheckDataDirty();
            if (result == DialogResult.No)
            {
                e.Cancel = false;
                return;
            }
            if (result == DialogResult.Yes)
            {
                result = ShowSaveFileDialog();
            }
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A NullReferenceException from missing settings leaves the designer size and position in
        /// place.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            try
            {
                Size = Properties.Settings.Default.Form1Size;
                Location = Properties.Settings.Default.Form1Location;
                WindowState = Properties.Settings.Default.Form1WindowState;
            }
            catch (NullReferenceException)
            {
                // ignore
            }

            // The blank table is built before the filter is applied, so unless unused memories are
            // shown the 180 empty rows are hidden at start.
            PopulateSerialPortNames();
            CreateBlankDataTable();
            SetBindingSourceFilter();
        }

        private void PopulatePLTones()
        {
            // Items hold the text FormatPLTone produces, one per entry in MiscBandMemory.PLTones.
            List<string> plTones = new List<string>(MiscBandMemory.PLTones.Length);
            foreach (decimal pltd in MiscBandMemory.PLTones)
            {
                plTones.Add(MiscBandMemory.FormatPLTone(pltd));
            }
            gridColumnPLTone.Items.Clear();
            gridColumnPLTone.Items.AddRange(plTones.ToArray());
        }

        private void PopulateRepeaterOffsets()
        {
            gridColumnRepeaterOffset.Items.Clear();
            gridColumnRepeaterOffset.Items.AddRange(RepeaterOffsets(repeaterOffsets));
        }

        /// <summary>
        /// Called again on every click of the port combo, so ports attached after start appear. The
        /// saved name is matched case-insensitively; failing that the first port is chosen, and the
        /// choice, or an empty string when there are no ports, is written back to the setting.
        /// </summary>
        private void PopulateSerialPortNames()
        {
            portToolStripComboBox.Items.Clear();
            portToolStripComboBox.Items.AddRange(SerialPort.GetPortNames());
            portToolStripComboBox.SelectedIndex = -1;
            // see if there's a previous name
            string previousPortName = Properties.Settings.Default.portName;
            if (!string.IsNullOrEmpty(previousPortName))
            {
                foreach (object o in portToolStripComboBox.Items)
                {
                    if (string.Equals(previousPortName, o.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        portToolStripComboBox.SelectedItem = o;
                        break;
                    }
                }
            }
            // if there are ports and nothing has been selected, select the first one in the list
            if (portToolStripComboBox.SelectedIndex < 0 && portToolStripComboBox.Items.Count > 0)
            {
                portToolStripComboBox.SelectedIndex = 0;
            }
            Properties.Settings.Default.portName = portToolStripComboBox.SelectedItem == null ? String.Empty : portToolStripComboBox.SelectedItem.ToString();
        }

        /// <summary>
        /// Pending cell edits are committed first so the read starts from the grid's current
        /// values. Transverters is captured before the dialog: if it was null and the read filled
        /// it, ValidateTransverterMemories rechecks every row. Column visibility, the offset list
        /// and the filter are refreshed even when no ID was read.
        /// </summary>
        private void ReadMemoryIDs(short[] memoryIDs)
        {
            CompleteEdits();
            if (memoryIDs.Length > 0)
            {
                List<Transverter> lbe = Transverters;
                ReadMemoryIDs2(memoryIDs);
                ValidateTransverterMemories(lbe);
            }
            ShowHideDataModeGridColumn();
            ShowHideRepeaterGridColumns();
            UpdateRepeaterOffsetItems();
            UpdateUnusedMemories();
        }

        private void ReadMemoryIDs2(short[] memoryIDs)
        {
            // Wait cursor is shown for the whole modal dialog and turned off after it closes; the
            // dialog receives this form and the ID list, and an empty list still opens it, which
            // RefreshConfigClick relies on.
            Application.UseWaitCursor = true;
            using (ReadWriteDialog fmr = new ReadWriteDialog(this, ReadWriteDialog.Function.Read, memoryIDs))
            {
                fmr.ShowDialog();
            }
            Application.UseWaitCursor = false;
        }

        private void ReadMySettingDefaults()
        {
            try
            {
                // When UpgradeSettings is set, ApplicationSettingsBase.Upgrade runs once and the
                // flag is cleared, so later starts skip it; a NullReferenceException sets the flag
                // instead.
                if (Properties.Settings.Default.UpgradeSettings)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpgradeSettings = false;
                }
            }
            catch (NullReferenceException)
            {
                Properties.Settings.Default.UpgradeSettings = true;
            }
            // Each following block reads one setting; a NullReferenceException while reading
            // resets that setting to its default and, where there is one, clears the matching menu
            // check mark.
            try
            {
                string portName = Properties.Settings.Default.portName;
            }
            catch (NullReferenceException)
            {
                Properties.Settings.Default.portName = String.Empty;
            }
            try
            {
                string fileFolder = Properties.Settings.Default.FileFolder;
            }
            catch (NullReferenceException)
            {
                Properties.Settings.Default.FileFolder = String.Empty;
            }
            try
            {
                traceToolStripMenuItem.Checked = Properties.Settings.Default.trace;
            }
            catch (NullReferenceException)
            {
                Properties.Settings.Default.trace = false;
                traceToolStripMenuItem.Checked = false;
            }
            try
            {
                quickMemoriesToolStripMenuItem.Checked = Properties.Settings.Default.viewQuickMemories;
            }
            catch (NullReferenceException)
            {
                Properties.Settings.Default.viewQuickMemories = false;
                quickMemoriesToolStripMenuItem.Checked = false;
            }
            try
            {
                unusedMemoriesToolStripMenuItem.Checked = Properties.Settings.Default.viewUnusedMemories;
            }
            catch (NullReferenceException)
            {
                Properties.Settings.Default.viewUnusedMemories = false;
                unusedMemoriesToolStripMenuItem.Checked = false;
            }
        }

        /// <summary>
        /// Sorted ascending before formatting, so the dropdown runs from the largest negative
        /// offset, -5.0, up to +5.0.
        /// </summary>
        private string[] RepeaterOffsets(IEnumerable<decimal> decList)
        {
            List<decimal> decimals = new List<decimal>(decList);
            decimals.Sort();
            List<string> strings = new List<string>(decimals.Count);
            foreach (decimal dec in decimals)
            {
                strings.Add(MiscBandMemory.FormatRepeaterOffset(dec));
            }
            return strings.ToArray();
        }

        /// <summary>
        /// Same sequence as ReadMemoryIDs but with the Write function: edits are committed first,
        /// the dialog is skipped for an empty list, and rows are revalidated if the transverter
        /// configuration appeared during the run. Columns and filter are not refreshed afterwards.
        /// </summary>
        private void SendMemoryIDs(short[] selectedMemoryIDs)
        {
            CompleteEdits();
            if (selectedMemoryIDs.Length > 0)
            {
                List<Transverter> lbe = Transverters;
                Application.UseWaitCursor = true;
                using (ReadWriteDialog fmr = new ReadWriteDialog(this, ReadWriteDialog.Function.Write, selectedMemoryIDs))
                {
                    fmr.ShowDialog();
                }
                Application.UseWaitCursor = false;
                ValidateTransverterMemories(lbe);
            }
        }

        /// <summary>
        /// Builds the row filter from two view settings. Quick memories hidden and unused hidden
        /// gives "ID &gt;= 0 AND ID &lt;= 99 AND VfoA IS NOT NULL"; quick memories shown and unused
        /// hidden gives "VfoA IS NOT NULL".
        /// </summary>
        private void SetBindingSourceFilter()
        {
            string filterExpr = null;
            if (Properties.Settings.Default.viewQuickMemories == false)
            {
                filterExpr = string.Concat(dataRowColumnNameID, " >= ", 0, " AND ",
                                           dataRowColumnNameID, " <= ", 99);
                if (!Properties.Settings.Default.viewUnusedMemories)
                {
                    filterExpr += " AND VfoA IS NOT NULL";
                }
            }
            else// quick memories are shown
            {
                if (!Properties.Settings.Default.viewUnusedMemories)
                {
                    filterExpr = "VfoA IS NOT NULL";
                }
            }
            // A null filter, quick and unused memories both shown, displays every row.
            bindingSource.Filter = filterExpr;
        }

        private void TryQsy(string qsyCommands)
        {
            // An empty command string opens no dialog.
            if (!String.IsNullOrEmpty(qsyCommands))
            {
                Application.UseWaitCursor = true;
                using (ReadWriteDialog fmr = new ReadWriteDialog(this, ReadWriteDialog.Function.QSY, qsyCommands))
                {
                    fmr.ShowDialog();
                }
                Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Title shows only the file name part of openedFileName, or just the assembly title when
        /// there is none.
        /// </summary>
        private void UpdateTitleBar()
        {
            if (String.IsNullOrEmpty(openedFileName))
            {
                Text = AboutBox.AssemblyTitle;
            }
            else
            {
                Text = AboutBox.AssemblyTitle + " - " + Path.GetFileName(openedFileName);
            }
        }

        private void UpdateUnusedMemories()
        {
            // The QSY mark is cleared before filtering because it is tracked by row index, which a
            // new filter can shift.
            UncheckQsy();
            bool unused = Properties.Settings.Default.viewUnusedMemories;
            unusedMemoriesToolStripMenuItem.Checked = unused;
            // The button text names the action a click would take: "Hide Unused" while unused
            // memories are shown.
            unusedMemoriesToolStripButton.Text = unused ? "Hide Unused" : "Show Unused";
            SetBindingSourceFilter();
        }

        /// <summary>
        /// Checks every grid row, so rows hidden by the filter are not examined.
        /// </summary>
        private void ValidateTransverterMemories()
        {
            foreach (DataGridViewRow gr in dataGridView.Rows)
            {
                ValidateTransverterMemory(gr);
            }
        }

        /// <summary>
        /// Runs only when the configuration was null before the radio operation and is set
        /// afterwards, so rows are rechecked when transverter settings first become known.
        /// </summary>
        private void ValidateTransverterMemories(List<Transverter> transvertersBefore)
        {
            if (transvertersBefore != null)
            {
                return;
            }
            if (transverters == null)
            {
                return;
            }
            ValidateTransverterMemories();
        }

        /// <summary>
        /// VFO A is checked before VFO B from each cell's formatted text; the first failure sets
        /// the row's error text and returns, and a row passing both has its error cleared.
        /// </summary>
        private void ValidateTransverterMemory(DataGridViewRow gridRow)
        {
            short memoryID = MemoryIDFromGridRow(gridRow);
            VfoLong vf = new VfoLong(gridRow.Cells[gridColumnVfoA.Index].FormattedValue as string);
            if (!IsValidFreqForMemory(vf, memoryID))
            {
                gridRow.ErrorText = "Invalid VFO A Frequency";
                return;
            }
            vf = new VfoLong(gridRow.Cells[gridColumnVfoB.Index].FormattedValue as string);
            if (!IsValidFreqForMemory(vf, memoryID))
            {
                gridRow.ErrorText = "Invalid VFO B Frequency";
                return;
            }
            gridRow.ErrorText = null;
        }

        /// <summary>
        /// The first switched-on transverter whose band contains the frequency wins, and list index
        /// bix maps to XV1 + bix; MaxValue when none matches or no configuration is known.
        /// </summary>
        internal Band.BandID XvtrBandCheck(VfoLong vfoLong)
        {
            if (transverters != null)
            {
                for (byte bix = 0; bix < transverters.Count; ++bix)
                {
                    if (transverters[bix].IsOn && InTransverterBand(bix, vfoLong))
                    {
                        return Band.BandID.XV1 + bix;
                    }
                }
            }
            return Band.BandID.MaxValue;
        }
    }
    #region Clip Board Related Methods

    partial class Form1
    {
        /// <summary>
        /// Tab-separated text, one record per line, fields in the order of the indexes below;
        /// CreateTSVLabel and CreateTSVDetail write them and PasteTSV reads them by the same
        /// indexes.
        /// </summary>
        private const char clipboardSeparator = '\t';
        private const int clipboardColumnID = 0;
        private const int clipboardColumnLabel = 1;
        private const int clipboardColumnDescription = 2;
        private const int clipboardColumnVfoA = 3;
        private const int clipboardColumnModeA = 4;
        private const int clipboardColumnVfoB = 5;
        private const int clipboardColumnModeB = 6;
        private const int clipboardColumnRepeaterOffset = 7;
        private const int clipboardColumnPLTone = 8;
        private const int clipboardColumnFlags0 = 9;
        private const int clipboardColumnFlags1 = 10;
        private const int clipboardColumnFlags2 = 11;
        private const int clipboardColumnFlags3 = 12;
        /// <summary>
        /// Highest index is 13, so a full record has ClipboardColumnCount, 14, fields.
        /// </summary>
        private const int clipboardColumnFlags4 = 13;

        /// <summary>
        /// SelectedMemoryIDs may select the current row as a side effect; the clipboard is left
        /// untouched only when there is no current row either.
        /// </summary>
        private void CopyToClipboard()
        {
            short[] selectedMemoryIDs = SelectedMemoryIDs;
            if (selectedMemoryIDs.Length > 0)
            {
                Clipboard.SetText(CreateTSV(selectedMemoryIDs));
            }
        }

        /// <summary>
        /// Header line first, then one line per ID in the order SelectedMemoryIDs returns, which is
        /// grid order.
        /// </summary>
        private string CreateTSV(short[] selectedMemoryIDs)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(CreateTSVLabel());
            foreach (short memoryID in selectedMemoryIDs)
            {
                sb.Append(CreateTSVDetail(memoryID));
            }
            return sb.ToString();
        }

        /// <summary>
        /// A memory with no VFO A yields just a line break, which PasteTSV drops as an empty line;
        /// an ID with no table row yields nothing.
        /// </summary>
        private string CreateTSVDetail(short memoryID)
        {
            StringBuilder sb = new StringBuilder();
            K3MEDataSet.FrequencyMemoryRow freqMem = K3MEDataSet.FrequencyMemory.FindByID(memoryID);
            if (freqMem != null)
            {
                if (!freqMem.IsVfoANull())
                {
                    sb.Append(freqMem.ID);
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetLabel());
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetDescription());
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetVfoA());
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetModeA());
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetVfoB());
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetModeB());
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetRepeaterOffset());
                    sb.Append(clipboardSeparator);
                    sb.Append(freqMem.GetPLTone());
                    sb.Append(clipboardSeparator);
                    // Flags are written as plain byte numbers, which PasteTSV turns back into flag
                    // values with byte.TryParse.
                    sb.Append((byte)freqMem.GetFlags0());
                    sb.Append(clipboardSeparator);
                    sb.Append((byte)freqMem.GetFlags1());
                    sb.Append(clipboardSeparator);
                    sb.Append((byte)freqMem.GetFlags2());
                    sb.Append(clipboardSeparator);
                    sb.Append((byte)freqMem.GetFlags3());
                    sb.Append(clipboardSeparator);
                    sb.Append((byte)freqMem.GetFlags4());
                }
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Header names come from the table's columns; PasteTSV recognizes the header by its first
        /// field equalling the ID column name.
        /// </summary>
        private string CreateTSVLabel()
        {
            K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
            StringBuilder sb = new StringBuilder();
            sb.Append(freqMem.IDColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.LabelColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.DescriptionColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.VfoAColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.ModeAColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.VfoBColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.ModeBColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.RepeaterOffsetColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.PLToneColumn.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.Flags0Column.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.Flags1Column.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.Flags2Column.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.Flags3Column.ColumnName);
            sb.Append(clipboardSeparator);
            sb.Append(freqMem.Flags4Column.ColumnName);
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Shared by clipboard paste and drag and drop; the Text format is taken, and a missing one
        /// gives null, which PasteTSV ignores.
        /// </summary>
        private void PasteFromClipboard(IDataObject dataObject)
        {
            PasteTSV(dataObject.GetData(DataFormats.Text) as string);
        }

        /// <summary>
        /// Pastes records into consecutive grid rows starting at the current cell's row, in the
        /// grid's current filtered and sorted order. The record's own ID is ignored: the target
        /// row's memory ID decides which table row is filled.
        /// </summary>
        private void PasteTSV(string clipboardText)
        {
            if (String.IsNullOrEmpty(clipboardText))
            {
                return;
            }
            if (dataGridView.CurrentCell == null)
            {
                return;
            }
            K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
            int maxColumnIndex = dataGridView.Columns.Count;
            // Splitting on both CR and LF with empty entries removed handles CRLF and LF line ends
            // alike and skips blank lines.
            string[] strRecords = clipboardText.Split(new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            int rowIndex = dataGridView.CurrentCell.RowIndex;
            // With the grid's 13 columns, 7 or more records switch off list change events until
            // the end, trading a refresh per row for one reset.
            if (strRecords.Length > (maxColumnIndex/2))
            {
                bindingSource.RaiseListChangedEvents = false;
            }
            for (int recordIndex = 0; recordIndex < strRecords.Length && rowIndex < dataGridView.Rows.Count; ++recordIndex)
            {
                string[] strFields = strRecords[recordIndex].Split(clipboardSeparator);
                // Only records with exactly 14 fields are used, and the header line is skipped by
                // its first field.
                if (strFields.Length == ClipboardColumnCount && strFields[clipboardColumnID] != freqMem.IDColumn.ColumnName)
                {
                    string label = null;
                    string description = null;
                    decimal vfoAFreq = 0;
                    decimal vfoBFreq = 0;
                    string modeA = null;
                    string modeB = null;
                    string repeaterOffset = null;
                    string plTone = null;
                    BandMemory.BDat0 flags0 = BandMemory.BDat0.None;
                    BandMemory.BDat1 flags1 = BandMemory.BDat1.None;
                    BandMemory.BDat2 flags2 = BandMemory.BDat2.None;
                    BandMemory.BDat3 flags3 = BandMemory.BDat3.None;
                    MiscBandMemory.BDat4 flags4 = MiscBandMemory.BDat4.None;
                    for (int fieldIndex = 0; fieldIndex < strFields.Length; ++fieldIndex)
                    {
                        // Empty fields keep the defaults set above: null text, zero frequency, no
                        // flags.
                        if (String.IsNullOrEmpty(strFields[fieldIndex]))
                        {
                            continue;
                        }
                        byte bt;
                        switch (fieldIndex)
                        {
                            case clipboardColumnID:
                                break;
                            case clipboardColumnLabel:
                                label = strFields[fieldIndex];
                                break;
                            case clipboardColumnDescription:
                                description = strFields[fieldIndex];
                                break;
                            case clipboardColumnVfoA:
                                Vfo.Parse(strFields[fieldIndex], out vfoAFreq);
                                break;
                            case clipboardColumnModeA:
                                modeA = strFields[fieldIndex];
                                break;
                            case clipboardColumnVfoB:
                                Vfo.Parse(strFields[fieldIndex], out vfoBFreq);
                                break;
                            case clipboardColumnModeB:
                                modeB = strFields[fieldIndex];
                                break;
                            case clipboardColumnRepeaterOffset:
                                repeaterOffset = strFields[fieldIndex];
                                break;
                            case clipboardColumnPLTone:
                                plTone = strFields[fieldIndex];
                                break;
                            case clipboardColumnFlags0:
                                if (byte.TryParse(strFields[fieldIndex], out bt))
                                {
                                    flags0 = (BandMemory.BDat0)bt;
                                }
                                break;
                            case clipboardColumnFlags1:
                                if (byte.TryParse(strFields[fieldIndex], out bt))
                                {
                                    flags1 = (BandMemory.BDat1)bt;
                                }
                                break;
                            case clipboardColumnFlags2:
                                if (byte.TryParse(strFields[fieldIndex], out bt))
                                {
                                    flags2 = (BandMemory.BDat2)bt;
                                }
                                break;
                            case clipboardColumnFlags3:
                                if (byte.TryParse(strFields[fieldIndex], out bt))
                                {
                                    flags3 = (BandMemory.BDat3)bt;
                                }
                                break;
                            case clipboardColumnFlags4:
                                if (byte.TryParse(strFields[fieldIndex], out bt))
                                {
                                    flags4 = (MiscBandMemory.BDat4)bt;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // A record without VFO A, or whose band does not suit the target memory, is
                    // skipped, and the same target row waits for the next record.
                    if (vfoAFreq != 0M)
                    {
                        Band.BandID bandID = BandIDFromDecimalFreq(vfoAFreq);
                        short memID = MemoryIDFromGridRow(dataGridView.Rows[rowIndex]);
                        if (Band.IsMaxValueBand(bandID) == false && IsValidFreqForMemory(bandID, memID))
                        {
                            K3MEDataSet.FrequencyMemoryRow fmr = freqMem.FindByID(memID);
                            Context.PopulateDataRow(fmr, label, description, vfoAFreq, vfoBFreq, modeA, modeB,
                                                    flags0,
                                                    flags1, flags2, flags3, flags4, plTone, repeaterOffset);
                            // Only a pasted record advances the target row, and the loop stops at
                            // the last grid row.
                            ++rowIndex;
                        }
                    }
                }
            }
            // Same threshold as above, so events are switched back on only if they were switched
            // off.
            if (strRecords.Length > (maxColumnIndex / 2))
            {
                bindingSource.RaiseListChangedEvents = true;
                bindingSource.ResetBindings(false);
            }
        }
    }

    #endregion Clip Board Related Methods

    #region Misc Methods

    partial class Form1
    {
        /// <summary>
        /// DBNull and non-string values both give null.
        /// </summary>
        private static string CellValue(DataGridViewCell cell)
        {
            if (cell != null)
            {
                if (DBNull.Value.Equals(cell.Value) == false)
                {
                    return cell.Value as string;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the decimal value back out of each combo item; an empty item counts as 0 and items
        /// that do not parse are dropped.
        /// </summary>
        private static decimal[] CurrentRepeaterOffsetComboBoxItems(DataGridViewComboBoxColumn gridColumn)
        {
            List<decimal> decimals = new List<decimal>(gridColumn.Items.Count);
            foreach (object item in gridColumn.Items)
            {
                string str = item as string;
                if (str != null)
                {
                    if (str.Length == 0)
                    {
                        decimals.Add(0.0M);
                    }
                    else
                    {
                        decimal dec;
                        if (MiscBandMemory.ParseRepeaterOffset(str, out dec))
                        {
                            decimals.Add(dec);
                        }
                    }
                }
            }
            return decimals.ToArray();
        }

        /// <summary>
        /// Header click on the display ID column sorts by the hidden numeric ID instead, because
        /// display text such as "80 M2" would not sort in memory order.
        /// </summary>
        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // handle click on column header for Sort with respect to DisplayID
            if (e.RowIndex == -1 && e.ColumnIndex == gridColumnDisplayID.Index)
            {
                dataGridView.Sort(gridColumnID, ListSortDirection.Ascending);
            }
            else if (e.RowIndex >= 0 && e.ColumnIndex == gridColumnQsy.Index)
            {
                // One QSY mark at a time: the previous row is cleared, this row set, the QSY
                // dialog run, and the row index stored for UncheckQsy.
                UncheckQsy();
                dataGridView[e.ColumnIndex, e.RowIndex].Value = true;
                TryQsy(CreateQsyCommands(dataGridView.Rows[e.RowIndex]));
                qsyCheckedGridRowID = e.RowIndex;
            }
        }

        /// <summary>
        /// Finishing an edit clears the row and cell error text that CellValidating may have set.
        /// </summary>
        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                dataGridView.Rows[e.RowIndex].ErrorText = null;
                if (e.ColumnIndex >= 0)
                {
                    dataGridView[e.ColumnIndex, e.RowIndex].ErrorText = null;
                }
            }
        }

        private void dataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Dragging starts only when AllowDrop is set; a left press in a cell records the start
            // point and listens for mouse moves until the button is released.
            if (dataGridView.AllowDrop)
            {
                if (e.Button == MouseButtons.Left && e.ColumnIndex >= 0)
                {
                    dragEnterPoint = new NativeMethods.POINT(e.X, e.Y);
                    dataGridView.MouseMove += dataGridView_MouseMove;
                }
            }
        }

        private void dataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridView.AllowDrop)
            {
                dataGridView.MouseMove -= dataGridView_MouseMove;
            }
        }

        /// <summary>
        /// QSY check box cells are painted as radio buttons, since only one row can carry the mark.
        /// The 14-pixel glyph is centred: a 40 by 24 cell places it 13 pixels in and 5 down.
        /// </summary>
        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex == gridColumnQsy.Index)
            {
                // support for customization of "checkbox"
                e.PaintBackground(e.ClipBounds, true);
                bool isChecked = false;
                if (e.Value is bool)
                {
                    isChecked = (bool) e.Value;
                }
                System.Windows.Forms.VisualStyles.RadioButtonState rs =
                    (isChecked ? System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal :
                     System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal);
                Point point = new Point(e.CellBounds.X + (e.CellBounds.Width - 14)/2,
                                        e.CellBounds.Y + (e.CellBounds.Height - 14)/2);
                RadioButtonRenderer.DrawRadioButton(e.Graphics, point, rs);
                // paint it, and don't go further
                e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Typed VFO text is replaced by VfoLong's own form before it reaches the row;
        /// ParsingApplied tells the grid to use that value without parsing it again. Text already
        /// in that form is left for normal parsing.
        /// </summary>
        private void dataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (IsVfoGridColumnIndex(e.ColumnIndex))
            {
                string str = e.Value as string;
                if (!String.IsNullOrEmpty(str))
                {
                    VfoLong vfoLong = new VfoLong(str);
                    string formattedValue = vfoLong.ToString();
                    if (!str.Equals(formattedValue))
                    {
                        e.Value = formattedValue;
                        e.ParsingApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reveals the offset and PL tone columns, or the data mode column, as soon as a mode cell
        /// in the row reads FM or DATA. Hiding them again is left to the ShowHide methods run on
        /// read, open and scroll.
        /// </summary>
        private void dataGridView_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            DataGridViewRow gridRow = dataGridView.Rows[e.RowIndex];
            if (gridRow == null)
            {
                return;
            }
            gridRow.ErrorText = null;

            if (e.ColumnIndex == gridColumnModeA.Index || e.ColumnIndex == gridColumnModeB.Index)
            {
                if (gridColumnPLTone.Visible == false && GridRowContainsModeFM(gridRow))
                {
                    gridColumnRepeaterOffset.Visible = true;
                    gridColumnPLTone.Visible = true;
                    dataGridView.Refresh();
                }
                if (gridColumnDataMode.Visible == false && GridRowContainsModeData(gridRow))
                {
                    gridColumnDataMode.Visible = true;
                    dataGridView.Refresh();
                }
            }
        }

        /// <summary>
        /// Validates VFO and repeater offset cells before their values are committed; other columns
        /// pass unchecked.
        /// </summary>
        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            if (IsVfoGridColumnIndex(e.ColumnIndex))
            {
                DataGridViewRow gridRow = dataGridView.Rows[e.RowIndex];
                if (gridRow == null)
                {
                    return;
                }
                DataGridViewCell freqCell = gridRow.Cells[e.ColumnIndex];
                if (freqCell == null)
                {
                    return;
                }
                // Empty text is allowed and clears the cell's error.
                string freqStr = e.FormattedValue as string;
                if (String.IsNullOrEmpty(freqStr))
                {
                    freqCell.ErrorText = null;
                    return;
                }
                DataGridViewCell idCell = gridRow.Cells[gridColumnID.Index];
                if (idCell == null)
                {
                    return;
                }
                // The ID cell must hold a short, the table key type; otherwise no check is made.
                if (idCell.ValueType != typeof(short))
                {
                    return;
                }
                object idObj = idCell.Value;
                if (idObj == null)
                {
                    return;
                }
                short memoryID = (short) idObj;
                decimal freqDec;
                bool isValidFreq = Vfo.Parse(freqStr, out freqDec);
                if (isValidFreq)
                {
                    VfoLong vfoLong = new VfoLong(freqDec);
                    isValidFreq = IsValidFreqForMemory(vfoLong, memoryID);
                }
                if (isValidFreq)
                {
                    freqCell.ErrorText = null;
                    return;
                }
                // On failure the edit is ended, the row and cell get error text naming the rule
                // for this memory kind, and Cancel keeps focus in the cell.
                dataGridView.EndEdit();
                gridRow.ErrorText = "Invalid frequency";
                if (IsGeneralPurposeMemory(memoryID))
                {
                    freqCell.ErrorText = "Frequency in MHz";
                }
                else if (IsNormalQuickMemory(memoryID))
                {
                    freqCell.ErrorText = "Frequency within this band";
                }
                else
                {
                    freqCell.ErrorText = "Frequency within transverter band";
                }
                e.Cancel = true;
            }
            else if (e.ColumnIndex == gridColumnRepeaterOffset.Index)
            {
                // A typed offset that parses is added to the dropdown if new, any pending edit is
                // committed, and the cell is set to the matching item, so the combo cell always
                // holds a listed value.
                DataGridViewRow gridRow = dataGridView.Rows[e.RowIndex];
                if (gridRow == null)
                {
                    return;
                }
                DataGridViewComboBoxCell cbCell = gridRow.Cells[e.ColumnIndex] as DataGridViewComboBoxCell;
                if (cbCell != null)
                {
                    string repeaterOffset = e.FormattedValue as string;
                    if (String.IsNullOrEmpty(repeaterOffset))
                    {
                        cbCell.ErrorText = null;
                        return;
                    }
                    decimal dec = 0.0M;
                    if (MiscBandMemory.ParseRepeaterOffset(repeaterOffset, out dec))
                    {
                        int index = UpdateRepeaterOffsetItems(dec);
                        if (dataGridView.IsCurrentCellDirty)
                        {
                            dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                        }
                        if (index < 0)
                        {
                            cbCell.Value = String.Empty;
                        }
                        else
                        {
                            cbCell.Value = cbCell.Items[index];
                        }
                        return;
                    }
                    // Offsets that do not parse get an explanatory message, error text on the row
                    // and cell, and a cancelled validation.
                    MessageBox.Show(
                        this,
                        "Repeater Offset is expressed in MHz\nand must be a multiple of 0.020 MHz,\nwith a maximum of 5.0 MHz.\n" +
                        "\nExamples: +.600, -.6, 1.2, 5,\nbut not 5.020 (too large)\nor 0.633 (not a multiple of 0.020)"
                        + "\n\nUse VFO Split for other offsets");
                    // reject, behave as though value was never entered
                    gridRow.ErrorText = "Repeater Offset in MHz, <= 5.0, multiple of .020";
                    cbCell.ErrorText = "Repeater offset +/- MHz, <= 5.0";
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Pushes edits that need more than plain binding into the row's own setters: split, both
        /// modes and data mode.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            DataGridViewRow gridRow = dataGridView.Rows[e.RowIndex];
            K3MEDataSet.FrequencyMemoryRow freqMem = K3MEDataSet.FrequencyMemory.FindByID(MemoryIDFromGridRow(gridRow));
            bool invalidate = false;
            if (e.ColumnIndex == gridColumnSplit.Index)
            {
                // A value that is not a bool, such as DBNull, counts as no split.
                if (gridRow.Cells[e.ColumnIndex].Value is bool)
                {
                    freqMem.SetSplit((bool) gridRow.Cells[e.ColumnIndex].Value);
                }
                else
                {
                    freqMem.SetSplit(false);
                }
                invalidate = true;
            }
            else if (e.ColumnIndex == gridColumnModeA.Index)
            {
                // Mode display text is turned into mode text while flags are set from it, and the
                // other VFO's display is rebuilt from its stored mode.
                string str = gridRow.Cells[e.ColumnIndex].Value as string;
                string modeText = freqMem.ModeTextAndSetFlagsFromDisplay(str);
                freqMem.SetModeATextAndDisplay(modeText);
                freqMem.SetModeBTextAndDisplay(freqMem.GetModeB());  // set the display from what's already in ModeB
                invalidate = true;
            }
            else if (e.ColumnIndex == gridColumnModeB.Index)
            {
                string str = gridRow.Cells[e.ColumnIndex].Value as string;
                string modeText = freqMem.ModeTextAndSetFlagsFromDisplay(str);
                freqMem.SetModeBTextAndDisplay(modeText);
                freqMem.SetModeATextAndDisplay(freqMem.GetModeA());  // set the display from what's already in ModeA
                invalidate = true;
            }
            else if (e.ColumnIndex == gridColumnDataMode.Index && GridRowContainsModeData(gridRow))
            {
                string str = (string) gridRow.Cells[e.ColumnIndex].Value;
                if (!String.IsNullOrEmpty(str))
                {
                    // Keeps the low five bits of flags0 (mask 0x1F) and ORs in the bits for the
                    // chosen data mode; for example 0xE5 keeps 0x05 before the OR. An empty
                    // selection changes nothing.
                    BandMemory.BDat0 flags0 = (BandMemory.BDat0) ((byte)freqMem.GetFlags0() & 0x1F);
                    BandMemory.DataMode dataMode = K3MEDataSet.FrequencyMemoryRow.DataModeFromText(str);
                    BandMemory.BDat0 datFlags = BandMemory.BDat0FromDataMode(dataMode);
                    flags0 = (BandMemory.BDat0) ((byte)flags0 | (byte)datFlags);
                    freqMem.SetFlags0(flags0);
                    invalidate = true;
                }
            }

            // The row is repainted when a setter ran or when the row differs from its last
            // accepted state.
            if (invalidate || freqMem.RowState != DataRowState.Unchanged)
            {
                dataGridView.InvalidateRow(e.RowIndex);
            }
        }

        /// <summary>
        /// Only a commit that fails with an inner FormatException in a VFO column is handled: a
        /// message is shown, no exception is raised and the edit stays open. Every other error
        /// keeps the grid's default handling.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }
            if ((e.Context & DataGridViewDataErrorContexts.Commit) == DataGridViewDataErrorContexts.Commit)
            {
                if (e.Exception.InnerException != null)
                {
                    if (e.Exception.InnerException is FormatException)
                    {
                        if (IsVfoGridColumnIndex(e.ColumnIndex))
                        {
                            MessageBox.Show(this, "VFO frequency must be a decimal number, like 14.195");
                            e.ThrowException = false;
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        private void dataGridView_DragDrop(object sender, DragEventArgs e)
        {
            // Only a Copy drop pastes, starting at the current cell's row; Move and Link drops
            // change nothing here.
            if (e.Effect == DragDropEffects.Copy)
            {
                if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    PasteFromClipboard(e.Data);
                }
            }
        }

        /// <summary>
        /// Picks the drop effect from held keys and what the source allows. When Link is allowed,
        /// only Alt or Ctrl+Alt sets an effect, and that effect is Link. Otherwise Shift prefers
        /// Move and Ctrl prefers Copy, then Move, then Copy, else None. The grid's own drags offer
        /// only Copy, so they end as Copy and paste.
        /// </summary>
        private void dataGridView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                if ((e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                {
                    if ((e.KeyState & keyStateCtrlAlt) == keyStateCtrlAlt || (e.KeyState & keyStateAlt) == keyStateAlt)
                    {
                        e.Effect = DragDropEffects.Link;
                        return;
                    }
                }
                else
                {
                    if ((e.KeyState & keyStateShift) == keyStateShift && (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                    if ((e.KeyState & keyStateCtrl) == keyStateCtrl && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                    if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                    if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The editing TextBox is reused from cell to cell, so its KeyPress handler is removed
        /// first and added back only for label and VFO cells; without the removal each edit would
        /// add one more handler.
        /// </summary>
        private void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox edit = e.Control as TextBox;
            if (edit != null)
            {
                edit.ContextMenuStrip = contextMenuStrip;
                edit.KeyPress -= textBox_KeyPress;  // in case anyone happens to edit the freq and label
            }
            DataGridViewCell currCell = dataGridView.CurrentCell;
            if (currCell == null)
            {
                return;
            }
            if (currCell.ColumnIndex == gridColumnLabel.Index)
            {
                if (edit != null)
                {
                    edit.KeyPress += textBox_KeyPress;
                }
            }
            else if (IsVfoGridColumnIndex(currCell.ColumnIndex))
            {
                if (edit != null)
                {
                    edit.KeyPress += textBox_KeyPress;
                }
            }
            else if (currCell.ColumnIndex == gridColumnRepeaterOffset.Index)
            {
                DataGridViewComboBoxEditingControl cbEdit = e.Control as DataGridViewComboBoxEditingControl;
                if (cbEdit != null)
                {
                    // DropDown style lets the user type an offset that is not in the list, which
                    // CellValidating then parses and adds.
                    if (cbEdit.DropDownStyle != ComboBoxStyle.DropDown)
                    {
                        cbEdit.DropDownStyle = ComboBoxStyle.DropDown;
                    }
                }
            }
        }

        /// <summary>
        /// Stops listening once no button is held. DragDetect, given the recorded start point,
        /// decides whether the move is a drag, and a drag over a data row starts a Copy drag of the
        /// selection's clipboard content.
        /// </summary>
        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (dataGridView.AllowDrop)
            {
                if (e.Button == MouseButtons.None)
                {
                    dataGridView.MouseMove -= dataGridView_MouseMove;
                }
                DataGridView.HitTestInfo ht = dataGridView.HitTest(e.X, e.Y);
                bool dragDetected = NativeMethods.DragDetect(Handle, dragEnterPoint);

                if (dragDetected && ht.RowIndex >= 0)
                {
                    IDataObject dataObj = dataGridView.GetClipboardContent();
                    if (dataObj != null)
                    {
                        dataGridView.DoDragDrop(dataObj, DragDropEffects.Copy);
                    }
                }
            }
        }

        /// <summary>
        /// Display IDs are not bound: each added row gets its text from FormDisplayID using the
        /// hidden ID, so every rebinding refills them.
        /// </summary>
        private void dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (e == null || e.RowIndex < 0)
            {
                return;
            }
            for (int nx = 0; nx < e.RowCount; ++nx)
            {
                DataGridViewRow dgvr = dataGridView.Rows[e.RowIndex + nx];
                dgvr.Cells[gridColumnDisplayID.Index].Value = FormDisplayID(MemoryIDFromGridRow(dgvr));
            }
        }

        /// <summary>
        /// Column visibility follows the rows now in view.
        /// </summary>
        private void dataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            ShowHideDataModeGridColumn();
            ShowHideRepeaterGridColumns();
        }

        /// <summary>
        /// Erases the given rows' memories on the radio through the Erase dialog; the grid rows
        /// themselves are cleared afterwards by the caller.
        /// </summary>
        private void EraseGridRows(List<DataGridViewRow> gridRows)
        {
            List<short> ids = new List<short>(gridRows.Count);
            foreach (DataGridViewRow gridRow in gridRows)
            {
                ids.Add(MemoryIDFromGridRow(gridRow));
            }
            short[] selectedMemoryIDs = ids.ToArray();

            List<Transverter> lbe = Transverters;
            Application.UseWaitCursor = true;
            using (ReadWriteDialog fmr = new ReadWriteDialog(this, ReadWriteDialog.Function.Erase, selectedMemoryIDs))
            {
                fmr.ShowDialog();
            }
            Application.UseWaitCursor = false;
            ValidateTransverterMemories(lbe);
        }

        /// <summary>
        /// True when the mode A or mode B text starts with "DATA", ignoring case; null or empty
        /// cells count as no.
        /// </summary>
        private bool GridRowContainsModeData(DataGridViewRow gridRow)
        {
            string modeAOfRow = GridRowModeACellValue(gridRow);
            if (!string.IsNullOrEmpty(modeAOfRow))
            {
                if (modeAOfRow.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            string modeBOfRow = GridRowModeBCellValue(gridRow);
            if (!string.IsNullOrEmpty(modeBOfRow))
            {
                if (modeBOfRow.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the mode A or mode B text starts with "FM", ignoring case.
        /// </summary>
        private bool GridRowContainsModeFM(DataGridViewRow gridRow)
        {
            string modeAOfRow = GridRowModeACellValue(gridRow);
            if (!string.IsNullOrEmpty(modeAOfRow))
            {
                if (modeAOfRow.StartsWith("FM", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            string modeBOfRow = GridRowModeBCellValue(gridRow);
            if (!string.IsNullOrEmpty(modeBOfRow))
            {
                if (modeBOfRow.StartsWith("FM", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private string GridRowModeACellValue(DataGridViewRow gridRow)
        {
            return CellValue(gridRow.Cells[gridColumnModeA.Index]);
        }

        private string GridRowModeBCellValue(DataGridViewRow gridRow)
        {
            return CellValue(gridRow.Cells[gridColumnModeB.Index]);
        }

        private bool IsOneGridRowSelected
        {
            // Exactly one row selected, and that row has a real index.
            get { return (dataGridView.SelectedRows.Count == 1 &&
                          dataGridView.SelectedRows[0].Index >= 0); }
        }

        private bool IsVfoGridColumnIndex(int gridColumnIndex)
        {
            return (gridColumnIndex == gridColumnVfoA.Index || gridColumnIndex == gridColumnVfoB.Index);
        }

        /// <summary>
        /// Unboxes the hidden ID column's value, which must hold a short.
        /// </summary>
        private short MemoryIDFromGridRow(DataGridViewRow dgvr)
        {
            return (short) dgvr.Cells[gridColumnID.Index].Value;
        }

        private short MemoryIDFromGridRowIndex(int iGridRowIndex)
        {
            return MemoryIDFromGridRow(dataGridView.Rows[iGridRowIndex]);
        }

        private static DataGridViewHeaderBorderStyle ProperGridColumnHeadersBorderStyle
        {
            get
            {
                // A Segoe UI message font gets borderless column headers, any other font raised
                // ones.
                return (SystemFonts.MessageBoxFont.Name == "Segoe UI") ? DataGridViewHeaderBorderStyle.None : DataGridViewHeaderBorderStyle.Raised;
            }
        }

        private List<DataGridViewRow> SelectedGridRows
        {
            get
            {
                // Sorting by index puts the result, and so clipboard lines and radio operations,
                // in grid order.
                int count = dataGridView.SelectedRows.Count;
                // copy to a list, with paranoia about Selected Rows' order
                List<DataGridViewRow> gridRows = new List<DataGridViewRow>(count);
                if (count > 0)
                {
                    foreach (DataGridViewRow gridRow in dataGridView.SelectedRows)
                    {
                        gridRows.Add(gridRow);
                    }
                    gridRows.Sort(delegate(DataGridViewRow rowX, DataGridViewRow rowY) { return rowX.Index.CompareTo(rowY.Index); });
                }
                return gridRows;
            }
        }

        private short[] SelectedMemoryIDs
        {
            get
            {
                // Side effect: with no row selected, the current row becomes selected so
                // keyboard-only navigation still yields one ID. The result is empty only when
                // there is no current row.
                int count = Math.Max(1, dataGridView.SelectedRows.Count);
                List<short> memoryIDList = new List<short>(count);
                if (dataGridView.SelectedRows.Count == 0 && dataGridView.CurrentRow != null && dataGridView.CurrentRow.Index >= 0)
                {
                    dataGridView.CurrentRow.Selected = true; // take care of keyboard navigation<shift><arrows> no-select case
                }
                if (dataGridView.SelectedRows.Count > 0)
                {
                    List<DataGridViewRow> rows = SelectedGridRows;
                    foreach (DataGridViewRow dgvr in rows)
                    {
                        memoryIDList.Add(MemoryIDFromGridRow(dgvr));
                    }
                }
                return memoryIDList.ToArray();
            }
        }

        /// <summary>
        /// Only displayed rows are scanned, partial ones included, and the column is shown if any
        /// uses a DATA mode. With no rows the first index is -1 and the count 0, so the loop is
        /// skipped and the column hidden.
        /// </summary>
        private void ShowHideDataModeGridColumn()
        {
            int frv = dataGridView.FirstDisplayedScrollingRowIndex;
            int lrv = frv + dataGridView.DisplayedRowCount(true);
            for (int rix = frv; rix < lrv; ++rix)
            {
                DataGridViewRow gridRow = dataGridView.Rows[rix];
                if (GridRowContainsModeData(gridRow))
                {
                    gridColumnDataMode.Visible = true;
                    return;
                }
            }
            gridColumnDataMode.Visible = false;
        }

        /// <summary>
        /// Same scan as for the data mode column, but any FM row shows both the offset and PL tone
        /// columns.
        /// </summary>
        private void ShowHideRepeaterGridColumns()
        {
            int frv = dataGridView.FirstDisplayedScrollingRowIndex;
            int lrv = frv + dataGridView.DisplayedRowCount(true);
            for (int rix = frv; rix < lrv; ++rix)
            {
                DataGridViewRow gridRow = dataGridView.Rows[rix];
                if (GridRowContainsModeFM(gridRow))
                {
                    gridColumnRepeaterOffset.Visible = true;
                    gridColumnPLTone.Visible = true;
                    return;
                }
            }
            gridColumnRepeaterOffset.Visible = false;
            gridColumnPLTone.Visible = false;
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (dataGridView.CurrentCell == null)
            {
                return;
            }
            if (dataGridView.CurrentCell.ColumnIndex == gridColumnLabel.Index)
            {
                if (Char.IsLower(e.KeyChar))
                {
                    e.KeyChar = Char.ToUpper(e.KeyChar, CultureInfo.InvariantCulture);
                    // KeyChar is replaced before the form's KeyPress is raised, so the text box
                    // receives the upper-case letter.
                    base.OnKeyPress(e);
                }
                else if (Char.IsLetterOrDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || " *+/@_".IndexOf(e.KeyChar) >= 0)
                {
                    base.OnKeyPress(e);
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if (IsVfoGridColumnIndex(dataGridView.CurrentCell.ColumnIndex))
            {
                if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar))
                {
                    base.OnKeyPress(e);
                }
                else if  (numberDecimalSeparator.IndexOf(e.KeyChar) >= 0)
                {
                    // A second separator is refused by checking the text already in the editing
                    // box.
                    TextBox tb = sender as TextBox;
                    if (tb != null && tb.Text.Contains(numberDecimalSeparator))
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        base.OnKeyPress(e);
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                base.OnKeyPress(e);
            }
        }

        private void UncheckQsy()
        {
            // The stored index is checked against the row count, since filtering or a new table
            // may have left fewer rows.
            if (qsyCheckedGridRowID >= 0 && qsyCheckedGridRowID < dataGridView.Rows.Count)
            {
                dataGridView[gridColumnQsy.Index, qsyCheckedGridRowID].Value = false;
            }
            qsyCheckedGridRowID = -1;
        }

        /// <summary>
        /// Runs after a read or a file open so every offset present in the data has a matching
        /// dropdown item.
        /// </summary>
        private void UpdateRepeaterOffsetItems()
        {
            foreach (DataGridViewRow gridRow in dataGridView.Rows)
            {
                DataGridViewCell cell = gridRow.Cells[gridColumnRepeaterOffset.Index];
                // Offset cells hold text; each one that parses is added to the dropdown.
                decimal offset;
                if (MiscBandMemory.ParseRepeaterOffset(cell.Value as string, out offset))
                {
                    UpdateRepeaterOffsetItems(offset);
                }
            }
        }

        /// <summary>
        /// Returns the offset's item index, rebuilding the list sorted with the new value when it
        /// is missing. Example: items for -0.6, 0 and +0.6 plus a new 1.2 become four items with
        /// 1.2 last, index 3.
        /// </summary>
        private int UpdateRepeaterOffsetItems(decimal offsetValue)
        {
            string offsetStr = MiscBandMemory.FormatRepeaterOffset(offsetValue);
            int index = gridColumnRepeaterOffset.Items.IndexOf(offsetStr);
            if (index < 0)
            {
                // add it to the dropdown list
                decimal[] decimals = CurrentRepeaterOffsetComboBoxItems(gridColumnRepeaterOffset);
                List<decimal> decList = new List<decimal>(decimals);
                decList.Add(offsetValue);
                string[] strings = RepeaterOffsets(decList);
                gridColumnRepeaterOffset.Items.Clear();
                gridColumnRepeaterOffset.Items.AddRange(strings);
                index = gridColumnRepeaterOffset.Items.IndexOf(offsetStr);
            }
            return index;
        }
    }

    #endregion Misc Methods

    #region Menu and Tool Bar Event Handlers

    partial class Form1
    {
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutBox aboutBox = new AboutBox())
            {
                aboutBox.ShowDialog();
            }
        }

        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelp(HelpNavigator.TableOfContents);
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Enabled with one selected row or any current row, but the click handler acts only
            // when exactly one row is selected.
            bool canQsy = IsOneGridRowSelected || (dataGridView.CurrentRow != null && dataGridView.CurrentRow.Index >= 0);
            qsyToSelectedMemoryContextMenuItem.Enabled = canQsy;
        }

        private void CopyClick(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void copyContextMenuItem_Click(object sender, EventArgs e)
        {
            CopyClick(sender, e);
        }

        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            CopyClick(sender, e);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyClick(sender, e);
        }

        /// <summary>
        /// Copies, then blanks every selected memory in the table only; the radio is not changed.
        /// The first SelectedMemoryIDs read may already have selected the current row, so both
        /// reads yield the same IDs.
        /// </summary>
        private void CutClick(object sender, EventArgs e)
        {
            CopyToClipboard();
            short[] selectedMemoryIDs = SelectedMemoryIDs;
            foreach (short memoryID in selectedMemoryIDs)
            {
                ClearDataRow(memoryID);
            }
        }

        private void cutContextMenuItem_Click(object sender, EventArgs e)
        {
            CutClick(sender, e);
        }

        private void cutToolStripButton_Click(object sender, EventArgs e)
        {
            CutClick(sender, e);
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CutClick(sender, e);
        }

        private void EraseSelectedClick(object sender, EventArgs e)
        {
            // Erasing asks first; see QueryEraseSelectedGridRows.
            QueryEraseSelectedGridRows();
        }

        private void eraseSelectedContextMenuItem_Click(object sender, EventArgs e)
        {
            EraseSelectedClick(sender, e);
        }

        private void eraseSelectedToolStripButton_Click(object sender, EventArgs e)
        {
            EraseSelectedClick(sender, e);
        }

        private void eraseSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EraseSelectedClick(sender, e);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close runs OnFormClosing, so unsaved data is offered for saving there.
            Close();
        }

        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            ShowHelp(HelpNavigator.TableOfContents);
        }

        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelp(HelpNavigator.Index);
        }

        private void NewClick()
        {
            // As on Open, unsaved data is first offered for saving, and the blank table has no
            // file name.
            if (SaveChangesOrDiscard())
            {
                openedFileName = String.Empty;
                CreateBlankDataTable();
                UpdateTitleBar();
            }
        }

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            NewClick();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewClick();
        }

        private void OpenClick()
        {
            // The file dialog opens when nothing is unsaved, the user chose not to save, or the
            // save dialog was not cancelled.
            if (SaveChangesOrDiscard())
            {
                string fileFolder = Properties.Settings.Default.FileFolder;
                if (!String.IsNullOrEmpty(fileFolder))
                {
                    openFileDialog.InitialDirectory = fileFolder;
                    openFileDialog.RestoreDirectory = true;
                }
                openFileDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Runs while the open dialog is closing. List change events are off during the load; DTDs
        /// are refused and no resolver is set, so the reader fetches no external entities.
        /// </summary>
        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (openFileDialog.FileNames.Length == 1)
            {
                try
                {
                    bindingSource.RaiseListChangedEvents = false;
                    openedFileName = openFileDialog.FileName;
                    // Clear empties every table before ReadXml, so rows from the previous file do
                    // not mix in.
                    K3MEDataSet.Clear();
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(openedFileName, readerSettings))
                    {
                        K3MEDataSet.ReadXml(reader);
                    }
                    // Folder remembered for the next Open dialog.
                    Properties.Settings.Default.FileFolder = Path.GetDirectoryName(openedFileName);
                    // Cleansing comes before the grid refreshes, and AcceptChanges after them, so
                    // the loaded and cleansed data counts as saved and opening alone is no unsaved
                    // change.
                    CleanseDataSet();
                    ShowHideDataModeGridColumn();
                    ShowHideRepeaterGridColumns();
                    UpdateRepeaterOffsetItems();
                    UpdateTitleBar();
                    UpdateUnusedMemories();
                    K3MEDataSet.AcceptChanges();
                    bindingSource.RaiseListChangedEvents = true;
                    bindingSource.ResetBindings(false);
                }
                catch (Exception ex)
                {
                    // The table is already cleared: a blank one without a file name takes its
                    // place, so that Save cannot overwrite the file with a part of it.
                    openedFileName = String.Empty;
                    CreateBlankDataTable();
                    UpdateTitleBar();
                    MessageBox.Show(this, "Could not read file from disk. Error: " + ex.Message);
                }
            }
        }

        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            OpenClick();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenClick();
        }

        private void PasteClick(object sender, EventArgs e)
        {
            // Only text on the clipboard is pasted; other formats are ignored.
            if (Clipboard.ContainsText())
            {
                PasteFromClipboard(Clipboard.GetDataObject());
            }
        }

        private void pasteContextMenuItem_Click(object sender, EventArgs e)
        {
            PasteClick(sender, e);
        }

        private void pasteToolStripButton_Click(object sender, EventArgs e)
        {
            PasteClick(sender, e);
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteClick(sender, e);
        }

        private void portToolStripComboBox_Click(object sender, EventArgs e)
        {
            // Ports are listed again on each click, keeping the saved name when it is still
            // present.
            PopulateSerialPortNames();
        }

        private void portToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection change is stored at once, so the next start preselects the same
            // port.
            Properties.Settings.Default.portName = portToolStripComboBox.SelectedItem == null ? String.Empty : portToolStripComboBox.SelectedItem.ToString();
        }

        private void qsyToSelectedMemoryContextMenuItem_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected row; a current row alone does not trigger QSY.
            if (IsOneGridRowSelected)
            {
                TryQsy(CreateQsyCommands(dataGridView.SelectedRows[0]));
            }
        }

        /// <summary>
        /// Cancel is the default button. Yes erases the memories on the radio first and then clears
        /// the rows; No clears the rows only and leaves the radio alone.
        /// </summary>
        private void QueryEraseSelectedGridRows()
        {
            List<DataGridViewRow> gridRows = SelectedGridRows;
            if (gridRows.Count > 0)
            {
                DialogResult result = MessageBox.Show(this,
                    "Erase Transceiver Memories?\n\n- Select Yes to erase transceiver memories and clear grid rows\n- Select No to clear grid rows only\n- Select Cancel to do nothing",
                    "Erase Transceiver Memories?",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                if (result == DialogResult.Yes)
                {
                    // The radio erase uses the row list taken before the prompt.
                    EraseGridRows(gridRows);
                }
                if (result == DialogResult.Yes || result == DialogResult.No)
                {
                    foreach (DataGridViewRow gridRow in gridRows)
                    {
                        ClearDataRow(MemoryIDFromGridRow(gridRow));
                        gridRow.ErrorText = null;
                    }
                }
            }
        }

        private void quickMemoriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the setting, then rebuilds the filter so quick memories appear or vanish.
            bool viewQuick = !Properties.Settings.Default.viewQuickMemories;
            quickMemoriesToolStripMenuItem.Checked = viewQuick;
            Properties.Settings.Default.viewQuickMemories = viewQuick;
            SetBindingSourceFilter();
        }

        private void ReadAllClick(object sender, EventArgs e)
        {
            // Events stay off across the read of all 180 IDs, and one reset refreshes the grid
            // afterwards.
            bindingSource.RaiseListChangedEvents = false;
            ReadMemoryIDs(AllMemoryIDs);
            bindingSource.RaiseListChangedEvents = true;
            bindingSource.ResetBindings(false);
        }

        private void readAllContextMenuItem_Click(object sender, EventArgs e)
        {
            ReadAllClick(sender, e);
        }

        private void readAllToolStripButton_Click(object sender, EventArgs e)
        {
            ReadAllClick(sender, e);
        }

        private void readAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadAllClick(sender, e);
        }

        private void ReadSelectedClick(object sender, EventArgs e)
        {
            ReadMemoryIDs(SelectedMemoryIDs);
        }

        private void readSelectedContextMenuItem_Click(object sender, EventArgs e)
        {
            ReadSelectedClick(sender, e);
        }

        private void readSelectedToolStripButton_Click(object sender, EventArgs e)
        {
            ReadSelectedClick(sender, e);
        }

        private void readSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadSelectedClick(sender, e);
        }

        /// <summary>
        /// Drops the cached configuration, so transverter checks skip until it is read again, then
        /// runs the read dialog with an empty ID list.
        /// </summary>
        private void RefreshConfigClick(object sender, EventArgs e)
        {
            short[] noMemoryIDs = new short[0];
            Transverters = null;
            TransverterBandMemories = null;
            BandMemories = null;
            ReadMemoryIDs2(noMemoryIDs);
        }

        private void refreshConfigContextMenuItem_Click(object sender, EventArgs e)
        {
            RefreshConfigClick(sender, e);
        }

        private void refreshConfigToolStripButton_Click(object sender, EventArgs e)
        {
            RefreshConfigClick(sender, e);
        }

        private void refreshConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshConfigClick(sender, e);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSaveFileDialog();
        }

        private void SaveClick(object sender, EventArgs e)
        {
            // Without a file name Save acts as Save As.
            if (String.IsNullOrEmpty(openedFileName))
            {
                ShowSaveFileDialog();
            }
            else
            {
                SaveFile();
            }
        }

        /// <summary>
        /// Derived display and data mode columns are hidden from the written XML. After a
        /// successful write AcceptChanges clears the unsaved state; a write error leaves the data
        /// unsaved and shows the message.
        /// </summary>
        private void SaveFile()
        {
            try
            {
                K3MEDataSet.FrequencyMemoryDataTable freqMem = K3MEDataSet.FrequencyMemory;
                freqMem.DataModeColumn.ColumnMapping = MappingType.Hidden;
                freqMem.ModeADisplayColumn.ColumnMapping = MappingType.Hidden;
                freqMem.ModeBDisplayColumn.ColumnMapping = MappingType.Hidden;
                freqMem.SplitColumn.ColumnMapping = MappingType.Hidden;
                K3MEDataSet.WriteXml(openedFileName);
                K3MEDataSet.AcceptChanges();
                UpdateTitleBar();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not write file to disk. Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs while the save dialog is closing: the chosen name becomes the current file before
        /// writing.
        /// </summary>
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (saveFileDialog.FileNames.Length == 1)
            {
                openedFileName = saveFileDialog.FileName;
                SaveFile();
            }
        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveClick(sender, e);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveClick(sender, e);
        }

        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the help file's search page directly through Help.ShowHelp.
            Help.ShowHelp(this, helpFileName, HelpNavigator.Find, String.Empty);
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selecting every row lets Copy, Send Selected and Erase Selected act on all visible
            // memories.
            dataGridView.SelectAll();
        }

        private void SendAllClick(object sender, EventArgs e)
        {
            SendMemoryIDs(AllMemoryIDs);
        }

        private void sendAllContextMenuStripItem_Click(object sender, EventArgs e)
        {
            SendAllClick(sender, e);
        }

        private void sendAllToolStripButton_Click(object sender, EventArgs e)
        {
            SendAllClick(sender, e);
        }

        private void sendAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendAllClick(sender, e);
        }

        private void SendSelectedClick(object sender, EventArgs e)
        {
            SendMemoryIDs(SelectedMemoryIDs);
        }

        private void sendSelectedContextMenuItem_Click(object sender, EventArgs e)
        {
            SendSelectedClick(sender, e);
        }

        private void sendSelectedToolStripButton_Click(object sender, EventArgs e)
        {
            SendSelectedClick(sender, e);
        }

        private void sendSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendSelectedClick(sender, e);
        }

        private void ShowHelp(HelpNavigator navigator)
        {
            try
            {
                Help.ShowHelp(this, helpFileName, navigator);
            }
            catch (UriFormatException ex)
            {
                MessageBox.Show("Help not available " + ex.Message);
            }
        }

        /// <summary>
        /// Unnamed data starts in the Personal folder with "FreqMem" followed by the local time as
        /// year, month, day, "T", hour and minute; a named file offers its own folder and name. The
        /// dialog result reaches the callers, where Cancel stops closing, New and Open.
        /// </summary>
        private DialogResult ShowSaveFileDialog()
        {
            if (String.IsNullOrEmpty(openedFileName))
            {
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveFileDialog.FileName = "FreqMem" + DateTime.Now.ToString("yyyyMMddTHHmm");
            }
            else
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(openedFileName);
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(openedFileName);
            }
            saveFileDialog.RestoreDirectory = true;
            return saveFileDialog.ShowDialog();
        }

        private void traceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the trace setting and its check mark; the flag is only stored here.
            bool trace = !Properties.Settings.Default.trace;
            traceToolStripMenuItem.Checked = trace;
            Properties.Settings.Default.trace = trace;
        }

        private void UnusedMemoriesClick(object sender, EventArgs e)
        {
            // Toggles the setting, then UpdateUnusedMemories clears the QSY mark, updates menu and
            // button text, and refilters.
            Properties.Settings.Default.viewUnusedMemories = !Properties.Settings.Default.viewUnusedMemories;
            UpdateUnusedMemories();
        }

        private void unusedMemoriesToolStripButton_Click(object sender, EventArgs e)
        {
            UnusedMemoriesClick(sender, e);
        }

        private void unusedMemoriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnusedMemoriesClick(sender, e);
        }
    }

    #endregion Menu and Tool Bar Event Handlers
}
