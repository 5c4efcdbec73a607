namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// The transceiver's bands: the 11 normal bands in the order of Form1's normalBandNames, then
    /// the 9 transverter bands. MaxValue means "no band".
    /// </summary>
    internal static class Band
    {
        internal enum BandID : byte
        {
            Band160 = 0, Band80, Band60, Band40, Band30, Band20, Band17, Band15, Band12, Band10, Band6,
            XV1, XV2, XV3, XV4, XV5, XV6, XV7, XV8, XV9,
            MaxValue = byte.MaxValue
        }

        internal const byte FirstTransverterBandNumber = (byte)BandID.XV1;

        /// <summary>
        /// The MHz each normal band starts at, in BandID order.
        /// </summary>
        private static readonly uint[] bandMHz = new uint[] { 1, 3, 5, 7, 10, 14, 18, 21, 24, 28, 50 };

        internal static bool IsNormalBand(BandID bandID)
        {
            return bandID <= BandID.Band6;
        }

        internal static bool IsTransverterBand(BandID bandID)
        {
            return bandID >= BandID.XV1 && bandID <= BandID.XV9;
        }

        internal static bool IsMaxValueBand(BandID bandID)
        {
            return bandID == BandID.MaxValue;
        }

        /// <summary>
        /// The MHz a normal band starts at, for example 28 for the 10 m band; 0 for any other band.
        /// </summary>
        internal static uint BandToMHz(BandID bandID)
        {
            return IsNormalBand(bandID) ? bandMHz[(int)bandID] : 0U;
        }
    }
}
