// IAboutLicensePresenter: the interface that AboutLicenseViewModel implements and its callers use (missing from the first commit).
using static Cyravex.Business.GlobalConstants;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels;

public interface IAboutLicensePresenter
{
    string AppTitle { get; }
    string AppVersion { get; }
    DelegateCommand OpenReleaseNoteFilePdfCommand { get; set; }
    bool ShowEditionInfo { get; }
    bool ShowSiemensLogo { get; }
    void Refresh();
    void Reset();
}
