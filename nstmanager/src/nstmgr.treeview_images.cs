/*
 * Loads the three tree view bitmaps by name from the embedded resource
 * nstmanager.ui.treeview_images. It uses the same generated pattern as the tool strip images: a
 * ResourceManager is created on first use and cached in a static field.
 */
namespace nstmanager.ui
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up the tree view images.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class treeview_images {

        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Left null, so lookups follow the current UI culture and fall back to the neutral
        /// resources.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal treeview_images() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name differs from the tool strip class only in its last part, so
                    // each class reads its own resource file.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("nstmanager.ui.treeview_images", typeof(treeview_images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// A key absent from the resources yields null here rather than an exception.
        /// </summary>
        internal static global::System.Drawing.Bitmap computer {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("computer", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap running {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("running", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap stopped {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("stopped", resourceCulture)));
            }
        }
    }
}
