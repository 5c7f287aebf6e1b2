/*
 * Recomputes the license flags on the cached categories, category types and markets, and caches
 * which product feature sets are licensed. LicenseStatusUpdater keeps references to the ADO cache
 * dictionaries. ApplyLicenseStatus walks them in a fixed order, builds a lookup string for each
 * item, asks LicenseMgr.Current whether that string is licensed or expired, and writes the answer
 * back while holding the item's monitor. FeatureFlags keeps one bit per Product.ProductKind,
 * filled by RefreshFeatureBits, while its indicator-group properties query LicenseMgr on every
 * read. LicenseStatusUpdater rethrows its failures wrapped in AppUpdaterException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using VPAdo;
using CyriRaMgr;
using CyriRaMgr.SL.Slp;
using CyriRaMgr.Properties;
using VPModel;
using VPUpdater;

namespace Licensing
{
    /// <summary>
    /// Static class for updating the licensing status of the cached categories, category types and markets
    /// </summary>
    public static class LicenseStatusUpdater
    {
        #region Fields (3)

        /// <summary>
        /// These references are taken when the type is initialized. They are reloaded from the
        /// cache only when a Set*LicenseStatus method runs with refreshCachedDBValues true, so
        /// CheckRegistrationStatus reads whichever dictionary was loaded last.
        /// </summary>
        static System.Collections.Generic.Dictionary<long, VPModel.Category> categories = VPAdo.Ado.Instance.Cache.Categories;
        static System.Collections.Generic.Dictionary<long, VPModel.CategoryType> categoryTypes = VPAdo.Ado.Instance.Cache.CategoryTypes;
        static System.Collections.Generic.Dictionary<long, VPModel.Market> markets = VPAdo.Ado.Instance.Cache.Markets;

        #endregion Fields

        #region Methods (5)

        // Public Methods (2) 

        /// <summary>
        /// Indicates whether the app has a registered category or not
        /// </summary>
        /// <returns>A value indicating whether the app has a registered category or not</returns>
        public static bool CheckRegistrationStatus()
        {
            // An empty dictionary leaves this false, so the method reports no registered category.
            bool hasValidLicense = false;
            try
            {
                // The non-generic IDictionaryEnumerator gives Value as object, which is why the
                // loop body casts it to Category.
                System.Collections.IDictionaryEnumerator enumerator = categories.GetEnumerator();
                // The loop stops at the first licensed category instead of visiting the rest.
                while (!hasValidLicense && enumerator.MoveNext())
                {
                    hasValidLicense |= (enumerator.Value as Category).IsLicensed;
                }
                return hasValidLicense;
            }
            catch (Exception ex)
            {
                // Any failure is wrapped, including the InvalidOperationException a Dictionary
                // enumerator throws if the collection changes during the walk.
                throw new AppUpdaterException(LicenseStrings.ErrUnableToDetermineRegistrationStatus, ex);
            }
        }

        /// <summary>
        /// Sets the licensing status of the category, market and categoryType attributes in the app runtime model to an updated
        /// product license status.
        /// </summary>
        /// <param name="refreshCachedDBValues">A value indicating whether the app needs to refresh ADO cached values or not</param>
        public static void ApplyLicenseStatus(bool refreshCachedDBValues)
        {
            // The AppUpdaterException thrown inside this try is caught by its own catch and
            // wrapped again, so callers always receive the outer
            // ErrUnableToDetermineIfLicenseIsValid exception.
            try
            {
                // Statuses are recomputed only in this branch. Without a trial period and with no
                // refresh requested, the method returns and leaves every cached flag as it was.
                if (LicenseMgr.Current.IsInTrialPeriod)
                {
                    // The order is fixed: categories, then category types, then markets. If one
                    // step throws, the later steps do not run.
                    SetCategoryLicenseStatus(refreshCachedDBValues);
                    SetCategoryTypeLicenseStatus(refreshCachedDBValues);
                    SetMarketLicenseStatus(refreshCachedDBValues);
                }
                else if (refreshCachedDBValues)
                {
                    throw new AppUpdaterException(LicenseStrings.ErrLicenseVerificationFailed);
                }
            }
            catch (Exception ex)
            {
                throw new AppUpdaterException(LicenseStrings.ErrUnableToDetermineIfLicenseIsValid, ex);
            }
        }

        // Private Methods (3) 

        private static void SetCategoryLicenseStatus(bool refreshCachedDBValues)
        {
            try
            {
                if (refreshCachedDBValues)
                {
                    categories = VPAdo.Ado.Instance.Cache.Categories;
                }

                // Each category is updated inside its own lock rather than under one lock for the
                // whole dictionary.
                foreach (VPModel.Category category in categories.Values)
                {
                    VPModel.Category c = category;
                    bool lockTaken = false;
                    try
                    {
                        // The ref lockTaken overload lets the finally block release the monitor
                        // only when Enter actually acquired it.
                        Monitor.Enter(c, ref lockTaken);
                        string entry;
                        // The lookup key is picked by priority: a non-blank SectorCode wins, then
                        // GroupCode, then CategoryCode. For example, a category with SectorCode
                        // "A" and GroupCode "B" is looked up with SectorLookupFormat.
                        if (!String.IsNullOrWhiteSpace(category.SectorCode))
                            entry = String.Format(LicenseStrings.SectorLookupFormat, category.SectorCode.ToString(), category);
                        else if (!String.IsNullOrWhiteSpace(category.GroupCode))
                            entry = String.Format(LicenseStrings.GroupLookupFormat, category.GroupCode.ToString(), category);
                        else
                            entry = String.Format(LicenseStrings.CategoryLookupFormat, category.CategoryCode.ToString(), category);
                        var latestProductStatus = LicenseMgr.Current.IsFeatureLicensed(entry);
                        // During the registration period a category counts as licensed even when
                        // its feature is not.
                        c.IsLicensed = latestProductStatus || AppMgr.Instance.IsRegistrationPeriod;
                        // A category is marked commercial only when its own feature is licensed
                        // and the current license is commercial, so the registration-period
                        // override never sets this flag.
                        c.IsCommercialLicense = latestProductStatus && LicenseMgr.Current.IsCommercial;
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(c);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new AppUpdaterException(LicenseStrings.ErrUnableToSetCategoryLicensingStatus, ex);
            }
        }

        private static void SetCategoryTypeLicenseStatus(bool refreshCachedDBValues)
        {
            try
            {
                if (refreshCachedDBValues)
                {
                    categoryTypes = VPAdo.Ado.Instance.Cache.CategoryTypes;
                }

                foreach (VPModel.CategoryType categoryType in categoryTypes.Values)
                {
                    VPModel.CategoryType ct = categoryType;
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(ct, ref lockTaken);
                        // Category types use only the formatted type itself as the key. Unlike
                        // categories, they get no registration-period override and must also be
                        // unexpired.
                        string entry = String.Format(LicenseStrings.CategoryTypeLookupFormat, categoryType);
                        var latestProductStatus = LicenseMgr.Current.IsFeatureLicensed(entry);
                        var latestExpiredStatus = LicenseMgr.Current.IsFeatureExpired(entry);
                        ct.IsLicensed = latestProductStatus && !latestExpiredStatus;
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(ct);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new AppUpdaterException(LicenseStrings.ErrUnableToSetCategoryTypeLicensingStatus, ex);
            }
        }

        private static void SetMarketLicenseStatus(bool refreshCachedDBValues)
        {
            try
            {
                if (refreshCachedDBValues)
                {
                    markets = VPAdo.Ado.Instance.Cache.Markets;
                }

                foreach (VPModel.Market market in markets.Values)
                {
                    VPModel.Market m = market;
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(m, ref lockTaken);
                        // IsDefault is tested first, then IsPad, then IsPprint, so a market
                        // matching more than one flag takes the first branch that applies.
                        if (m.IsDefault)
                        {
                            if (m.IsApp)
                            {
                                // A default market that is also the app market is always licensed,
                                // with no license lookup at all.
                                m.IsLicensed = true;
                            }
                            else
                            {
                                // A default non-app market uses its raw LicenseCode as the feature
                                // name and is not checked for expiry.
                                m.IsLicensed = LicenseMgr.Current.IsFeatureLicensed(m.LicenseCode);
                            }
                        }
                        else if (market.IsPad)
                        {
                            string entry = String.Format(LicenseStrings.MarketLookupFormat, market.LicenseCode.ToString(), market);
                            m.IsLicensed = LicenseMgr.Current.IsFeatureLicensed(entry) && !LicenseMgr.Current.IsFeatureExpired(entry);
                        }
                        else if (market.IsPprint)
                        {
                            string entry = String.Format(LicenseStrings.MarketLookupFormat, market.LicenseCode.ToString(), market);
                            // The two replacements run in sequence on the same string. Both
                            // PrintIdStr and PrintIdStrEntireAlt become PrintIdStrEntire before
                            // the lookup, so either spelling resolves to one key.
                            entry = entry.Replace(Settings.Default.PrintIdStr, Settings.Default.PrintIdStrEntire);
                            entry = entry.Replace(Settings.Default.PrintIdStrEntireAlt, Settings.Default.PrintIdStrEntire);
                            m.IsLicensed = LicenseMgr.Current.IsFeatureLicensed(entry) && !LicenseMgr.Current.IsFeatureExpired(entry);
                        }
                        else
                        {
                            // A market that is none of default, pad or print stops the loop here.
                            // Markets already visited keep their new flags, and the later ones
                            // keep their old flags.
                            throw new InvalidOperationException(market.ToString());
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(m);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new AppUpdaterException(LicenseStrings.ErrUnableToSetMarketLicensingStatus, ex);
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// Static class caching which product feature sets are licensed.
    /// </summary>
    public static class FeatureFlags
    {
        #region Fields (1)

        /// <summary>
        /// All bits start false, so every cached property reads false until RefreshFeatureBits
        /// runs. Only indexes 0 through 5 are read or written here.
        /// </summary>
        static BitArray cachedFeatureSetBits = new BitArray(32);

        #endregion Fields
        #region Properties 
        
        /// <summary>
        /// Returns true if Full Conversion Support license is present
        /// </summary>
        public static bool FullConversionSupport
        {
            // Bit 1 is the ProductKind.Standard slot written by RefreshFeatureBits.
            get { return cachedFeatureSetBits[1]; }
        }

        /// <summary>
        /// Returns true if Base license is present
        /// </summary>
        public static bool BaseFunctionality
        {
            // Bit 0 is the ProductKind.Basic slot.
            get { return cachedFeatureSetBits[0]; }
        }

        /// <summary>
        /// Returns true if Personalized Itineraries support license is present
        /// </summary>
        public static bool PersonalizedItinerariesSupport
        {
            // Bit 2 is the ProductKind.Plus slot.
            get { return cachedFeatureSetBits[2]; }
        }

        /// <summary>
        /// Returns true if VS Plus functionality license is present
        /// </summary>
        public static bool VsPlusFunctionality
        {
            // Bit 3 is the ProductKind.Pro slot, despite the Plus name.
            get { return cachedFeatureSetBits[3]; }
        }
         
        /// <summary>
        /// Returns true if VS Pro functionality license is present
        /// </summary>
        public static bool VsProFunctionality
        {
            // Bit 4 is the ProductKind.Enterprise slot, despite the Pro name.
            get { return cachedFeatureSetBits[4]; }
        }

        /// <summary>
        /// Returns true if Ultimate functionality license is present
        /// </summary>
        public static bool UltimateFunctionality
        {
            // Bit 5 is the ProductKind.Ultimate slot.
            get { return cachedFeatureSetBits[5]; }
        }

        /// <summary>
        /// Returns true if the company sentiment indicator group is licensed
        /// </summary>
        public static bool IsSentimentLicensed
        {
            // Unlike the bit-backed properties above, the group properties query LicenseMgr on
            // every read, so they are never stale.
            get { return HasActiveGroupLicense(EIndicatorGroupType.CompanySentiment); }
        }

        /// <summary>
        /// Returns true if the economic calendar indicator group is licensed
        /// </summary>
        public static bool IsEconomicCalendarLicensed
        {
            get { return HasActiveGroupLicense(EIndicatorGroupType.EconomicCalendar); }
        }

        /// <summary>
        /// Returns true if the intermarket correlation indicator group is licensed
        /// </summary>
        public static bool IsIntermarketLicensed
        {
            get { return HasActiveGroupLicense(EIndicatorGroupType.IntermarketCorrelation); }
        }

        /// <summary>
        /// Returns true if the fundamental indicator group is licensed
        /// </summary>
        public static bool IsFundamentalLicensed
        {
            get { return HasActiveGroupLicense(EIndicatorGroupType.Fundamental); }
        }

        /// <summary>
        /// Returns true if the breakout indicator group is licensed
        /// </summary>
        public static bool IsBreakoutLicensed
        {
            get { return HasActiveGroupLicense(EIndicatorGroupType.BreakOut); }
        }
        #endregion
        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// Refreshes the cached licensing values of the product feature sets
        /// </summary>
        public static void RefreshFeatureBits()
        {
            // Each bit index is the ProductKind value, so Basic writes bit 0 and Ultimate writes
            // bit 5, matching the property getters. Outside the trial period every bit is cleared
            // to false.
            cachedFeatureSetBits[(int)Product.ProductKind.Basic] = LicenseMgr.Current.IsInTrialPeriod ? HasBaseFunctionality() : false;
            cachedFeatureSetBits[(int)Product.ProductKind.Standard] = LicenseMgr.Current.IsInTrialPeriod ? HasFullConversionSupport() : false;
            cachedFeatureSetBits[(int)Product.ProductKind.Plus] = LicenseMgr.Current.IsInTrialPeriod ? HasPersonalizedItinerariesSupport() : false;
            cachedFeatureSetBits[(int)Product.ProductKind.Pro] = LicenseMgr.Current.IsInTrialPeriod ? HasVSPlusFunctionality() : false;
            cachedFeatureSetBits[(int)Product.ProductKind.Enterprise] = LicenseMgr.Current.IsInTrialPeriod ? HasVSProFunctionality() : false;
            cachedFeatureSetBits[(int)Product.ProductKind.Ultimate] = LicenseMgr.Current.IsInTrialPeriod ? HasUltimateFunctionality() : false;
        }

        #endregion Methods
        #region Utility functions
        #region Private Methods (7)

        /// <summary>
        /// Returns true if the feature set is licensed for use
        /// </summary>
        private static bool HasActiveLicense(Product.ProductKind context)
        {
            // The feature name is the LicenseStrings entry at the kind's position in Product's
            // list. For example, Standard, which is 1, selects TargetProductVersion.
            string target = Product.GetFeatureName(context);

            // An unlicensed feature is false even in the registration period.
            if (LicenseMgr.Current.IsFeatureLicensed(target))
            {
                // A licensed feature counts during the registration period. Otherwise it needs a
                // commercial license and must not be expired. The trial-period check is left to
                // the caller, RefreshFeatureBits.
                return AppMgr.Instance.IsRegistrationPeriod || (LicenseMgr.Current.IsCommercial && !LicenseMgr.Current.IsFeatureExpired(target));
            }
            return false;
        }

        /// <summary>
        /// Returns true if the indicator group is licensed for use, as HasActiveLicense does for a feature set
        /// </summary>
        private static bool HasActiveGroupLicense(EIndicatorGroupType group)
        {
            // The group enum's name is inserted into GroupLookupFormat, the same format categories
            // use for GroupCode, so a group key and a category group key can match.
            string target = String.Format(LicenseStrings.GroupLookupFormat, group.ToString());

            // This method checks the trial period itself, because its callers are the uncached
            // properties, which have no outer check.
            if (LicenseMgr.Current.IsInTrialPeriod && LicenseMgr.Current.IsFeatureLicensed(target))
            {
                return AppMgr.Instance.IsRegistrationPeriod || (LicenseMgr.Current.IsCommercial && !LicenseMgr.Current.IsFeatureExpired(target));
            }
            return false;
        }

        private static bool HasPersonalizedItinerariesSupport()
        {
            return HasActiveLicense(Product.ProductKind.Plus);
        }

        private static bool HasVSProFunctionality()
        {
            return HasActiveLicense(Product.ProductKind.Enterprise);
        }

        private static bool HasFullConversionSupport()
        {
            return HasActiveLicense(Product.ProductKind.Standard);
        }

        private static bool HasVSPlusFunctionality()
        {
            return HasActiveLicense(Product.ProductKind.Pro);
        }

        private static bool HasBaseFunctionality()
        {
            return HasActiveLicense(Product.ProductKind.Basic);
        }

        private static bool HasUltimateFunctionality()
        {
            return HasActiveLicense(Product.ProductKind.Ultimate);
        }

        #endregion Private Methods

        #endregion
    }
}
