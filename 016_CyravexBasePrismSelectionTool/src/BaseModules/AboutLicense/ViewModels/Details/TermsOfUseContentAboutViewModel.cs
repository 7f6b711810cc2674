using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels.Details
{
  /// <summary>
  /// Content for the terms-of-use section: text disclaimers, plugin third-party entries, readme and
  /// licence-info commands, and the privacy choice.
  /// </summary>
  internal class TermsOfUseContentAboutViewModel : ViewModelBase
  {
    #region Fields
    private readonly AboutLicenseServiceWrapper _serviceWrapper;
    private readonly IPluginRepository _repository;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    #endregion



    #region Constructors
    public TermsOfUseContentAboutViewModel(AboutLicenseServiceWrapper serviceWrapper)
    {
      _serviceWrapper = serviceWrapper;
      _repository = serviceWrapper.PluginRepository;
      _localeAppComponent = serviceWrapper.LocaleAppComponent;
      _textAppComponent = serviceWrapper.TextAppComponent;
      CreateThirdPartyDisclaimers();
      OpenLicenseFileHtmCommand = new DelegateCommand(OnOpenLicenseFileHtmCommandExecute);
      OpenLicenseInfoFileHtmCommand = new DelegateCommand(OnOpenLicenseInfoFileHtmCommandExecute);
    }
    #endregion

    #region Properties
    public ObservableCollection<ThirdPartyViewModel> LicenseInfos { get; private set; } = new ObservableCollection<ThirdPartyViewModel>();

    public ObservableCollection<ThirdPartyViewModel> DisclaimerInfos { get; private set; } = new ObservableCollection<ThirdPartyViewModel>();


    
    public string Disclaimer => LicenseFilesHelper.GetDisclaimer(_textAppComponent);

    public string EditionTitle => _serviceWrapper.AppSettings.ActualEdition;

    public string ForeignProductDisclaimer => LicenseFilesHelper.GetForeignProductDisclaimer(_textAppComponent);

    public string LegalNoticeDisclaimer => LicenseFilesHelper.GetLegalNoticeDisclaimer(_textAppComponent);

    public bool NoPluginDisclaimersAvailable
    {
      get { return LicenseInfos.Count == 0; }
    }

    /// <summary>
    /// Command for opening the ReadMe html file
    /// </summary>
    public DelegateCommand OpenLicenseFileHtmCommand { get; }

    /// <summary>
    /// Command for opening the license info html file.
    /// </summary>
    public DelegateCommand OpenLicenseInfoFileHtmCommand { get; }

    /// <summary>
    /// Property for user choice on user profiling
    /// </summary>
    public bool ProtestUserProfiling
    {
      get
      {
        return _serviceWrapper.AppSettings.PrivacyPolicyDeclined;
      }
      // Every set stores the value, records a statistics event and notifies, even if the value is
      // the same as before.
      set
      {
        _serviceWrapper.AppSettings.PrivacyPolicyDeclined = value;

        _serviceWrapper.StatisticsService.RecordAsync(StatisticsEventIds.PrivacyPolicyDecliend, new System.Collections.Generic.KeyValuePair<string, string>("Mode", _serviceWrapper.AppSettings.PrivacyPolicyDeclined.ToString()));

        OnPropertyChanged(nameof(ProtestUserProfiling));
      }
    }


    public string SecurityDisclaimer => LicenseFilesHelper.GetSecurityDisclaimer(_textAppComponent);

    #endregion

    #region Methods
    /// <summary>
    /// The names are crossed: License-type entries fill DisclaimerInfos, and Disclaimer-type
    /// entries fill LicenseInfos. NoPluginDisclaimersAvailable therefore depends on the
    /// Disclaimer-type entries.
    /// </summary>
    private void CreateThirdPartyDisclaimers()
    {
      IEnumerable<ThirdPartyInfo> licenses = _repository.GetDisclaimers(_localeAppComponent.CurrentCulture, DisclaimerInfoType.License);
      IEnumerable<ThirdPartyViewModel> disclaimer = _repository.GetDisclaimers(_localeAppComponent.CurrentCulture, DisclaimerInfoType.Disclaimer).Select(d => new ThirdPartyViewModel(d));
      var disc = licenses.Select(d => new ThirdPartyViewModel(d));

      // Both collections are replaced rather than cleared, so the view only sees new items once it
      // re-reads these properties.
      DisclaimerInfos = new ObservableCollection<ThirdPartyViewModel>(disc);
      LicenseInfos = new ObservableCollection<ThirdPartyViewModel>(disclaimer);
      OnPropertyChanged(nameof(NoPluginDisclaimersAvailable));
    }

    /// <summary>
    /// Handle the ReadMe html document opening logic.
    /// </summary>
    private void OnOpenLicenseFileHtmCommandExecute()
    {
      FindAndOpen("*ReadMe*.html", string.Empty);
    }
    /// <summary>
    /// Handle the license info html document opening logic.
    /// </summary>
    private void OnOpenLicenseInfoFileHtmCommandExecute()
    {
      // The languagePrefix argument is not used by FindAndOpen.
      FindAndOpen("*info*.html", "_");
    }


    /// <summary>
    /// Tries to find a file with the given pattern in the launcher directory.
    /// If found, the file is opened.
    /// </summary>
    private void FindAndOpen(string searchPattern, string languagePrefix)
    {

      var fileName = string.Empty;

      var directory = Path.GetDirectoryName(_serviceWrapper.FileLocator.FindTstLauncherPath()) ?? string.Empty;

      // Continue if the directory name was resolved successfully.
      if (!string.IsNullOrEmpty(directory))
      {
        // With several matches, the first one the file system enumerates is taken. Its order is
        // not guaranteed.
        fileName = Directory.EnumerateFiles(directory, searchPattern).FirstOrDefault();
      }

      OpenInDefaultApp(fileName);

    }
    /// <summary>
    /// Tries to open a given file with the default Application.
    /// If that fails, the parent folder is opened instead.
    /// </summary>
    private void OpenInDefaultApp(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return;
      }

      try
      {
        ProcessHelper.StartProcess(fileName);
      }
      catch (AboutLicenseException ex)
      {
        // nothing to do on the users behalf, because no return code specialisation.
        GLog.Info(this, ex);

        // Try to open the parent folder to give the user a way to find the file, if it exists.
        try
        {
          ProcessHelper.StartProcess(Directory.GetParent(fileName).FullName);
        }
        catch (AboutLicenseException ex1)
        {
          // Nothing to do, because of missing parentfolder or missing explorer.
          GLog.Info(this, ex1);
        }
      }
    }



    /// <summary>
    /// Rebuilds the plugin lists so they follow the current culture.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();

      CreateThirdPartyDisclaimers();
    }
    #endregion
  }
}
