using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Microsoft.Licensing;
using Microsoft.Licensing.ActivationWS;
using CyriRaMgr.Properties;
using Slps.ProtectionAttributes;
using Utility.Helpers;
using Licensing;

namespace CyriRaMgr.SL.Slp {
  public class LicenseMgr {
    // HELPER ENUMS & STUCTURES
    #region enum ActivationMode
    /// <summary>
    /// Associates an index representing each page of an activation wizard.
    /// </summary>
    private enum ActivationMode {
      /// <summary>
      /// Activation mode used to request an offline license file.
      /// </summary>
      RequestLicenseFile,

      /// <summary>
      /// Activation mode used to install an offline license file you have received.
      /// </summary>
      InstallLicenseFile,

      /// <summary>
      /// Activation mode for connected systems.
      /// </summary>
      ActivateOverInternet
    }

    /// <summary>
    /// Result returned by ShowActivationDialog method.
    /// </summary>
    public enum ActivationStatus {
      /// <summary>
      /// Indicates the product is successfully activated.
      /// </summary>
      Valid,

      /// <summary>
      /// Indicates product activation fails.
      /// </summary>
      Invalid,
      /// <summary>
      /// Indicates the activation is cancelled.
      /// </summary>
      Cancelled
    }
    #endregion
    #region static fields

    private static string newDateByTrialDays;

    /// <summary>
    /// Form title.
    /// </summary>
    private const string titlePanel = "titlePanel";

    /// <summary>
    /// The panel control displaying user account form body.
    /// </summary>
    private const string workAreaPanel = "workAreaPanel";

    /// <summary>
    /// Next button on user account panel.
    /// </summary>
    private const string nextButton = "nextButton";

    /// <summary>
    /// Back button on user account panel.
    /// </summary>
    private const string backButton = "backButton";

    /// <summary>
    /// Introduction label.
    /// </summary>
    private const string introductionLabel = "introductionLabel";

    /// <summary>
    /// Question label for activation mode selection page.
    /// </summary>
    private const string activationModeQuestionLabel = "activationModeQuestionLabel";

    /// <summary>
    /// Product title label.
    /// </summary>
    private const string productTitleLabel = "productTitleLabel";

    /// <summary>
    /// Welcome panel.
    /// </summary>
    private const string welcomePanel = "welcomePanel";

    /// <summary>
    /// Activation mode panel.
    /// </summary>
    private const string activationModePanel = "activationModePanel";

    /// <summary>
    /// Footer panel.
    /// </summary>
    private const string footerPanel = "footerPanel";

    /// <summary>
    /// Picture box for artwork.
    /// </summary>
    private const string artPictureBox = "artPictureBox";
    private static readonly LicenseMgr instance = new LicenseMgr();
    #endregion static fields

    /// <summary>
    /// Reveal whether the current product license is a commercial edition.
    /// </summary>
    public bool IsCommercial
    {
        get { return LicenseHelper.IsCommercial; }
    }

    public int DaysUntilTrialExpiration
    {
        get
        {
            try
            {
                return ExpirationDate.Subtract(DateTime.UtcNow).Days;
            }
            catch (Exception ex)
            {
                throw new LicenseMgrException(LicenseStrings.ErrUnableToCountDaysUntilTrialExpiration, ex);
            }
        }
    }

    public bool IsLicenseExpired
    {
        get { return LicenseHelper.IsExpired; }
    }
    public DateTime ExpirationDate
    {
        get
        {
            DateTime date = DateTime.MinValue;
            try
            {
                if (LicenseHelper.CurrentLicense != null)
                {
                    DateTimeWithZone baseTime = new DateTimeWithZone(DateTime.UtcNow, TimeZoneInfo.Utc);
                    int validityPeriodDays = 0;
                    TimeSpan timeSpan = LicenseHelper.CurrentLicense.Span;
                    date = timeSpan.Days < validityPeriodDays ? LicenseHelper.CurrentLicense.ExpirationDate : baseTime.UniversalTime.Add(LicenseHelper.CurrentLicense.Span);
                }
                return date;
            }
            catch (Exception ex)
            {
                throw new LicenseMgrException(LicenseStrings.ErrUnableToDetermineTrialEndDate, ex);
            }
        }
    }

