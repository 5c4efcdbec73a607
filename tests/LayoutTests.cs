/*
 * Checks, without a form, the marshalled sizes of the radio's record structs, a byte round trip of
 * a filled memory record, and the parse and format rules for repeater offsets, frequencies and
 * display IDs. Each test builds its values directly and compares them with fixed numbers and
 * strings.
 */
using System.Runtime.InteropServices;
using NUnit.Framework;

namespace Dralarel.FrequencyMemoryEditor.Tests
{
    /// <summary>
    /// The radio's byte layout and the frequency, offset and memory rules the jobs rest on.
    /// </summary>
    [TestFixture]
    internal class LayoutTests
    {
        [Test]
        public void StructsHaveTheRadiosSizes()
        {
            // Marshal.SizeOf gives the unmanaged size of each struct; 64 is also the byte count
            // RawSerialize produces for one memory record.
            Assert.AreEqual(16, Marshal.SizeOf(typeof(BandMemory)));
            Assert.AreEqual(10, Marshal.SizeOf(typeof(Transverter)));
            Assert.AreEqual(64, Marshal.SizeOf(typeof(FrequencyMemory)));
        }

        [Test]
        public void FrequencyMemorySurvivesRawSerialization()
        {
            BandMemory bandMemory = BandMemory.Empty;
            bandMemory.VfoA = new VfoLong(14.195123M).Vfo;
            bandMemory.VfoB = new VfoLong(14.2M).Vfo;
            bandMemory.ModeA = BandMemory.Mode.CW;
            bandMemory.ModeB = BandMemory.Mode.FM;
            // 0x61 in Flags0 reads back as data mode PSKD.
            bandMemory.Flags0 = (BandMemory.BDat0)0x61;
            bandMemory.Flags1 = BandMemory.BDat1.Split;
            bandMemory.BandID = Band.BandID.Band20;
            MiscBandMemory misc = new MiscBandMemory();
            misc.RepeaterOffset = "-0.600";
            misc.EncodePLTone("100.0");
            FrequencyMemory memory = FrequencyMemory.Empty;
            memory.BandMemory = bandMemory;
            memory.MiscBandMemory = misc;
            // Both text fields are longer than their slots, so the round trip also shows
            // truncation: the label keeps five characters, 'DX123'.
            memory.MemoryLabel = new MemoryLabel("DX123456");
            // The first 23 characters are 'Twenty metres é net and'; dropping the non-ASCII é
            // leaves two spaces, giving 'Twenty metres  net and'.
            memory.Description = "Twenty metres \u00e9 net and more than enough";

            byte[] bytes = Context.RawSerialize(memory);
            Assert.AreEqual(64, bytes.Length);
            FrequencyMemory back = (FrequencyMemory)Context.RawDeserialize(bytes, 0, typeof(FrequencyMemory));

            Assert.AreEqual(14.195123M, new VfoLong(0, back.BandMemory.VfoA).DecimalMegaHertz);
            Assert.AreEqual(14.2M, new VfoLong(0, back.BandMemory.VfoB).DecimalMegaHertz);
            Assert.AreEqual(BandMemory.Mode.CW, back.BandMemory.ModeA);
            Assert.AreEqual(BandMemory.Mode.FM, back.BandMemory.ModeB);
            Assert.AreEqual(BandMemory.DataMode.PSKD, BandMemory.DataModeFromBDat0(back.BandMemory.Flags0));
            Assert.AreEqual(BandMemory.BDat1.Split, back.BandMemory.Flags1);
            Assert.AreEqual(Band.BandID.Band20, back.BandMemory.BandID);
            Assert.AreEqual("DX123", back.MemoryLabel.Text);
            Assert.AreEqual("Twenty metres  net and", back.Description, "cut to 23 characters, then ASCII only");
            Assert.AreEqual("-0.600", back.MiscBandMemory.RepeaterOffset);
            Assert.AreEqual("100.0", back.MiscBandMemory.PLTone);
        }

        [Test]
        public void RepeaterOffsetsAreMultiplesOfTwentyKilohertzUpToFive()
        {
            decimal offset;
            // An offset must be a whole multiple of 0.020 MHz and at most 5 in size: '+.6' is 30
            // steps and formats as '+0.600', '-5' passes, 5.020 is too large, 0.633 falls between
            // steps (31.65), and 'abc' fails.
            Assert.IsTrue(MiscBandMemory.ParseRepeaterOffset("+.6", out offset));
            Assert.AreEqual("+0.600", MiscBandMemory.FormatRepeaterOffset(offset));
            Assert.IsTrue(MiscBandMemory.ParseRepeaterOffset("-5", out offset));
            Assert.IsFalse(MiscBandMemory.ParseRepeaterOffset("5.020", out offset));
            Assert.IsFalse(MiscBandMemory.ParseRepeaterOffset("0.633", out offset));
            Assert.IsFalse(MiscBandMemory.ParseRepeaterOffset("abc", out offset));
            // A zero offset formats as empty text.
            Assert.AreEqual("", MiscBandMemory.FormatRepeaterOffset(0M));
        }

        [Test]
        public void FrequenciesSplitIntoTheRadiosParts()
        {
            // 144.2 MHz splits into 1 hundred-MHz digit, 44 MHz and 20 steps of 10 kHz, because
            // 0.2 MHz is 200 kHz.
            VfoLong vfoLong = new VfoLong(144.2M);
            Assert.AreEqual(1, vfoLong.MHz100);
            Assert.AreEqual(44, vfoLong.Vfo.MHz);
            Assert.AreEqual(20, vfoLong.Vfo.KHz10);
            Assert.IsTrue(vfoLong.IsPotentialXvtrFreq);
            Assert.IsFalse(new VfoLong(50.1M).IsPotentialXvtrFreq);
            Assert.IsTrue(new VfoLong("abc").IsEmpty);
            Assert.IsTrue(new VfoLong(0M).IsEmpty);
            Assert.AreEqual(Band.BandID.Band80, new VfoLong(3.573M).Vfo.VfoBandID(false));
            Assert.AreEqual(Band.BandID.Band6, new VfoLong(50.1M).Vfo.VfoBandID(false));
            // Band.BandID.MaxValue marks a frequency in no band, whether below every band (0.05
            // MHz) or between bands (60 MHz).
            Assert.AreEqual(Band.BandID.MaxValue, new VfoLong(0.05M).Vfo.VfoBandID(false));
            Assert.AreEqual(Band.BandID.MaxValue, new VfoLong(60M).Vfo.VfoBandID(false));
            // An empty entry parses as valid; seven decimal places are too many.
            Assert.IsTrue(Vfo.IsValidVfoParse(""));
            Assert.IsFalse(Vfo.IsValidVfoParse("14.1234567"));
        }

        [Test]
        public void DisplayIDsNameTheQuickMemories()
        {
            // General memories get two-digit IDs, quick memories get band and slot, and an ID
            // without a name gets a trailing '?', as 150 does.
            Assert.AreEqual("07", Form1.FormDisplayID(7));
            Assert.AreEqual("80 M2", Form1.FormDisplayID(105));
            Assert.AreEqual("6 M4", Form1.FormDisplayID(143));
            Assert.AreEqual("XV2 M3", Form1.FormDisplayID(170));
            Assert.AreEqual("150?", Form1.FormDisplayID(150));
        }
    }
}
