using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Dralarel.FrequencyMemoryEditor {
	/// <summary>
	/// Individual band memory settings and description
	/// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 64)]
    struct FrequencyMemory {
        const int descriptionSize = 23;
        const int unusedSize = 3;

        BandMemory bandMemory;
        MiscBandMemory miscBandMemory;
        MemoryLabel memoryLabel;

        /// <summary>
        /// SizeConst is 24 so the marshaller has room for 23 characters plus the terminating null
        /// it always writes. Longer strings are cut to 23 characters.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = descriptionSize + 1)]
        string description;
        /// <summary>
        /// The marshaller expects exactly 3 bytes here. Together with Pack = 1 and Size = 64, this
        /// keeps the radio's byte layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = unusedSize)]
        byte[] unused;

        /// <summary>
        /// Default constructor
        /// </summary>
		/// <param name="bandMemory">Structure for band settings</param>
		/// <param name="miscBandMemory">Structure for misc band setting</param>
		/// <param name="memoryLabel">Label of the memory</param>
		/// <param name="description">Band memory nickname</param>
        private FrequencyMemory(BandMemory bandMemory, MiscBandMemory miscBandMemory, MemoryLabel memoryLabel, string description) {
            this.bandMemory = bandMemory;
            this.miscBandMemory = miscBandMemory;
            this.memoryLabel = memoryLabel;
            this.description = description;
            // The spare bytes are filled with 0xff rather than left as zero.
            this.unused = new byte[] { 0xff, 0xff, 0xff };
        }

		#region Properties
		/// <summary>
		/// 	Gets/Sets a structure of the band settings for the memory
		/// </summary>
        internal BandMemory BandMemory {
            get {
                return bandMemory;
            }
            set {
                bandMemory = value;
            }
        }

		/// <summary>
		/// Description of Band Memory
		/// </summary>
		/// <value>string</value>
        internal string Description {
            get {
                //read our 23 characters from the struct and construct a string
                StringBuilder sb = new StringBuilder(descriptionSize);

                // The stored text ends at the first '\0' or 0xff, so anything after either one is
                // never returned.
                foreach (char c in description) {
                    if ((c == '\0' || c == (char)0xff))
                        break;
                    else
                        sb.Append(c);
                }

                return sb.ToString();
            }

            set {
                if (String.IsNullOrEmpty(value)) {
                    description = String.Empty;
                    return;
                }

                //sanitize the description: discard non-ASCII characters and silently truncate to max 23 chars
                int length = Math.Min(value.Length, descriptionSize);
                StringBuilder sb = new StringBuilder(length);
                for (int x = 0; x < length; x++) {
                    char c = value[x];
                    // Only characters from 0x20 to 0x7f are kept, which is printable ASCII plus
                    // 0x7f. Control characters and anything wider than one byte are removed.
                    if (c >= 0x20 && c <= 0x7f)
                        sb.Append(c);
                }

                description = sb.ToString();
            }
        }

		/// <summary>
		///  Is this the Empty structure, by checking that BandMemory is empty
		/// </summary>
        internal bool IsEmpty {
            get {
                // Only the band settings decide emptiness. A label or description on its own does
                // not make the memory non-empty.
                return bandMemory.IsEmpty;
            }
        }

		/// <summary>
		/// 	Gets/Sets a structure for Memory Label attribute for Band Memory
		/// </summary>
        internal MemoryLabel MemoryLabel {
            get {
                return memoryLabel;
            }
            set {
                memoryLabel = value;
            }
        }

		/// <summary>
		/// 	Gets/Sets a structure for misc attribute data for Band Memory
		/// </summary>
        internal MiscBandMemory MiscBandMemory {
            get {
                return miscBandMemory;
            }
            set {
                miscBandMemory = value;
            }
        }
		#endregion

		/// <summary>
		/// 	Returns a formatted string of the Band Memory content.
		/// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();

            // The Description property is used here so the summary shows the cleaned text, not the
            // raw padded field.
            sb.AppendFormat("FrequencyMemory Label {0} Description {1}", MemoryLabel, Description);
            sb.AppendLine();
            sb.AppendLine(BandMemory.ToString());
            sb.AppendLine(MiscBandMemory.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// The description is 23 null characters, which the Description getter reads back as an
        /// empty string.
        /// </summary>
        internal static FrequencyMemory Empty = new FrequencyMemory(Dralarel.FrequencyMemoryEditor.BandMemory.Empty, Dralarel.FrequencyMemoryEditor.MiscBandMemory.Empty,
                                                                    Dralarel.FrequencyMemoryEditor.MemoryLabel.Empty, new string('\0',descriptionSize));
    }
}