    /// <summary>
    /// Gets the shared license manager instance.
    /// </summary>
    public static LicenseMgr Current
    {
        get { return instance; }
    }

    /// <summary>
    /// Reveal whether current product license is activated and verified.
    /// </summary>
    public bool IsActivated
    {
        get
        {
            if (IsCommercial)
                if (HasLicense)
                {
                    if (!IsLicenseExpired)
                        return WithinActivationGracePeriod();
                    return true;
                }

            return false;
        }
    }

    private bool WithinActivationGracePeriod()
    {
        if (!Current.IsCommercial) return false; // never subject to activation.

        return (DateTime.UtcNow <= GetNextActivationDate());
    }

    private DateTime GetNextActivationDate()
    {
        newDateByTrialDays = VPProperties.LastActivationDate;
        if (string.IsNullOrEmpty(newDateByTrialDays)) return DateTime.MinValue;
        DateTime dt = DateTime.Parse(GaldaZa.Crypt.Decrypt(newDateByTrialDays), CultureInfo.InvariantCulture);
        return dt.Add(GetActivationInterval());
    }

    /// <summary>
    /// Gets the interval before forced re-activation.
    /// </summary>
    /// <returns></returns>
    public static TimeSpan GetActivationInterval()
    {
        TimeSpan interval = Utility.Helpers.StringHelper.ParseAs<TimeSpan>(
          "00:15:00"
          , default(TimeSpan)
          , (CultureInfo)null
        );
        if (interval <= TimeSpan.Zero || TimeSpan.FromDays(7) < interval)
            interval = TimeSpan.FromDays(7);
        return interval;
    }

    /// <summary>
    /// Instance of application settings.
    /// </summary>
    public static Settings VPProperties
    {
        get { return CyriRaMgr.Properties.Settings.Default; }
    }

    /// <summary>
    /// Save last activation date to persistent cache, in consideration of offline activation.
    /// </summary>
    public void SaveActivationDate()
    {
        // We prefer to manually persist critical settings like this, so it's unlikely for 
        // users to tamper with the settings file directly.
        DateTime dt = DateTime.UtcNow;
        newDateByTrialDays = GaldaZa.Crypt.Encrypt(dt.ToString(CultureInfo.InvariantCulture));
        VPProperties.LastActivationDate = newDateByTrialDays;
        VPProperties.Save();
    }

    /// <summary>
    /// Reveal whether a current product license exists and is a commercial edition.
    /// </summary>
    public bool HasLicense
    {
        get
        {
            ILicense license = LicenseHelper.CurrentLicense;
            return (license != null ? license.IsRetail : false);
        }
    }

    /// <summary>
    /// Reveal whether the current product license is missing or not in a valid state.
    /// </summary>
    public bool IsLicenseInvalid
    {
        get
        {
            ILicense license = LicenseHelper.CurrentLicense;
            return (license != null ? license.State != LicenseState.Valid : true);
        }
    }

    public bool IsInTrialPeriod
    {
        get
        {
            if (!IsLicenseInvalid)
                return !IsLicenseExpired;
            return false;
        }
    }

    /// <summary>
    /// Reveal whether the current product license is the professional edition: an installed commercial license.
    /// </summary>
    public bool IsProfessional
    {
        get { return HasLicense; }
    }

    /// <summary>
    /// Reveal whether the license is renewed without prompting: only an installed commercial license is.
    /// </summary>
    public bool AutoRenewEnabled
    {
        get { return HasLicense; }
    }

    /// <summary>
    /// Reveal whether a license is installed that does not expire within the specified number of days.
    /// </summary>
    /// <param name="days"> number of days from now</param>
    /// <returns></returns>
    public bool EditionIsTimedLicense(int days)
    {
        return LicenseHelper.CurrentLicense != null && !IsExpiringWithin(days);
    }

