using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// A VFO frequency below 100 MHz as the radio stores it: one byte each for MHz, 10 kHz, 100 Hz
    /// and 1 Hz. An erased VFO reads 0xFF in every byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Vfo
    {
        private const byte erased = 0xFF;

        /// <summary>
        /// The lowest MHz of each normal band, in Band.BandID order; a band reaches up to the next
        /// one. Frequencies from 55 MHz up belong to no band.
        /// </summary>
        private static readonly byte[] bandSwitchMHz = new byte[] { 0, 3, 5, 7, 9, 13, 17, 20, 23, 26, 38, 55 };

        private byte mHz;
        private byte kHz10;
        private byte hz100;
        private byte hz;

        internal Vfo(byte mHz, byte kHz10, byte hz100, byte hz)
        {
            this.mHz = mHz;
            this.kHz10 = kHz10;
            this.hz100 = hz100;
            this.hz = hz;
        }

        internal static Vfo Empty = new Vfo(erased, erased, erased, erased);

        internal byte MHz
        {
            get { return mHz; }
            set { mHz = value; }
        }

        internal byte KHz10
        {
            get { return kHz10; }
        }

        /// <summary>
        /// The part below 10 kHz, in Hz (0 to 9999).
        /// </summary>
        internal int Hz
        {
            get { return hz100 * 100 + hz; }
        }

        internal bool IsEmpty
        {
            get { return mHz == erased; }
        }

        internal bool IsMinValue
        {
            get { return mHz == 0 && kHz10 == 0 && hz100 == 0 && hz == 0; }
        }

        /// <summary>
        /// The band the radio switches to for this frequency. Both models switch bands at the same
        /// frequencies. Below 100 kHz and from 55 MHz up there is no band.
        /// </summary>
        internal Band.BandID VfoBandID(bool isKX3)
        {
            if (IsEmpty || (mHz == 0 && kHz10 < 10))
            {
                return Band.BandID.MaxValue;
            }
            for (int i = 0; i < bandSwitchMHz.Length - 1; ++i)
            {
                if (mHz < bandSwitchMHz[i + 1])
                {
                    return (Band.BandID)i;
                }
            }
            return Band.BandID.MaxValue;
        }

        /// <summary>
        /// Parses a frequency in MHz, in the current culture, with at most 1 Hz resolution and below
        /// 25600 MHz.
        /// </summary>
        internal static bool Parse(string str, out decimal freq)
        {
            if (!Decimal.TryParse(str, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
                                  CultureInfo.CurrentCulture, out freq))
            {
                return false;
            }
            return freq > 0M && freq < 25600M && Decimal.Round(freq, 6) == freq;
        }

        /// <summary>
        /// An empty text (an unused memory) or a frequency that Parse accepts.
        /// </summary>
        internal static bool IsValidVfoParse(string str)
        {
            decimal freq;
            return String.IsNullOrEmpty(str) || Parse(str, out freq);
        }

        public override string ToString()
        {
            return IsEmpty ? "Empty" : string.Format(CultureInfo.InvariantCulture, "{0}.{1:D2}{2:D4}", mHz, kHz10, Hz);
        }
    }
}
