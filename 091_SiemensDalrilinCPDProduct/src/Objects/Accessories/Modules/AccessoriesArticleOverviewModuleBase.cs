/*
 * Base for an article overview device module whose title comes from the
 * "AccessoriesArticleOverview" text key. It is visible for every device, even null. OnShow returns
 * no view model, and change and hide events do nothing. The protected constructor lets only
 * subclasses create it.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules
{
    public class AccessoriesArticleOverviewModuleBase : PluginDeviceModule {
    protected AccessoriesArticleOverviewModuleBase() {
    }

    public override string GetTitle(CultureInfo culture) {
        return TextProvider.GetText("AccessoriesArticleOverview", culture);
    }

    public override bool IsVisible(IReadOnlyDevice device) {
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) {
    }

    public override void OnHide(INotifyPropertyChanged viewModel) {
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyDevice device) {
        return null;
    }
}
}
