/*
 * Shows the about and license content inside the options tabs, delegating to a presenter built by
 * AboutLicensePresenterFactory with false as its second argument.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details;

using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ViewModels;

internal class InformationsViewModel : OptionsTabItemViewModel
{
    public InformationsViewModel(string header, AboutLicenseServiceWrapper serviceWrapper) : base(header)
    {
        ContentPresenter = AboutLicensePresenterFactory.GetPresenter(serviceWrapper, false);
    }

    public IAboutLicensePresenter ContentPresenter { get; }

    public override void Refresh()
    {
        base.Refresh();
        ContentPresenter.Refresh();
    }

    /// <summary>
    /// Reverses the order used by Refresh: the presenter is reset before the base removes its
    /// culture subscription.
    /// </summary>
    public override void Reset()
    {
        ContentPresenter.Reset();
        base.Reset();
    }
}
