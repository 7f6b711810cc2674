/*
 * Abstract base for a device module in the "configurator" category, titled from the "Configure"
 * text key. It is visible for every device, OnShow returns no view model, and change and hide
 * notifications are ignored.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules {
    public abstract class AccessoriesConfigureModuleBase : PluginDeviceModule {
    public override string Category => "configurator";

    public override string GetTitle(CultureInfo culture) {
        return TextProvider.GetText("Configure", culture);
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
