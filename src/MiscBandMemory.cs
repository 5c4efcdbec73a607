using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// The memory settings beyond the band record, 16 bytes: a flag byte, the repeater offset in
    /// kHz and the PL tone as its place in PLTones plus one (0 for none); the rest is reserved.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
    internal struct MiscBandMemory
    {
        [Flags]
        internal enum BDat4 : byte
        {
            None = 0
        }

        private const decimal repeaterOffsetStep = 0.020M;
        private const decimal repeaterOffsetMaximum = 5.0M;

        /// <summary>
        /// The CTCSS tones in Hz.
        /// </summary>
        internal static readonly decimal[] PLTones = new decimal[] {
            67.0M, 69.3M, 71.9M, 74.4M, 77.0M, 79.7M, 82.5M, 85.4M, 88.5M, 91.5M, 94.8M, 97.4M, 100.0M,
            103.5M, 107.2M, 110.9M, 114.8M, 118.8M, 123.0M, 127.3M, 131.8M, 136.5M, 141.3M, 146.2M, 151.4M,
            156.7M, 159.8M, 162.2M, 165.5M, 167.9M, 171.3M, 173.8M, 177.3M, 179.9M, 183.5M, 186.2M, 189.9M,
            192.8M, 196.6M, 199.5M, 203.5M, 206.5M, 210.7M, 218.1M, 225.7M, 229.1M, 233.6M, 241.8M, 250.3M, 254.1M };

        private BDat4 flags4;
        private short repeaterOffsetKHz;
        private byte plTone;

        internal static MiscBandMemory Empty = new MiscBandMemory();

        internal BDat4 Flags4
        {
            get { return flags4; }
            set { flags4 = value; }
        }

        /// <summary>
        /// The offset in the grid's text, such as +0.600; empty for none. Text that
        /// ParseRepeaterOffset refuses sets no offset.
        /// </summary>
        internal string RepeaterOffset
        {
            get { return FormatRepeaterOffset(repeaterOffsetKHz / 1000M); }
            set
            {
                decimal offset;
                repeaterOffsetKHz = ParseRepeaterOffset(value, out offset) ? (short)(offset * 1000M) : (short)0;
            }
        }

        /// <summary>
        /// The tone's text, such as 100.0; null for none.
        /// </summary>
        internal string PLTone
        {
            get { return (plTone > 0 && plTone <= PLTones.Length) ? FormatPLTone(PLTones[plTone - 1]) : null; }
        }

        internal void EncodePLTone(string text)
        {
            plTone = 0;
            for (int i = 0; i < PLTones.Length; ++i)
            {
                if (FormatPLTone(PLTones[i]) == text)
                {
                    plTone = (byte)(i + 1);
                }
            }
        }

        internal static string FormatPLTone(decimal tone)
        {
            return tone.ToString("0.0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An offset in MHz with its sign and three decimals, such as -0.600; empty for 0.
        /// </summary>
        internal static string FormatRepeaterOffset(decimal offset)
        {
            return (offset == 0M) ? String.Empty : offset.ToString("+0.000;-0.000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An offset in MHz, signed or not, a multiple of 0.020 and at most 5.0 either way.
        /// </summary>
        internal static bool ParseRepeaterOffset(string text, out decimal offset)
        {
            if (!Decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
                                  CultureInfo.InvariantCulture, out offset))
            {
                return false;
            }
            return Math.Abs(offset) <= repeaterOffsetMaximum && (offset % repeaterOffsetStep) == 0M;
        }

        public override string ToString()
        {
            return String.Format("MiscBandMemory Flags {0:X2} Offset {1} PL Tone {2}", (byte)flags4, RepeaterOffset, PLTone);
        }
    }
}
