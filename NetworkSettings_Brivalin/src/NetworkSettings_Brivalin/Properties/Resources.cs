// Properties.Resources: the images the designer reads, from Properties/Resources.resx.
using System.Drawing;
using System.Resources;

namespace NetworkSettings_Brivalin.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built on first use and then reused; the base name must match the embedded
                // resources' name, or every lookup fails at run time.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("NetworkSettings_Brivalin.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Reads the image stored under this key, with a cast that throws if that entry is not a
        /// Bitmap.
        /// </summary>
        internal static Bitmap _465_4654610_free_png_search_ic_1_
        {
            get { return (Bitmap)ResourceManager.GetObject("_465_4654610_free_png_search_ic_1_"); }
        }
    }
}
