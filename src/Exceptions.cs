using System;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// More bytes came from the radio without a closing ';' than the response buffer holds.
    /// </summary>
    [Serializable]
    internal class BufferOverflowException : Exception
    {
        internal BufferOverflowException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The radio did not answer a command, retries included.
    /// </summary>
    [Serializable]
    internal class NoResponseException : Exception
    {
        internal NoResponseException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A memory's frequency lies outside the band its memory number allows.
    /// </summary>
    [Serializable]
    internal class BadFrequencyForBandMemoryException : Exception
    {
        internal BadFrequencyForBandMemoryException(string message) : base(message)
        {
        }
    }
}
