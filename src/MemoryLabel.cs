/*
 * Stores a memory label as a fixed five-byte ASCII field for a packed record, and turns it back
 * into text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// A memory's label: up to 5 ASCII characters, padded with nulls.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MemoryLabel
    {
        private const int labelSize = 5;

        /// <summary>
        /// Marshalled inline as exactly five bytes, not as a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = labelSize)]
        private byte[] text;

        internal MemoryLabel(string label)
        {
            text = new byte[labelSize];
            if (label != null)
            {
                // Characters outside ASCII become '?', and text past five bytes is cut: "ABCDEFG"
                // is stored as ABCDE. Shorter text keeps the zero padding of the new array.
                byte[] ascii = Encoding.ASCII.GetBytes(label);
                Array.Copy(ascii, text, Math.Min(ascii.Length, labelSize));
            }
        }

        internal static MemoryLabel Empty = new MemoryLabel(null);

        /// <summary>
        /// The label up to its first null or erased (0xFF) byte.
        /// </summary>
        internal string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder(labelSize);
                foreach (byte b in text)
                {
                    // A zero ends the label, as does 0xFF, so padding and erased bytes never show.
                    if (b == 0 || b == 0xFF)
                    {
                        break;
                    }
                    sb.Append((char)b);
                }
                return sb.ToString();
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
