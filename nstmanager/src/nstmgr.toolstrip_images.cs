/*
 * Generated accessor for the images in the embedded resource nstmanager.ui.toolstrip_images. Each
 * static property loads its bitmap by name through one ResourceManager, which is created on first
 * use and then cached. resourceCulture is never assigned here, so every lookup uses the current UI
 * culture.
 */
namespace nstmanager.ui
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up the tool strip and menu images.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class toolstrip_images {

        /// <summary>
        /// Null until the first image is read. The ResourceManager getter then creates it and keeps
        /// it for all later lookups.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Never set in this class, so it stays null. GetObject then looks in the resources for the
        /// thread's current UI culture and falls back to the neutral resources.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// This constructor is never needed, because all members are static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal toolstrip_images() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded .resources name, which is the
                    // namespace plus the class name. If it does not, every image lookup throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("nstmanager.ui.toolstrip_images", typeof(toolstrip_images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Each image property does its own GetObject by key. A key missing from an existing
        /// resource set gives null, and the cast passes that null on.
        /// </summary>
        internal static global::System.Drawing.Bitmap start {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("start", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap stop {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("stop", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap restart {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("restart", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap install {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("install", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap delete {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("delete", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap refresh {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("refresh", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap save {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("save", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap application {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("application", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap monitor {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("monitor", resourceCulture)));
            }
        }
    }
}
