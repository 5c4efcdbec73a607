/*
 * Runs one request to the transceiver over a serial port as a state machine: Context holds the
 * shared state, and nested State objects decide each step. StartRequest enters SpeedState, which
 * finds the baud rate. An option-module query and three EEPROM reads then fill caches on Form1,
 * and each is skipped when its cache is already filled. ReadTransverterState then branches on the
 * requested function to reading, writing or erasing memories, or to a frequency change. Received
 * bytes arrive through OnDataReceived and timeouts through OnTimerExpiry, and both are forwarded
 * to the current state. A finished request ends in FinalState, which posts completion back to the
 * dialog.
 */
namespace Dralarel.FrequencyMemoryEditor
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO.Ports;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// Owns the serial exchange for one ReadWriteDialog and keeps one instance of each state, so a
	/// state's fields persist between visits. States move the machine only through
	/// SetStateAndHandle or SetStateInitializeAndHandle.
	/// </summary>
	internal class Context
	{
		#region Constants

		/// <summary>
		/// Response timeout in milliseconds while probing baud rates. It is short so that a wrong
		/// rate is abandoned quickly.
		/// </summary>
		private const int IntervalSpeed = 1000;

		/// <summary>
		/// Default response timeout in milliseconds for every other command-response state.
		/// </summary>
		private const int IntervalNormal = 8000;

		/// <summary>
		/// A bare semicolon is sent as the probe, and SpeedState accepts only an identical echo as
		/// proof that the rate is right.
		/// </summary>
		private const string commandSemicolon = ";";

		private const string commandReadOptionModule = "OM;";

		private const string responsePrefixOptionModule = "OM";

		/// <summary>
		/// Upper bound on one assembled reply. A 64-byte ER reply is 11 + 2 * 64 = 139 characters,
		/// well inside it.
		/// </summary>
		private const int responseBufferSize = 512;

		internal const int QuickMemoriesPerBand = 4;

		/// <summary>
		/// Memory numbering: general-purpose memories are 0 to 99, normal quick memories 100 to
		/// 143, and transverter quick memories 164 to 199, 180 in total.
		/// </summary>
		internal const int FirstGeneralPurposeMemoryNumber = 0;

		internal const int GeneralPurposeMemoryCount = 100;

		internal const int LastGeneralPurposeMemoryNumber = FirstGeneralPurposeMemoryNumber + GeneralPurposeMemoryCount - 1;

		internal const int FirstNormalQuickMemoryNumber = 100;

		internal const int NormalQuickMemoryCount = 44;

		internal const int LastNormalQuickMemoryNumber = FirstNormalQuickMemoryNumber + NormalQuickMemoryCount - 1;

		internal const int FirstTransverterQuickMemoryNumber = 164;

		internal const int TransverterQuickMemoryCount = 36;

		internal const int LastTransverterQuickMemoryNumber = FirstTransverterQuickMemoryNumber + TransverterQuickMemoryCount - 1;

		internal const int TotalMemoryCount = GeneralPurposeMemoryCount + NormalQuickMemoryCount + TransverterQuickMemoryCount;

		/// <summary>
		/// Each frequency memory occupies 64 EEPROM bytes, and four fill a 256-byte bank. Banks
		/// start at 12, so memory 5 lives in bank 13 at offset 64.
		/// </summary>
		internal const int frequencyMemorySize = 64;

		internal const int frequencyMemoriesPerBank = 4;

		internal const byte frequencyMemoryBankFirst = 12;

		/// <summary>
		/// Number of sends a CommandResponseState makes before giving up: the first send plus nine
		/// resends after timeouts.
		/// </summary>
		internal const int retryLimit = 10;

		#endregion

		#region Fields

		private string commandString;

		/// <summary>
		/// The reply currently being dispatched. OnDataReceived sets it just before calling the
		/// state and clears it straight afterwards.
		/// </summary>
		private string currentResponse;

		private State currentState;

		/// <summary>
		/// EEPROM address used by ConstructPromReadCommand and ConstructPromWriteCommand. It is set
		/// by ComputePromAddress, by the bank setters, or by the read states directly.
		/// </summary>
		private int eepromBank;

		private int eepromOffset;

		/// <summary>
		/// Set by CancelRequest or AdvanceError and read through HasException. Once set, the next
		/// SendRequest ends the request instead of sending. StartRequest clears it.
		/// </summary>
		private volatile Exception finalException;

		private Form1 form1;

		private long intervalStartTicks;

		private ReadWriteDialog.Function function;

		/// <summary>
		/// Position in memoryIDs. It is reset only by the Memory1 states' Initialize and advanced
		/// by the Memory2 states' Advance.
		/// </summary>
		private int ixMemoryID;

		internal short[] memoryIDs;

		private short memoryID;

		private ReadWriteDialog readWriteDialog;

		private int responseSize;

		private long startTicks;

		/// <summary>
		/// Collects the bytes of one reply across calls to OnDataReceived. responseSize is the fill
		/// count.
		/// </summary>
		private byte[] responseBuffer = new byte[responseBufferSize];

		private SpeedState speedState;

		private GetOptionModuleState getOptionModuleState;

		private ReadNormalBandMemoryState readNormalBandMemoryState;

		private ReadTransverterBandMemoryState readTransverterBandMemoryState;

		private ReadTransverterState readTransverterState;

		private ChangeFrequencyState changeFrequencyState;

		private ReadMemory1State readMemory1State;

		private ReadMemory2State readMemory2State;

		private WriteMemory1State writeMemory1State;

		private WriteMemory2State writeMemory2State;

		private FinalState finalState;

		#endregion

		#region Constructors

		internal Context(ReadWriteDialog readWriteDialog, ReadWriteDialog.Function function, string commandString) : this(readWriteDialog, function)
		{
			this.commandString = commandString;
		}

		/// <summary>
		/// Progress runs from 0 to the last index. Math.Max keeps Maximum at 0 when memoryIDs is
		/// empty, so it never goes negative.
		/// </summary>
		internal Context(ReadWriteDialog readWriteDialog, ReadWriteDialog.Function function, short[] memoryIDs) : this(readWriteDialog, function)
		{
			this.memoryIDs = memoryIDs;
			this.readWriteDialog.ProgressBar.Minimum = 0;
			this.readWriteDialog.ProgressBar.Maximum = Math.Max(0, memoryIDs.Length - 1);
		}

		private Context(ReadWriteDialog readWriteDialog, ReadWriteDialog.Function function)
		{
			this.function = function;
			this.readWriteDialog = readWriteDialog;
			this.form1 = readWriteDialog.Form1;
			this.speedState = new SpeedState(this);
			this.getOptionModuleState = new GetOptionModuleState(this);
			this.readMemory1State = new ReadMemory1State(this);
			this.readMemory2State = new ReadMemory2State(this);
			this.readNormalBandMemoryState = new ReadNormalBandMemoryState(this);
			this.readTransverterBandMemoryState = new ReadTransverterBandMemoryState(this);
			this.changeFrequencyState = new ChangeFrequencyState(this);
			this.readTransverterState = new ReadTransverterState(this);
			this.writeMemory1State = new WriteMemory1State(this);
			this.writeMemory2State = new WriteMemory2State(this);
			this.finalState = new FinalState(this);
			// Starting in finalState makes IsFinalState true, which is the only condition under
			// which StartRequest will run.
			this.currentState = this.finalState;
		}

		#endregion

		#region Properties

		private State CurrentState
		{
			get
			{
				return this.currentState;
			}

			// Every state change passes through here, so the trace log shows each transition in
			// order.
			set
			{
				this.currentState = value;
				if (Properties.Settings.Default.trace)
				{
					this.AppendText("Context.State: " + this.currentState.GetType().Name);
				}
			}
		}

		internal bool HasException
		{
			get
			{
				return this.finalException != null;
			}
		}

		internal bool IsFinalState
		{
			get
			{
				return this.currentState == this.finalState;
			}
		}

		private ReadWriteDialog ReadWriteDialog
		{
			get
			{
				return this.readWriteDialog;
			}
		}

		private SerialPort SerialPort
		{
			get
			{
				return this.readWriteDialog.serialPort;
			}
		}

		private System.Windows.Forms.Timer Timer
		{
			get
			{
				return this.readWriteDialog.timer1;
			}
		}

		#endregion

		#region Methods

		private void AppendText(string text)
		{
			this.ReadWriteDialog.AppendText(text);
		}

		private void AppendText(string format, params object[] args)
		{
			this.AppendText(String.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Keeps any exception already recorded, so a real failure is not replaced by a
		/// cancellation. Nothing is stopped directly: the current state sees HasException at its
		/// next SendRequest and goes to FinalState.
		/// </summary>
		internal bool CancelRequest()
		{
			if (!this.HasException)
			{
				this.finalException = new OperationCanceledException();
			}

			return true;
		}

		/// <summary>
		/// An EW reply is 11 characters and echoes the command's first eight: "EW", bank, offset
		/// and length. Its four hex bytes from index 2, including its own check byte, must sum to 0
		/// modulo 256.
		/// </summary>
		private static void CheckEWResponse(string writeCommand, string response)
		{
			if (writeCommand.Length < 11)
			{
				throw new ArgumentOutOfRangeException("writeCommand", writeCommand, "Write Command too short");
			}

			if (response.Length != 11)
			{
				throw new ArgumentOutOfRangeException("response", response, "Incorrect response length");
			}

			if (response.Substring(0, 8) != writeCommand.Substring(0, 8))
			{
				throw new ArgumentOutOfRangeException("response", response, "Response prefix != write command prefix");
			}

			// For example, bank 0D, offset 40 and length 40 need a check byte of 73, since 13 + 64
			// + 64 + 115 = 256.
			byte aa = byte.Parse(response.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte dd = byte.Parse(response.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte ee = byte.Parse(response.Substring(6, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte cc = byte.Parse(response.Substring(8, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);

			int sum = aa + dd + ee + cc;
			byte checkByte = (byte)sum;

			if (checkByte != 0)
			{
				throw new ArgumentOutOfRangeException("response", response, "Checksum test failure");
			}
		}

		/// <summary>
		/// Four 64-byte memories fit per bank. Memory 5 gives bank 12 + 1 = 13 and offset 64 * 1 =
		/// 64. Memory 199 gives bank 61 and offset 192.
		/// </summary>
		private void ComputePromAddress()
		{
			eepromBank = frequencyMemoryBankFirst + (memoryID / frequencyMemoriesPerBank);
			eepromOffset = frequencyMemorySize * (memoryID % frequencyMemoriesPerBank);
		}

		/// <summary>
		/// Builds "ER" followed by bank, offset, length and check byte, each as two hex digits,
		/// then ';', which is 11 characters in all. The check byte is the negated sum, so all four
		/// bytes add to 0 modulo 256. Memory 5 read in full gives 13 + 64 + 64 = 141 and a check
		/// byte of 115, which makes "ER0D404073;".
		/// </summary>
		private string ConstructPromReadCommand(int readLength)
		{
			int sum = eepromBank + eepromOffset + readLength;
			byte checkByte = (byte)(-sum);

			StringBuilder sb = new StringBuilder(11);
			sb.Append("ER");
			sb.Append(Context.ToHex((byte)eepromBank));
			sb.Append(Context.ToHex((byte)eepromOffset));
			sb.Append(Context.ToHex((byte)readLength));
			sb.Append(Context.ToHex(checkByte));
			sb.Append(';');

			return sb.ToString();
		}

		/// <summary>
		/// Like the read command, but the hex data bytes follow the length and are included in the
		/// negated sum. 64 data bytes give a command of 2 + 6 + 128 + 2 + 1 = 139 characters.
		/// </summary>
		private string ConstructPromWriteCommand(byte[] bytes)
		{
			int sum = eepromBank + eepromOffset + bytes.Length;

			StringBuilder sb = new StringBuilder();
			sb.Append("EW");
			sb.Append(Context.ToHex((byte)eepromBank));
			sb.Append(Context.ToHex((byte)eepromOffset));
			sb.Append(Context.ToHex((byte)bytes.Length));

			for (int i = 0; i < bytes.Length; i++)
			{
				sum += bytes[i];
				sb.Append(Context.ToHex(bytes[i]));
			}

			byte checkByte = (byte)(-sum);
			sb.Append(Context.ToHex(checkByte));
			sb.Append(';');

			return sb.ToString();
		}

		/// <summary>
		/// Looks up the data row for the current memoryID and converts it to the EEPROM layout for
		/// writing.
		/// </summary>
		private FrequencyMemory CreateFrequencyMemory()
		{
			K3MEDataSet.FrequencyMemoryDataTable table = this.form1.K3MEDataSet.FrequencyMemory;
			K3MEDataSet.FrequencyMemoryRow dataRow = table.FindByID(this.memoryID);

			return this.FrequencyMemoryFromDataRow(dataRow);
		}

		/// <summary>
		/// Converts a row to a FrequencyMemory. A zero VFO A frequency yields
		/// FrequencyMemory.Empty, which WriteMemory2State writes as an erased memory.
		/// </summary>
		private FrequencyMemory FrequencyMemoryFromDataRow(K3MEDataSet.FrequencyMemoryRow dataRow)
		{
			FrequencyMemory frequencyMemory = FrequencyMemory.Empty;
			decimal vfoA = dataRow.GetVfoA();

			if (!vfoA.Equals(0.0M))
			{
				VfoLong a = new VfoLong(vfoA);
				VfoLong b = new VfoLong(dataRow.GetVfoB());
				Band.BandID bandID2 = Band.BandID.MaxValue;

				// A transverter band found for VFO A wins. RF frequencies are converted to the
				// transceiver's IF and MHz100 is cleared. If VFO B is not on the same transverter
				// band, it is replaced by VFO A.
				if (a.IsPotentialXvtrFreq)
				{
					Band.BandID xvtrAID = this.form1.XvtrBandCheck(a);

					if (xvtrAID != Band.BandID.MaxValue)
					{
						bandID2 = xvtrAID;

						if (xvtrAID != this.form1.XvtrBandCheck(b))
						{
							b = a;
						}

						a.Vfo = this.form1.ConvertRFtoIF(a, xvtrAID);
						a.MHz100 = 0;
						b.Vfo = this.form1.ConvertRFtoIF(b, xvtrAID);
						b.MHz100 = 0;
					}
				}

				// No transverter match: the band comes from VFO A's frequency, and VFO B is again
				// replaced by VFO A when it falls on a different band.
				if (bandID2 == Band.BandID.MaxValue)
				{
					bandID2 = a.Vfo.VfoBandID(this.form1.IsKX3);

					if (bandID2 != b.Vfo.VfoBandID(this.form1.IsKX3))
					{
						b = a;
					}
				}

				// Normal bands index BandMemories directly. Transverter bands are shifted down by
				// FirstTransverterBandNumber to index TransverterBandMemories.
				BandMemory bandMemory = Band.IsNormalBand(bandID2) ? this.form1.BandMemories[(byte)bandID2] : this.form1.TransverterBandMemories[(byte)bandID2 - Band.FirstTransverterBandNumber];
				bandMemory.VfoA = a.Vfo;
				bandMemory.VfoB = b.Vfo;
				BandMemory.BDat0 flags0 = dataRow.GetFlags0();
				BandMemory.BDat1 flags1 = dataRow.GetFlags1();
				bandMemory.Flags2 = dataRow.GetFlags2();
				bandMemory.Flags3 = dataRow.GetFlags3();
				bandMemory.ModeA = K3MEDataSet.FrequencyMemoryRow.ModeFromText(dataRow.GetModeA());
				bandMemory.ModeB = K3MEDataSet.FrequencyMemoryRow.ModeFromText(dataRow.GetModeB());

				// When the row names a data mode, that mode replaces the DataMode bits taken from
				// flags0.
				if (dataRow.ContainsModeData())
				{
					flags0 &= ~BandMemory.BDat0.DataMode;
					flags0 |= BandMemory.BDat0FromDataMode(K3MEDataSet.FrequencyMemoryRow.DataModeFromText(dataRow.GetDataModeText()));
				}

				// With an active K144XV transverter on a KX3, or on band 6 otherwise, USB and LSB
				// are swapped and the CW, ModeD or RTTY bit is toggled. PopulateDataRow applies
				// the same XOR toggles when reading, and applying them twice restores the flags,
				// so the two directions undo each other.
				if (this.form1.IsKX3)
				{
					if (Band.IsTransverterBand(bandID2) && (this.form1.Transverters != null))
					{
						Transverter transverter = this.form1.Transverters[(byte)bandID2 - Band.FirstTransverterBandNumber];

						if (transverter.IsOn && transverter.IsK144XV)
						{
							bandMemory.ModeA = BandMemory.SwapUsbLsb(bandMemory.ModeA);
							bandMemory.ModeB = BandMemory.SwapUsbLsb(bandMemory.ModeB);

							if (dataRow.ContainsModeCW())
							{
								flags1 ^= BandMemory.BDat1.ModeCW;
							}

							if (dataRow.ContainsModeData())
							{
								BandMemory.DataMode dm = BandMemory.DataModeFromBDat0(flags0);

								// Data modes A and PSKD toggle ModeD in flags0. AFSKA and FSKD
								// toggle ModeRTTY in flags1. Other data modes are left unchanged.
								switch (dm)
								{
									case BandMemory.DataMode.A:
									case BandMemory.DataMode.PSKD:
										flags0 ^= BandMemory.BDat0.ModeD;
										break;

									case BandMemory.DataMode.AFSKA:
									case BandMemory.DataMode.FSKD:
										flags1 ^= BandMemory.BDat1.ModeRTTY;
										break;
								}
							}
						}
					}
				}
				else if (bandID2 == Band.BandID.Band6)
				{
					bandMemory.ModeA = BandMemory.SwapUsbLsb(bandMemory.ModeA);
					bandMemory.ModeB = BandMemory.SwapUsbLsb(bandMemory.ModeB);

					if (dataRow.ContainsModeCW())
					{
						flags1 ^= BandMemory.BDat1.ModeCW;
					}

					if (dataRow.ContainsModeData())
					{
						BandMemory.DataMode dm = BandMemory.DataModeFromBDat0(flags0);

						switch (dm)
						{
							case BandMemory.DataMode.A:
							case BandMemory.DataMode.PSKD:
								flags0 ^= BandMemory.BDat0.ModeD;
								break;

							case BandMemory.DataMode.AFSKA:
							case BandMemory.DataMode.FSKD:
								flags1 ^= BandMemory.BDat1.ModeRTTY;
								break;
						}
					}
				}

				bandMemory.Flags0 = flags0;
				bandMemory.Flags1 = flags1;
				bandMemory.BandID = bandID2;
				frequencyMemory.BandMemory = bandMemory;
				frequencyMemory.MemoryLabel = new MemoryLabel(dataRow.GetLabel());
				frequencyMemory.Description = dataRow.GetDescription();
				MiscBandMemory miscBandMemory = new MiscBandMemory();
				miscBandMemory.Flags4 = dataRow.GetFlags4();
				miscBandMemory.RepeaterOffset = dataRow.GetRepeaterOffset();

				// A null PLTone column leaves the tone encoding at its default.
				if (!dataRow.IsPLToneNull())
				{
					miscBandMemory.EncodePLTone(dataRow.PLTone);
				}

				frequencyMemory.MiscBandMemory = miscBandMemory;
			}

			return frequencyMemory;
		}

		/// <summary>
		/// Milliseconds since SetIntervalTimer, rounded to the nearest one. Adding half a
		/// millisecond of ticks first turns 15000 ticks into (15000 + 5000) / 10000 = 2.
		/// </summary>
		private long IntervalDuration
		{
			get
			{
				TimeSpan t = new TimeSpan(DateTime.Now.Ticks - this.intervalStartTicks);
				return (t.Ticks + TimeSpan.TicksPerMillisecond / 2) / TimeSpan.TicksPerMillisecond;
			}
		}

		private void InvokeOnComplete()
		{
			// BeginInvoke queues OnRequestComplete on the dialog's UI thread and returns at once,
			// so the completion runs after the current state transition has unwound.
			this.ReadWriteDialog.BeginInvoke((MethodInvoker)this.ReadWriteDialog.OnRequestComplete);
		}

		private void KillTimer()
		{
			this.Timer.Stop();
		}

		/// <summary>
		/// Reads one byte at a time until a reply is complete, then hands it to the current state
		/// and returns. Any later bytes stay in the port for a later call.
		/// </summary>
		internal void OnDataReceived()
		{
			while (this.SerialPort.IsOpen && (this.SerialPort.BytesToRead > 0))
			{
				if (this.responseSize >= this.responseBuffer.Length)
				{
					throw new BufferOverflowException("SerialPort Received Data Buffer overflow");
				}

				byte b = (byte)this.SerialPort.ReadByte();
				this.responseBuffer[this.responseSize++] = b;

				// A reply ends at ';'. A reply whose first byte is '?' is taken as complete at
				// once, as the one-character string "?".
				if ((b == (byte)';') || (this.responseBuffer[0] == (byte)'?'))
				{
					this.currentResponse = Encoding.ASCII.GetString(this.responseBuffer, 0, this.responseSize);
					if (Dralarel.FrequencyMemoryEditor.Properties.Settings.Default.trace)
					{
						this.AppendText("Calling {2}.OnDataReceived after {1} msec with Response \"{0}\"", this.currentResponse, this.IntervalDuration, this.CurrentState.Name);
					}

					this.currentState.OnDataReceived();
					// The buffer is reset only after the state has run, because the state reads
					// currentResponse while handling it.
					this.responseSize = 0;
					this.currentResponse = string.Empty;
					return;
				}
			}
		}

		/// <summary>
		/// Stops the timer first, so a state that resends can start a fresh interval.
		/// </summary>
		internal void OnTimerExpiry()
		{
			this.KillTimer();

			if (Dralarel.FrequencyMemoryEditor.Properties.Settings.Default.trace)
			{
				this.AppendText("Calling {0}.OnTimerExpiry after {1} msec", this.CurrentState.Name, this.IntervalDuration);
			}

			this.CurrentState.OnTimerExpiry();
		}

		/// <summary>
		/// Validates an ER reply and returns its data bytes. Layout: "ER", bank, offset, length LL,
		/// then LL data bytes, a check byte and ';', for a total of 11 + 2 * LL characters. The
		/// first eight characters must match the command. The length field, the data and the check
		/// byte must parse as hex, and all bytes must sum to 0 modulo 256. Any failure throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static byte[] ParseERResponse(string command, string response)
		{
			if (command.Length != 11)
			{
				throw new ArgumentOutOfRangeException("command", command, "Length Error");
			}

			if (response.Length < 11)
			{
				throw new ArgumentOutOfRangeException("response", response, "Length Error");
			}

			if (command.Substring(0, 8) != response.Substring(0, 8))
			{
				throw new ArgumentOutOfRangeException("response", response, "Prefix mismatch");
			}

			string strLL = response.Substring(6, 2);
			byte LL = 0;

			if (!byte.TryParse(strLL, NumberStyles.HexNumber, null, out LL))
			{
				throw new ArgumentOutOfRangeException("response", response, "LL parse error");
			}

			if (response.Length != 11 + 2 * LL)
			{
				throw new ArgumentOutOfRangeException("response", response, "Computed length error");
			}

			byte[] datum = new byte[LL];

			for (int i = 0; i < LL; i++)
			{
				datum[i] = 0xCC;
			}

			for (int i = 0; i < LL; i++)
			{
				// Data pair i starts at index 8 + 2i, so with LL = 2 the pairs are at 8 and 10 and
				// the check byte is at 12.
				string strDD = response.Substring((2 * i) + 8, 2);

				if (!byte.TryParse(strDD, NumberStyles.HexNumber, null, out datum[i]))
				{
					throw new ArgumentOutOfRangeException("strDD", strDD, "Response hex pair " + i + " parse error");
				}
			}

			byte RR = byte.Parse(response.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte NN = byte.Parse(response.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte CC = 0xCC;
			string strCC = response.Substring((2 * LL) + 8, 2);

			if (!byte.TryParse(strCC, NumberStyles.HexNumber, null, out CC))
			{
				throw new ArgumentOutOfRangeException("strCC", strCC, "Response check byte parse error");
			}

			int sum = RR + NN + LL + CC;

			for (int i = 0; i < LL; i++)
			{
				sum += datum[i];
			}

			byte checkByte = (byte)sum;

			if (checkByte != 0)
			{
				throw new ArgumentOutOfRangeException("response", response, "Checksum error");
			}

			return datum;
		}

		/// <summary>
		/// Writes a memory read from EEPROM into its data row. A memory whose VFO A converts to 0
		/// RF, including an erased one, clears the row instead. IDs without a row are skipped.
		/// </summary>
		private void PopulateDataRow(FrequencyMemory frequencyMemory)
		{
			K3MEDataSet.FrequencyMemoryDataTable table = this.form1.K3MEDataSet.FrequencyMemory;
			K3MEDataSet.FrequencyMemoryRow dataRow = table.FindByID(this.memoryID);

			if (dataRow != null)
			{
				BandMemory.Mode rodeA;
				BandMemory.Mode rodeB;
				BandMemory.BDat0 flags0;
				BandMemory.BDat1 flags1;
				BandMemory.BDat2 flags2;
				BandMemory.BDat3 flags3;
				decimal rfA = this.form1.ConvertIFtoRF(frequencyMemory.BandMemory.VfoA, frequencyMemory.BandMemory.BandID);

				if (rfA.Equals(0.0M))
				{
					this.form1.ClearDataRow(dataRow);
					return;
				}

				rodeA = frequencyMemory.BandMemory.ModeA;
				rodeB = frequencyMemory.BandMemory.ModeB;
				flags0 = frequencyMemory.BandMemory.Flags0;
				flags1 = frequencyMemory.BandMemory.Flags1;
				flags2 = frequencyMemory.BandMemory.Flags2;
				flags3 = frequencyMemory.BandMemory.Flags3;

				if (this.form1.IsKX3)
				{
					if (Band.IsTransverterBand(frequencyMemory.BandMemory.BandID) && (this.form1.Transverters != null))
					{
						Transverter transverter = this.form1.Transverters[(byte)frequencyMemory.BandMemory.BandID - Band.FirstTransverterBandNumber];

						if (transverter.IsOn && transverter.IsK144XV)
						{
							rodeA = BandMemory.SwapUsbLsb(rodeA);
							rodeB = BandMemory.SwapUsbLsb(rodeB);

							if (frequencyMemory.BandMemory.ContainsModeCW())
							{
								flags1 ^= BandMemory.BDat1.ModeCW;
							}

							if (frequencyMemory.BandMemory.ContainsModeData())
							{
								BandMemory.DataMode dm = BandMemory.DataModeFromBDat0(flags0);

								switch (dm)
								{
									case BandMemory.DataMode.A:
									case BandMemory.DataMode.PSKD:
										flags0 ^= BandMemory.BDat0.ModeD;
										break;

									case BandMemory.DataMode.AFSKA:
									case BandMemory.DataMode.FSKD:
										flags1 ^= BandMemory.BDat1.ModeRTTY;
										break;
								}
							}
						}
					}
				}
				else if (frequencyMemory.BandMemory.VfoA.VfoBandID(false) == Band.BandID.Band6)
				{
					rodeA = BandMemory.SwapUsbLsb(rodeA);
					rodeB = BandMemory.SwapUsbLsb(rodeB);

					if (frequencyMemory.BandMemory.ContainsModeCW())
					{
						flags1 ^= BandMemory.BDat1.ModeCW;
					}

					if (frequencyMemory.BandMemory.ContainsModeData())
					{
						switch (BandMemory.DataModeFromBDat0(flags0))
						{
							case BandMemory.DataMode.A:
							case BandMemory.DataMode.PSKD:
								flags0 ^= BandMemory.BDat0.ModeD;
								break;

							case BandMemory.DataMode.AFSKA:
							case BandMemory.DataMode.FSKD:
								flags1 ^= BandMemory.BDat1.ModeRTTY;
								break;
						}
					}
				}

				decimal rfB = this.form1.ConvertIFtoRF(frequencyMemory.BandMemory.VfoB, frequencyMemory.BandMemory.BandID);

				Context.PopulateDataRow(
					dataRow,
					frequencyMemory.MemoryLabel.Text,
					frequencyMemory.Description,
					rfA,
					rfB,
					K3MEDataSet.FrequencyMemoryRow.ModeText(rodeA),
					K3MEDataSet.FrequencyMemoryRow.ModeText(rodeB),
					flags0,
					flags1,
					flags2,
					flags3,
					frequencyMemory.MiscBandMemory.Flags4,
					frequencyMemory.MiscBandMemory.PLTone,
					frequencyMemory.MiscBandMemory.RepeaterOffset);
			}
		}

		/// <summary>
		/// Copies every field into the row, then recomputes the derived columns. The mode setters
		/// also update the displayed mode.
		/// </summary>
		internal static void PopulateDataRow(
			K3MEDataSet.FrequencyMemoryRow dataRow,
			string label,
			string description,
			decimal vfoAFrequency,
			decimal vfoBFrequency,
			string modeAText,
			string modeBText,
			BandMemory.BDat0 flags0,
			BandMemory.BDat1 flags1,
			BandMemory.BDat2 flags2,
			BandMemory.BDat3 flags3,
			MiscBandMemory.BDat4 flags4,
			string plTone,
			string repeaterOffset)
		{
			dataRow.SetLabel(label);
			dataRow.SetDescription(description);
			dataRow.SetVfoA(vfoAFrequency);
			dataRow.SetVfoB(vfoBFrequency);
			dataRow.SetFlags0(flags0);
			dataRow.SetFlags1(flags1);
			dataRow.SetFlags2(flags2);
			dataRow.SetFlags3(flags3);
			dataRow.SetFlags4(flags4);
			dataRow.SetModeATextAndDisplay(modeAText);
			dataRow.SetModeBTextAndDisplay(modeBText);
			dataRow.SetPLTone(plTone);
			dataRow.SetRepeaterOffset(repeaterOffset);
			dataRow.FillDerivedColumns();
		}

		/// <summary>
		/// Copies rawSize bytes from position into unmanaged memory and marshals them into a new
		/// instance of anyType. It returns null when the array is shorter than the structure.
		/// </summary>
		internal static object RawDeserialize(byte[] rawData, int position, Type anyType)
		{
			int rawsize = Marshal.SizeOf(anyType);

			if (rawsize > rawData.Length)
			{
				return null;
			}

			IntPtr buffer = Marshal.AllocHGlobal(rawsize);
			Marshal.Copy(rawData, position, buffer, rawsize);
			object retobj = Marshal.PtrToStructure(buffer, anyType);
			Marshal.FreeHGlobal(buffer);

			return retobj;
		}

		/// <summary>
		/// Marshals a structure into a new byte array of exactly its marshalled size, as used for
		/// the EW payload.
		/// </summary>
		internal static byte[] RawSerialize(object structure)
		{
			int rawSize = Marshal.SizeOf(structure);
			IntPtr buffer = Marshal.AllocHGlobal(rawSize);

			Marshal.StructureToPtr(structure, buffer, false);

			byte[] rawDatas = new byte[rawSize];

			Marshal.Copy(buffer, rawDatas, 0, rawSize);
			Marshal.FreeHGlobal(buffer);

			return rawDatas;
		}

		/// <summary>
		/// Drops any unread input and resets the reply buffer, so that a stale or partial earlier
		/// reply cannot be joined to the answer to this command.
		/// </summary>
		private void SendCommand(string command)
		{
			if (Dralarel.FrequencyMemoryEditor.Properties.Settings.Default.trace)
			{
				this.AppendText(this.CurrentState.Name + " send \"" + command + "\"");
			}

			this.SerialPort.DiscardInBuffer();
			this.responseSize = 0;
			this.SerialPort.Write(command);
		}

		private void SendCommand(string command, int interval)
		{
			this.SendCommand(command);

			// An interval of zero or less sends without a timeout.
			if (interval > 0)
			{
				this.SetIntervalTimer(interval);
			}
		}

		/// <summary>
		/// Bank 1 holds the normal band memories. Bank 2 holds the transverter band memories and,
		/// from offset 162, the transverter assignments.
		/// </summary>
		private void SetBandMemoryPromBank()
		{
			this.eepromBank = 1;
		}

		private void SetIntervalTimer(int interval)
		{
			this.KillTimer();
			this.Timer.Interval = interval;
			this.intervalStartTicks = DateTime.Now.Ticks;

			this.Timer.Start();
		}

		/// <summary>
		/// Enters a state without Initialize, so the state's counters and buffers are kept. The
		/// Memory2 states use this to return to their loop without resetting ixMemoryID.
		/// </summary>
		private void SetStateAndHandle(State newState)
		{
			this.CurrentState = newState;
			newState.Handle();
		}

		/// <summary>
		/// Initialize runs before Handle because Handle relies on the fields that Initialize resets
		/// or computes.
		/// </summary>
		private void SetStateInitializeAndHandle(State newState)
		{
			this.CurrentState = newState;
			newState.Initialize();
			newState.Handle();
		}

		private void SetTransverterPromBank()
		{
			this.eepromBank = 2;
		}

		/// <summary>
		/// Accepted only when idle in FinalState. It returns false while a request is still
		/// running.
		/// </summary>
		internal bool StartRequest()
		{
			if (this.IsFinalState)
			{
				this.startTicks = DateTime.Now.Ticks;
				this.finalException = null;
				this.SetStateInitializeAndHandle(this.speedState);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Two uppercase hex digits, high nibble first: 13 becomes "0D" and 171 becomes "AB".
		/// </summary>
		private static string ToHex(byte b)
		{
			const string hexDigits = "0123456789ABCDEF";
			char msb = hexDigits[b >> 4];

			return msb.ToString() + hexDigits[b & 0x0F].ToString();
		}

		#endregion

		#region States

		/// <summary>
		/// Base for the machine's states. The default hooks do nothing, so each state overrides
		/// only the events it responds to.
		/// </summary>
		private abstract class State
		{
			protected readonly Context context;

			public State(Context context)
			{
				this.context = context;
			}

			protected virtual void Advance()
			{
			}

			public virtual void AdvanceError()
			{
			}

			/// <summary>
			/// Records the exception as the request's outcome, then takes the state's error path.
			/// </summary>
			public virtual void AdvanceError(Exception e)
			{
				this.context.finalException = e;
				this.AdvanceError();
			}

			public virtual void Handle()
			{
			}

			public virtual void Initialize()
			{
			}

			public virtual string Name
			{
				get
				{
					return this.GetType().Name;
				}
			}

			public virtual void OnDataReceived()
			{
			}

			public virtual void OnTimerExpiry()
			{
			}
		}

		/// <summary>
		/// A state that sends one command and waits for a reply, resending after each timeout up to
		/// retryLimit sends.
		/// </summary>
		private abstract class CommandResponseState : State
		{
			protected string commandString;

			/// <summary>
			/// A parse failure seen while the timer is still running is kept here and only
			/// reported, with a retry, when the timer expires.
			/// </summary>
			protected Exception firstException;

			protected int responseInterval = IntervalNormal;

			protected int retryCount;

			public CommandResponseState(Context context) : base(context)
			{
			}

			public override void AdvanceError()
			{
				this.context.SetStateInitializeAndHandle(context.finalState);
			}

			public override void Initialize()
			{
				this.commandString = null;
				this.firstException = null;
				this.responseInterval = IntervalNormal;
				this.retryCount = 0;

				base.Initialize();
			}

			/// <summary>
			/// Checks for cancellation or an earlier failure before every send, including resends.
			/// </summary>
			protected virtual void SendRequest()
			{
				if (this.context.HasException)
				{
					this.AdvanceError();
				}
				else
				{
					this.context.SendCommand(this.commandString, this.responseInterval);
				}
			}

			public override void OnDataReceived()
			{
				try
				{
					// A false result means the reply was not the one awaited. The timer keeps
					// running, and the state waits for another reply or a timeout.
					if (this.TryDataReceived())
					{
						this.context.KillTimer();
						this.Advance();
					}
				}
				catch (Exception e)
				{
					// Once the response timer is stopped, no expiry would report the exception.
					if (!this.context.Timer.Enabled)
					{
						this.AdvanceError(e);
					}
					else if (this.firstException == null)
					{
						this.firstException = e;
					}
				}
			}

			public override void OnTimerExpiry()
			{
				this.context.KillTimer();
				StringBuilder sb = new StringBuilder();
				sb.Append(this.Name);
				sb.Append(".OnTimerExpiry ");

				if (this.firstException != null)
				{
					sb.Append(this.firstException.ToString());
				}

				// retryCount is incremented before the comparison: the first nine timeouts resend,
				// and the tenth throws NoResponseException, for ten sends in all.
				if (++this.retryCount < retryLimit)
				{
					sb.Append(", retrying");
					this.context.AppendText(sb.ToString());

					this.SendRequest();
				}
				else
				{
					sb.Append(", retries exhausted");
					this.context.AppendText(sb.ToString());

					this.AdvanceError(new NoResponseException(this.commandString));
				}
			}

			protected abstract bool TryDataReceived();
		}

		/// <summary>
		/// Probes with ";" at the saved RS232Speed and steps the baud rate down on each timeout. It
		/// has no retry limit; it ends on a matching echo or on cancellation, which SendRequest
		/// detects.
		/// </summary>
		private sealed class SpeedState : CommandResponseState
		{
			public SpeedState(Context context) : base(context)
			{
			}

			protected override void Advance()
			{
				this.context.SetStateInitializeAndHandle(context.getOptionModuleState);
			}

			public override void Handle()
			{
				this.context.AppendText("Attempting to contact transceiver on port " + this.context.SerialPort.PortName + " at " + this.context.SerialPort.BaudRate + " bps.");

				this.SendRequest();
			}

			public override void Initialize()
			{
				base.Initialize();
				this.commandString = commandSemicolon;
				this.responseInterval = IntervalSpeed;
				this.context.SerialPort.BaudRate = this.context.form1.RS232Speed;
			}

			/// <summary>
			/// Replaces the base retry logic. From 38400 the rates go 19200, 9600, 4800, then back
			/// to 38400. Each return to 38400 stretches the timeout by 19/16, capped at 5000 ms:
			/// 1000, then 1187, then 1409.
			/// </summary>
			public override void OnTimerExpiry()
			{
				if (this.context.SerialPort.BaudRate == 4800)
				{
					this.context.SerialPort.BaudRate = 38400;
					this.responseInterval = Math.Min((this.responseInterval * 19) / 16, 5000);
				}
				else
				{
					this.context.SerialPort.BaudRate /= 2;
				}

				this.Handle();
			}

			protected override bool TryDataReceived()
			{
				bool foundResponse = false;

				if (this.context.currentResponse.Equals(this.commandString))
				{
					// The rate that produced the echo is stored back on Form1, so the next request
					// starts probing there.
					this.context.form1.RS232Speed = this.context.SerialPort.BaudRate;
					this.context.AppendText("Found transceiver at " + this.context.SerialPort.BaudRate + " bit/s");
					foundResponse = true;
				}

				return foundResponse;
			}
		}

		private sealed class GetOptionModuleState : CommandResponseState
		{
			public GetOptionModuleState(Context context) : base(context)
			{
			}

			protected override void Advance()
			{
				this.context.SetStateInitializeAndHandle(context.readNormalBandMemoryState);
			}

			/// <summary>
			/// The option-module reply is cached on Form1, so it is only queried when no reply has
			/// been stored yet.
			/// </summary>
			public override void Handle()
			{
				if (string.IsNullOrEmpty(this.context.form1.OptionModuleResponse))
				{
					this.SendRequest();
				}
				else
				{
					this.Advance();
				}
			}

			public override void Initialize()
			{
				base.Initialize();
				this.commandString = commandReadOptionModule;
			}

			protected override bool TryDataReceived()
			{
				bool foundResponse = false;

				if (this.context.currentResponse.StartsWith(responsePrefixOptionModule, StringComparison.OrdinalIgnoreCase))
				{
					this.context.form1.OptionModuleResponse = this.context.currentResponse;
					foundResponse = true;
				}

				return foundResponse;
			}
		}

		/// <summary>
		/// Reads byteCount EEPROM bytes in chunks of up to 64. Subclasses set byteCount in their
		/// constructors, before Initialize allocates the buffer. Their Handle methods choose the
		/// next chunk's address.
		/// </summary>
		private abstract class ReadByteArrayState : CommandResponseState
		{
			protected const int maxReadLength = 64;

			protected byte[] bytes;

			protected int byteCount;

			protected int byteIndex;

			protected int currentReadLength;

			protected int remainingReadLength;

			public ReadByteArrayState(Context context) : base(context)
			{
			}

			public override void Initialize()
			{
				base.Initialize();
				this.byteIndex = 0;
				this.bytes = new byte[this.byteCount];
				this.remainingReadLength = this.byteCount;
			}

			/// <summary>
			/// A good chunk calls Handle instead of Advance, so Handle either requests the next
			/// chunk or decodes the finished buffer.
			/// </summary>
			public override void OnDataReceived()
			{
				try
				{
					if (this.TryDataReceived())
					{
						this.context.KillTimer();
						this.Handle();
					}
				}
				catch (Exception e)
				{
					// The failed chunk is not retried here: the exception ends the request through
					// AdvanceError.
					if (this.firstException == null)
					{
						this.AdvanceError(e);
					}
				}
			}

			protected override bool TryDataReceived()
			{
				byte[] dd = Context.ParseERResponse(this.commandString, this.context.currentResponse);

				// Copies at byteIndex, which equals the EEPROM offset requested relative to the
				// region's start.
				Array.Copy(dd, 0, this.bytes, byteIndex, this.currentReadLength);

				this.byteIndex += this.currentReadLength;
				this.remainingReadLength -= this.currentReadLength;
				return true;
			}
		}

		/// <summary>
		/// Reads 11 band memories of 16 bytes each from bank 1: 176 bytes in chunks of 64, 64 and
		/// 48 at offsets 0, 64 and 128.
		/// </summary>
		private sealed class ReadNormalBandMemoryState : ReadByteArrayState
		{
			public ReadNormalBandMemoryState(Context context) : base(context)
			{
				this.byteCount = 11 * 16;
			}

			protected override void Advance()
			{
				// Releases the raw buffer once it is decoded or not needed.
				this.bytes = null;
				this.context.SetStateInitializeAndHandle(context.readTransverterBandMemoryState);
			}

			public override void Handle()
			{
				// A list already on Form1 means an earlier request read it, so the EEPROM is not
				// read again.
				if (this.context.form1.BandMemories != null)
				{
					this.Advance();
				}
				else if (this.byteIndex < this.byteCount)
				{
					this.context.SetBandMemoryPromBank();
					this.context.eepromOffset = this.byteIndex;
					this.currentReadLength = Math.Min(64, this.remainingReadLength);
					this.commandString = this.context.ConstructPromReadCommand(this.currentReadLength);
					this.SendRequest();
				}
				else
				{
					List<BandMemory> bandMemories = new List<BandMemory>(11);

					for (int i = 0; i < 11; i++)
					{
						BandMemory bandMemory = (BandMemory)RawDeserialize(this.bytes, i * 16, typeof(BandMemory));
						bandMemories.Add(bandMemory);
					}

					this.context.form1.BandMemories = bandMemories;

					this.Advance();
				}
			}

			public override void Initialize()
			{
				base.Initialize();

				if (this.context.form1.BandMemories == null)
				{
					this.context.AppendText("Reading normal band memories");
				}
			}
		}

		/// <summary>
		/// Reads 9 transverter band memories of 16 bytes from bank 2: 144 bytes in chunks of 64, 64
		/// and 16.
		/// </summary>
		private sealed class ReadTransverterBandMemoryState : ReadByteArrayState
		{
			public ReadTransverterBandMemoryState(Context context) : base(context)
			{
				this.byteCount = 9 * 16;
			}

			protected override void Advance()
			{
				this.bytes = null;
				this.context.SetStateInitializeAndHandle(context.readTransverterState);
			}

			public override void Handle()
			{
				if (this.context.form1.TransverterBandMemories != null)
				{
					this.Advance();
				}
				else if (this.byteIndex < this.byteCount)
				{
					this.context.SetTransverterPromBank();
					this.context.eepromOffset = this.byteIndex;
					this.currentReadLength = Math.Min(64, this.remainingReadLength);
					this.commandString = this.context.ConstructPromReadCommand(this.currentReadLength);
					this.SendRequest();
				}
				else
				{
					List<BandMemory> bandMemories = new List<BandMemory>(9);

					for (int i = 0; i < 9; i++)
					{
						BandMemory bandMemory = (BandMemory)RawDeserialize(this.bytes, i * 16, typeof(BandMemory));
						bandMemories.Add(bandMemory);
					}

					this.context.form1.TransverterBandMemories = bandMemories;

					this.Advance();
				}
			}

			public override void Initialize()
			{
				base.Initialize();

				if (this.context.form1.TransverterBandMemories == null)
				{
					this.context.AppendText("Reading transverter band memories");
				}
			}
		}

		/// <summary>
		/// Reads 9 transverter records of 10 bytes starting at offset 162 of bank 2: 64 bytes at
		/// offset 162, then 26 at offset 226.
		/// </summary>
		private sealed class ReadTransverterState : ReadByteArrayState
		{
			private const int EE2_TRNS_DATA = 162;

			public ReadTransverterState(Context context) : base(context)
			{
				this.byteCount = 9 * 10;
			}

			protected override void Advance()
			{
				this.bytes = null;

				// The last setup step branches on the requested function. Erase and Write share
				// the same write loop, and WriteMemory2State tells them apart.
				switch (this.context.function)
				{
					case ReadWriteDialog.Function.Erase:
						this.context.SetStateInitializeAndHandle(context.writeMemory1State);
						break;

					case ReadWriteDialog.Function.QSY:
						this.context.SetStateInitializeAndHandle(context.changeFrequencyState);
						break;

					case ReadWriteDialog.Function.Read:
						this.context.SetStateInitializeAndHandle(context.readMemory1State);
						break;

					case ReadWriteDialog.Function.Write:
						this.context.SetStateInitializeAndHandle(context.writeMemory1State);
						break;

					default:
						this.context.SetStateInitializeAndHandle(context.finalState);
						break;
				}
			}

			public override void Handle()
			{
				if (this.context.form1.Transverters != null)
				{
					this.Advance();
				}
				else if (this.byteIndex < this.byteCount)
				{
					this.context.SetTransverterPromBank();
					this.context.eepromOffset = this.byteIndex + EE2_TRNS_DATA;
					this.currentReadLength = Math.Min(64, this.remainingReadLength);
					this.commandString = this.context.ConstructPromReadCommand(this.currentReadLength);
					this.SendRequest();
				}
				else
				{
					List<Transverter> transverters = new List<Transverter>(9);

					for (int i = 0; i < 9; i++)
					{
						// Each record starts at i * retryLimit bytes, which is 10 here and so
						// matches the 10-byte stride in byteCount.
						Transverter transverter = (Transverter)RawDeserialize(this.bytes, i * Context.retryLimit, typeof(Transverter));
						transverters.Add(transverter);
					}

					this.context.form1.Transverters = transverters;

					this.Advance();
				}
			}

			public override void Initialize()
			{
				base.Initialize();

				if (this.context.form1.Transverters == null)
				{
					this.context.AppendText("Reading transverter assignments");
				}
			}
		}

		/// <summary>
		/// Sends the caller's command string unchanged and succeeds on any reply starting with
		/// "FA".
		/// </summary>
		private sealed class ChangeFrequencyState : CommandResponseState
		{
			public ChangeFrequencyState(Context context) : base(context)
			{
			}

			protected override void Advance()
			{
				this.context.SetStateInitializeAndHandle(this.context.finalState);
			}

			public override void Handle()
			{
				// A missing command ends the request through FinalState without recording an
				// exception.
				if (string.IsNullOrEmpty(this.context.commandString))
				{
					this.AdvanceError();
				}
				else
				{
					this.SendRequest();
				}
			}

			public override void Initialize()
			{
				base.Initialize();
				this.commandString = this.context.commandString;
			}

			protected override bool TryDataReceived()
			{
				return this.context.currentResponse.StartsWith("FA", StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Loop head for reading: it updates the progress bar and hands each ID to
		/// ReadMemory2State. It finishes when ixMemoryID reaches the end, which happens at once for
		/// an empty list.
		/// </summary>
		private sealed class ReadMemory1State : State
		{
			public ReadMemory1State(Context context) : base(context)
			{
			}

			protected override void Advance()
			{
				this.context.SetStateInitializeAndHandle(context.finalState);
			}

			public override void AdvanceError()
			{
				this.context.SetStateInitializeAndHandle(context.finalState);
			}

			public override void Handle()
			{
				if (this.context.ixMemoryID < this.context.memoryIDs.Length)
				{
					this.context.ReadWriteDialog.ProgressBar.Value = this.context.ixMemoryID;
					this.context.SetStateInitializeAndHandle(this.context.readMemory2State);
				}
				else
				{
					this.Advance();
				}
			}

			public override void Initialize()
			{
				base.Initialize();
				this.context.ixMemoryID = 0;

				if (Dralarel.FrequencyMemoryEditor.Properties.Settings.Default.trace)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("{0} memories selected", this.context.memoryIDs.Length);

					for (int i = 0; i < this.context.memoryIDs.Length; i++)
					{
						sb.AppendFormat(", {0}", this.context.memoryIDs[i]);
					}

					this.context.AppendText(sb.ToString());
				}
			}
		}

		private sealed class ReadMemory2State : CommandResponseState
		{
			public ReadMemory2State(Context context) : base(context)
			{
			}

			protected override void Advance()
			{
				this.context.ixMemoryID++;

				this.context.SetStateAndHandle(this.context.readMemory1State);
			}

			public override void Handle()
			{
				this.SendRequest();
			}

			public override void Initialize()
			{
				base.Initialize();
				// Selects the ID at ixMemoryID, computes its bank and offset, and prepares a
				// 64-byte ER read.
				this.context.memoryID = this.context.memoryIDs[this.context.ixMemoryID];
				this.context.AppendText("Reading memory " + Form1.FormDisplayID(this.context.memoryID));

				this.context.ComputePromAddress();
				this.commandString = this.context.ConstructPromReadCommand(Context.frequencyMemorySize);
			}

			protected override bool TryDataReceived()
			{
				byte[] response = Context.ParseERResponse(this.commandString, this.context.currentResponse);
				this.context.KillTimer();
				FrequencyMemory frequencyMemory = FrequencyMemory.Empty;

				// A first byte of 255 marks an erased memory, since the erase path fills all 64
				// bytes with 0xFF. The memory stays Empty, and PopulateDataRow clears its row.
				if (response[0] != 255)
				{
					frequencyMemory = (FrequencyMemory)Context.RawDeserialize(response, 0, typeof(FrequencyMemory));
				}

				if (Dralarel.FrequencyMemoryEditor.Properties.Settings.Default.trace)
				{
					this.context.AppendText(frequencyMemory.ToString());
				}

				this.context.PopulateDataRow(frequencyMemory);

				return true;
			}
		}

		/// <summary>
		/// Loop head for writing and erasing. It has the same shape as ReadMemory1State but hands
		/// each ID to WriteMemory2State.
		/// </summary>
		private sealed class WriteMemory1State : State
		{
			public WriteMemory1State(Context context) : base(context)
			{
			}

			protected override void Advance()
			{
				this.context.SetStateInitializeAndHandle(context.finalState);
			}

			public override void AdvanceError()
			{
				this.context.SetStateInitializeAndHandle(context.finalState);
			}

			public override void Handle()
			{
				if (this.context.ixMemoryID < this.context.memoryIDs.Length)
				{
					this.context.ReadWriteDialog.ProgressBar.Value = this.context.ixMemoryID;
					this.context.SetStateInitializeAndHandle(this.context.writeMemory2State);
				}
				else
				{
					this.Advance();
				}
			}

			public override void Initialize()
			{
				base.Initialize();
				this.context.ixMemoryID = 0;
			}
		}

		private sealed class WriteMemory2State : CommandResponseState
		{
			public WriteMemory2State(Context context) : base(context)
			{
			}

			protected override void Advance()
			{
				this.context.ixMemoryID++;
				this.context.SetStateAndHandle(this.context.writeMemory1State);
			}

			/// <summary>
			/// Erase always writes 0xFF bytes. Write serializes the row, erases when the row has no
			/// VFO A frequency, and ends the request with BadFrequencyForBandMemoryException when
			/// the band does not fit that memory number.
			/// </summary>
			public override void Handle()
			{
				this.context.ComputePromAddress();
				string strID = Form1.FormDisplayID(this.context.memoryID);

				if (this.context.function == ReadWriteDialog.Function.Erase)
				{
					this.SendEraseMemoryCommand(strID);
				}
				else
				{
					try
					{
						FrequencyMemory frequencyMemory = this.context.CreateFrequencyMemory();

						if (frequencyMemory.IsEmpty)
						{
							this.SendEraseMemoryCommand(strID);
						}
						else
						{
							if (Form1.IsValidFreqForMemory(frequencyMemory.BandMemory.BandID, this.context.memoryID))
							{
								byte[] eeprom = Context.RawSerialize(frequencyMemory);
								this.commandString = this.context.ConstructPromWriteCommand(eeprom);
								this.context.AppendText("Writing memory " + strID);
								this.SendRequest();
							}
							else
							{
								this.context.AppendText("Frequency cannot be stored in band memory " + strID);
								throw new BadFrequencyForBandMemoryException("ID " + strID);
							}
						}
					}
					catch (BadFrequencyForBandMemoryException e)
					{
						this.AdvanceError(e);
					}
				}
			}

			public override void Initialize()
			{
				base.Initialize();
				this.context.memoryID = this.context.memoryIDs[this.context.ixMemoryID];
			}

			/// <summary>
			/// Clears the memory's row on Form1, then writes 64 bytes of 0xFF, the pattern
			/// ReadMemory2State reads back as empty.
			/// </summary>
			private void SendEraseMemoryCommand(string displayID)
			{
				this.context.form1.ClearDataRow(this.context.memoryID);
				byte[] eeprom = new byte[Context.frequencyMemorySize];

				for (int i = 0; i < eeprom.Length; i++)
				{
					eeprom[i] = 0xFF;
				}

				this.commandString = this.context.ConstructPromWriteCommand(eeprom);
				this.context.AppendText("Erasing memory " + displayID);
				this.SendRequest();
			}

			protected override bool TryDataReceived()
			{
				// Success requires the EW echo to match the command and pass its checksum.
				// Otherwise the thrown exception is either kept for retry or ends the request,
				// depending on whether the timer is running.
				Context.CheckEWResponse(this.commandString, this.context.currentResponse);
				return true;
			}
		}

		/// <summary>
		/// The terminal state. It reports the elapsed time and any exception, then notifies the
		/// dialog. Being in it is also what lets StartRequest begin again.
		/// </summary>
		private sealed class FinalState : State
		{
			public FinalState(Context context) : base(context)
			{
			}

			public override void Handle()
			{
				// startTicks is set by StartRequest, so the reported time covers the whole
				// request, baud probing included, rounded to whole seconds.
				TimeSpan t = new TimeSpan(DateTime.Now.Ticks - this.context.startTicks);
				this.context.AppendText("Request complete in " + Math.Round(t.TotalSeconds) + " seconds.");

				if (this.context.HasException)
				{
					this.context.AppendText(this.Name + ".Handle completed with Exception " + this.context.finalException);
				}

				this.context.InvokeOnComplete();
			}
		}

		#endregion
	}
}
