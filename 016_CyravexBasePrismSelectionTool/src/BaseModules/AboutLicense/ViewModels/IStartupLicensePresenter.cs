// IStartupLicensePresenter: the interface that StartupLicenseViewModel implements and its callers use (missing from the first commit).
using static Cyravex.Business.GlobalConstants;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels;

public interface IStartupLicensePresenter
{
    bool ShouldCreateShortcut { get; set; }
    event Action LicenseConsideredChanged;
    void Refresh();
}
