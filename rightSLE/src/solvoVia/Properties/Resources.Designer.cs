using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace solvoVia.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("solvoVia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap rsle_CALUP
        {
            get
            {
                object obj = ResourceManager.GetObject("rsle_CALUP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap rsle_CALCUP
        {
            get
            {
                object obj = ResourceManager.GetObject("rsle_CALCUP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap rsle_FOLDDOWN
        {
            get
            {
                object obj = ResourceManager.GetObject("rsle_FOLDDOWN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap rsle_CALDOWN
        {
            get
            {
                object obj = ResourceManager.GetObject("rsle_CALDOWN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap rsle_FOLDUP
        {
            get
            {
                object obj = ResourceManager.GetObject("rsle_FOLDUP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap rsle_MAGNIFDN
        {
            get
            {
                object obj = ResourceManager.GetObject("rsle_MAGNIFDN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap rsle_MAGNIFUP
        {
            get
            {
                object obj = ResourceManager.GetObject("rsle_MAGNIFUP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
