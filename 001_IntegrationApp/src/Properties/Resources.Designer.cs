namespace IntegrationApp.Properties {
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("IntegrationApp.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap Delete {
            get { return (Bitmap)ResourceManager.GetObject("Delete", Culture); }
        }

        internal static Bitmap Edit {
            get { return (Bitmap)ResourceManager.GetObject("Edit", Culture); }
        }

        internal static Bitmap c_green {
            get { return (Bitmap)ResourceManager.GetObject("c_green", Culture); }
        }

        internal static Bitmap c_red {
            get { return (Bitmap)ResourceManager.GetObject("c_red", Culture); }
        }
    }
}
