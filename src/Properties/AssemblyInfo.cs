using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Frequency Memory Editor")]
[assembly: AssemblyDescription("Edits a transceiver's frequency memories, saves them as XML files and reads and writes them on the radio.")]
[assembly: AssemblyProduct("Frequency Memory Editor")]
[assembly: AssemblyCopyright("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("FrequencyMemoryEditor.Tests")]
