/*
 * Abstract properties module base in the "properties" category, titled from the "Cpd_Properties"
 * text key. Unlike the other accessory module bases, it is visible only for a non-null device;
 * OnShow returns no view model and change and hide events do nothing.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules
{
    public abstract class AccessoriesDevicePropertiesModuleBase : CustomDevicePropertiesModule {
    public override string Category => "properties";

    public override string GetTitle(CultureInfo culture) {
        return TextProvider.GetText("Cpd_Properties", culture);
    }

    public override bool IsVisible(IReadOnlyDevice device) {
        return device != null;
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
