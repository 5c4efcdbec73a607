using System.Runtime.InteropServices;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// A transverter assignment as the radio stores it, 10 bytes: its state (0 off, 1 on, 2 on as
    /// the internal 2 m module; an erased 0xFF is off), the RF frequency it starts at as hundreds of
    /// MHz and MHz, and the band that carries its IF. The other bytes are reserved.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 10)]
    internal struct Transverter
    {
        private const byte stateOn = 1;
        private const byte stateK144XV = 2;

        private byte state;
        private byte mHz100;
        private byte mHz;
        private Band.BandID ifBand;

        internal bool IsOn
        {
            get { return state == stateOn || state == stateK144XV; }
        }

        internal bool IsK144XV
        {
            get { return state == stateK144XV; }
        }

        internal byte MHz100
        {
            get { return mHz100; }
        }

        internal byte MHz
        {
            get { return mHz; }
        }

        internal Band.BandID IFBand
        {
            get { return ifBand; }
        }
    }
}
