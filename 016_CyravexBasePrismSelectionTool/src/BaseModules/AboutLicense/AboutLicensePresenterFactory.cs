/*
 * Chooses the about-license presenter: the startup variant during application startup, otherwise
 * the plain about view model, both built on the same service wrapper.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense
{
  public static class AboutLicensePresenterFactory
  {
    #region Methods

    public static IAboutLicensePresenter GetPresenter(AboutLicenseServiceWrapper serviceWrapper, bool isApplicationStartup)
    {
      if (isApplicationStartup)
      {
        // StartupLicenseViewModel derives from AboutLicenseViewModel, so the startup presenter has
        // every about member as well.
        return new StartupLicenseViewModel(serviceWrapper);
      }

      return new AboutLicenseViewModel(serviceWrapper);
    }

    #endregion
  }
}