    [Protect]
    public ActivationStatus ShowActivationDialog(bool renew, IWin32Window parent)
    {
        Form formParent = parent as Form;
        if (formParent != null && formParent.InvokeRequired)
        {
            ActivationStatus status = ActivationStatus.Invalid;
            formParent.Invoke(new System.Action(delegate { status = ShowActivationDialog(renew, parent); }));
            return status;
        }

        Trace.WriteLine("Enter " + Current + "." + "ShowActivationDialog");

        ActivationStatus result = ActivationStatus.Invalid;
        Form form = null;

        try
        {
            // Get runtime and initialize activation wizard.
            Trace.WriteLine("Getting runtime handle...");
            LicenseHelper.Slm.Initialize(Product.TargetProductName, Product.TargetProductVersion);
            Trace.WriteLine("Getting runtime handle Done...");
            lock (LicenseHelper.Slm)
            {
                IActivationWizard wizard = LicenseHelper.Slm.CreateActivationWizard(Product.TargetProductName, Product.TargetProductVersion);
                try
                {
                    form = wizard as Form;
                    if (parent != null) form.Owner = parent as Form;
                    AdjustWizardSize(form);
                    form.AutoSize = true;
                    form.Controls[footerPanel].Controls[nextButton].Click += new EventHandler(ActivationWizard_ProductVersionTextChanged);
                    form.Controls[footerPanel].Controls[backButton].Click += new EventHandler(ActivationWizard_ProductVersionTextChanged);
                    form.Controls[titlePanel].Controls[productTitleLabel].TextChanged += new EventHandler(ActivationWizard_ProductVersionTextChanged);
                    form.TextChanged += new EventHandler(ActivationWizard_ProductVersionTextChanged);

                    if (renew)
                    {
                        Trace.WriteLine("Performing online renewal job without prompting for UI...");
                        VerifyLicense();
                        wizard.ActivationMode = ActivationWizardOperation.Renewal;
                        wizard.Activate(LicenseHelper.CurrentLicense.LicenseId);
                        wizard.Next(ActivationWizardPage.ActivateOverInternet, true);
                    }
                    else
                    {
                        form.Layout += new LayoutEventHandler(activationWizardForm_Layout);
                    }

                    // Show the activation wizard.
                    DialogResult dr = wizard.ShowDialog(parent);

                    Trace.WriteLine("wizard.ShowDialog() '" + dr + "'");
                    if (DialogResult.OK != dr)
                    {
                        result = ActivationStatus.Cancelled;
                    }
                    else if (wizard.ActivationResult != null)
                    {
                        Trace.WriteLine("wizard.ActivationResult '" + wizard.ActivationResult.ActivationError + "'");
                        if (wizard.ActivationResult.ActivationError == ActivationError.Success)
                        {
                            LicenseHelper.RemoveProductLicenses();
                            Trace.WriteLine("call LicenseHelper.Slm.SetLicenseState");
                            LicenseHelper.Slm.SetLicenseState(wizard.ActivationResult.LicenseId, LicenseState.Valid);
                            LicenseHelper.UpdateLicenseCache();
                            Trace.WriteLine("LicenseHelper.CurrentLicense.sLicenseState is " + ValueHelper.ValueOf<ILicense, LicenseState>(LicenseHelper.CurrentLicense, l => l.State));
                            if (LicenseHelper.CurrentLicense != null)
                                if (LicenseHelper.CurrentLicense.State == LicenseState.Valid)
                                {
                                    VerifyLicense();
                                    result = ActivationStatus.Valid;
                                }
                        }
                        Trace.WriteLine("wizard.ActivationResult != null " + result);
                        if (result != ActivationStatus.Valid)
                            throw new LicenseMgrException();
                    }
                }
                finally
                {
                    if (wizard != null)
                        ((IDisposable)wizard).Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex.ToString());
            LicenseHelper.RemoveProductLicenses();
            LicenseHelper.UpdateLicenseCache();
            throw new LicenseMgrException(renew ? LicenseStrings.ErrUnableToRenewLicense : LicenseHelper.GetTopException(ex), ex);
        }
        finally
        {
            if (form != null && !renew)
                form.Layout -= new LayoutEventHandler(activationWizardForm_Layout);

            if (form != null)
                form.TextChanged -= new EventHandler(ActivationWizard_ProductVersionTextChanged);
            LicenseHelper.Slm.Dispose();
        }
        return result;
    }

    /// <summary>
    /// Gets the default profile name.
    /// </summary>
    /// <returns></returns>
    [Protect]
    public static string GetDefaultProfileName()
    {
        return ManagerResources.VPDefault;
    }

    /// <summary>
    /// Reveal whether a trial license is granted and registered within the specified number of days.
    /// </summary>
    /// <param name="days"> number of days from now</param>
    /// <returns></returns>    
    [Protect]
    public bool IsInRegistrationPeriod(int days)
    {
        try
        {
            DateTimeWithZone baseTime = new DateTimeWithZone(DateTime.UtcNow, TimeZoneInfo.Utc);
            if (LicenseHelper.CurrentLicense == null)
                return false;
            if (IsCommercial)
                return false;
            DateTime registeredStartingDate = LicenseHelper.CachedExpirationDate;
            DateTime registeredEndDate = baseTime.UniversalTime.AddDays(days);
            return (registeredStartingDate <= registeredEndDate);
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex.ToString());
            throw new LicenseMgrException(LicenseStrings.ErrUnableToDetermineIfInRegPeriod, ex);
        }
    }

