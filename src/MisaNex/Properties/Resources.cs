/*
 * Gives the rest of the program typed, static access to localized text held as embedded resources,
 * with one string property for each resource key. Every string property sends its fixed key
 * through the single shared ResourceManager, which is built on first use and then reused, together
 * with the shared Culture value. Setting Culture changes which language every later lookup
 * returns. Leaving it null lets each lookup follow the calling thread's current UI culture. No
 * call order is required, because the manager creates itself when first needed.
 */
namespace MisaNex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Cached manager that stays null until the ResourceManager getter first runs; every string
        /// property below reads through it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetString call; while it is null, which is its default,
        /// ResourceManager uses the current thread's CurrentUICulture instead.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so an instance carries no state; the attribute only silences the
        /// code-analysis warning about a private member with no caller.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The first caller builds the manager; later callers skip this branch and reuse
                // the cached object.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's manifest name in this
                    // assembly, or lookups throw MissingManifestResourceException; the assembly is
                    // also where the search for satellite assemblies with translated copies
                    // starts.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MisaNex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Because the field is static, this affects all later lookups on every thread. For
                // example, after setting fr-FR, reading Camera looks first in the fr-FR satellite,
                // then fr, then the neutral resources in the main assembly.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property below follows one pattern: its own name is the resource key, and GetString
        /// returns null when neither the chosen culture nor any fallback holds that key.
        /// </summary>
        internal static string AccountChecking {
            get {
                return ResourceManager.GetString("AccountChecking", resourceCulture);
            }
        }
        
        internal static string AccountConfirmed {
            get {
                return ResourceManager.GetString("AccountConfirmed", resourceCulture);
            }
        }
        
        internal static string AccountInvalid {
            get {
                return ResourceManager.GetString("AccountInvalid", resourceCulture);
            }
        }
        
        internal static string AccountInvalidAndAskExit {
            get {
                return ResourceManager.GetString("AccountInvalidAndAskExit", resourceCulture);
            }
        }
        
        internal static string Camera {
            get {
                return ResourceManager.GetString("Camera", resourceCulture);
            }
        }
        
        internal static string EnterDestination {
            get {
                return ResourceManager.GetString("EnterDestination", resourceCulture);
            }
        }
        
        internal static string EnterNumber {
            get {
                return ResourceManager.GetString("EnterNumber", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each error text is a fixed key with no formatting applied here, so if the stored text
        /// holds placeholders, the caller fills them in.
        /// </summary>
        internal static string Error403 {
            get {
                return ResourceManager.GetString("Error403", resourceCulture);
            }
        }
        
        internal static string Error404 {
            get {
                return ResourceManager.GetString("Error404", resourceCulture);
            }
        }
        
        internal static string Error502 {
            get {
                return ResourceManager.GetString("Error502", resourceCulture);
            }
        }
        
        internal static string ErrorAskRetry {
            get {
                return ResourceManager.GetString("ErrorAskRetry", resourceCulture);
            }
        }
        
        internal static string ErrorCaptureMode {
            get {
                return ResourceManager.GetString("ErrorCaptureMode", resourceCulture);
            }
        }
        
        internal static string ErrorConnection {
            get {
                return ResourceManager.GetString("ErrorConnection", resourceCulture);
            }
        }
        
        internal static string ErrorFileCreate {
            get {
                return ResourceManager.GetString("ErrorFileCreate", resourceCulture);
            }
        }
        
        internal static string ErrorOutOfMemory {
            get {
                return ResourceManager.GetString("ErrorOutOfMemory", resourceCulture);
            }
        }
        
        internal static string ErrorSend {
            get {
                return ResourceManager.GetString("ErrorSend", resourceCulture);
            }
        }
        
        internal static string ErrorUnknown {
            get {
                return ResourceManager.GetString("ErrorUnknown", resourceCulture);
            }
        }
        
        internal static string FileSendDone {
            get {
                return ResourceManager.GetString("FileSendDone", resourceCulture);
            }
        }
        
        internal static string FileSending {
            get {
                return ResourceManager.GetString("FileSending", resourceCulture);
            }
        }
        
        internal static string FileUploadComplete {
            get {
                return ResourceManager.GetString("FileUploadComplete", resourceCulture);
            }
        }
        
        internal static string InvalidCamera {
            get {
                return ResourceManager.GetString("InvalidCamera", resourceCulture);
            }
        }
        
        internal static string InvalidCharacter {
            get {
                return ResourceManager.GetString("InvalidCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is cached per property, so every read performs a fresh lookup, and a change to
        /// Culture takes effect on the next read.
        /// </summary>
        internal static string NodeName {
            get {
                return ResourceManager.GetString("NodeName", resourceCulture);
            }
        }
        
        internal static string PreviewNotAvailable {
            get {
                return ResourceManager.GetString("PreviewNotAvailable", resourceCulture);
            }
        }
        
        internal static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        internal static string Resolution {
            get {
                return ResourceManager.GetString("Resolution", resourceCulture);
            }
        }
        
        internal static string SelectPhoto {
            get {
                // Keys must match stored entries exactly, including letter case, because
                // ResourceManager.IgnoreCase stays false unless it is set.
                return ResourceManager.GetString("SelectPhoto", resourceCulture);
            }
        }
    }
}
