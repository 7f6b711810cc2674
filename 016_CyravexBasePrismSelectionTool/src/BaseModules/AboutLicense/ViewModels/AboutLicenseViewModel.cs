using System;
using System.IO;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels.Details;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Logging;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels
{
  internal class AboutLicenseViewModel : ViewModelBase, IAboutLicensePresenter
  {
    #region Private Members
    private readonly AboutLicenseServiceWrapper _serviceWrapper;
    #endregion

    #region Constructors
    public AboutLicenseViewModel(AboutLicenseServiceWrapper serviceWrapper)
    {
      _serviceWrapper = serviceWrapper;

      OpenReleaseNoteFilePdfCommand = new DelegateCommand(OnOpenReleaseNoteFilePdfCommand);

      // Derived classes may replace this presenter after the base constructor has run.
      TermsOfUsePresenter = new TermsOfUseContentAboutViewModel(_serviceWrapper);

    }
    #endregion

    public string AppCopyright => $"{_serviceWrapper.TextProvider.GetText("License.AppCopyright.Base")} {_serviceWrapper.AppSettings.CopyrightDate.Year}";
    public string AppTitle => _serviceWrapper.AppSettings.ApplicationTitle;

    public string AppVersion => _serviceWrapper.AppAssemblyService.GetEntryAssemblyVersion();

    public DelegateCommand OpenReleaseNoteFilePdfCommand { get; set; }

    /// <summary>
    /// Edition information is shown only when ActualEdition is not null or empty.
    /// </summary>
    public bool ShowEditionInfo => !string.IsNullOrEmpty(_serviceWrapper.AppSettings.ActualEdition);

    /// <summary>
    /// Visibility of the logo is the inverse of IsEghEdition.
    /// </summary>
    public bool ShowSiemensLogo => !_serviceWrapper.EditionsService.IsEghEdition;

    public TermsOfUseContentAboutViewModel TermsOfUsePresenter { get; set; }

    #region Methods

    protected void OnOpenReleaseNoteFilePdfCommand()
    {
      string fullPath;
      // If GetDirectoryName returns null, the directory becomes an empty string, so the combined
      // path turns relative.
      string directory = Path.GetDirectoryName(_serviceWrapper.FileLocator.FindTstLauncherPath()) ?? string.Empty;

      // Compares the first two letters of the culture name in lower case, so "de-AT" and "de-DE"
      // both pick the German notes and any other culture picks the English ones.
      if (_serviceWrapper.LocaleAppComponent.CurrentCulture.Name.Substring(0, 2).ToLower() == "de")
      {
        // The ".\" segment stays in the path: a directory of C:\App gives
        // C:\App\.\Release_Notes_TIA_Selection_Tool_de.pdf.
        fullPath = Path.Combine(directory, @".\", $"Release_Notes_TIA_Selection_Tool_de.pdf");
      }
      else
      {
        fullPath = Path.Combine(directory, @".\", $"Release_Notes_TIA_Selection_Tool_en.pdf");
      }

      if (string.IsNullOrEmpty(fullPath))
      {
        return;
      }

      try
      {
        ProcessHelper.StartProcess(fullPath);
      }
      catch (AboutLicenseException ex)
      {
        // nothing to do
        GLog.Info(this, ex);

        // Try to open the parent folder to give the user a way to find the file, if it exists.

        try
        {
          // Directory.GetParent resolves the full path, so the ".\" segment drops out and the
          // folder of the file is opened.
          ProcessHelper.StartProcess(Directory.GetParent(fullPath).FullName);
        }
        catch (AboutLicenseException ex1)
        {
          // No parentfolder exist or windows has no explorer to be started?
          // nothing, to do, because no fitting exceptionhandling for the flow.
          GLog.Info(this, ex1);
        }
      }
    }

    public override void Refresh()
    {
      base.Refresh();


      // Passes the refresh on so that the child rebuilds its disclaimer lists for the current
      // culture.
      TermsOfUsePresenter?.Refresh();
    }

    public override void Reset()
    {
      // Clears the command before the base reset runs.
      OpenReleaseNoteFilePdfCommand = null;
      base.Reset();
    }

    #endregion
  }
}
