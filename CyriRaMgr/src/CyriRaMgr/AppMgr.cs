/*
 * Coordinates application startup, shutdown and licensing state through one process-wide instance.
 * InitializeApp rebuilds the cache's AllowedFeatures bit set from feature flags and
 * license-manager lookups. It then fills in missing date settings, starts the cache, sets
 * indicator permissions and the default view, starts the data provider, and reports progress to a
 * BackgroundWorker. Error and warning subscribers are kept in two private delegate fields that the
 * events update without locks. Those same delegates are handed to the provider, and the many
 * wrapper methods report caught exceptions through SafeFireError before returning null or false.
 * Static helpers upgrade, convert or delete user settings, and service calls fetch intermarkets,
 * schedules, product updates and data-file updates.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;
using WelleDex;
using VPHelper;
using VPProv;
using GaldaZa;
using VPModel;
using VPAdo;
using TelmeVo;
using TelmeVo.PriviRio;
using Shared;
using DataModel;
using Licensing;
using System.Threading.Tasks;

namespace CyriRaMgr
{
    public partial class AppMgr
    {        
        #region Singleton
        // static object call initializes instance
        private static AppMgr instance = new AppMgr();
        /// <summary>
        /// The constructor is protected, so outside code reaches the one instance through Instance;
        /// the static field initializer creates it once, when the type is first used.
        /// </summary>
        protected AppMgr() {}
        public static AppMgr Instance { get { return instance; } }
        #endregion

        #region Member variable
        /// <summary>
        /// Combined delegate of every FireError subscriber, or null when there are none. The same
        /// delegate object is handed to the provider's FireError. Delegates are immutable, so the
        /// provider keeps the invocation list as it was when it subscribed.
        /// </summary>
        private VPModel.Error _clientError;
        /// <summary>
        /// Combined delegate of every FireWarning subscriber. Like the error field, it is read by
        /// SafeFireWarning and passed to the provider when the provider starts or is refreshed.
        /// </summary>
        private VPModel.Warning _clientWarning;        
        private long _VersionId;
        /// <summary>
        /// Encrypted expiration-date string, shared by all callers because it is static.
        /// StoreUnregisteredExpiration writes it and IsFreeTrial decrypts it. It stays null until
        /// StoreUnregisteredExpiration has run.
        /// </summary>
        private static string _expirationString;
        #endregion

        /// <summary>
        /// Property for connecting to CyriRaMgr.Properties database 
        /// </summary>
        public static CyriRaMgr.Properties.Settings VPProperties
        {
            // Returns the shared Settings.Default object, so a value assigned through VPProperties
            // is persisted only when a following Save call writes the user settings file.
            get { return CyriRaMgr.Properties.Settings.Default; }
        }
        
        #region Public Properties

        /// <summary>
        /// True if database is successfully connected else false.
        /// </summary>
        public bool IsDataBaseConnected
        {
            get { return VPAdo.Ado.Instance.IsConnected; }
        }

        /// <summary>
        /// True if License Key is valid, else false
        /// </summary>
        public bool IsLicensed
        {
            // Reads the license manager's IsInTrialPeriod flag afresh on every access; nothing is
            // cached here.
            get { return CyriRaMgr.SL.Slp.LicenseMgr.Current.IsInTrialPeriod; }
        }

        /// <summary>
        /// False while all tabs are closed and the contract data cleared, true again after.
        /// </summary>
        public bool IsSiteContent { get; set; }

        /// <summary>
        /// True if current date is within valid registration period else false.
        /// </summary>
        public bool IsRegistrationPeriod
        {
            get
            {
                // When the license manager reports no registration period for the argument 0, the
                // answer falls to IsFreeTrial. That returns true only for a commercial license
                // whose stored expiration has not yet passed.
                if (!CyriRaMgr.SL.Slp.LicenseMgr.Current.IsInRegistrationPeriod(0))
                {
                    return IsFreeTrial();
                }
                return true;
            }
        }

        /// <summary>
        /// Returns Verion Id property value.
        /// </summary>
        public long VersionId
        {
            get { return _VersionId; }
            set { _VersionId = value; }
        }

        /// <summary>
        /// True if Canada is licensed, else false.
        /// </summary>
        public bool IsCanadaLicensed
        {
            get
            {
                // Canada counts as licensed when either of two bits is set. InitializeApp sets the
                // Canada bit and the IntelliscanGroupCanada bit from different license lookups.
                // Before InitializeApp runs, the result depends on whatever AllowedFeatures
                // already holds.
                bool isCanadaLicensed = VPAdo.Ado.Instance.Cache.AllowedFeatures.HasFlag(VPAdo.Cache.ActiveFeatures.Canada);
                if (isCanadaLicensed == false)
                {
                    isCanadaLicensed = VPAdo.Ado.Instance.Cache.AllowedFeatures.HasFlag(VPAdo.Cache.ActiveFeatures.IntelliscanGroupCanada);
                }

                return isCanadaLicensed;
            }
        }

        /// <summary>
        /// True if Australia is licensed, else false.
        /// </summary>
        public bool IsAustraliaLicensed
        {
            get
            {
                // A single bit, NextGenAsx, decides this; InitializeApp sets it from a
                // category-type or sector license lookup.
                bool isAustraliaLicensed = VPAdo.Ado.Instance.Cache.AllowedFeatures.HasFlag(VPAdo.Cache.ActiveFeatures.NextGenAsx);
               
                return isAustraliaLicensed;
            }
        }

        /// <summary>
        /// True if UK is licensed, else false.
        /// </summary>
        public bool IsUKLicensed
        {
            get
            {
                // Only the NextGenUk bit is tested; InitializeApp sets it when either the
                // category-type or the sector lookup for the UK entry succeeds.
                bool IsUKLicensed = VPAdo.Ado.Instance.Cache.AllowedFeatures.HasFlag(VPAdo.Cache.ActiveFeatures.NextGenUk);

                return IsUKLicensed;
            }
        }

        /// <summary>
        /// True if India is licensed, else false.
        /// </summary>
        public bool IsIndiaLicensed
        {
            get
            {
                // Only the NextGenIndia bit is tested; it comes from a single category-type
                // license lookup in InitializeApp, with no sector alternative.
                bool IsIndiaLicensed = VPAdo.Ado.Instance.Cache.AllowedFeatures.HasFlag(VPAdo.Cache.ActiveFeatures.NextGenIndia);

                return IsIndiaLicensed;
            }
        }
        #endregion

        /// <summary>
        /// Starts all providers with properties, markets and contract information from Database.
        /// </summary>
        /// <remarks>
        /// AppMgr gets data from database and initializes all providers.
        /// </remarks>
        internal void InitializeApp(BackgroundWorker worker)
        {
            // The first progress report carries the initializing text; every later report passes
            // null and changes only the percentage.
            worker.ReportProgress(10, ManagerResources.AppMgrInitializing);

            // Feature bits are refreshed first, because every FeatureFlags property read below
            // must reflect the current license state.
            FeatureFlags.RefreshFeatureBits();

            // Initialize Ado cache
            VPAdo.Ado.Instance.Cache.AllowedFeatures = VPAdo.Cache.ActiveFeatures.Futures;
            // The assignment just above replaces any earlier bits, so AllowedFeatures is rebuilt
            // from scratch on every call. Futures and Forex are always allowed, and each check
            // below ORs in one more bit, so checks never clear each other.
            VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.Forex;

            // The five Intelliscan group bits come straight from FeatureFlags.
            // IsIndicatorGroupLicensed later tests the breakout bit set here.
            if (FeatureFlags.IsSentimentLicensed)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.IntelliscanGroupSentiment;
            }
            if (FeatureFlags.IsEconomicCalendarLicensed)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.IntelliscanGroupEconomic;
            }
            if (FeatureFlags.IsIntermarketLicensed)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.IntelliscanGroupMR;
            }
            if (FeatureFlags.IsFundamentalLicensed)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.IntelliscanGroupUS;
            }
            if (FeatureFlags.IsBreakoutLicensed)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.IntelliscanGroupBreakout;
            }
            // Regional bits come from license-manager lookups whose keys are built with
            // LicenseStrings formats from pooled strings. For example, India is allowed only by
            // its category-type key.
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(223))))
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.NextGenIndia;
            }
            // For the UK, and likewise for the ASX and Canada group bits below, either the
            // category-type key or a sector key passes. Both sector keys share the same first
            // pooled argument and differ only in the second.
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(248)))
                || CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.SectorLookupFormat, StringPool.ReadString(267), StringPool.ReadString(276))))
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.NextGenUk;
            }
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(305)))
                || CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.SectorLookupFormat, StringPool.ReadString(267), StringPool.ReadString(338))))
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.NextGenAsx;
            }
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(357)))
                || CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.SectorLookupFormat, StringPool.ReadString(267), StringPool.ReadString(384))))
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.IntelliscanGroupCanada;
            }
            // US, WebData, O_Options and NextGenWeb are also granted whenever IsRegistrationPeriod
            // is true. Because of short-circuit evaluation, that property is read only when the
            // license lookup fails. The Canada bit and the regional bits have no such fallback.
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(267))) || IsRegistrationPeriod)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.US;
            }
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(397))) || IsRegistrationPeriod)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.WebData;
            }
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(408))) || IsRegistrationPeriod)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.O_Options;
            }
            // The plain Canada bit needs its own category-type license; IsCanadaLicensed accepts
            // either this bit or the IntelliscanGroupCanada bit.
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(427))))
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.Canada;
            }
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(string.Format(LicenseStrings.CategoryTypeLookupFormat, StringPool.ReadString(452))) || IsRegistrationPeriod)
            {
                VPAdo.Ado.Instance.Cache.AllowedFeatures |= VPAdo.Cache.ActiveFeatures.NextGenWeb;
            }

            //Now call the methods that utilize these feature flags.
            ComputeDataDates();
            VPAdo.Ado.Instance.Cache.StartupApp();
            UpdateIndicatorLicenses();
            ApplyDefaultViewDates();
            ViewMgr.Instance.PopulateAndSetDefaultIndicators();

            // Progress jumps from 10 to 30 once the cache, indicators and default view are ready.
            worker.ReportProgress(30, null);

            try
            {
                // The current delegate objects are subscribed to the provider. A handler added to
                // FireError after this point is not forwarded provider errors until
                // RefreshProvider subscribes again.
                VPProv.Provider.Instance.FireError += _clientError;
                VPProv.Provider.Instance.FireWarning += _clientWarning;
                // The provider starts with the cache's active provider, markets and contracts, so
                // the cache must already be started at this point.
                VPProv.Provider.Instance.Startup(VPAdo.Ado.Instance.Cache.ActiveProvider, VPAdo.Ado.Instance.Cache.Markets, VPAdo.Ado.Instance.Cache.Contracts);

                // Three progress reports follow one another with no work in between, so the bar
                // moves through 40, 60 and 80 at once.
                worker.ReportProgress(40, null);

                worker.ReportProgress(60, null);
                          
                worker.ReportProgress(80, null);

                // ViewMgr.Initialize runs only after the provider has started, and after
                // PopulateAndSetDefaultIndicators ran earlier in this method.
                ViewMgr.Instance.Initialize();

                worker.ReportProgress(90, null);                
                // A failure while storing the expiration or applying license status is reported
                // through SafeFireError. Then Environment.Exit(-1) ends the process, so this
                // failure never reaches the outer catch or the caller.
                try
                {
                    // StoreUnregisteredExpiration must run before ApplyLicenseStatus. It sets
                    // _expirationString, which IsFreeTrial, and therefore IsRegistrationPeriod,
                    // reads from this point on.
                    StoreUnregisteredExpiration();
                    LicenseStatusUpdater.ApplyLicenseStatus(true);
                }
                catch (Exception ex)
                {
                    SafeFireError(ex);
                    Environment.Exit(-1);
                }

                worker.ReportProgress(95, null);
                // The workspace starts last, after views and licensing are in place, and only then
                // is 100 percent reported.
                WorkSpaceMgr.Instance.Startup();
                worker.ReportProgress(100, null);
            }
            catch (Exception e)
            {
                // The outer handler searches the InnerException chain, starting with the caught
                // exception itself, for the first ApplicationException. It stops at the first
                // match or at the end of the chain.
                bool isFound = false;
                Exception hierarchyException = e;

                #region Check if original exception in the stack is of ApplicationException type
                while ((hierarchyException != null) && (!isFound))
                {
                    isFound = hierarchyException is System.ApplicationException;
                    if (isFound)
                        break;

                    hierarchyException = hierarchyException.InnerException;
                }
                #endregion

                // If the ApplicationException found in the chain has one pooled substring in its
                // message, the active provider is switched off without an error event. Otherwise,
                // if the top-level message has either of two other pooled substrings, the provider
                // is switched off and a wrapped AppMgrProviderError is fired.
                if (isFound && (hierarchyException.Message.IndexOf(StringPool.ReadString(467)) != -1))
                {
                    VPAdo.Ado.Instance.Cache.ActiveProvider.IsActive = false;
                }
                // Check Message for substring and then set active provider false
                else if ((e.Message.IndexOf(StringPool.ReadString(496)) != -1)   
                    || (e.Message.IndexOf(StringPool.ReadString(571)) != -1))
                {
                    VPAdo.Ado.Instance.Cache.ActiveProvider.IsActive = false;
                    SafeFireError(new ApplicationException(ManagerResources.AppMgrProviderError, e));
                }

                // In every branch the exception is rethrown with throw, so the caller receives the
                // original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Marks every indicator as allowed, except the breakout indicators which are allowed only when licensed.
        /// </summary>
        private void UpdateIndicatorLicenses()
        {
            // Every indicator in the cache is visited. All groups except BreakOut are allowed
            // outright, and each breakout indicator needs its own license key.
            foreach (VPModel.Indicator indicator in VPAdo.Ado.Instance.Cache.Indicators.Values)
            {
                if (indicator.GroupType != EIndicatorGroupType.BreakOut)
                {
                    indicator.IsAllowed = true;
                }
                else
                {
                    // The key is formatted from IndicatorLookupFormat with the enum name
                    // "BreakOut" and the indicator's Name. Two breakout indicators with the same
                    // name therefore share one key.
                    string key = string.Format(LicenseStrings.IndicatorLookupFormat, EIndicatorGroupType.BreakOut.ToString(), indicator.Name);
                    indicator.IsAllowed = CyriRaMgr.SL.Slp.LicenseMgr.Current.IsFeatureLicensed(key);
                }
            }
            // ProcessAllowedIndicators is called only after every IsAllowed flag has been set.
            VPAdo.Ado.Instance.Cache.ProcessAllowedIndicators();
        }

        /// <summary>
        /// Sets the date range of the default view from the data begin date up to today.
        /// </summary>
        private static void ApplyDefaultViewDates()
        {
            // DataBeginDate is parsed with the same format that ComputeDataDates uses to write it.
            // The view spans from that date to WelleDex's AdjustedToday.
            string dataBeginDate = VPProperties.DataBeginDate;
            VPAdo.Ado.Instance.Cache.DefaultView.DataBegin = GaldaZa.Utility.GetDate(dataBeginDate, GaldaZa.Utility.GetDateFormat());
            VPAdo.Ado.Instance.Cache.DefaultView.DataEnd = WelleDex.Utility.AdjustedToday;
        }

        /// <summary>
        /// Clean ups all the providers.
        /// </summary>
        public void Cleanup()
        {
            // Shutdown runs in this order: background work is cancelled, then workspace and views
            // are cleaned up, then the provider is detached and cleaned up. The default view is
            // saved with saveViews false before the Ado layer is cleaned up last. The first
            // exception skips every later step and is reported, not rethrown.
            try
            {
                BackgroundTaskList.Instance.CancelWork();
                WorkSpaceMgr.Instance.Cleanup();
                ViewMgr.Instance.Cleanup();
                VPProv.Provider.Instance.FireError -= _clientError;
                VPProv.Provider.Instance.FireWarning -= _clientWarning;
                VPProv.Provider.Instance.Cleanup();
                VPAdo.Ado.Instance.Cache.SaveDefaultView(saveViews: false);
                VPAdo.Ado.Instance.Cleanup();
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
            }
        }

        /// <summary>
        /// Restarts all the provider only in case Provider has changed from Settings.
        /// </summary>
        public void RefreshProvider()
        {
            // The handlers are removed before Cleanup and added again before Startup, so the
            // provider never holds a handler twice. It also picks up any FireError or FireWarning
            // subscribers added since the last start. Exceptions are not caught here and propagate
            // to the caller.
            VPProv.Provider.Instance.FireError -= _clientError;
            VPProv.Provider.Instance.FireWarning -= _clientWarning;
            VPProv.Provider.Instance.Cleanup();
            VPProv.Provider.Instance.FireError += _clientError;
            VPProv.Provider.Instance.FireWarning += _clientWarning;
            VPProv.Provider.Instance.Startup(VPAdo.Ado.Instance.Cache.ActiveProvider, VPAdo.Ado.Instance.Cache.Markets, VPAdo.Ado.Instance.Cache.Contracts);
        }

        /// <summary>
        /// fires error event with given exception.
        /// </summary>
        /// <param name="ex">Exception which fires error event.</param>
        public void SafeFireError(Exception ex)
        {
            // When nobody has subscribed, the field is null and the exception is dropped without
            // any notice.
            if (_clientError != null)
                _clientError(ex);
        }

        /// <summary>
        /// Fires warning with given text string.
        /// </summary>
        /// <param name="text">Text of the warning fired.</param>
        public void SafeFireWarning(string text)
        {
            // The warning text goes to every current subscriber; with no subscribers, nothing
            // happens.
            if (_clientWarning != null)
                _clientWarning(text);
        }

        /// <summary>
        /// Passes Guid.Empty to the Ado Select. A failure is reported through the error event and
        /// gives null, so callers must handle a null table.
        /// </summary>
        public Hashtable Select(Type entityType)
        {
            try
            {
                return VPAdo.Ado.Instance.Select(entityType, Guid.Empty);
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the insert fails; the exception itself reaches
        /// only FireError subscribers.
        /// </summary>
        public bool Insert<T>(T entity) where T : VPModel.UserDataEntity
        {
            try
            {
                VPAdo.Ado.Instance.Insert<T>(entity);
                return true;
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
                return false;
            }
        }

        /// <summary>
        /// Delegate of event FireError type.
        /// </summary>
        public event VPModel.Error FireError
        {
            // Lock-free subscription: read the field, build a new combined delegate, and swap it
            // in with CompareExchange only if the field still holds the snapshot. If another
            // thread changed it in between, the loop re-reads and combines again. So two threads
            // adding at the same moment both end up in the list.
            add
            {
                VPModel.Error privateError;
                VPModel.Error existingError;
                do
                {
                    privateError = _clientError;
                    VPModel.Error newError = privateError + value;
                    existingError = Interlocked.CompareExchange(ref _clientError, newError, privateError);
                } while (existingError != privateError);
            }
            // Removal uses the same compare-and-swap loop. Subtracting a handler that is not in
            // the list leaves the delegate unchanged, and removing the only handler leaves null.
            remove
            {
                VPModel.Error privateError;
                VPModel.Error existingError;
                do
                {
                    privateError = _clientError;
                    VPModel.Error newError = privateError - value;
                    existingError = Interlocked.CompareExchange(ref _clientError, newError, privateError);
                } while (existingError != privateError);
            }
        }

        /// <summary>
        /// Delegate of event FireWarning type.
        /// </summary>
        public event VPModel.Warning FireWarning
        {
            // Same compare-and-swap pattern as FireError, applied to the warning field.
            add
            {
                VPModel.Warning privateWarning;
                VPModel.Warning existingWarning;
                do
                {
                    privateWarning = _clientWarning;
                    VPModel.Warning newWarning = privateWarning + value;
                    existingWarning = Interlocked.CompareExchange(ref _clientWarning, newWarning, privateWarning);
                } while (existingWarning != privateWarning);
            }
            // Removal mirrors the error event; a concurrent change to _clientWarning causes a
            // retry, not a lost update.
            remove
            {
                VPModel.Warning privateWarning;
                VPModel.Warning existingWarning;
                do
                {
                    privateWarning = _clientWarning;
                    VPModel.Warning newWarning = privateWarning - value;
                    existingWarning = Interlocked.CompareExchange(ref _clientWarning, newWarning, privateWarning);
                } while (existingWarning != privateWarning);
            }
        }

        /// <summary>
        /// Returns Market specified by the id from the cache.
        /// </summary>
        /// <param name="marketId">Database id of the market required.</param>
        /// <returns>Market with id specified.</returns>
        public VPModel.Market GetMarket(long marketId)
        {
            try
            {
                // Cache lookup errors, of any kind, become null after being reported through
                // FireError.
                return VPAdo.Ado.Instance.Cache.GetMarket(marketId);
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns a dictionary of all category types.
        /// </summary>
        /// <returns>A dictionary containing all category types.</returns>
        public Dictionary<long, VPModel.CategoryType> GetCategoryTypes()
        {
            try
            {
                // Returns the cache's CategoryTypes dictionary. IsCategoryTypeAvailable enumerates
                // its Values directly.
                return VPAdo.Ado.Instance.Cache.CategoryTypes;
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns contract for a specific market filtered by a start date.
        /// </summary>
        /// <returns>Returns currently active contract for a specific market filtered by a start date.</returns>
        public VPModel.Contract GetCurrentContract(VPModel.Market market, DateTime startFrom)
        {
            // Picks one contract, in priority order: a futures contract selected by rollover
            // timing, then the physical contract, then the cash contract, then the earliest
            // remaining contract, and otherwise null. Any exception is reported and gives null.
            try
            {
                VPModel.Contract a = null;
                VPModel.Contract b = null;
                VPModel.Contract f = null;
                VPModel.Contract l = null;
                DateTime lDt = DateTime.MinValue;

                // startFrom is capped at AdjustedToday. A future start date therefore still
                // includes contracts delivering from today onward.
                startFrom = (startFrom < WelleDex.Utility.AdjustedToday) ? startFrom : WelleDex.Utility.AdjustedToday;
                // The market is looked up again in the cache by Id, and only contracts delivering
                // on or after startFrom are kept. They are sorted by ascending delivery date,
                // which the prior-expiry tracking below relies on.
                IEnumerable<VPModel.Contract> cts = VPAdo.Ado.Instance.Cache.GetMarket(market.Id).Contracts.Values.Cast<VPModel.Contract>().Where(x => x.DeliveryDate >= startFrom).OrderBy(y => y.DeliveryDate);
                DateTime dt = DateTime.MaxValue;
                foreach (VPModel.Contract ct in cts)
                {
                    // When several cash or physical contracts pass the filter, each later one
                    // overwrites the earlier, so a and b end up as the latest-delivering of their
                    // kind.
                    if (ct.IsCash())
                    {
                        a = ct;
                    }
                    else if (ct.IsPhysical)
                    {
                        b = ct;
                    }
                    else
                    {
                        // f keeps the first non-cash, non-physical contract in delivery order; it
                        // is returned only when none of the other three choices exist.
                        if (f == null)
                        {
                            f = ct;
                        }
                        DateTime priorDate = lDt;
                        // A contract's reference date is the previous non-cash, non-physical
                        // contract's ExpireDate, or MinValue for the first one. A rollover entry
                        // keyed by the contract's SymbolName replaces it with that rollover's
                        // TransitionDate.
                        if (market.Rollovers.ContainsKey(ct.SymbolName))
                        {
                            priorDate = market.Rollovers[ct.SymbolName].TransitionDate;
                        }
                        // Only contracts whose reference date is still after today qualify, and
                        // the smallest such date wins; ties keep the earlier contract because the
                        // test is strict. Example, counting days from today, with no rollovers: A
                        // expires in 20, B in 110, C after that. A's date is MinValue, so A is
                        // skipped. B's date is 20, so l becomes B. C's date of 110 is not smaller,
                        // so B is returned.
                        if (priorDate > WelleDex.Utility.AdjustedToday)
                        {
                            if ((l == null) || (dt > priorDate))
                            {
                                l = ct;
                                dt = priorDate;
                            }
                        }
                        // lDt advances only on non-cash, non-physical contracts, so cash and
                        // physical contracts never serve as the prior expiry.
                        lDt = ct.ExpireDate;
                    }
                }

                if (l != null)
                {
                    return l;
                }

                if (b != null)
                {
                    return b;
                }

                if (a != null)
                {
                    return a;
                }

                if (f != null)
                {
                    return f;
                }

                return null;
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the default contract for a specific market.
        /// </summary>
        /// <returns>Returns the default contract specific market.</returns>
        public VPModel.Contract GetDefaultContract(VPModel.Market market, bool isCashDefault)
        {
            try
            {
                // The provider answers with an expiry date, and the market maps it back to its
                // contract; errors give null.
                DateTime expiry = VPProv.Provider.Instance.GetDefaultContract(market, isCashDefault);
                return market.GetContract(expiry);
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns provider specific symbol for a specific market.
        /// </summary>
        /// <returns>Returns provider specific symbol for a specific market.</returns>
        public string GetProviderSymbol(VPModel.Market market)
        {
            try
            {
                // Provider symbol lookup failures are reported and give null.
                return VPProv.Provider.Instance.GetProviderSymbol(market);
            }
            catch (Exception ex)
            {
                SafeFireError(ex);
                return null;
            }
        }

        /// <summary>
        /// Clears all the contract data from all the contracts.
        /// </summary>
        /// <returns>True if operation is successful else false.</returns>
        public bool ClearAllContractData()
        {
            try
            {
                // While background tasks are busy, the method returns true without clearing
                // anything, so callers get success either way.
                if (BackgroundTaskList.Instance.IsBusy)
                {
                    return true;
                }

                foreach (VPModel.Contract contract in VPAdo.Ado.Instance.Cache.Contracts.Values)
                {
                    // Each contract is locked while its data is cleared, which keeps other code
                    // that locks the same contract object from seeing it half cleared.
                    lock (contract)
                    {
                        contract.ClearData();
                    }
                }
                // A forced full collection followed by waiting for finalizers releases the cleared
                // data's memory before the method returns.
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                GC.WaitForPendingFinalizers();
                return true;
            }
            catch (Exception ex)
            {
                // Failures are wrapped in an ApplicationException carrying the resource message,
                // reported, and answered with false.
                SafeFireError(new ApplicationException(ManagerResources.AppMgrClearContractDatatException, ex));
                return false;
            }
        }

        /// <summary>
        /// Returns active provider currently.
        /// </summary>
        /// <returns>Returns active provider.</returns>
        public VPModel.Provider GetActiveProvider()
        {
            // Any exception is swallowed without being reported, and null is returned.
            try
            {
                return VPAdo.Ado.Instance.Cache.ActiveProvider;
            }
            catch
            {
                return null;
            }
        }

        public string GetProductTitle()
        {
            // The title comes from the VPDefault resource string.
            return ManagerResources.VPDefault;
        }

        public void LoadMarketContracts(VPModel.Contract contract)
        {
            DateTime beginDate;
            string dataBeginDateString = VPProperties.DataBeginDate;
            // A blank DataBeginDate setting becomes DateTime.MinValue; otherwise it is parsed with
            // the shared date format.
            DateTime beginDateString = !string.IsNullOrEmpty(dataBeginDateString) ? GaldaZa.Utility.GetDate(dataBeginDateString, GaldaZa.Utility.GetDateFormat()) : DateTime.MinValue;
            // LoadContracts receives the begin date by reference and returns another date through
            // out. Both values are dropped when this method returns.
            VPHelper.Helper.LoadContracts(contract, ref beginDateString, out beginDate);
        }
        public bool VerifySymbol(string symbol)
        {
            // Passes the symbol to the provider without catching errors, unlike most wrappers
            // here.
            return VPProv.Provider.Instance.VerifySymbol(symbol);
        }
        public bool VerifyMarket(string symbol)
        {
            return VPProv.Provider.Instance.VerifyMarket(symbol);
        }

        public void ComputeStdDev(VPModel.MarketFact mf)
        {
            // Standard deviation is computed on the MarketFact passed in, by the WelleDex Staff
            // singleton.
            WelleDex.Staff.Instance.ComputeStdDev(mf);
        }

        public void StoreUnregisteredExpiration()
        {
            // The saved encrypted string is loaded first. For a commercial license it is left as
            // stored, and IsFreeTrial later decrypts it.
            _expirationString = VPProperties.UnregisteredExpirationDate;
            if (!CyriRaMgr.SL.Slp.LicenseMgr.Current.IsCommercial)
            {
                // For a non-commercial license, the license manager's expiration date is formatted
                // with the shared date format, encrypted, kept in the static field and saved. A
                // later commercial run can then still read the last non-commercial expiry.
                DateTime expireDate = CyriRaMgr.SL.Slp.LicenseMgr.Current.ExpirationDate;
                _expirationString = GaldaZa.Crypt.Encrypt(GaldaZa.Utility.GetString(ref expireDate, GaldaZa.Utility.GetDateFormat()));
                VPProperties.UnregisteredExpirationDate = _expirationString;
                VPProperties.Save();
            }
        }

        public bool IsMarketRegistered(VPModel.Market market)
        {
            // A market whose category type is unavailable is never registered, whatever its own
            // flags say.
            if (market.Category.CategoryType.IsAvailable == false)
            {
                return false;
            }

            // During the registration period, an R&D-unregistered or registered market passes, and
            // any other market falls back to IsValid. Outside the period, a valid market also
            // needs a registered NextGen Intelliscan-group category.
            if (IsRegistrationPeriod)
            {
                if (market.IsUnregistered_RandD || market.IsRegistered)
                {
                    return true;
                }
                else
                {
                    return market.IsValid;
                }
            }
            else
            {
                if (market.IsValid == true)
                {
                    return IsCategoryAvailable(market.Category);
                }
            }


            return false;
        }
        public bool IsForexAvailable()
        {
            // Each availability check below is a lookup of one ECategoryType through
            // IsCategoryTypeAvailable.
            return IsCategoryTypeAvailable(ECategoryType.Forex);
        }
        public bool IsFutureAvailable()
        {
            return IsCategoryTypeAvailable(ECategoryType.Future);
        }
        public bool IsStockAvailable()
        {
            // Stock counts as available when any one of seven category types is available; they
            // are tried in turn and the first hit returns true.
            if (IsCategoryTypeAvailable(ECategoryType.AustraliaStock))
            {
                return true;
            }
            else if (IsCategoryTypeAvailable(ECategoryType.Eurex))
            {
                return true;
            }
            else if (IsCategoryTypeAvailable(ECategoryType.HKG))
            {
                return true;
            }
            else if (IsCategoryTypeAvailable(ECategoryType.ICE))
            {
                return true;
            }
            else if (IsCategoryTypeAvailable(ECategoryType.UKStock))
            {
                return true;
            }
            else if (IsCategoryTypeAvailable(ECategoryType.IndiaStock))
            {
                return true;
            }
            else if (IsCategoryTypeAvailable(ECategoryType.Stock))
            {
                return true;
            }

            return false;
        }
        public bool IsCategoryTypeAvailable(ECategoryType type)
        {
            // Linear search: the first category type with a matching Type decides the result
            // through its IsAvailable; when nothing matches, the result is false.
            foreach (VPModel.CategoryType ct in GetCategoryTypes().Values)
            {
                if (ct.Type == type)
                {
                    return ct.IsAvailable;
                }
            }
            return false;
        }
        #region ChainOperation
        private bool IsCategoryAvailable(VPModel.Category category)
        {
            // True only when the category is NextGen, belongs to an Intelliscan group and is
            // registered; every other combination gives false.
            if (category.IsNextGen)
            {
                if (category.IsIntelliscanGroup)
                {
                    return category.IsRegistered;
                }
            }
            return false;
        }

        #endregion ChainOperation
        /// <summary>
        /// IndexCorrelation and Velocity are always licensed. Four groups map directly to
        /// FeatureFlags, and any group not listed is unlicensed. For BreakOut, next_gen_only
        /// requires some Intelliscan indicator in the cache with that group; otherwise the breakout
        /// bit in AllowedFeatures must be set. In both cases FeatureFlags.IsBreakoutLicensed then
        /// decides.
        /// </summary>
        public static bool IsIndicatorGroupLicensed(EIndicatorGroupType id, bool next_gen_only)
        {
            // License of Indicatorgrouptype
            switch (id)
            {
                case EIndicatorGroupType.IndexCorrelation:
                    {
                        return true;
                    }
                case EIndicatorGroupType.Velocity:
                    {
                        return true;
                    }
                case EIndicatorGroupType.CompanySentiment:
                    {
                        return FeatureFlags.IsSentimentLicensed;
                    }
                case EIndicatorGroupType.IntermarketCorrelation:
                    {
                        return FeatureFlags.IsIntermarketLicensed;
                    }
                case EIndicatorGroupType.Fundamental:
                    {
                        return FeatureFlags.IsFundamentalLicensed;
                    }
                case EIndicatorGroupType.EconomicCalendar:
                    {
                        return FeatureFlags.IsEconomicCalendarLicensed;
                    }
                case EIndicatorGroupType.BreakOut:
                    {
                        if (next_gen_only)
                        {
                            foreach (IntelliscanIndicator intelliscanIndicator in VPAdo.Ado.Instance.Cache.IntelliscanIndicators.Values)
                            {
                                if (intelliscanIndicator.GroupType == id)
                                {
                                    return FeatureFlags.IsBreakoutLicensed;
                                }
                            }
                            return false;
                        }
                        else
                        {
                            // The enum values are cast to int for the bitwise test, so a nonzero
                            // result means the IntelliscanGroupBreakout bit is present.
                            if (((int)VPAdo.Ado.Instance.Cache.AllowedFeatures & (int)VPAdo.Cache.ActiveFeatures.IntelliscanGroupBreakout) != 0)
                            {
                                return FeatureFlags.IsBreakoutLicensed;
                            }
                            return false;
                        }
                    }
                default:
                    return false;
            }
        }

        public List<ViewIntermarket> GetIntermarkets(string ClientID, string Password, long marketIDRequested)
        {
            // Requests the intermarkets for one market, always with 30-minute bars.
            GetIntermarketsRequest request = new GetIntermarketsRequest()
            {
                clientId = ClientID,
                password = Password,
                marketId = marketIDRequested,
                duration = BarDuration.Minute30
            };

            GetIntermarketsResponse response = DataServiceClient.Invoke((DataServiceClient x) => x.GetIntermarkets(request), "Error retrieving intermarket data.");

            // A null response or a null result list raises ApplicationException; an empty list
            // gives an empty result.
            if (response == null)
            {
                throw new ApplicationException("Error retrieving intermarket data.  Intermarket response from server was null.");
            }

            List<IntermarketDTO> intermarketsResult = response.GetIntermarketsResult;
            if (intermarketsResult == null)
            {
                throw new ApplicationException("Error retrieving intermarket data.  Intermarket response data from server was null.");
            }

            // The result's MarketCategoryId values select market categories. Those categories'
            // MarketId values then select markets. Both lookups are keyed by market id, and
            // ToDictionary throws if two entries share one.
            List<long> marketIds = intermarketsResult.Select(x => (long)x.MarketCategoryId).ToList();
            List<DataModel.MarketCategory> marketCategories = this.GetMarketCategoriesFromCache(marketIds);

            List<long> categoryIds = marketCategories.Select(x => x.MarketId).ToList();
            Dictionary<long, DataModel.Market> marketLookup = this.GetMarketsFromCache(categoryIds).ToDictionary(x => x.ID, x => x);
            Dictionary<long, DataModel.MarketCategory> mctLookup = marketCategories.ToDictionary(x => x.MarketId, x => x);

            List<ViewIntermarket> intermarkets = new List<ViewIntermarket>();
            List<Task> tasks = new List<Task>();
            foreach (var marketId in categoryIds)
            {
                var market = marketLookup[marketId];
                var mctId = market.ID;
                long catId = mctLookup[mctId].CategoryId;
                MarketFlags flags = mctLookup[mctId].CategoryMarketFlags;

                // The first category and the first group returned by each filter supply the Sector
                // and Category names of the view row.
                DataModel.Category sector = GeCategories(catId).FirstOrDefault();
                DataModel.Group category = GetGroups(sector.GroupId).FirstOrDefault();

                ViewIntermarket im = new ViewIntermarket();
                im.intermarketID = market.ID;
                im.Category = category.Name;
                im.Sector = sector.Name;
                im.MarketName = market.Name;
                im.MarketSymbol = market.ExchangeSymbol;

                // Edge-time loading starts per row without being awaited here. Only non-null tasks
                // are collected, and rows are added at once so the list keeps one row per market.
                Task t = im.GetEdgeTimeAsync(ClientID, Password);
                if (t != null)
                {
                    tasks.Add(t);
                }

                intermarkets.Add(im);
            }

            // WaitAll waits at most 20000 ms, which is 20 seconds. On timeout, only a warning is
            // logged and the rows are returned with whatever the unfinished tasks have set so far.
            // WaitAll throws an AggregateException if a task faults.
            if (Task.WaitAll(tasks.ToArray(), 20000) == false)
            {
                Utility.Logging.Log.Warning("Task for setting VPRat Intermarket Data didn't complete in 30 minutes");
            }

            // The rows are returned in the order defined by ViewIntermarketComparer.
            return intermarkets.OrderBy(x => x, new ViewIntermarketComparer()).ToList();
        }

        public List<ExchangeScheduleDTO> GetExchangeSchedules(string ClientID, string Password)
        {
            GetExchangeSchedulesRequest request = new GetExchangeSchedulesRequest()
            {
                clientId = ClientID,
                password = Password
            };

            // The response's result list is returned directly.
            return DataServiceClient.Invoke((DataServiceClient x) => x.GetExchangeSchedules(request), "Error retrieving exchange schedules.").GetExchangeSchedulesResult;
        }
        public void ReloadCacheRollovers()
        {
            //Reload cache rollovers and then reload the provider. This forces dates to be reloaded in provider from cached rollovers that were just reloaded.
            VPAdo.Ado.Instance.Cache.ReloadRollovers();
            // RefreshProvider detaches, cleans up and restarts the provider with the cache's
            // current markets and contracts.
            RefreshProvider();
        }

        #region PRIVATE
        private bool IsFreeTrial()
        {
            // Only commercial licenses can be in a free trial. Non-commercial ones always get
            // false here, so their registration period rests solely on the license manager.
            if (CyriRaMgr.SL.Slp.LicenseMgr.Current.IsCommercial)
            {
                if (!string.IsNullOrEmpty(_expirationString))
                {
                    // The stored string is decrypted, parsed with the shared date format and
                    // compared with AdjustedNow; an expiry equal to now still counts as within the
                    // trial.
                    return GaldaZa.Utility.GetDate(GaldaZa.Crypt.Decrypt(_expirationString), GaldaZa.Utility.GetDateFormat()) >= WelleDex.Utility.AdjustedNow;
                }
            }
            return false;
        }

        private void ComputeDataDates()
        {
            // Fills in any missing date settings, saving each default as soon as it is computed.
            string dataDisplayRange = VPProperties.DataDisplayRange;
            DateTime dataBeginDate;
            string contractBeginDate;
            string contractEndDate;

            #region Obsolete
            // This block runs only when DataDisplayRange equals one pooled string, and that same
            // string is then parsed as an EDisplayRange with Months6 as fallback.
            if (string.Equals(dataDisplayRange, StringPool.ReadString(890)))
            {
                dataBeginDate = WelleDex.Utility.AdjustedToday;
                // Each range moves the begin date back by a fixed month count; Months6, for
                // example, goes back 12 months and Months60 goes back 60. A value not listed
                // leaves the date at today before the common step below.
                switch (Utility.Helpers.EnumUtils.ParseEnum<EDisplayRange>(dataDisplayRange, EDisplayRange.Months6))
                {
                    case EDisplayRange.Months15:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -3);
                        break;

                    case EDisplayRange.Months18:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -6);
                        break;

                    case EDisplayRange.Months3:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -9);
                        break;

                    case EDisplayRange.Months6:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -12);
                        break;
                    case EDisplayRange.Months12:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -24);
                        break;

                    case EDisplayRange.Months24:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -36);
                        break;

                    case EDisplayRange.Months36:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -48);
                        break;

                    case EDisplayRange.Months60:
                        dataBeginDate = GaldaZa.Utility.IncreaseDateByMonth(ref dataBeginDate, -60);
                        break;
                }
                // The date then steps back a further 2 × ChainCountOne through DecreaseDate before
                // it is saved as DataBeginDate.
                dataBeginDate = GaldaZa.Utility.DecreaseDate(dataBeginDate, 2 * GaldaZa.Constants.ChainCountOne);
                VPProperties.DataBeginDate = GaldaZa.Utility.GetString(ref dataBeginDate, GaldaZa.Utility.GetDateFormat());
                VPProperties.Save();
            }
            #endregion

            // A blank DataBeginDate gets a default: today, one year back, then 2 × ChainCountOne
            // further back through DecreaseDate.
            if (GaldaZa.Utility.IsNullOrWhitespace(VPProperties.DataBeginDate))
            {
                dataBeginDate = WelleDex.Utility.AdjustedToday;
                dataBeginDate = GaldaZa.Utility.DecreaseDate(GaldaZa.Utility.IncreaseDateByYear(ref dataBeginDate, -1), 2 * GaldaZa.Constants.ChainCountOne);
                VPProperties.DataBeginDate = GaldaZa.Utility.GetString(ref dataBeginDate, GaldaZa.Utility.GetDateFormat());
                VPProperties.Save();
            }

            #region Set default chain months
            contractBeginDate = VPProperties.LinkContractToDataDate;
            if (GaldaZa.Utility.IsNullOrWhitespace(contractBeginDate))
            {
                // The link-contract date gets a fixed default string whenever it is blank.
                contractBeginDate = "2006-12-19";
                VPProperties.LinkContractToDataDate = contractBeginDate;
                VPProperties.Save();
            }

            contractEndDate = VPProperties.ContractEndDate;
            // Only null triggers a default here, so a stored empty string is kept. The default is
            // two years from today, stepped back one unit at a time while GaldaZa reports a
            // holiday.
            if (contractEndDate == null)
            {
                DateTime now = WelleDex.Utility.AdjustedToday;
                DateTime endDate = GaldaZa.Utility.IncreaseDateByYear(ref now, 2);
                while (GaldaZa.Utility.IsHoliday(endDate))
                {
                    endDate = GaldaZa.Utility.DecreaseDate(endDate, 1);
                }
                contractEndDate = GaldaZa.Utility.GetString(ref endDate, GaldaZa.Utility.GetDateFormat());
                VPProperties.ContractEndDate = contractEndDate;
                VPProperties.Save();
            }
            // contractBeginDate is reused for a second setting, because the LinkContractToDataDate
            // value is no longer needed.
            contractBeginDate = VPProperties.ContractBeginDate;
            if (GaldaZa.Utility.IsNullOrWhitespace(contractBeginDate))
            {
                // A blank ContractBeginDate defaults to DataBeginDate plus 2 × ChainCountOne,
                // stepped forward while that day is a holiday. It relies on DataBeginDate having
                // been filled just above.
                DateTime beginDate = GaldaZa.Utility.IncreaseDate(WelleDex.Utility.GetDate(VPProperties.DataBeginDate, GaldaZa.Utility.GetDateFormat()),
                                         2 * GaldaZa.Constants.ChainCountOne);
                while (GaldaZa.Utility.IsHoliday(beginDate))
                {
                    beginDate = GaldaZa.Utility.IncreaseDate(beginDate, 1);
                }
                contractBeginDate = GaldaZa.Utility.GetString(ref beginDate, GaldaZa.Utility.GetDateFormat());
                VPProperties.ContractBeginDate = contractBeginDate;
                VPProperties.Save();
            }
            #endregion
        }


        public static void UpgradeSettings()
        {
            try
            {
                // Settings.Upgrade copies values from the previous application version's user
                // settings. Clearing UpgradeRequired and saving afterwards keeps this from running
                // again.
                if (VPProperties.UpgradeRequired)
                {
                    WelleDex.Utility.DebugMessage("Upgrading to {0}", VPProperties.GetType().Assembly);

                    VPProperties.Upgrade();
                    VPProperties.UpgradeRequired = false;
                    VPProperties.Save();
                }
            }
            catch (System.Configuration.ConfigurationErrorsException ex)
            {
                // A corrupt configuration file surfaces as ConfigurationErrorsException. The
                // innermost exception of that type in the chain carries the Filename of the broken
                // file.
                Utility.Logging.Log.Error(ex, StringPool.ReadString(1001));

                // some recursion might be needed, but inner exception of type ConfigurationErrorsException is the best way to do it
                while (ex.InnerException is System.Configuration.ConfigurationErrorsException)
                {
                    ex = ex.InnerException as System.Configuration.ConfigurationErrorsException;
                }
                try
                {
                    // The broken file is renamed by appending a pooled suffix to its name. Either
                    // way an ApplicationException follows, so startup stops with a message.
                    // Exceptions thrown inside a catch block are not caught by the sibling catch
                    // below.
                    File.Move(ex.Filename, Path.GetFullPath(string.Concat(ex.Filename, StringPool.ReadString(1120))));
                }
                catch (Exception ex2)
                {
                    Utility.Logging.Log.Error(ex2, StringPool.ReadString(1129));
                    throw new ApplicationException("User Profile file cannot be deleted. Contact AlroLin IT department");
                }
                throw new ApplicationException("Your user profile file is corrupt. It has been deleted. Please restart AlroLin");
            }
            catch (Exception ex)
            {
                // Any other exception during the upgrade is only logged, and startup continues
                // with the settings as loaded.
                Utility.Logging.Log.Error(ex, StringPool.ReadString(1445));
            }

        }
        public static void RemoveAllSettings()
        {
            System.Diagnostics.Debug.Write("Removing all settings.\n");
            try
            {
                // OpenExeConfiguration with PerUserRoamingAndLocal gives the path of the
                // user.config file. Two GetDirectoryName calls climb from that file to its folder
                // and then to the parent folder, which is deleted with all contents.
                string appDataFolder = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

                appDataFolder = Path.GetDirectoryName(appDataFolder);
                appDataFolder = Path.GetDirectoryName(appDataFolder);

                if (Directory.Exists(appDataFolder))
                {
                    Directory.Delete(appDataFolder, true);
                }
            }
            catch (Exception ex)
            {
                // Failures to delete are logged and not rethrown.
                Utility.Logging.Log.Error(ex, StringPool.ReadString(1587));
            }
        }
        public static void UpgradeVP8Data()
        {
            // If a pooled marker file exists, the upgrade is treated as done and nothing else is
            // checked.
            if (GaldaZa.Utility.FileExists(StringPool.ReadString(1638)))
            {
                return;//upgrade done.
            }


            // With the VP8UpgradeRequired setting false, the upgrade still runs if a second pooled
            // file exists. Only when both signals are absent does it return early.
            if (VPProperties.VP8UpgradeRequired == false)
            {
                if (GaldaZa.Utility.FileExists(StringPool.ReadString(1667)) == false)
                {
                    return;
                }
            }

            WelleDex.Utility.DebugMessage("Upgrading VP8 Data started.");

            // The connection string must be set before asking the Ado layer whether a VP8 instance
            // exists.
            VPAdo.Ado.Instance.SetConnectionString();

            if (VPAdo.Ado.Instance.VP8InstanceFound())
            {
                System.Diagnostics.Debug.Write("Upgrading actual VP8 Data.");
                VPAdo.Ado.Instance.UpgradeVP8Data();

                // Seven pooled property keys are copied into the settings. Each conversion catches
                // and logs its own failure, so one bad key does not stop the rest.
                ConvertPropertyToIni(StringPool.ReadString(1808));
                ConvertPropertyToIni(StringPool.ReadString(1839));
                ConvertPropertyToIni(StringPool.ReadString(1896));
                ConvertPropertyToIni(StringPool.ReadString(1929));
                ConvertPropertyToIni(StringPool.ReadString(1956));
                ConvertPropertyToIni(StringPool.ReadString(1987));
                ConvertPropertyToIni(StringPool.ReadString(2022));

            }
            else
            {
                System.Diagnostics.Debug.Write("No need to upgrade actual VP8 Data.");
            }
            // The flag is cleared and saved whether or not VP8 data was found; this also persists
            // the values ConvertPropertyToIni assigned. Any exception earlier in the method skips
            // this step.
            VPProperties.VP8UpgradeRequired = false;
            VPProperties.Save();
        }
        
        static void ConvertPropertyToIni(string key)
        {
            try
            {
                string value = VPAdo.Ado.Instance.Cache.GetPropertyVP8Value(key);
                // A null value from the cache leaves the existing setting untouched.
                if (value != null)
                {
                    VPProperties.PropertyValues[key].PropertyValue = value;
                }
            }
            catch (Exception ex)
            {
                Utility.Logging.Log.Error(ex, "Failed to upgrade vp8 values for key {0}", key);
            }
        }

        List<DataModel.MarketCategory> GetMarketCategoriesFromCache(List<long> marketCategoryIds)
        {
            // The filter comes from BuildFieldCondition with a pooled field name, the id list and
            // -1L; the markets lookup below uses the same field name.
            string filterExpression = VPAdo.Ado.Instance.NonVolatileData.BuildFieldCondition(StringPool.ReadString(2177), marketCategoryIds, -1L);
            return VPAdo.Ado.Instance.NonVolatileData.LoadMarketCategories(filterExpression);
        }

        List<DataModel.Market> GetMarketsFromCache(List<long> marketIds)
        {
            string filterExpression = VPAdo.Ado.Instance.NonVolatileData.BuildFieldCondition(StringPool.ReadString(2177), marketIds, -1L);
            // Markets are loaded with a filter built the same way as the market-category filter.
            return VPAdo.Ado.Instance.NonVolatileData.LoadMarkets(filterExpression);
        }

        IEnumerable<DataModel.Category> GeCategories(long groupId)
        {
            string filterExpression;

            if (groupId == 0) //We have bad data so VPRatPC5 does not know which group id points to this category therefore we pretend it is 1 for now.
            {
                filterExpression = "GroupId = 1";
            }
            else
            {
                // Non-zero ids are formatted into a pooled filter template, the same template
                // GetGroups uses.
                filterExpression = string.Format(StringPool.ReadString(2211), groupId);
            }

            return VPAdo.Ado.Instance.NonVolatileData.LoadCategories(filterExpression);
        }

        IEnumerable<DataModel.Group> GetGroups(long groupId)
        {
            string filterExpression;

            if (groupId == 0) //We have bad data so VPRatPC5 does not know which group id points to this category therefore we pretend it is 1 for now.
            {
                // For id 0, GetGroups uses a pooled filter where GeCategories uses a literal one;
                // other ids use the shared template.
                filterExpression = StringPool.ReadString(2228);
            }
            else
            {
                filterExpression = string.Format(StringPool.ReadString(2211), groupId);
            }

            return VPAdo.Ado.Instance.NonVolatileData.LoadGroups(filterExpression);
        }

        public void PerformVP8Update()
        {
            try
            {
                // Exceptions are logged and not rethrown. If the upgrade failed before clearing
                // VP8UpgradeRequired, the next call tries again.
                UpgradeVP8Data();
            }
            catch (Exception ex)
            {
                Utility.Logging.Log.Error(ex, StringPool.ReadString(2295));
            }
        }
        /// <summary>
        /// Holds the update decision that CheckForUpdate returns; its properties are plain get/set
        /// pairs with no checks.
        /// </summary>
        public class ProductUpdateInfo
        {
            bool m_force;
            string m_version;
            string m_message;
            string m_installerName;
            public ProductUpdateInfo() { }

            public bool ForceUpdate
            {
                get { return m_force; }
                set { m_force = value; }
            }

            public string UpgradeVersion
            {
                get { return m_version; }
                set { m_version = value; }
            }

            public string UpgradeMessage
            {
                get { return m_message; }
                set { m_message = value; }
            }

            public string InstallerName
            {
                get { return m_installerName; }
                set { m_installerName = value; }
            }
        }

        public ProductUpdateInfo CheckForUpdate()
        {
            try
            {
                WelleDex.Utility.DebugMessage("CheckForUpdate started");
                // The download-utility settings hold JSON with client credentials. A blank value,
                // missing credentials, a null response or result, or any exception ends with null,
                // so callers cannot tell "no update" from failure.
                string tod = VPProperties.TODownloadUtilitySettings;
                if (GaldaZa.Utility.IsNullOrWhitespace(tod))
                {
                    System.Diagnostics.Debug.Write("Server credentials are needed to check for upgrade!");
                    return null;
                }

                WelleDex.Utility.DebugMessage("Deserializing settings");
                var tSett = ConfigSettingsModel.FromJson(tod);

                if (string.IsNullOrWhiteSpace(tSett.ClientID) || string.IsNullOrWhiteSpace(tSett.Password))
                {
                    return null;
                }

                // The request sends GaldaZa's SystemId and the WinForms
                // Application.ProductVersion. stage is taken from a command-line parameter, or
                // from a pooled default when that parameter is absent.
                var request = new CheckProductVersionRequest() { clientId = tSett.ClientID, password = tSett.Password, productName = GaldaZa.Constants.SystemId, productVersion = Application.ProductVersion, stage = Utility.CommandLine.GetParam(StringPool.ReadString(2455)) ?? StringPool.ReadString(2466) };
                WelleDex.Utility.DebugMessage("About to Check product version");
                CheckProductVersionResponse cpv = DataServiceClient.Invoke((x) => x.CheckProductVersion(request), "Error Checking for application update.");

                if (cpv == null)
                {
                    return null;
                }

                var pvResponse = cpv.CheckProductVersionResult;

                if (pvResponse == null)
                {
                    return null;
                }

                // When the server names an installer, InstallerName is formatted from a pooled
                // template together with the client id and password. Otherwise it is empty.
                string installerName = !string.IsNullOrEmpty(pvResponse.InstallerName) ?
                    string.Format(StringPool.ReadString(2539), pvResponse.InstallerName, tSett.ClientID, tSett.Password) :
                    string.Empty;

                GaldaZa.Utility.DebugMessage("ForceUpgrade={0},UpgradeVersion={1},UpgradeMessage={2},installerName={3}", pvResponse.ForceUpdate, pvResponse.ProductVersion, pvResponse.UpdateMessage, pvResponse.InstallerName);

                return new ProductUpdateInfo()
                {
                    ForceUpdate = pvResponse.ForceUpdate,
                    UpgradeVersion = pvResponse.ProductVersion,
                    UpgradeMessage = pvResponse.UpdateMessage,
                    InstallerName = installerName
                };
            }
            catch (Exception ex)
            {
                Utility.Logging.Log.Error(ex, StringPool.ReadString(2721));
                return null;
            }
        }

        /// <summary>
        /// Checks if the data file was updated in the server and if it was, downloads it.
        /// </summary>
        /// <param name="downloadFeedback">Callback invoked when the download starts</param>
        public void CheckForDatabaseUpdate(System.Action downloadFeedback)
        {
            try
            {
                WelleDex.Utility.DebugMessage("CheckForUpdate started");
                // Only a debug message marks blank settings, and the method goes on to deserialize
                // them. Missing credentials raise an ApplicationException, which the outer catch
                // logs.
                string settings = VPProperties.TODownloadUtilitySettings;

                if (GaldaZa.Utility.IsNullOrWhitespace(settings))
                {
                    System.Diagnostics.Debug.Write("Server credentials are needed to check for upgrade!");
                }

                WelleDex.Utility.DebugMessage("Deserializing settings");
                var tSett = ConfigSettingsModel.FromJson(settings);

                if (GaldaZa.Utility.IsNullOrWhitespace(tSett.ClientID) || GaldaZa.Utility.IsNullOrWhitespace(tSett.Password))
                {
                    throw new ApplicationException(StringPool.ReadString(2790));
                }

                // Asks for pending artifact-update tasks, passing a fixed end time as the last
                // task that ran.
                var request = new GetPendingTasksRequest()
                {
                    clientId = tSett.ClientID,
                    password = tSett.Password,
                    lastRanTask = new TaskArtifactUpdateDTO()
                    {
                        EndTime = new DateTime(2013, 1, 1),
                        TaskTypeId = TaskTypes.ArtifactUpdate
                    },
                    taskTypeId = TaskTypes.ArtifactUpdate
                };
                WelleDex.Utility.DebugMessage("About to Check product version");
                var gptResp = DataServiceClient.Invoke((x) => x.GetPendingTasks(request), "Error checking for available data artifact update.");

                if (gptResp == null)
                {
                    return;
                }

                var taskList = gptResp.GetPendingTasksResult;
                if (taskList == null)
                {
                    return;
                }

                // Only the first artifact-update task whose store name equals a pooled string is
                // used. With no response, no list or no match, the method returns without
                // downloading.
                var taskArtifactUpdateDTO = taskList.OfType<TaskArtifactUpdateDTO>().FirstOrDefault(x => x.ArtifactStoreName == StringPool.ReadString(13858));
                if (taskArtifactUpdateDTO == null)
                {
                    return;
                }

                var dataFileName = Path.GetFileName(CyriRaMgr.Properties.Settings.Default.ContractFileName);
                var fileName = taskArtifactUpdateDTO.ArtifactStoreName;
                var dtEnd = taskArtifactUpdateDTO.EndTime;
                // The local file is the ContractFileName's file name, placed under DataPath in a
                // folder named after the artifact store.
                var fullPath = Path.Combine(CyriRaMgr.Properties.Settings.Default.DataPath, fileName, dataFileName);

                var lastWriteTime = File.Exists(fullPath) ? File.GetLastWriteTime(fullPath) : DateTime.MinValue;

                // A download happens only when the local file is missing, which counts as
                // MinValue, or older than the task's EndTime.
                if (lastWriteTime < dtEnd)
                {
                    var startTime = WelleDex.Utility.AdjustedNow;
                    if (downloadFeedback != null)
                    {
                        downloadFeedback();
                    }
                    var temporaryDir = TelmeVo.Utils.GetTemporaryFolder();
                    var storeFolder = Path.GetFileName(Path.GetDirectoryName(taskArtifactUpdateDTO.ArtifactStoreUrl));
                    // The last folder name in the artifact URL's directory part is replaced, at
                    // every occurrence in the URL, by the value from GetTemporaryFolder.
                    var downloadUrl = taskArtifactUpdateDTO.ArtifactStoreUrl.Replace(storeFolder, temporaryDir);

                    DownloadZipFile(downloadUrl, fullPath);

                    // The file's write time is set to the task's EndTime, so the same task
                    // compares equal on the next check and is not downloaded again.
                    File.SetLastWriteTime(fullPath, dtEnd);

                    // The call is padded to last at least 5 seconds after the feedback callback. A
                    // 2-second download sleeps 3 more seconds, and a 7-second one does not sleep.
                    var timeSpan = startTime.AddSeconds(5d) - WelleDex.Utility.AdjustedNow;
                    if (timeSpan > TimeSpan.Zero)
                    {
                        Thread.Sleep(timeSpan);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a failed download, is only logged, so callers never see
                // an exception from this method.
                Utility.Logging.Log.Error(ex, StringPool.ReadString(2910));
            }
        }

        private void DownloadZipFile(string downloadUrl, string fileName)
        {
            GaldaZa.Utility.DebugMessage("Fetching data from {0} to local file {1}", downloadUrl, fileName);
            // DownloadFile blocks until the transfer ends and writes the response bytes to
            // fileName as they are; nothing is unzipped here.
            WebClient client = new WebClient();

            try
            {
                client.DownloadFile(downloadUrl, fileName);
                WelleDex.Utility.DebugMessage("Done fetching data from {0} to local file {1}", downloadUrl, fileName);
            }
            catch (Exception ex)
            {
                Utility.Logging.Log.Error(ex, "Error while fetching data from {0} to local file {1}", downloadUrl, fileName);
                // The failure is logged and then rethrown wrapped in an ApplicationException
                // naming both the URL and the target file.
                throw new ApplicationException(string.Format("Error while fetching data from {0} to local file {1}", downloadUrl, fileName), ex);
            }
            finally
            {
                // The client is disposed in finally, on both success and failure.
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }
#endregion
    }
}
