// Stand-in for the transceiver, a device that is not rebuilt here: it answers the serial protocol
// that src/Context.cs speaks, on one end of a pseudo-terminal, from an EEPROM image it holds in
// memory, and prints each command it receives. It is compiled together with the program's own
// Band, Vfo, VfoLong and BandMemory sources for the band records' layout.
//
// mono TransceiverStandIn.exe DEVICE TRANSVERTER-FILE [--option TEXT]
//   DEVICE            the stand-in's end of the pty pair
//   TRANSVERTER-FILE  the 9 transverter records (see transverters.txt)
//   --option TEXT     the option text answered to OM; (default -----------01; -----------02 is
//                     the small model, whose characters 13-14 of the answer are 02)
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Dralarel.FrequencyMemoryEditor
{
    internal static class TransceiverStandIn
    {
        private const int bankSize = 256;
        private const int bankCount = 12 + 200 / 4;
        private const int memoryBankFirst = 12;
        private const int memorySize = 64;
        private const int transverterDataOffset = 162;

        private static readonly byte[] eeprom = new byte[bankSize * bankCount];
        private static string optionText = "-----------01";
        private static long vfoAHz = 14000000;

        private static int Main(string[] args)
        {
            if (args.Length != 2 && !(args.Length == 4 && args[2] == "--option"))
            {
                Console.Error.WriteLine("usage: TransceiverStandIn.exe DEVICE TRANSVERTER-FILE [--option TEXT]");
                return 2;
            }
            if (args.Length == 4)
            {
                optionText = args[3];
            }
            for (int i = 0; i < eeprom.Length; ++i)
            {
                eeprom[i] = 0xFF;
            }
            for (int i = 0; i < 11; ++i)
            {
                PutBandRecord(1, 16 * i, (Band.BandID)i, Band.BandToMHz((Band.BandID)i));
            }
            for (int i = 0; i < 9; ++i)
            {
                PutBandRecord(2, 16 * i, (Band.BandID)(Band.FirstTransverterBandNumber + i), Band.BandToMHz(Band.BandID.Band10));
            }
            int offset = Address(2, transverterDataOffset);
            foreach (string line in File.ReadAllLines(args[1]))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                {
                    foreach (string hex in line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        eeprom[offset++] = byte.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    }
                }
            }
            Console.WriteLine("Transceiver stand-in on {0}, option text {1}", args[0], optionText);
            using (FileStream port = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                StringBuilder command = new StringBuilder();
                int b;
                while ((b = port.ReadByte()) >= 0)
                {
                    if (b != ';')
                    {
                        command.Append((char)b);
                        continue;
                    }
                    string answer = Answer(command.ToString());
                    Console.WriteLine("{0};  ->  {1}", command, answer ?? "(no answer)");
                    command.Length = 0;
                    if (answer != null)
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(answer);
                        port.Write(bytes, 0, bytes.Length);
                        port.Flush();
                    }
                }
            }
            return 0;
        }

        private static int Address(int bank, int offset)
        {
            return bank * bankSize + offset;
        }

        private static void PutBandRecord(int bank, int offset, Band.BandID bandID, uint mHz)
        {
            BandMemory bandMemory = BandMemory.Empty;
            bandMemory.BandID = bandID;
            bandMemory.VfoA = new VfoLong(mHz).Vfo;
            bandMemory.VfoB = bandMemory.VfoA;
            IntPtr buffer = Marshal.AllocHGlobal(16);
            Marshal.StructureToPtr(bandMemory, buffer, false);
            Marshal.Copy(buffer, eeprom, Address(bank, offset), 16);
            Marshal.FreeHGlobal(buffer);
        }

        private static string Hex(int value)
        {
            return ((byte)value).ToString("X2", CultureInfo.InvariantCulture);
        }

        private static int HexAt(string text, int index)
        {
            return int.Parse(text.Substring(index, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The answer to one command without its ';', or null for a command that has none.
        /// </summary>
        private static string Answer(string command)
        {
            try
            {
                if (command.Length == 0)
                {
                    return ";";
                }
                if (command == "OM")
                {
                    return "OM" + optionText + ";";
                }
                if (command == "FA")
                {
                    return "FA" + vfoAHz.ToString("D11", CultureInfo.InvariantCulture) + ";";
                }
                if (command.StartsWith("MC", StringComparison.Ordinal) && command.Length == 5)
                {
                    Recall(int.Parse(command.Substring(2), CultureInfo.InvariantCulture));
                    return null;
                }
                if ((command.StartsWith("ER", StringComparison.Ordinal) || command.StartsWith("EW", StringComparison.Ordinal)) && command.Length >= 10)
                {
                    return ReadOrWrite(command);
                }
            }
            catch (FormatException)
            {
            }
            return "?;";
        }

        private static string ReadOrWrite(string command)
        {
            int bank = HexAt(command, 2);
            int offset = HexAt(command, 4);
            int length = HexAt(command, 6);
            bool write = command[1] == 'W';
            int sum = 0;
            for (int i = 2; i < command.Length; i += 2)
            {
                sum += HexAt(command, i);
            }
            if (command.Length != 10 + (write ? 2 * length : 0) || (sum & 0xFF) != 0 || bank >= bankCount || offset + length > bankSize)
            {
                return "?;";
            }
            int address = Address(bank, offset);
            StringBuilder answer = new StringBuilder(command.Substring(0, 8));
            sum = bank + offset + length;
            for (int i = 0; i < length; ++i)
            {
                if (write)
                {
                    eeprom[address + i] = (byte)HexAt(command, 8 + 2 * i);
                }
                else
                {
                    answer.Append(Hex(eeprom[address + i]));
                    sum += eeprom[address + i];
                }
            }
            return answer.Append(Hex(-sum)).Append(';').ToString();
        }

        /// <summary>
        /// Memory n's VFO A becomes the VFO A frequency; an erased memory changes nothing.
        /// </summary>
        private static void Recall(int memoryID)
        {
            int address = Address(memoryBankFirst + memoryID / 4, memorySize * (memoryID % 4));
            if (eeprom[address] == 0xFF)
            {
                return;
            }
            IntPtr buffer = Marshal.AllocHGlobal(16);
            Marshal.Copy(eeprom, address, buffer, 16);
            BandMemory bandMemory = (BandMemory)Marshal.PtrToStructure(buffer, typeof(BandMemory));
            Marshal.FreeHGlobal(buffer);
            vfoAHz = (long)(new VfoLong(0, bandMemory.VfoA).DecimalMegaHertz * 1000000M);
        }
    }
}