    /// <summary>
    /// Reveal whether the product license is granted for this feature.
    /// </summary>
    /// <param name="featureName"> The feature name.</param>
    /// <returns></returns>    
    [Protect]
    public bool IsFeatureLicensed(string featureName)
    {
        try
        {
            return (LicenseHelper.CurrentLicense != null ? LicenseHelper.CurrentLicense.IsFeatureLicensed(featureName) : false);
        }
        catch (Exception ex)
        {
            throw new LicenseMgrException(String.Format(CultureInfo.InvariantCulture, LicenseStrings.ErrUnableToDetermineIfFeatureLicensed, featureName), ex);
        }
    }

    [Protect]
    public bool IsFeatureExpired(string binName)
    {
        try
        {
            DateTimeWithZone baseTime = new DateTimeWithZone(DateTime.UtcNow, TimeZoneInfo.Utc);
            if (LicenseHelper.CurrentLicense != null)
                if (LicenseHelper.CurrentLicense.GetFeatureConstant(binName) != null)
                    return (baseTime.UniversalTime <= LicenseHelper.CurrentLicense.GetFeatureConstant(binName).ExpirationDate);
            return true;
        }
        catch (Exception ex)
        {
            throw new LicenseMgrException(String.Format(CultureInfo.InvariantCulture, LicenseStrings.ErrUnableToDetermineIfFeatureLicensed, binName), ex);
        }
    }

    /// <summary>
    /// Gets whether product version is licensed.
    /// </summary>
    /// <returns></returns>
    [Protect]
    public bool MatchesProductVersion()
    {
        return IsFeatureLicensed(String.Format("ProductVersionAllowed:{0}", Product.TargetAllowedVersion));
    }

    /// <summary>
    /// To re-activate or prompt for license activation if a license is in trial mode, activating is online or not.
    /// </summary>
    /// <remarks>If the license is fully operational or not the trial mode, no action is taken automatically.</remarks>
    public void RenewCurrentLicense(IWin32Window parent)
    {
        Trace.WriteLine("Enter " + Current + "." + "RenewCurrentLicense");
        try
        {
            if (LicenseHelper.CurrentLicense == null)
            {
                Trace.TraceWarning("Call application from Self License Protection");
                ActivationStatus actSta = ShowActivationDialog(false, parent);
            }
            else
            {
                Trace.WriteLine("do licnense activate and renew over internet, commercial license CurrentLicense.IsCommercial = " + HasLicense);
                if (HasLicense)
                {
                    lock (LicenseHelper.Slm)
                    {
                        Activate();
                        LicenseHelper.UpdateLicenseCache();
                    }
                }
            }
            Trace.WriteLine("call SLM.Initialize done.");
            VerifyLicense();
            SaveActivationDate();
            ILicense renewedLicense = LicenseHelper.CurrentLicense;
            Trace.WriteLine("I " + LicenseStrings.MsgActivationRenewed + (renewedLicense != null ? (DateTime?)renewedLicense.ExpirationDate : null) + " " + GetNextActivationDate());
        }
        catch (Exception ex)
        {
            LicenseHelper.RemoveProductLicenses();
            LicenseHelper.UpdateLicenseCache();
            throw new LicenseMgrException(LicenseStrings.ErrUnableToRenewLicense, ex);
        }
    }

