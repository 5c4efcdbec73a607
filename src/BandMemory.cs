/*
 * Models the 16-byte band record as a packed struct whose fields are laid out in declaration
 * order, which sets where each value falls in the record's bytes. Modes and flag bytes are held
 * raw. Static helpers convert between the three data-mode bits of the first flag byte and the
 * DataMode enum, and swap the sidebands. Empty marks an unused record by empty VFOs and no band.
 */
using System;
using System.Runtime.InteropServices;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// A band record as the radio stores it, 16 bytes: VFO A and B, their modes, four flag bytes and
    /// the band. The radio keeps one for each band, and one starts every frequency memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
    internal struct BandMemory
    {
        internal enum Mode : byte
        {
            LSB = 0, USB, CW, FM, AM, DATA
        }

        internal enum DataMode
        {
            A = 0, AFSKA, FSKD, PSKD
        }

        [Flags]
        internal enum BDat0 : byte
        {
            None = 0,
            /// <summary>Reverse sideband for DATA A and PSK D.</summary>
            ModeD = 0x01,
            /// <summary>The data mode, in the top three bits.</summary>
            DataMode = 0xE0
        }

        [Flags]
        internal enum BDat1 : byte
        {
            None = 0,
            /// <summary>CW on the reverse sideband.</summary>
            ModeCW = 0x01,
            /// <summary>Reverse sideband for AFSK A and FSK D.</summary>
            ModeRTTY = 0x02,
            /// <summary>Receive on VFO A, transmit on VFO B.</summary>
            Split = 0x04
        }

        [Flags]
        internal enum BDat2 : byte
        {
            None = 0
        }

        [Flags]
        internal enum BDat3 : byte
        {
            None = 0
        }

        /// <summary>
        /// The data mode sits in bits 5 to 7 of the first flag byte, hence the shift of five.
        /// </summary>
        private const int dataModeShift = 5;

        /// <summary>
        /// The field order is the record's byte order under the sequential layout; moving a field
        /// moves its bytes.
        /// </summary>
        private Vfo vfoA;
        private Vfo vfoB;
        private Mode modeA;
        private Mode modeB;
        private BDat0 flags0;
        private BDat1 flags1;
        private BDat2 flags2;
        private BDat3 flags3;
        private Band.BandID bandID;

        /// <summary>
        /// Both VFOs are empty and the band is MaxValue; modes and flags stay at zero, which is LSB
        /// and no flags.
        /// </summary>
        internal static BandMemory Empty = CreateEmpty();

        private static BandMemory CreateEmpty()
        {
            BandMemory bandMemory = new BandMemory();
            bandMemory.vfoA = Vfo.Empty;
            bandMemory.vfoB = Vfo.Empty;
            bandMemory.bandID = Band.BandID.MaxValue;
            return bandMemory;
        }

        internal Vfo VfoA
        {
            get { return vfoA; }
            set { vfoA = value; }
        }

        internal Vfo VfoB
        {
            get { return vfoB; }
            set { vfoB = value; }
        }

        internal Mode ModeA
        {
            get { return modeA; }
            set { modeA = value; }
        }

        internal Mode ModeB
        {
            get { return modeB; }
            set { modeB = value; }
        }

        internal BDat0 Flags0
        {
            get { return flags0; }
            set { flags0 = value; }
        }

        internal BDat1 Flags1
        {
            get { return flags1; }
            set { flags1 = value; }
        }

        internal BDat2 Flags2
        {
            get { return flags2; }
            set { flags2 = value; }
        }

        internal BDat3 Flags3
        {
            get { return flags3; }
            set { flags3 = value; }
        }

        internal Band.BandID BandID
        {
            get { return bandID; }
            set { bandID = value; }
        }

        internal bool IsEmpty
        {
            // Only VFO A decides emptiness; VFO B and the band are not looked at.
            get { return vfoA.IsEmpty; }
        }

        internal bool ContainsModeCW()
        {
            return modeA == Mode.CW || modeB == Mode.CW;
        }

        internal bool ContainsModeData()
        {
            return modeA == Mode.DATA || modeB == Mode.DATA;
        }

        /// <summary>
        /// Swaps LSB and USB; CW, FM, AM and DATA come back unchanged.
        /// </summary>
        internal static Mode SwapUsbLsb(Mode mode)
        {
            if (mode == Mode.LSB)
            {
                return Mode.USB;
            }
            return (mode == Mode.USB) ? Mode.LSB : mode;
        }

        internal static DataMode DataModeFromBDat0(BDat0 flags0)
        {
            // Masks the top three bits and shifts them down, and the final and keeps the result
            // within the four DataMode values: 0xA0 gives 5, then 1, which is AFSKA.
            return (DataMode)(((int)(flags0 & BDat0.DataMode) >> dataModeShift) & 3);
        }

        internal static BDat0 BDat0FromDataMode(DataMode dataMode)
        {
            // The inverse of DataModeFromBDat0 without the other flag bits: PSKD, 3, gives 0x60;
            // the ModeD bit is not included and has to be or-ed in separately.
            return (BDat0)((int)dataMode << dataModeShift);
        }

        public override string ToString()
        {
            // Flags print as two hex digits each, so an empty record's flags show as 00 00 00 00.
            return String.Format("BandMemory Band {0} VFO A {1} {2} VFO B {3} {4} Flags {5:X2} {6:X2} {7:X2} {8:X2}",
                                 bandID, vfoA, modeA, vfoB, modeB, (byte)flags0, (byte)flags1, (byte)flags2, (byte)flags3);
        }
    }
}
