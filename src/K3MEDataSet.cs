/*
 * Holds the editor's memories in a DataSet with one typed table, whose rows wrap the stored
 * columns in typed getters and setters. The raw modes and flag bytes are the stored values. The
 * display columns for mode, data mode and split are recomputed from them by FillDerivedColumns.
 * Mode edits arrive as display names, which ModeTextAndSetFlagsFromDisplay turns back into a mode
 * text plus reverse flags. The reverse and split flags live in shared flag bytes, so one setting
 * applies to VFO A and VFO B alike. ID is the primary key, and FindByID looks rows up by it.
 */
using System;
using System.Data;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// The memories as a typed DataSet: one FrequencyMemory row per memory, saved as XML. The
    /// DataMode, ModeADisplay, ModeBDisplay and Split columns are derived from the modes and flags.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    internal class K3MEDataSet : DataSet
    {
        /// <summary>
        /// The single table, created once and added to Tables in the constructor; FrequencyMemory
        /// hands out this same instance.
        /// </summary>
        private FrequencyMemoryDataTable tableFrequencyMemory;

        public K3MEDataSet()
        {
            DataSetName = "K3ME";
            tableFrequencyMemory = new FrequencyMemoryDataTable();
            Tables.Add(tableFrequencyMemory);
        }

        internal FrequencyMemoryDataTable FrequencyMemory
        {
            get { return tableFrequencyMemory; }
        }

        internal class FrequencyMemoryDataTable : DataTable
        {
            public FrequencyMemoryDataTable() : base("FrequencyMemory")
            {
                // Each column is kept in a property so rows reach it by reference instead of by
                // name.
                IDColumn = Add("ID", typeof(short));
                LabelColumn = Add("Label", typeof(string));
                DescriptionColumn = Add("Description", typeof(string));
                VfoAColumn = Add("VfoA", typeof(decimal));
                ModeAColumn = Add("ModeA", typeof(string));
                VfoBColumn = Add("VfoB", typeof(decimal));
                ModeBColumn = Add("ModeB", typeof(string));
                RepeaterOffsetColumn = Add("RepeaterOffset", typeof(string));
                PLToneColumn = Add("PLTone", typeof(string));
                Flags0Column = Add("Flags0", typeof(byte));
                Flags1Column = Add("Flags1", typeof(byte));
                Flags2Column = Add("Flags2", typeof(byte));
                Flags3Column = Add("Flags3", typeof(byte));
                Flags4Column = Add("Flags4", typeof(byte));
                DataModeColumn = Add("DataMode", typeof(string));
                ModeADisplayColumn = Add("ModeADisplay", typeof(string));
                ModeBDisplayColumn = Add("ModeBDisplay", typeof(string));
                SplitColumn = Add("Split", typeof(bool));
                // The primary key makes IDs unique: adding a second row with an existing ID throws
                // a ConstraintException, and Rows.Find in FindByID relies on this key.
                IDColumn.AllowDBNull = false;
                PrimaryKey = new DataColumn[] { IDColumn };
            }

            private DataColumn Add(string name, Type type)
            {
                return Columns.Add(name, type);
            }

            internal DataColumn IDColumn { get; private set; }
            internal DataColumn LabelColumn { get; private set; }
            internal DataColumn DescriptionColumn { get; private set; }
            internal DataColumn VfoAColumn { get; private set; }
            internal DataColumn ModeAColumn { get; private set; }
            internal DataColumn VfoBColumn { get; private set; }
            internal DataColumn ModeBColumn { get; private set; }
            internal DataColumn RepeaterOffsetColumn { get; private set; }
            internal DataColumn PLToneColumn { get; private set; }
            internal DataColumn Flags0Column { get; private set; }
            internal DataColumn Flags1Column { get; private set; }
            internal DataColumn Flags2Column { get; private set; }
            internal DataColumn Flags3Column { get; private set; }
            internal DataColumn Flags4Column { get; private set; }
            internal DataColumn DataModeColumn { get; private set; }
            internal DataColumn ModeADisplayColumn { get; private set; }
            internal DataColumn ModeBDisplayColumn { get; private set; }
            internal DataColumn SplitColumn { get; private set; }

            internal FrequencyMemoryRow FindByID(short id)
            {
                // Returns null when no row has that ID; the cast holds because NewRowFromBuilder
                // makes every row a FrequencyMemoryRow.
                return (FrequencyMemoryRow)Rows.Find(id);
            }

            internal FrequencyMemoryRow NewFrequencyMemoryRow()
            {
                // The new row is detached until AddFrequencyMemoryRow adds it, and it needs an ID
                // before then, since the ID column allows no null.
                return (FrequencyMemoryRow)NewRow();
            }

            internal void AddFrequencyMemoryRow(FrequencyMemoryRow row)
            {
                Rows.Add(row);
            }

            internal void RemoveFrequencyMemoryRow(FrequencyMemoryRow row)
            {
                Rows.Remove(row);
            }

            /// <summary>
            /// GetRowType and NewRowFromBuilder together make the table build FrequencyMemoryRow
            /// objects, which every cast to that type in this file depends on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(FrequencyMemoryRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FrequencyMemoryRow(builder);
            }
        }

        internal class FrequencyMemoryRow : DataRow
        {
            /// <summary>
            /// The suffix marks a reverse-sideband mode in the display columns and is stripped
            /// again when a display name is parsed.
            /// </summary>
            private const string reverseSuffix = " REV";
            private const string modeTextCW = "CW";
            private const string modeTextData = "DATA";

            /// <summary>
            /// The modes the grid offers: each mode, and CW and DATA also on the reverse sideband.
            /// </summary>
            internal static readonly string[] modeDisplayNames = new string[] {
                "LSB", "USB", modeTextCW, modeTextCW + reverseSuffix, "FM", "AM", modeTextData, modeTextData + reverseSuffix };

            /// <summary>
            /// The data modes, in BandMemory.DataMode order.
            /// </summary>
            internal static readonly string[] dataModeNames = new string[] { "DATA-A", "AFSK-A", "FSK-D", "PSK-D" };

            private readonly FrequencyMemoryDataTable table;

            internal FrequencyMemoryRow(DataRowBuilder builder) : base(builder)
            {
                // Caches the owning table so the accessors below can index by column object.
                table = (FrequencyMemoryDataTable)Table;
            }

            internal short ID
            {
                // Reading a row whose ID is still DBNull throws InvalidCastException.
                get { return (short)this[table.IDColumn]; }
                set { this[table.IDColumn] = value; }
            }

            internal string PLTone
            {
                // Same result as GetPLTone: the stored text, or null when the cell is DBNull.
                get { return GetText(table.PLToneColumn); }
            }

            internal static string ModeText(BandMemory.Mode mode)
            {
                // The enum name is the stored mode text, for example CW for Mode.CW; ModeFromText
                // reverses it.
                return mode.ToString();
            }

            /// <summary>
            /// The mode of a mode text; LSB for none.
            /// </summary>
            internal static BandMemory.Mode ModeFromText(string modeText)
            {
                // Compares against every enum name; null or unknown text, such as a display name
                // "CW REV", matches none and falls to LSB.
                foreach (BandMemory.Mode mode in Enum.GetValues(typeof(BandMemory.Mode)))
                {
                    if (mode.ToString() == modeText)
                    {
                        return mode;
                    }
                }
                return BandMemory.Mode.LSB;
            }

            /// <summary>
            /// The data mode of one of dataModeNames; DATA A for any other text.
            /// </summary>
            internal static BandMemory.DataMode DataModeFromText(string text)
            {
                // IndexOf gives -1 for unknown text, which Math.Max lifts to 0; "FSK-D" gives 2,
                // which is FSKD.
                return (BandMemory.DataMode)Math.Max(0, Array.IndexOf(dataModeNames, text));
            }

            private string GetText(DataColumn column)
            {
                // DBNull comes back as null, so string comparisons need no IsNull test first.
                return IsNull(column) ? null : (string)this[column];
            }

            private void SetText(DataColumn column, string value)
            {
                // The reverse of GetText: null is stored as DBNull, so an empty cell and a null
                // value are one state.
                this[column] = (value == null) ? (object)DBNull.Value : value;
            }

            private byte GetByte(DataColumn column)
            {
                // Unset flag columns read as 0, meaning no flags, instead of throwing on the cast.
                return IsNull(column) ? (byte)0 : (byte)this[column];
            }

            private decimal GetDecimal(DataColumn column)
            {
                return IsNull(column) ? 0M : (decimal)this[column];
            }

            private void SetDecimal(DataColumn column, decimal value)
            {
                // Zero is stored as DBNull, so SetVfoA(0) leaves IsVfoANull true and GetVfoA
                // returns 0 again; no frequency and zero are the same.
                this[column] = (value == 0M) ? (object)DBNull.Value : value;
            }

            internal bool IsVfoANull() { return IsNull(table.VfoAColumn); }
            internal bool IsPLToneNull() { return IsNull(table.PLToneColumn); }
            internal decimal GetVfoA() { return GetDecimal(table.VfoAColumn); }
            internal void SetVfoA(decimal value) { SetDecimal(table.VfoAColumn, value); }
            internal decimal GetVfoB() { return GetDecimal(table.VfoBColumn); }
            internal void SetVfoB(decimal value) { SetDecimal(table.VfoBColumn, value); }
            internal string GetLabel() { return GetText(table.LabelColumn); }
            internal void SetLabel(string value) { SetText(table.LabelColumn, value); }
            internal string GetDescription() { return GetText(table.DescriptionColumn); }
            internal void SetDescription(string value) { SetText(table.DescriptionColumn, value); }
            internal string GetModeA() { return GetText(table.ModeAColumn); }
            internal string GetModeB() { return GetText(table.ModeBColumn); }
            internal string GetRepeaterOffset() { return GetText(table.RepeaterOffsetColumn); }
            internal void SetRepeaterOffset(string value) { SetText(table.RepeaterOffsetColumn, value); }
            internal string GetPLTone() { return GetText(table.PLToneColumn); }
            internal void SetPLTone(string value) { SetText(table.PLToneColumn, value); }
            internal string GetDataModeText() { return GetText(table.DataModeColumn); }
            internal BandMemory.BDat0 GetFlags0() { return (BandMemory.BDat0)GetByte(table.Flags0Column); }
            internal void SetFlags0(BandMemory.BDat0 value) { this[table.Flags0Column] = (byte)value; }
            internal BandMemory.BDat1 GetFlags1() { return (BandMemory.BDat1)GetByte(table.Flags1Column); }
            internal void SetFlags1(BandMemory.BDat1 value) { this[table.Flags1Column] = (byte)value; }
            internal BandMemory.BDat2 GetFlags2() { return (BandMemory.BDat2)GetByte(table.Flags2Column); }
            internal void SetFlags2(BandMemory.BDat2 value) { this[table.Flags2Column] = (byte)value; }
            internal BandMemory.BDat3 GetFlags3() { return (BandMemory.BDat3)GetByte(table.Flags3Column); }
            internal void SetFlags3(BandMemory.BDat3 value) { this[table.Flags3Column] = (byte)value; }
            internal MiscBandMemory.BDat4 GetFlags4() { return (MiscBandMemory.BDat4)GetByte(table.Flags4Column); }
            internal void SetFlags4(MiscBandMemory.BDat4 value) { this[table.Flags4Column] = (byte)value; }

            internal bool ContainsModeCW()
            {
                // Tests the stored mode text, not the display, so "CW" matches whether or not it
                // is reversed.
                return GetModeA() == modeTextCW || GetModeB() == modeTextCW;
            }

            internal bool ContainsModeData()
            {
                return GetModeA() == modeTextData || GetModeB() == modeTextData;
            }

            /// <summary>
            /// The flags that reverse a mode: CW has its own; the DATA modes share BDat0.ModeD
            /// (DATA A, PSK D) and BDat1.ModeRTTY (AFSK A, FSK D).
            /// </summary>
            private bool IsReverse(string modeText)
            {
                if (modeText == modeTextCW)
                {
                    // CW has a single reverse bit in Flags1, shared by VFO A and VFO B.
                    return (GetFlags1() & BandMemory.BDat1.ModeCW) != 0;
                }
                if (modeText == modeTextData)
                {
                    // Which DATA flag applies depends on the data mode held in Flags0, so changing
                    // the data mode can change what REV shows without touching the reverse bits.
                    if (IsRttyDataMode())
                    {
                        return (GetFlags1() & BandMemory.BDat1.ModeRTTY) != 0;
                    }
                    return (GetFlags0() & BandMemory.BDat0.ModeD) != 0;
                }
                // Other modes have no reverse form and never show the suffix.
                return false;
            }

            private bool IsRttyDataMode()
            {
                // AFSK A and FSK D are the modes that use the RTTY bit; DATA A and PSK D use ModeD
                // instead.
                BandMemory.DataMode dataMode = BandMemory.DataModeFromBDat0(GetFlags0());
                return dataMode == BandMemory.DataMode.AFSKA || dataMode == BandMemory.DataMode.FSKD;
            }

            private string DisplayText(string modeText)
            {
                // Null passes through as null; "CW" with ModeCW set becomes "CW REV".
                return (modeText != null && IsReverse(modeText)) ? modeText + reverseSuffix : modeText;
            }

            /// <summary>
            /// Sets the reverse flag of a display name such as "CW REV" and returns its mode text.
            /// </summary>
            internal string ModeTextAndSetFlagsFromDisplay(string display)
            {
                // Null or empty text comes back unchanged and touches no flag.
                if (String.IsNullOrEmpty(display))
                {
                    return display;
                }
                // Ordinal comparison, so only the exact suffix with its leading space counts.
                bool reverse = display.EndsWith(reverseSuffix, StringComparison.Ordinal);
                // "DATA REV" has length 8; minus the suffix's 4 that leaves "DATA".
                string modeText = reverse ? display.Substring(0, display.Length - reverseSuffix.Length) : display;
                // Each branch sets the flag for a reverse name and clears it for a plain one, so
                // choosing "CW" after "CW REV" undoes the reverse.
                if (modeText == modeTextCW)
                {
                    SetFlags1(reverse ? GetFlags1() | BandMemory.BDat1.ModeCW : GetFlags1() & ~BandMemory.BDat1.ModeCW);
                }
                else if (modeText == modeTextData && IsRttyDataMode())
                {
                    // With AFSK A or FSK D in Flags0 the RTTY bit is used; for example "DATA REV"
                    // under FSK D sets ModeRTTY and leaves ModeD as it was.
                    SetFlags1(reverse ? GetFlags1() | BandMemory.BDat1.ModeRTTY : GetFlags1() & ~BandMemory.BDat1.ModeRTTY);
                }
                else if (modeText == modeTextData)
                {
                    SetFlags0(reverse ? GetFlags0() | BandMemory.BDat0.ModeD : GetFlags0() & ~BandMemory.BDat0.ModeD);
                }
                // Modes with no reverse form, including an unknown "LSB REV", change no flag and
                // return the text without any suffix. The display columns are not refreshed here,
                // so FillDerivedColumns or a mode setter has to run afterwards for them to show
                // the new flags.
                return modeText;
            }

            internal void SetModeATextAndDisplay(string modeText)
            {
                SetText(table.ModeAColumn, modeText);
                // Refreshing all derived columns keeps the displays right when the new mode brings
                // in or drops DATA, which also sets or clears the DataMode column.
                FillDerivedColumns();
            }

            internal void SetModeBTextAndDisplay(string modeText)
            {
                SetText(table.ModeBColumn, modeText);
                FillDerivedColumns();
            }

            internal void SetSplit(bool split)
            {
                // The flag bit and the Split column are set together, so they agree without a
                // FillDerivedColumns call.
                SetFlags1(split ? GetFlags1() | BandMemory.BDat1.Split : GetFlags1() & ~BandMemory.BDat1.Split);
                this[table.SplitColumn] = split;
            }

            /// <summary>
            /// Rebuilds the mode displays, the data mode and Split from the modes and flags.
            /// </summary>
            internal void FillDerivedColumns()
            {
                SetText(table.ModeADisplayColumn, DisplayText(GetModeA()));
                SetText(table.ModeBDisplayColumn, DisplayText(GetModeB()));
                // The data mode text shows only when either VFO is in DATA; otherwise it is null,
                // stored as DBNull. Flags0 of 0x40 gives index 2, "FSK-D".
                SetText(table.DataModeColumn, ContainsModeData() ? dataModeNames[(int)BandMemory.DataModeFromBDat0(GetFlags0())] : null);
                // Split is read back from the flag, so it agrees with Flags1 even when the flag
                // was set directly.
                this[table.SplitColumn] = (GetFlags1() & BandMemory.BDat1.Split) != 0;
            }
        }
    }
}
