/*
 * Exposes the program's culture-specific strings, bitmaps and icons as static read-only properties
 * that all draw on one lazily created ResourceManager. Every property getter passes its own name
 * as the lookup key, together with the shared culture field, so setting Culture once changes which
 * translation all later reads return. String properties hand back the stored text unchanged. Image
 * properties fetch an object and cast it to Bitmap or Icon. No call order is required: the first
 * read of any property builds the manager, and Culture can be set before or after that.
 */
namespace Singletons {
    
    
    /// <summary>
    /// The debugger treats these members as non-user code, so with Just My Code enabled, stepping
    /// into a property read goes straight past the lookup back to the caller.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal sealed class UiResources {
        
        /// <summary>
        /// Stays null until the first read of ResourceManager, then keeps that manager for the life
        /// of the application domain; nothing in this class ever resets it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Defaults to null. A null culture passed to GetString or GetObject makes the manager use
        /// the calling thread's CurrentUICulture at that moment, so two threads with different UI
        /// cultures can get different text from the same property while this stays unset.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Silences the analysis rule about uncalled private code for the empty constructor below;
        /// instances are never needed, since callers go through the static properties.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UiResources() {
        }
        
        /// <summary>
        /// Hidden from completion lists under default editor settings, which keeps the raw manager
        /// out of view while the named properties remain the normal way in.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // Creates the manager on first use and returns the same instance afterwards, so every
            // property below shares one cache of loaded resource sets.
            get {
                // No lock guards this check, so concurrent first reads may each construct a
                // manager; the field simply keeps whichever assignment happens last, and both
                // managers read the same embedded resources.
                if ((resourceMan == null)) {
                    // The base name "VP.Resources" is looked up in the assembly that contains this
                    // class, independent of the Singletons namespace. Renaming the embedded
                    // resource requires changing this string. Building the manager does not load
                    // anything; a missing neutral resource set surfaces later, as
                    // MissingManifestResourceException on the first GetString or GetObject call.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VP.Resources", typeof(UiResources).Assembly);
                    // The manager is fully constructed in a local before it is published to the
                    // shared field, so a reader on another thread never sees a half-built instance
                    // through it.
                    resourceMan = temp;
                }
                // After the first call this is the only work the getter does: a null check and a
                // return of the cached field.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Also hidden from completion lists. Assigning it affects every later property read in the
        /// process, not only reads made on the assigning thread.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            // Returns whatever was last assigned, or null if nothing was, in which case lookups
            // follow each calling thread's UI culture.
            get {
                return resourceCulture;
            }
            // Changing the culture does not rebuild the manager; only the culture argument of
            // later GetString and GetObject calls changes, and the manager loads and caches the
            // matching resource set on demand.
            set {
                // Assigning null again restores the per-thread UI culture behaviour. An unknown
                // culture is not rejected here; fallback during lookup decides which text is
                // found.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Image properties all follow this pattern: fetch the entry whose key equals the property
        /// name and cast the returned object. If no culture in the fallback chain holds the key,
        /// the cast turns null into a null Bitmap; if the entry holds some other type, the cast
        /// throws InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap Accountant_Information {
            get {
                // The culture field is passed explicitly on every call, which is how the Culture
                // setter reaches every property without each getter keeping its own state.
                object obj = ResourceManager.GetObject("Accountant_Information", resourceCulture);
                // Only a reference cast happens here; the image is not resized, copied or
                // converted, and what the caller gets depends entirely on the stored entry.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Each read performs a fresh lookup; the property keeps no copy of its own, so any caching
        /// belongs to the manager and its resource sets.
        /// </summary>
        internal static System.Drawing.Bitmap Accounts_Find {
            get {
                // Key spelling must match the resource entry exactly, underscore included; lookups
                // are case-sensitive because the manager's IgnoreCase setting is left at its
                // default of false.
                object obj = ResourceManager.GetObject("Accounts_Find", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// String properties all follow this pattern. GetString returns null when the key exists in
        /// no culture along the fallback chain, and throws InvalidOperationException if the stored
        /// entry is not a string, so callers displaying the result should expect null as well as
        /// text.
        /// </summary>
        internal static string AllContractsAreUpToDate {
            get {
                // Fallback example: with Culture set to fr-CA, the manager tries the fr-CA set,
                // then fr, then the neutral set in this assembly, and returns the first text it
                // finds for the key.
                return ResourceManager.GetString("AllContractsAreUpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry is cast to Icon rather than Bitmap; if the stored entry were an image of
        /// another type, this cast would throw InvalidCastException instead of returning null.
        /// </summary>
        internal static System.Drawing.Icon Button {
            get {
                object obj = ResourceManager.GetObject("Button", resourceCulture);
                // An Icon cast leaves the icon exactly as stored, with whatever sizes it contains;
                // no size is chosen here.
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Returned as stored; any combining with other labels happens in the caller.
        /// </summary>
        internal static string CandleBarDisplayName {
            get {
                return ResourceManager.GetString("CandleBarDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Supplies message text only; the getter does not check any tab or contract state itself.
        /// </summary>
        internal static string CantCloseTabWhileReplacingContract {
            get {
                return ResourceManager.GetString("CantCloseTabWhileReplacingContract", resourceCulture);
            }
        }
        
        /// <summary>
        /// The size in the key is just part of the name; no scaling happens here, and the returned
        /// bitmap has whatever dimensions the stored image has.
        /// </summary>
        internal static System.Drawing.Bitmap Chart_Dot2_24x24 {
            get {
                object obj = ResourceManager.GetObject("Chart_Dot2_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Same cast rule: a missing key yields null, so a caller assigning this to a control image
        /// ends up with no image rather than an exception.
        /// </summary>
        internal static System.Drawing.Bitmap Chart_Line_Configuration {
            get {
                object obj = ResourceManager.GetObject("Chart_Line_Configuration", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This key is separate from GridInvalidDataRange and ReportInvalidDataRange; translating
        /// or editing one of the three leaves the others unchanged.
        /// </summary>
        internal static string ChartInvalidDataRange {
            get {
                return ResourceManager.GetString("ChartInvalidDataRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase key must stay lowercase: a case-sensitive lookup for "Compare" would not
        /// find this entry and the property would return null.
        /// </summary>
        internal static System.Drawing.Bitmap compare {
            get {
                object obj = ResourceManager.GetObject("compare", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The numeric suffix is part of the key, so this entry is distinct from any unsuffixed
        /// configuration image.
        /// </summary>
        internal static System.Drawing.Bitmap Configuration_1 {
            get {
                object obj = ResourceManager.GetObject("Configuration_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The doubled underscores are literal characters of the key; collapsing them to single
        /// underscores here alone would make the lookup miss.
        /// </summary>
        internal static System.Drawing.Bitmap Copy__2__of_Portfolio {
            get {
                object obj = ResourceManager.GetObject("Copy__2__of_Portfolio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Copy_of_Portfolio, Copy__2__of_Portfolio and Copy_of_Portfolio_Check are three separate
        /// entries, each resolved on its own.
        /// </summary>
        internal static System.Drawing.Bitmap Copy_of_Portfolio {
            get {
                object obj = ResourceManager.GetObject("Copy_of_Portfolio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of Portfolio_Check below, even though both keys end in the same
        /// suffix.
        /// </summary>
        internal static System.Drawing.Bitmap Copy_of_Portfolio_Check {
            get {
                object obj = ResourceManager.GetObject("Copy_of_Portfolio_Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Lowercase key, looked up exactly as written.
        /// </summary>
        internal static System.Drawing.Bitmap datarange {
            get {
                object obj = ResourceManager.GetObject("datarange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Lowercase key, looked up exactly as written; a missing entry gives null.
        /// </summary>
        internal static System.Drawing.Bitmap delta {
            get {
                object obj = ResourceManager.GetObject("delta", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The stored text is returned even if it is empty, so callers cannot tell an empty entry
        /// from a populated one without checking the result.
        /// </summary>
        internal static string DesktopStatusBlank {
            get {
                return ResourceManager.GetString("DesktopStatusBlank", resourceCulture);
            }
        }
        
        /// <summary>
        /// Error text is fetched at the moment of the read, so a message shown after a Culture
        /// change appears in the new culture.
        /// </summary>
        internal static string ErrPackageNotRecognized {
            get {
                return ResourceManager.GetString("ErrPackageNotRecognized", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text only; reading it has no side effects beyond the resource lookup.
        /// </summary>
        internal static string ErrUnableUpdateHelpFiles {
            get {
                return ResourceManager.GetString("ErrUnableUpdateHelpFiles", resourceCulture);
            }
        }
        
        /// <summary>
        /// No formatting happens in the getter. If a caller passes this text to String.Format, the
        /// placeholder indexes in the stored entry must stay within the arguments supplied, or
        /// FormatException is thrown at that call, not here.
        /// </summary>
        internal static string FmtContactCustomerSupport {
            get {
                return ResourceManager.GetString("FmtContactCustomerSupport", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digit belongs to the key and distinguishes it from any other settings
        /// image.
        /// </summary>
        internal static System.Drawing.Bitmap GlobalSettings1 {
            get {
                object obj = ResourceManager.GetObject("GlobalSettings1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Separate from ChartInvalidDataRange and ReportInvalidDataRange, so each view can carry
        /// its own wording.
        /// </summary>
        internal static string GridInvalidDataRange {
            get {
                return ResourceManager.GetString("GridInvalidDataRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned exactly as stored; the property adds or strips nothing.
        /// </summary>
        internal static string Handles {
            get {
                return ResourceManager.GetString("Handles", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned exactly as stored; whatever the caller treats it as, this getter does not check
        /// that it points anywhere.
        /// </summary>
        internal static string HelpFileDefault {
            get {
                return ResourceManager.GetString("HelpFileDefault", resourceCulture);
            }
        }
        
        /// <summary>
        /// Despite its lowercase name, this entry is cast to Bitmap, not Icon; an entry stored as
        /// an icon would make this cast throw.
        /// </summary>
        internal static System.Drawing.Bitmap iconxl {
            get {
                object obj = ResourceManager.GetObject("iconxl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The six InternetShortcut entries are looked up independently, so if only some are
        /// translated, a single read sequence can mix text from different fallback levels.
        /// </summary>
        internal static string InternetShortcutContentFormat {
            get {
                // Returned raw; any placeholders in the stored text are left for the caller to
                // fill.
                return ResourceManager.GetString("InternetShortcutContentFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; the caller decides how the key and value entries are combined.
        /// </summary>
        internal static string InternetShortcutIDListKeyName {
            get {
                return ResourceManager.GetString("InternetShortcutIDListKeyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Resolved separately from its matching key-name entry above, so both must exist for a
        /// caller to have a complete pair.
        /// </summary>
        internal static string InternetShortcutIDListValue {
            get {
                return ResourceManager.GetString("InternetShortcutIDListValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looked up with the same culture as every other property; there is no per-property
        /// culture override.
        /// </summary>
        internal static string InternetShortcutPropKeyName {
            get {
                return ResourceManager.GetString("InternetShortcutPropKeyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; this getter neither trims nor escapes the stored text.
        /// </summary>
        internal static string InternetShortcutPropValue {
            get {
                return ResourceManager.GetString("InternetShortcutPropValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw, like the other InternetShortcut entries.
        /// </summary>
        internal static string InternetShortcutSectionName {
            get {
                return ResourceManager.GetString("InternetShortcutSectionName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; the property does no parsing of the text.
        /// </summary>
        internal static string KeyValue {
            get {
                return ResourceManager.GetString("KeyValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Prompt text only; showing the prompt and acting on the answer are up to the caller.
        /// </summary>
        internal static string LogOffPrompt {
            get {
                return ResourceManager.GetString("LogOffPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored, with the same null result on a missing key as every other string
        /// property.
        /// </summary>
        internal static string Memory {
            get {
                return ResourceManager.GetString("Memory", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text only; the getter does no lookup of any category registration.
        /// </summary>
        internal static string MsgCantOpenContractCategoryNotRegistered {
            get {
                return ResourceManager.GetString("MsgCantOpenContractCategoryNotRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message text fetched on each read, so it follows the current culture at the time of
        /// display.
        /// </summary>
        internal static string MsgIntelliscanFilterError {
            get {
                return ResourceManager.GetString("MsgIntelliscanFilterError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The licence messages from here down are separate keys; each can be translated or left in
        /// the neutral culture independently.
        /// </summary>
        internal static string MsgInvalidLicense {
            get {
                return ResourceManager.GetString("MsgInvalidLicense", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text only; no licence state is read here.
        /// </summary>
        internal static string MsgLicenseExpired {
            get {
                return ResourceManager.GetString("MsgLicenseExpired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text only; no version comparison happens in this getter.
        /// </summary>
        internal static string MsgLicenseProductVersionMismatch {
            get {
                return ResourceManager.GetString("MsgLicenseProductVersionMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate key from MsgInvalidLicense, so callers choose which wording applies.
        /// </summary>
        internal static string MsgNoValidLicense {
            get {
                return ResourceManager.GetString("MsgNoValidLicense", resourceCulture);
            }
        }
        
        /// <summary>
        /// Distinct from FmtContactCustomerSupport; this one is fetched under its own key and is
        /// not derived from that format text.
        /// </summary>
        internal static string MsgPleaseContactCustomerSupport {
            get {
                return ResourceManager.GetString("MsgPleaseContactCustomerSupport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any contact details it holds come from the resource entry itself.
        /// </summary>
        internal static string MsgPleaseContactSupportToRegister {
            get {
                return ResourceManager.GetString("MsgPleaseContactSupportToRegister", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any remaining-time value must be inserted by the caller.
        /// </summary>
        internal static string MsgRegistrationWillSoonExpire {
            get {
                return ResourceManager.GetString("MsgRegistrationWillSoonExpire", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the lookup itself can throw MissingManifestResourceException if no neutral
        /// resources exist, even an error path that reads this message can fail in that case.
        /// </summary>
        internal static string MsgUnrecoverableError {
            get {
                return ResourceManager.GetString("MsgUnrecoverableError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Paired in use with Prev below, but each is a separate entry; a missing Prev does not
        /// affect this one.
        /// </summary>
        internal static System.Drawing.Bitmap Next {
            get {
                object obj = ResourceManager.GetObject("Next", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Returned as stored; the getter makes no check of any data count.
        /// </summary>
        internal static string NotEnoughData {
            get {
                return ResourceManager.GetString("NotEnoughData", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four OCDenomination entries are separate keys; each is returned as stored.
        /// </summary>
        internal static string OCDenominationDollars {
            get {
                return ResourceManager.GetString("OCDenominationDollars", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored, independent of the other denomination labels.
        /// </summary>
        internal static string OCDenominationPips {
            get {
                return ResourceManager.GetString("OCDenominationPips", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored, independent of the other denomination labels.
        /// </summary>
        internal static string OCDenominationPoints {
            get {
                return ResourceManager.GetString("OCDenominationPoints", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored, independent of the other denomination labels.
        /// </summary>
        internal static string OCDenominationTicks {
            get {
                return ResourceManager.GetString("OCDenominationTicks", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OC value-format entries are returned unformatted; number formatting and
        /// culture-specific separators are applied, if at all, where the caller fills them in.
        /// </summary>
        internal static string OCDollarCentsPerContractValueFormat {
            get {
                return ResourceManager.GetString("OCDollarCentsPerContractValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from the per-contract variant above; the caller picks which pattern to use.
        /// </summary>
        internal static string OCDollarCentsValueFormat {
            get {
                return ResourceManager.GetString("OCDollarCentsValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; the getter does not parse or validate any pair notation in it.
        /// </summary>
        internal static string OCForexPairValueFormat {
            get {
                return ResourceManager.GetString("OCForexPairValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from OCMarketIncreased below; the caller chooses which to show.
        /// </summary>
        internal static string OCMarketDecreased {
            get {
                return ResourceManager.GetString("OCMarketDecreased", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from OCMarketDecreased above.
        /// </summary>
        internal static string OCMarketIncreased {
            get {
                return ResourceManager.GetString("OCMarketIncreased", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any percent symbol is part of the stored text, not added here.
        /// </summary>
        internal static string OCPercentValueFormat {
            get {
                return ResourceManager.GetString("OCPercentValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw, unformatted.
        /// </summary>
        internal static string OCPerContractValueFormat {
            get {
                return ResourceManager.GetString("OCPerContractValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw, unformatted.
        /// </summary>
        internal static string OCPerShareValueFormat {
            get {
                return ResourceManager.GetString("OCPerShareValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw, unformatted.
        /// </summary>
        internal static string OCPipsTicksValueFormat {
            get {
                return ResourceManager.GetString("OCPipsTicksValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored for cases where a caller has no value to show.
        /// </summary>
        internal static string OCValueNA {
            get {
                return ResourceManager.GetString("OCValueNA", resourceCulture);
            }
        }
        
        /// <summary>
        /// Singular and plural forms are two separate keys; choosing between OCWeekday and
        /// OCWeekdays by count is the caller's job, since this getter has no count.
        /// </summary>
        internal static string OCWeekday {
            get {
                return ResourceManager.GetString("OCWeekday", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plural counterpart of OCWeekday, resolved independently.
        /// </summary>
        internal static string OCWeekdays {
            get {
                return ResourceManager.GetString("OCWeekdays", resourceCulture);
            }
        }
        
        /// <summary>
        /// Distinct from OutOfResourcesError below; each wording is its own entry.
        /// </summary>
        internal static string OutOfResourcesDuringProcessingError {
            get {
                return ResourceManager.GetString("OutOfResourcesDuringProcessingError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this message still requires the manager to load a resource set, which itself
        /// takes memory.
        /// </summary>
        internal static string OutOfResourcesError {
            get {
                return ResourceManager.GetString("OutOfResourcesError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cast rule as above: null when the key is absent everywhere, exception when the entry is
        /// not a Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Page_Settings {
            get {
                object obj = ResourceManager.GetObject("Page_Settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Planner, Planner_Check and Planner_Daily are three distinct entries.
        /// </summary>
        internal static System.Drawing.Bitmap Planner {
            get {
                object obj = ResourceManager.GetObject("Planner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of Planner above.
        /// </summary>
        internal static System.Drawing.Bitmap Planner_Check {
            get {
                object obj = ResourceManager.GetObject("Planner_Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of the other Planner images.
        /// </summary>
        internal static System.Drawing.Bitmap Planner_Daily {
            get {
                object obj = ResourceManager.GetObject("Planner_Daily", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Portfolio and Portfolio1 are separate entries; the digit is part of the key.
        /// </summary>
        internal static System.Drawing.Bitmap Portfolio {
            get {
                object obj = ResourceManager.GetObject("Portfolio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Portfolio_Add and Portfolio_Add1 are different keys and may hold different images.
        /// </summary>
        internal static System.Drawing.Bitmap Portfolio_Add {
            get {
                object obj = ResourceManager.GetObject("Portfolio_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The trailing digit distinguishes this entry from Portfolio_Add.
        /// </summary>
        internal static System.Drawing.Bitmap Portfolio_Add1 {
            get {
                object obj = ResourceManager.GetObject("Portfolio_Add1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of Copy_of_Portfolio_Check above.
        /// </summary>
        internal static System.Drawing.Bitmap Portfolio_Check {
            get {
                object obj = ResourceManager.GetObject("Portfolio_Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Image only; no portfolio is touched by reading it.
        /// </summary>
        internal static System.Drawing.Bitmap Portfolio_Delete {
            get {
                object obj = ResourceManager.GetObject("Portfolio_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Separate from Portfolio above.
        /// </summary>
        internal static System.Drawing.Bitmap Portfolio1 {
            get {
                object obj = ResourceManager.GetObject("Portfolio1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Separate from PortfolioImport below, which uses the same naming pattern.
        /// </summary>
        internal static System.Drawing.Bitmap PortfolioExport {
            get {
                object obj = ResourceManager.GetObject("PortfolioExport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Image only; reading it performs no import.
        /// </summary>
        internal static System.Drawing.Bitmap PortfolioImport {
            get {
                object obj = ResourceManager.GetObject("PortfolioImport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This key is separate from CyriRaPredictedHigh and CyriRaPNextDayHigh further down;
        /// editing one leaves the others as they are.
        /// </summary>
        internal static string PredictedHigh {
            get {
                return ResourceManager.GetString("PredictedHigh", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaPredictedLow and CyriRaPNextDayLow further down.
        /// </summary>
        internal static string PredictedLow {
            get {
                return ResourceManager.GetString("PredictedLow", resourceCulture);
            }
        }
        
        /// <summary>
        /// Counterpart of Next, resolved on its own.
        /// </summary>
        internal static System.Drawing.Bitmap Prev {
            get {
                object obj = ResourceManager.GetObject("Prev", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Returned as a plain string; nothing here checks that it is a well-formed URI.
        /// </summary>
        internal static string PrivacyStatementUrl {
            get {
                return ResourceManager.GetString("PrivacyStatementUrl", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three Quota entries are returned as stored; this getter neither reads nor writes any
        /// system setting.
        /// </summary>
        internal static string RegGdiObjectsQuota {
            get {
                return ResourceManager.GetString("RegGdiObjectsQuota", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored, independent of the GDI and USER variants.
        /// </summary>
        internal static string RegObjectsQuota {
            get {
                return ResourceManager.GetString("RegObjectsQuota", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored, independent of the other two quota entries.
        /// </summary>
        internal static string RegUserObjectsQuota {
            get {
                return ResourceManager.GetString("RegUserObjectsQuota", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Reminder caption and text entries are separate keys, so a caption and its body can
        /// come from different fallback levels if only one is translated.
        /// </summary>
        internal static string ReminderCaptionActivationExpired {
            get {
                return ResourceManager.GetString("ReminderCaptionActivationExpired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any date or day count must be supplied by the caller.
        /// </summary>
        internal static string ReminderCaptionActivationExpiresSoon {
            get {
                return ResourceManager.GetString("ReminderCaptionActivationExpiresSoon", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string ReminderCaptionActivationPrompt {
            get {
                return ResourceManager.GetString("ReminderCaptionActivationPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string ReminderCaptionApplicationLicenseInfo {
            get {
                return ResourceManager.GetString("ReminderCaptionApplicationLicenseInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from the activation-expired caption above.
        /// </summary>
        internal static string ReminderCaptionRegistrationExpired {
            get {
                return ResourceManager.GetString("ReminderCaptionRegistrationExpired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; expiry details are not inserted here.
        /// </summary>
        internal static string ReminderCaptionRegistrationExpiresSoon {
            get {
                return ResourceManager.GetString("ReminderCaptionRegistrationExpiresSoon", resourceCulture);
            }
        }
        
        /// <summary>
        /// Body text, looked up separately from the captions.
        /// </summary>
        internal static string ReminderTextActivateSoon {
            get {
                return ResourceManager.GetString("ReminderTextActivateSoon", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string ReminderTextApplicationLicenseExpired {
            get {
                return ResourceManager.GetString("ReminderTextApplicationLicenseExpired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string ReminderTextApplicationMaintainLicense {
            get {
                return ResourceManager.GetString("ReminderTextApplicationMaintainLicense", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any period length is the caller's to insert.
        /// </summary>
        internal static string ReminderTextInRegistrationPeriod {
            get {
                return ResourceManager.GetString("ReminderTextInRegistrationPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Image entries from here keep the same cast rule as every other Bitmap property.
        /// </summary>
        internal static System.Drawing.Bitmap Rename {
            get {
                object obj = ResourceManager.GetObject("Rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Returned as stored, cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RepeatHS {
            get {
                object obj = ResourceManager.GetObject("RepeatHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Report and Report_Configuration are separate entries.
        /// </summary>
        internal static System.Drawing.Bitmap Report {
            get {
                object obj = ResourceManager.GetObject("Report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of Report above.
        /// </summary>
        internal static System.Drawing.Bitmap Report_Configuration {
            get {
                object obj = ResourceManager.GetObject("Report_Configuration", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Separate from the chart and grid data-range messages.
        /// </summary>
        internal static string ReportInvalidDataRange {
            get {
                return ResourceManager.GetString("ReportInvalidDataRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any count must be placed into it by the caller.
        /// </summary>
        internal static string RolloverCountMessage {
            get {
                return ResourceManager.GetString("RolloverCountMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Save and SaveAs are separate images.
        /// </summary>
        internal static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of Save above.
        /// </summary>
        internal static System.Drawing.Bitmap SaveAs {
            get {
                object obj = ResourceManager.GetObject("SaveAs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Image only; reading it has no bearing on any security state.
        /// </summary>
        internal static System.Drawing.Bitmap Security_Locked {
            get {
                object obj = ResourceManager.GetObject("Security_Locked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key is looked up exactly as spelled here; changing the spelling of the property or
        /// the entry alone makes the lookup return null.
        /// </summary>
        internal static string ServiceBulletingsUrl {
            get {
                return ResourceManager.GetString("ServiceBulletingsUrl", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string ShortCompanyName {
            get {
                return ResourceManager.GetString("ShortCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; no file is created or checked by this getter.
        /// </summary>
        internal static string ShortcutFileName {
            get {
                return ResourceManager.GetString("ShortcutFileName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same cast rule; a null result here means no image for whatever the caller displays at
        /// start-up.
        /// </summary>
        internal static System.Drawing.Bitmap SplashImage {
            get {
                object obj = ResourceManager.GetObject("SplashImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key starts "SpreadSheet" with a capital S in "Sheet", unlike
        /// Spreadsheet_2_Configuration below; because lookups are case-sensitive, each must keep
        /// its own casing.
        /// </summary>
        internal static System.Drawing.Bitmap SpreadSheet_2 {
            get {
                object obj = ResourceManager.GetObject("SpreadSheet_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Lowercase "sheet" here is part of the key and must match the entry exactly.
        /// </summary>
        internal static System.Drawing.Bitmap Spreadsheet_2_Configuration {
            get {
                object obj = ResourceManager.GetObject("Spreadsheet_2_Configuration", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The Status entries are separate keys; the caller picks one according to state this class
        /// does not read.
        /// </summary>
        internal static string StatusActivationExpires {
            get {
                return ResourceManager.GetString("StatusActivationExpires", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from StatusActivationExpires above.
        /// </summary>
        internal static string StatusActivationExpiresNow {
            get {
                return ResourceManager.GetString("StatusActivationExpiresNow", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string StatusLicenseActivated {
            get {
                return ResourceManager.GetString("StatusLicenseActivated", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string StatusLicenseExpired {
            get {
                return ResourceManager.GetString("StatusLicenseExpired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string StatusNoLicense {
            get {
                return ResourceManager.GetString("StatusNoLicense", resourceCulture);
            }
        }
        
        /// <summary>
        /// Registration status texts are separate from the activation ones above.
        /// </summary>
        internal static string StatusRegistrationExpired {
            get {
                return ResourceManager.GetString("StatusRegistrationExpired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any date must be filled in by the caller.
        /// </summary>
        internal static string StatusRegistrationExpires {
            get {
                return ResourceManager.GetString("StatusRegistrationExpires", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from StatusRegistrationExpires above.
        /// </summary>
        internal static string StatusRegistrationExpiresNow {
            get {
                return ResourceManager.GetString("StatusRegistrationExpiresNow", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five Symbol_ images are separate entries, each cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Symbol_Check {
            get {
                object obj = ResourceManager.GetObject("Symbol_Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of the other Symbol_ images.
        /// </summary>
        internal static System.Drawing.Bitmap Symbol_Configuration {
            get {
                object obj = ResourceManager.GetObject("Symbol_Configuration", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of the other Symbol_ images.
        /// </summary>
        internal static System.Drawing.Bitmap Symbol_Error {
            get {
                object obj = ResourceManager.GetObject("Symbol_Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of the other Symbol_ images.
        /// </summary>
        internal static System.Drawing.Bitmap Symbol_Restricted {
            get {
                object obj = ResourceManager.GetObject("Symbol_Restricted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Resolved independently of the other Symbol_ images.
        /// </summary>
        internal static System.Drawing.Bitmap Symbol_Warning {
            get {
                object obj = ResourceManager.GetObject("Symbol_Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Text only; no check against symbols in use happens here.
        /// </summary>
        internal static string SymbolAlreadyUsed {
            get {
                return ResourceManager.GetString("SymbolAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text only; the getter does not test any input for blankness.
        /// </summary>
        internal static string SymbolNotBlank {
            get {
                return ResourceManager.GetString("SymbolNotBlank", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string SymbolNotSupported {
            get {
                return ResourceManager.GetString("SymbolNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text only; reading it closes nothing.
        /// </summary>
        internal static string SymbolOverrideWillClosePortfolio {
            get {
                return ResourceManager.GetString("SymbolOverrideWillClosePortfolio", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lowercase key, looked up exactly as written.
        /// </summary>
        internal static string tipBars {
            get {
                return ResourceManager.GetString("tipBars", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled exactly as shown and must match the entry that way; the getter does
        /// not count open views.
        /// </summary>
        internal static string ToManyViewsOpen {
            get {
                return ResourceManager.GetString("ToManyViewsOpen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cast to Icon, like Button and VPWin; the other logo entry below is a Bitmap, so the two
        /// are not interchangeable.
        /// </summary>
        internal static System.Drawing.Icon BraleDex {
            get {
                object obj = ResourceManager.GetObject("BraleDex", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Cast to Bitmap; separate from the Icon entry above even though the names share a prefix.
        /// </summary>
        internal static System.Drawing.Bitmap BraleDexLogo_48x48 {
            get {
                object obj = ResourceManager.GetObject("BraleDexLogo_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Returned as stored; nothing checks that it names an existing file.
        /// </summary>
        internal static string UserManualDefault {
            get {
                return ResourceManager.GetString("UserManualDefault", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw, unformatted.
        /// </summary>
        internal static string ValueFormat {
            get {
                return ResourceManager.GetString("ValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CyriRa entries follow the same GetString rule: null for a key found in no culture.
        /// </summary>
        internal static string CyriRaAbout {
            get {
                return ResourceManager.GetString("CyriRaAbout", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaAutoscrollCursorError {
            get {
                return ResourceManager.GetString("CyriRaAutoscrollCursorError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; showing any folder dialog is up to the caller.
        /// </summary>
        internal static string CyriRaBrowseForSaveFolder {
            get {
                return ResourceManager.GetString("CyriRaBrowseForSaveFolder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaChart {
            get {
                return ResourceManager.GetString("CyriRaChart", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaUnableClearStoredPredictions further down, which is its own entry.
        /// </summary>
        internal static string CyriRaClearStoredPredictions {
            get {
                return ResourceManager.GetString("CyriRaClearStoredPredictions", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaColumnChooseTitle {
            get {
                return ResourceManager.GetString("CyriRaColumnChooseTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from the end-date entry below.
        /// </summary>
        internal static string CyriRaContractBeginDate {
            get {
                return ResourceManager.GetString("CyriRaContractBeginDate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; no date arithmetic happens here.
        /// </summary>
        internal static string CyriRaContractEnd3Month {
            get {
                return ResourceManager.GetString("CyriRaContractEnd3Month", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaContractEndDate {
            get {
                return ResourceManager.GetString("CyriRaContractEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaContractPropertiesTitle {
            get {
                return ResourceManager.GetString("CyriRaContractPropertiesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaCopyrightFooter below.
        /// </summary>
        internal static string CyriRaCopyright {
            get {
                return ResourceManager.GetString("CyriRaCopyright", resourceCulture);
            }
        }
        
        /// <summary>
        /// Resolved independently of CyriRaCopyright above.
        /// </summary>
        internal static string CyriRaCopyrightFooter {
            get {
                return ResourceManager.GetString("CyriRaCopyrightFooter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any day count must be filled in by the caller.
        /// </summary>
        internal static string CyriRaDaysBetween {
            get {
                return ResourceManager.GetString("CyriRaDaysBetween", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaDefaultSet and CyriRaFactoryRestore.
        /// </summary>
        internal static string CyriRaDefaultRestore {
            get {
                return ResourceManager.GetString("CyriRaDefaultRestore", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaDefaultSet {
            get {
                return ResourceManager.GetString("CyriRaDefaultSet", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaDeletePortfolioMenu further down.
        /// </summary>
        internal static string CyriRaDelete {
            get {
                return ResourceManager.GetString("CyriRaDelete", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any exception details are the caller's to add.
        /// </summary>
        internal static string CyriRaExportException {
            get {
                return ResourceManager.GetString("CyriRaExportException", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw.
        /// </summary>
        internal static string CyriRaExportSuccess {
            get {
                return ResourceManager.GetString("CyriRaExportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; the getter restores nothing.
        /// </summary>
        internal static string CyriRaFactoryRestore {
            get {
                return ResourceManager.GetString("CyriRaFactoryRestore", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaGlobalSettingsOptions {
            get {
                return ResourceManager.GetString("CyriRaGlobalSettingsOptions", resourceCulture);
            }
        }
        
        /// <summary>
        /// Paired in use with CyriRaShowNavPane, but looked up separately.
        /// </summary>
        internal static string CyriRaHideNavigationPane {
            get {
                return ResourceManager.GetString("CyriRaHideNavigationPane", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaHistoryReportMask3 further down.
        /// </summary>
        internal static string CyriRaHistoryReport {
            get {
                return ResourceManager.GetString("CyriRaHistoryReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaIndicatorNotSupported {
            get {
                return ResourceManager.GetString("CyriRaIndicatorNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaInsufficientIntermarkets {
            get {
                return ResourceManager.GetString("CyriRaInsufficientIntermarkets", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaIntelliscanFilter and MsgIntelliscanFilterError.
        /// </summary>
        internal static string CyriRaIntelliscan {
            get {
                return ResourceManager.GetString("CyriRaIntelliscan", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaIntelliscanFilter {
            get {
                return ResourceManager.GetString("CyriRaIntelliscanFilter", resourceCulture);
            }
        }
        
        /// <summary>
        /// CyriRaMarketData, CyriRaMarketDataDaysRequired and CyriRaMarketDataString are three
        /// separate entries.
        /// </summary>
        internal static string CyriRaMarketData {
            get {
                return ResourceManager.GetString("CyriRaMarketData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any required-days figure comes from the caller.
        /// </summary>
        internal static string CyriRaMarketDataDaysRequired {
            get {
                return ResourceManager.GetString("CyriRaMarketDataDaysRequired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw.
        /// </summary>
        internal static string CyriRaMarketDataString {
            get {
                return ResourceManager.GetString("CyriRaMarketDataString", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaNoDataProvider {
            get {
                return ResourceManager.GetString("CyriRaNoDataProvider", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaNoMarketData {
            get {
                return ResourceManager.GetString("CyriRaNoMarketData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaNoPortfolioOpen {
            get {
                return ResourceManager.GetString("CyriRaNoPortfolioOpen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; no printer is queried here.
        /// </summary>
        internal static string CyriRaNoPrinter {
            get {
                return ResourceManager.GetString("CyriRaNoPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaOpenPortfolio {
            get {
                return ResourceManager.GetString("CyriRaOpenPortfolio", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaOpenRemaining {
            get {
                return ResourceManager.GetString("CyriRaOpenRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from PredictedHigh and CyriRaPredictedHigh.
        /// </summary>
        internal static string CyriRaPHigh {
            get {
                return ResourceManager.GetString("CyriRaPHigh", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from PredictedLow and CyriRaPredictedLow.
        /// </summary>
        internal static string CyriRaPLow {
            get {
                return ResourceManager.GetString("CyriRaPLow", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPrintToolTip {
            get {
                return ResourceManager.GetString("CyriRaPrintToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled exactly as written and must match the entry that way.
        /// </summary>
        internal static string CyriRaPAliase {
            get {
                return ResourceManager.GetString("CyriRaPAliase", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled exactly as written and must match the entry that way.
        /// </summary>
        internal static string CyriRaPAttribut {
            get {
                return ResourceManager.GetString("CyriRaPAttribut", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPIndicator {
            get {
                return ResourceManager.GetString("CyriRaPIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaPVolumeIndicators.
        /// </summary>
        internal static string CyriRaPPriceIndicators {
            get {
                return ResourceManager.GetString("CyriRaPPriceIndicators", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPPriceNextDay {
            get {
                return ResourceManager.GetString("CyriRaPPriceNextDay", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPPrices {
            get {
                return ResourceManager.GetString("CyriRaPPrices", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPProblem {
            get {
                return ResourceManager.GetString("CyriRaPProblem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPQuestionableData {
            get {
                return ResourceManager.GetString("CyriRaPQuestionableData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPRecommendation {
            get {
                return ResourceManager.GetString("CyriRaPRecommendation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPVolumeIndicators {
            get {
                return ResourceManager.GetString("CyriRaPVolumeIndicators", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPVolumes {
            get {
                return ResourceManager.GetString("CyriRaPVolumes", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digit is part of the key; the stored text is returned without applying any mask.
        /// </summary>
        internal static string CyriRaHistoryReportMask3 {
            get {
                return ResourceManager.GetString("CyriRaHistoryReportMask3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaPHigh and CyriRaPHighNextN.
        /// </summary>
        internal static string CyriRaPNextDayHigh {
            get {
                return ResourceManager.GetString("CyriRaPNextDayHigh", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaPLow and CyriRaPLowNextN.
        /// </summary>
        internal static string CyriRaPNextDayLow {
            get {
                return ResourceManager.GetString("CyriRaPNextDayLow", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaPortAlreadyExistsOverwrite below.
        /// </summary>
        internal static string CyriRaPortAlreadyExists {
            get {
                return ResourceManager.GetString("CyriRaPortAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; the getter does not ask or overwrite anything.
        /// </summary>
        internal static string CyriRaPortAlreadyExistsOverwrite {
            get {
                return ResourceManager.GetString("CyriRaPortAlreadyExistsOverwrite", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw.
        /// </summary>
        internal static string CyriRaPortfolioException {
            get {
                return ResourceManager.GetString("CyriRaPortfolioException", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; no dirty state is read here.
        /// </summary>
        internal static string CyriRaPortfolioIsDirty {
            get {
                return ResourceManager.GetString("CyriRaPortfolioIsDirty", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; the getter validates no name.
        /// </summary>
        internal static string CyriRaPortfolioNameNotEmpty {
            get {
                return ResourceManager.GetString("CyriRaPortfolioNameNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPortIsCurrent {
            get {
                return ResourceManager.GetString("CyriRaPortIsCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any length limit shown comes from the stored text or the caller.
        /// </summary>
        internal static string CyriRaPortNameLength {
            get {
                return ResourceManager.GetString("CyriRaPortNameLength", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from PredictedHigh near the top.
        /// </summary>
        internal static string CyriRaPredictedHigh {
            get {
                return ResourceManager.GetString("CyriRaPredictedHigh", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from PredictedLow near the top.
        /// </summary>
        internal static string CyriRaPredictedLow {
            get {
                return ResourceManager.GetString("CyriRaPredictedLow", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaReport {
            get {
                return ResourceManager.GetString("CyriRaReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaSavePortfolio.
        /// </summary>
        internal static string CyriRaSaveAs {
            get {
                return ResourceManager.GetString("CyriRaSaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaSavePortfolio {
            get {
                return ResourceManager.GetString("CyriRaSavePortfolio", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaSearchItemNotFound {
            get {
                return ResourceManager.GetString("CyriRaSearchItemNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaSelectExportFolder {
            get {
                return ResourceManager.GetString("CyriRaSelectExportFolder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaSetIntelliscanDefaults {
            get {
                return ResourceManager.GetString("CyriRaSetIntelliscanDefaults", resourceCulture);
            }
        }
        
        /// <summary>
        /// Counterpart of CyriRaHideNavigationPane, resolved on its own.
        /// </summary>
        internal static string CyriRaShowNavPane {
            get {
                return ResourceManager.GetString("CyriRaShowNavPane", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned exactly as stored, including any whitespace in it.
        /// </summary>
        internal static string CyriRaTabSpace {
            get {
                return ResourceManager.GetString("CyriRaTabSpace", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaTestFontMsg {
            get {
                return ResourceManager.GetString("CyriRaTestFontMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaTextUnknown {
            get {
                return ResourceManager.GetString("CyriRaTextUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaClearStoredPredictions.
        /// </summary>
        internal static string CyriRaUnableClearStoredPredictions {
            get {
                return ResourceManager.GetString("CyriRaUnableClearStoredPredictions", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CyriRaUnableTo entries are separate keys; each is returned as stored.
        /// </summary>
        internal static string CyriRaUnableToActivate {
            get {
                return ResourceManager.GetString("CyriRaUnableToActivate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToAddTab {
            get {
                return ResourceManager.GetString("CyriRaUnableToAddTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaUnableToCloseForm.
        /// </summary>
        internal static string CyriRaUnableToClose {
            get {
                return ResourceManager.GetString("CyriRaUnableToClose", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToCloseForm {
            get {
                return ResourceManager.GetString("CyriRaUnableToCloseForm", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToCollapse {
            get {
                return ResourceManager.GetString("CyriRaUnableToCollapse", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToCompleteRendering {
            get {
                return ResourceManager.GetString("CyriRaUnableToCompleteRendering", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; the getter does not touch the clipboard.
        /// </summary>
        internal static string CyriRaUnableToCopyToClipboard {
            get {
                return ResourceManager.GetString("CyriRaUnableToCopyToClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToCreateExport {
            get {
                return ResourceManager.GetString("CyriRaUnableToCreateExport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToDisplay {
            get {
                return ResourceManager.GetString("CyriRaUnableToDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToGetContract {
            get {
                return ResourceManager.GetString("CyriRaUnableToGetContract", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToGetMarket {
            get {
                return ResourceManager.GetString("CyriRaUnableToGetMarket", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToGetRealData {
            get {
                return ResourceManager.GetString("CyriRaUnableToGetRealData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToGetRegistration {
            get {
                return ResourceManager.GetString("CyriRaUnableToGetRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaUnableToReadImport.
        /// </summary>
        internal static string CyriRaUnableToImport {
            get {
                return ResourceManager.GetString("CyriRaUnableToImport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToInitialize {
            get {
                return ResourceManager.GetString("CyriRaUnableToInitialize", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToListPorts {
            get {
                return ResourceManager.GetString("CyriRaUnableToListPorts", resourceCulture);
            }
        }
        
        /// <summary>
        /// CyriRaUnableToLoad and its Delisted, NoContract and View variants are four separate
        /// entries.
        /// </summary>
        internal static string CyriRaUnableToLoad {
            get {
                return ResourceManager.GetString("CyriRaUnableToLoad", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToLoadDelisted {
            get {
                return ResourceManager.GetString("CyriRaUnableToLoadDelisted", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToLoadNoContract {
            get {
                return ResourceManager.GetString("CyriRaUnableToLoadNoContract", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToLoadView {
            get {
                return ResourceManager.GetString("CyriRaUnableToLoadView", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToMax {
            get {
                return ResourceManager.GetString("CyriRaUnableToMax", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaUnableToOpenContracts and CyriRaUnableToOpenRegExpired.
        /// </summary>
        internal static string CyriRaUnableToOpen {
            get {
                return ResourceManager.GetString("CyriRaUnableToOpen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToOpenContracts {
            get {
                return ResourceManager.GetString("CyriRaUnableToOpenContracts", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToOpenRegExpired {
            get {
                return ResourceManager.GetString("CyriRaUnableToOpenRegExpired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToPerformIntelliscan {
            get {
                return ResourceManager.GetString("CyriRaUnableToPerformIntelliscan", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToProcess {
            get {
                return ResourceManager.GetString("CyriRaUnableToProcess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToReadImport {
            get {
                return ResourceManager.GetString("CyriRaUnableToReadImport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToRemoveTemp {
            get {
                return ResourceManager.GetString("CyriRaUnableToRemoveTemp", resourceCulture);
            }
        }
        
        /// <summary>
        /// CyriRaUnableToRename and its AlreadyExists, Length and Port variants are separate
        /// entries.
        /// </summary>
        internal static string CyriRaUnableToRename {
            get {
                return ResourceManager.GetString("CyriRaUnableToRename", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToRenameAlreadyExists {
            get {
                return ResourceManager.GetString("CyriRaUnableToRenameAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToRenameLength {
            get {
                return ResourceManager.GetString("CyriRaUnableToRenameLength", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToRenamePort {
            get {
                return ResourceManager.GetString("CyriRaUnableToRenamePort", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToReplaceContract {
            get {
                return ResourceManager.GetString("CyriRaUnableToReplaceContract", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToReset {
            get {
                return ResourceManager.GetString("CyriRaUnableToReset", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToRestoreTab {
            get {
                return ResourceManager.GetString("CyriRaUnableToRestoreTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled exactly as written and must match the entry that way.
        /// </summary>
        internal static string CyriRaUnableToRetieveForAny {
            get {
                return ResourceManager.GetString("CyriRaUnableToRetieveForAny", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToSave {
            get {
                return ResourceManager.GetString("CyriRaUnableToSave", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToSearch {
            get {
                return ResourceManager.GetString("CyriRaUnableToSearch", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToSet {
            get {
                return ResourceManager.GetString("CyriRaUnableToSet", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToStart {
            get {
                return ResourceManager.GetString("CyriRaUnableToStart", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaUnableToSwitchView {
            get {
                return ResourceManager.GetString("CyriRaUnableToSwitchView", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; it is not read from assembly attributes.
        /// </summary>
        internal static string CyriRaVersion {
            get {
                return ResourceManager.GetString("CyriRaVersion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaWaitToFinish {
            get {
                return ResourceManager.GetString("CyriRaWaitToFinish", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from WarningDialogTitle further down.
        /// </summary>
        internal static string CyriRaWarningText {
            get {
                return ResourceManager.GetString("CyriRaWarningText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cast to Bitmap; separate from the VPWin icon below.
        /// </summary>
        internal static System.Drawing.Bitmap VPLogo {
            get {
                object obj = ResourceManager.GetObject("VPLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Cast to Icon, so the entry must be stored as an icon or this read throws.
        /// </summary>
        internal static System.Drawing.Icon VPWin {
            get {
                object obj = ResourceManager.GetObject("VPWin", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// The WindowTitle entries are separate keys; End, Ended and Ends are three distinct
        /// entries.
        /// </summary>
        internal static string WindowTitleReactivationRequired {
            get {
                return ResourceManager.GetString("WindowTitleReactivationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string WindowTitleRegistrationPeriodEnd {
            get {
                return ResourceManager.GetString("WindowTitleRegistrationPeriodEnd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string WindowTitleRegistrationPeriodEnded {
            get {
                return ResourceManager.GetString("WindowTitleRegistrationPeriodEnded", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any date or count is the caller's to insert.
        /// </summary>
        internal static string WindowTitleRegistrationPeriodEnds {
            get {
                return ResourceManager.GetString("WindowTitleRegistrationPeriodEnds", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; the workspace name must be inserted by the caller.
        /// </summary>
        internal static string WindowTitleWorkspaceNameFormat {
            get {
                return ResourceManager.GetString("WindowTitleWorkspaceNameFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Uppercase key, looked up exactly as written and cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap XML {
            get {
                object obj = ResourceManager.GetObject("XML", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
            
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string WarningDialogTitle {
            get {
                return ResourceManager.GetString("WarningDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// VarianceInfinity, its Caption and its Warning are three separate entries.
        /// </summary>
        internal static string VarianceInfinity {
            get {
                return ResourceManager.GetString("VarianceInfinity", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string VarianceInfinityCaption {
            get {
                return ResourceManager.GetString("VarianceInfinityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string VarianceInfinityWarning {
            get {
                return ResourceManager.GetString("VarianceInfinityWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored; the getter opens no key.
        /// </summary>
        internal static string SubKeyName {
            get {
                return ResourceManager.GetString("SubKeyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text only; no decryption happens here.
        /// </summary>
        internal static string CyriRaUnableToDecrypt {
            get {
                return ResourceManager.GetString("CyriRaUnableToDecrypt", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any code must be inserted by the caller.
        /// </summary>
        internal static string CyriRaErrorCode {
            get {
                return ResourceManager.GetString("CyriRaErrorCode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaClearDefaultPortfolio {
            get {
                return ResourceManager.GetString("CyriRaClearDefaultPortfolio", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaDelete.
        /// </summary>
        internal static string CyriRaDeletePortfolioMenu {
            get {
                return ResourceManager.GetString("CyriRaDeletePortfolioMenu", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string ReportPleaseRefresh {
            get {
                return ResourceManager.GetString("ReportPleaseRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaKeyForPerfReport {
            get {
                return ResourceManager.GetString("CyriRaKeyForPerfReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any day count is the caller's to insert.
        /// </summary>
        internal static string CyriRaZoomDays {
            get {
                return ResourceManager.GetString("CyriRaZoomDays", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaOpenPriceLine.
        /// </summary>
        internal static string CyriRaOpenDefEndPrice {
            get {
                return ResourceManager.GetString("CyriRaOpenDefEndPrice", resourceCulture);
            }
        }
        
        /// <summary>
        /// Counterpart of CyriRaClosePriceLine, resolved on its own.
        /// </summary>
        internal static string CyriRaOpenPriceLine {
            get {
                return ResourceManager.GetString("CyriRaOpenPriceLine", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaClosePriceLine {
            get {
                return ResourceManager.GetString("CyriRaClosePriceLine", resourceCulture);
            }
        }
        
        /// <summary>
        /// CyriRaShow and CyriRaHide are separate entries; the caller picks one.
        /// </summary>
        internal static string CyriRaShow {
            get {
                return ResourceManager.GetString("CyriRaShow", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaHide {
            get {
                return ResourceManager.GetString("CyriRaHide", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaExcludedData {
            get {
                return ResourceManager.GetString("CyriRaExcludedData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaMarketSymbol {
            get {
                return ResourceManager.GetString("CyriRaMarketSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digit is part of the key.
        /// </summary>
        internal static string CyriRaContractInfo2 {
            get {
                return ResourceManager.GetString("CyriRaContractInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw.
        /// </summary>
        internal static string CyriRaStartEnd {
            get {
                return ResourceManager.GetString("CyriRaStartEnd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPTrendStrength {
            get {
                return ResourceManager.GetString("CyriRaPTrendStrength", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaPIndex {
            get {
                return ResourceManager.GetString("CyriRaPIndex", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any count is the caller's to insert.
        /// </summary>
        internal static string CyriRaPHighNextN {
            get {
                return ResourceManager.GetString("CyriRaPHighNextN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any count is the caller's to insert.
        /// </summary>
        internal static string CyriRaPLowNextN {
            get {
                return ResourceManager.GetString("CyriRaPLowNextN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaShortTerm.
        /// </summary>
        internal static string CyriRaPShortTrend {
            get {
                return ResourceManager.GetString("CyriRaPShortTrend", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from CyriRaMedTerm.
        /// </summary>
        internal static string CyriRaPMediumTrend {
            get {
                return ResourceManager.GetString("CyriRaPMediumTrend", resourceCulture);
            }
        }
        
        /// <summary>
        /// CyriRaShortTerm, CyriRaMedTerm and CyriRaLongTerm are three separate entries.
        /// </summary>
        internal static string CyriRaShortTerm {
            get {
                return ResourceManager.GetString("CyriRaShortTerm", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaMedTerm {
            get {
                return ResourceManager.GetString("CyriRaMedTerm", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaLongTerm {
            get {
                return ResourceManager.GetString("CyriRaLongTerm", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored.
        /// </summary>
        internal static string CyriRaTradeProduct {
            get {
                return ResourceManager.GetString("CyriRaTradeProduct", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned raw; any print date or page detail is filled in by the caller.
        /// </summary>
        internal static string CyriRaPrinted {
            get {
                return ResourceManager.GetString("CyriRaPrinted", resourceCulture);
            }
        }
    }
}
