/*
 * Fills the About dialog's labels when it is built: the title comes from AssemblyTitle, and the
 * version and description come from the running assembly's metadata.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// Help > About: the program's title, version and description, from its assembly attributes.
    /// </summary>
    partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            Text = "About " + AssemblyTitle;
            labelProductName.Text = AssemblyTitle;
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            object[] descriptions = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            // With no AssemblyDescription attribute the label stays blank instead of failing on an
            // empty array.
            labelDescription.Text = descriptions.Length == 0 ? string.Empty : ((AssemblyDescriptionAttribute)descriptions[0]).Description;
        }

        /// <summary>
        /// The assembly's title, or its file name when it has none.
        /// </summary>
        internal static string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // An empty Title counts as none, so a blank attribute still falls through to the
                // file name.
                if (attributes.Length > 0 && ((AssemblyTitleAttribute)attributes[0]).Title.Length > 0)
                {
                    return ((AssemblyTitleAttribute)attributes[0]).Title;
                }
                // The file name is taken from the assembly's CodeBase location with its extension
                // dropped.
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }
    }
}
