using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Dralarel.FrequencyMemoryEditor.Properties
{
    /// <summary>
    /// The program's images, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    // The name must be the embedded resource's full name, namespace plus file
                    // name, or GetObject throws MissingManifestResourceException.
                    resourceManager = new ResourceManager("Dralarel.FrequencyMemoryEditor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static Bitmap ReadFromRadio
        {
            // A key missing from the resource file gives null rather than an exception.
            get { return (Bitmap)ResourceManager.GetObject("ReadFromRadio", CultureInfo.CurrentUICulture); }
        }

        internal static Bitmap SendToRadio
        {
            get { return (Bitmap)ResourceManager.GetObject("SendToRadio", CultureInfo.CurrentUICulture); }
        }
    }
}