    /// <summary>
    /// Activate to get the license valid.
    /// </summary>
    private void Activate()
    {
        Trace.WriteLine("Enter " + MethodBase.GetCurrentMethod());
        try
        {
            Trace.WriteLine("creating activation client");
            IActivationClient activationClient = LicenseHelper.Slm.CreateActivationClient(Product.TargetProductName, Product.TargetProductVersion);
            Trace.WriteLine("activate by call activation client");
            activationClient.Activate(LicenseHelper.CurrentLicense.LicenseId, null);
        }
        catch (ActivationServerException ex)
        {
            Trace.WriteLine(ex.ToString());
            if (ex.ActivationError == ActivationError.LicenseNotAvailable)
            {
                Trace.TraceWarning("deactivate the product  such as suspend the license at server");
                ILicense activatedLicense = LicenseHelper.CurrentLicense;
                if (activatedLicense != null)
                    activatedLicense.Remove();
            }
        }
    }

    /// <summary>
    /// Reveal whether the license expires within the specified number of days.
    /// </summary>
    /// <param name="days"> number of days from now</param>
    /// <returns></returns>
    public bool IsExpiringWithin(int days)
    {
        try
        {
            DateTimeWithZone baseTime = new DateTimeWithZone(DateTime.UtcNow, TimeZoneInfo.Utc);
            if (LicenseHelper.CurrentLicense != null)
            {
                DateTime registeredStartingDate = LicenseHelper.CachedExpirationDate;
                DateTime registeredEndDate = baseTime.UniversalTime.AddDays(days);
                return registeredStartingDate <= registeredEndDate;
            }
            return false;
        }
        catch (Exception ex)
        {
            throw new LicenseMgrException(LicenseStrings.MsgLicenseRegistrationDateOutdated, ex);
        }
    }

    [Protect]
    public void VerifyLicense()
    {
        Trace.WriteLine("Enter " + Current + "." + MethodBase.GetCurrentMethod().Name);
        ILicense license = LicenseHelper.CurrentLicense;
        if (license == null)
            throw new LicenseMgrException(GetLicenseVerificationErrorMessage());

        if (!MatchesProductVersion())
            throw new LicenseMgrException("license NOT match with product version, version mismatched");
        if (license.ExpirationDate.CompareTo(this.ExpirationDate) != 0)
            throw new LicenseMgrException("check if expirationdate is false");
    }


    /// <summary>
    /// Update the wizard size to have enough space to fit in the product name.
    /// </summary>
    /// <param name="form"> The wizard form.</param>
    private static void AdjustWizardSize(Form form)
    {
        int widthAdjust = TextRenderer.MeasureText(Product.TargetProductName, form.Font).Width - form.ClientSize.Width;
        if (widthAdjust > 0)
        {
            form.Width += widthAdjust;
        }
    }

    private static void ActivationWizard_ProductVersionTextChanged(object sender, EventArgs e)
    {
        Control parent = sender as Control;
        productTitle(parent.Parent != null ? parent.Parent.Parent : parent);
    }

    /// <summary>
    /// Occurs when the form is laid out.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Forms.LayoutEventArgs"/> instance containing the event data.</param>
    private static void activationWizardForm_Layout(object sender, LayoutEventArgs e)
    {
        Control form = sender as Control;
        Control[] panels = (sender as Control).Controls.Find(activationModePanel, true);
        productTitle(form);
        form.Controls[workAreaPanel].Controls[welcomePanel].Controls[introductionLabel].Text = String.Format(LicenseStrings.ControlTextProductRequiresActivation, Product.TargetProductName);
        form.Controls[workAreaPanel].Controls[welcomePanel].Controls[artPictureBox].Visible = false;

        if (panels != null)
            if (panels.Length != 0)
            {
                panels[0].Controls[0].Visible = false;
                panels[0].Controls[1].Visible = false;
                panels[0].Controls[2].Text = LicenseStrings.ControlTextActivateOverInternet;
            }
    }

    private static void productTitle(Control parent)
    {
        parent.Text = Product.TargetProductName;
        parent.Controls[titlePanel].Controls[productTitleLabel].Text = Product.TargetProductName;
    }

    /// <summary>
    /// Gets the license verification error message.
    /// </summary>
    /// <returns>The associated message.</returns>
    private string GetLicenseVerificationErrorMessage()
    {
        return LicenseStrings.ErrLicenseVerificationFailed;
    }
  }
}
