// IAboutLicensePresenter: the interface that AboutLicenseViewModel implements and its callers use (missing from the first commit).
using System;
using System.IO;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels.Details;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Logging;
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
