using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Dralarel.FrequencyMemoryEditor.Properties
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so reads and writes from several threads are locked.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User-scoped values are per user and writable; changes last only after Save.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool trace
        {
            get { return (bool)this["trace"]; }
            set { this["trace"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool viewQuickMemories
        {
            get { return (bool)this["viewQuickMemories"]; }
            set { this["viewQuickMemories"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool viewUnusedMemories
        {
            get { return (bool)this["viewUnusedMemories"]; }
            set { this["viewUnusedMemories"] = value; }
        }

        /// <summary>
        /// Empty until a port is chosen; ReadWriteDialog.OnShown then logs that the port cannot be
        /// opened.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string portName
        {
            get { return (string)this["portName"]; }
            set { this["portName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FileFolder
        {
            get { return (string)this["FileFolder"]; }
            set { this["FileFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UpgradeSettings
        {
            get { return (bool)this["UpgradeSettings"]; }
            set { this["UpgradeSettings"] = value; }
        }

        /// <summary>
        /// Default strings go through the type's converter, so "Normal" is read as the enum name.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public FormWindowState Form1WindowState
        {
            get { return (FormWindowState)this["Form1WindowState"]; }
            set { this["Form1WindowState"] = value; }
        }

        /// <summary>
        /// Read with the invariant culture, so this is width 950, height 560 in every locale.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("950, 560")]
        public Size Form1Size
        {
            get { return (Size)this["Form1Size"]; }
            set { this["Form1Size"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("40, 40")]
        public Point Form1Location
        {
            get { return (Point)this["Form1Location"]; }
            set { this["Form1Location"] = value; }
        }
    }
}
