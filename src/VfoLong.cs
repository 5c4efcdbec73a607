using System;
using System.Globalization;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// A frequency of any size: the hundreds of MHz beside a Vfo, which holds the rest.
    /// </summary>
    internal struct VfoLong
    {
        private byte mHz100;
        private Vfo vfo;

        internal VfoLong(byte mHz100, Vfo vfo)
        {
            this.mHz100 = mHz100;
            this.vfo = vfo;
        }

        /// <summary>
        /// A frequency in MHz; one that Vfo.Parse would refuse gives an empty VfoLong.
        /// </summary>
        internal VfoLong(decimal mHz)
        {
            mHz100 = 0;
            vfo = Vfo.Empty;
            if (mHz > 0M && mHz < 25600M)
            {
                long hz = (long)Decimal.Round(mHz * 1000000M);
                mHz100 = (byte)(hz / 100000000);
                vfo = new Vfo((byte)(hz / 1000000 % 100), (byte)(hz / 10000 % 100), (byte)(hz / 100 % 100), (byte)(hz % 100));
            }
        }

        internal VfoLong(string str) : this(ParseOrZero(str))
        {
        }

        private static decimal ParseOrZero(string str)
        {
            decimal mHz;
            return Vfo.Parse(str, out mHz) ? mHz : 0M;
        }

        internal Vfo Vfo
        {
            get { return vfo; }
            set { vfo = value; }
        }

        internal byte MHz100
        {
            get { return mHz100; }
            set { mHz100 = value; }
        }

        internal bool IsEmpty
        {
            get { return vfo.IsEmpty; }
        }

        /// <summary>
        /// Above every normal band, so only a transverter can reach it.
        /// </summary>
        internal bool IsPotentialXvtrFreq
        {
            get { return !IsEmpty && (mHz100 > 0 || vfo.VfoBandID(false) == Band.BandID.MaxValue); }
        }

        internal decimal DecimalMegaHertz
        {
            get
            {
                if (IsEmpty)
                {
                    return 0M;
                }
                return mHz100 * 100M + vfo.MHz + vfo.KHz10 / 100M + vfo.Hz / 1000000M;
            }
        }

        /// <summary>
        /// The grid's text for the frequency, such as 14.195000; empty when there is none.
        /// </summary>
        public override string ToString()
        {
            return IsEmpty ? String.Empty : DecimalMegaHertz.ToString("F6", CultureInfo.CurrentCulture);
        }
    }
}
