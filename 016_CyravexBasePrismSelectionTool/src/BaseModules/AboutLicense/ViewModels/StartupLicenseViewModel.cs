/*
 * Startup variant of the about view model. It adds the license-accepted flag, which writes through
 * to the settings and raises an event, and a local shortcut choice.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels.Details;
using static Cyravex.Business.GlobalConstants;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels
{
  internal class StartupLicenseViewModel : AboutLicenseViewModel, IStartupLicensePresenter
  {
    #region Fields
    /// <summary>
    /// Holds its own copy of the wrapper because the base class field is private.
    /// </summary>
    private readonly AboutLicenseServiceWrapper _serviceWrapper;
    private bool _shouldCreateShortcut;
    #endregion
    
    #region Contructors
    public StartupLicenseViewModel(AboutLicenseServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
      _serviceWrapper = serviceWrapper;
      // Replaces the presenter that the base constructor created, then sets ProtestUserProfiling.
      // That setter writes PrivacyPolicyDeclined = true to the settings and records a statistics
      // event each time this view model is built.
      TermsOfUsePresenter = new TermsOfUseContentAboutViewModel(serviceWrapper);
      TermsOfUsePresenter.ProtestUserProfiling = true;
    }
    #endregion

    public bool LicenseConsidered
    {
      get
      {
        return _serviceWrapper.AppSettings.LicenseConsidered;
      }
      set
      {
        // Has no equality check, so every assignment writes the setting, raises a change
        // notification and fires LicenseConsideredChanged.
        _serviceWrapper.AppSettings.LicenseConsidered = value;
        RaisePropertyChanged(nameof(LicenseConsidered));
        LicenseConsideredChanged?.Invoke();
      }
    }

    public bool ShouldCreateShortcut
    {
      get { return _shouldCreateShortcut; }
      set
      {
        // An equal value returns early without a notification. The value is kept only in this
        // instance.
        if (_shouldCreateShortcut.Equals(value))
        {
          return;
        }
        _shouldCreateShortcut = value;
        RaisePropertyChanged(nameof(ShouldCreateShortcut));
      }
    }
    public event Action LicenseConsideredChanged;
    
  }
}
