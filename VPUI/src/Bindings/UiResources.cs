/*
 * Exposes the assembly's embedded images and localized strings as typed static properties, all
 * served by one lazily created ResourceManager. Each property getter asks that manager for one
 * entry by name, passing the shared culture field, and either casts the returned object to Bitmap
 * or returns the string as is. Most entry names come from EncodedStringTable.ReadString with a
 * numeric key, while the last four properties pass literal names. The only shared state is the
 * cached manager and the culture override, so setting Culture changes what every later getter
 * returns.
 */
namespace Bindings {
    /// <summary>
    /// The class holds no instance data and every member is static; the attributes here make the
    /// debugger step over it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed class UiResources {
        
        /// <summary>
        /// Cached manager, null until the first read of ResourceManager; every later read reuses
        /// the same instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override passed to every lookup; while it stays null, ResourceManager falls back
        /// to the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so instances serve no purpose; the attribute only silences the
        /// analyzer rule about this uncalled constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UiResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager only on first use, so nothing is loaded until some property
                // is read.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name comes from the string table and must match the embedded
                    // resource root of this assembly; if it does not, later lookups throw
                    // MissingManifestResourceException rather than returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(EncodedStringTable.ReadString(1720), typeof(UiResources).Assembly);
                    // The manager is built in a local first and stored afterwards, so the field is
                    // only ever assigned a fully constructed manager.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Setting this affects all properties at once, because it is one static field; assigning
        /// null restores the UI-culture default.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap Check {
            get {
                // GetObject returns null when no entry with this name exists, and the cast then
                // yields null; an entry of another type makes the cast throw InvalidCastException.
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1791), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap compare {
            get {
                // Same lookup-and-cast pattern as Check; only the numeric key differs, so each
                // bitmap property depends on its key resolving to the right entry name.
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1802), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DataRangeComboItems {
            get {
                // GetString returns null for a missing entry and throws InvalidOperationException
                // if the entry exists but is not a string.
                return ResourceManager.GetString(EncodedStringTable.ReadString(1817), resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap delta {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1856), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Disabled {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1867), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FIND {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1884), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1893), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Folder_o {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1906), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Folder_Y {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1923), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The property name is used exactly as declared, so callers must match its casing when
        /// referring to it.
        /// </summary>
        internal static global::System.Drawing.Bitmap iconxl {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1940), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ModeAll {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1953), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MyDocumentsIcon {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1968), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Next {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1979), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Prev {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1988), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RealTimeIcon {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(1997), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Search {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(2002), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Search1 {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(2015), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SelectedStartupWspace {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(2030), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SelectedWSpace {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(2073), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap StartupWspace {
            get {
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(2102), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Strings with this prefix follow the same GetString path, and the text depends on Culture
        /// at the moment of the read, so a caller that keeps the result will not see a later
        /// culture change.
        /// </summary>
        internal static string VPUIBasicErrorInfo {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2129), resourceCulture);
            }
        }
        
        internal static string VPUIDaysBetween {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2166), resourceCulture);
            }
        }
        
        internal static string VPUIDetailErrorInfo {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2197), resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every string here, this returns the raw resource text; any formatting of
        /// placeholders is left to the caller.
        /// </summary>
        internal static string VPUIFolderDoesNotExist {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2236), resourceCulture);
            }
        }
        
        internal static string VPUIFromDateOffset {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2281), resourceCulture);
            }
        }
        
        internal static string VPUIIncludingSubFolders {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2318), resourceCulture);
            }
        }
        
        internal static string VPUIPleaseSelectDataProvider {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2365), resourceCulture);
            }
        }
        
        internal static string VPUIToDateOffset {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2422), resourceCulture);
            }
        }
        
        internal static string VPUITooManyProviders {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2455), resourceCulture);
            }
        }
        
        internal static string VPUIUnableToFindFiles {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2496), resourceCulture);
            }
        }
        
        internal static string VPUIWarningText {
            get {
                return ResourceManager.GetString(EncodedStringTable.ReadString(2539), resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Wspace {
            get {
                // Last of the table-keyed properties; it uses the same cached manager and culture
                // as all the ones above.
                object obj = ResourceManager.GetObject(EncodedStringTable.ReadString(2570), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

		/// <summary>
		/// From here on the keys are literal names rather than table reads, so renaming a resource
		/// entry means editing the string in the getter as well.
		/// </summary>
		internal static string AlertTitle
		{
			get
			{
				// Uses the same manager and culture field as the table-keyed properties, so a
				// culture set through Culture applies here too.
				return ResourceManager.GetString("AlertTitle", resourceCulture);
			}
		}

		internal static string Black
		{
			get
			{
				// The literal must match the entry name in the resource file exactly; a mismatch
				// is not caught at compile time and simply yields null.
				return ResourceManager.GetString("Black", resourceCulture);
			}
		}

		internal static string MessageTitle
		{
			get
			{
				return ResourceManager.GetString("MessageTitle", resourceCulture);
			}
		}

		internal static string ProductTitle
		{
			get
			{
				// Returns null if the entry is absent from both the requested culture and its
				// neutral fallback, so callers showing it as a title should allow for that.
				return ResourceManager.GetString("ProductTitle", resourceCulture);
			}
		}
    }
}
