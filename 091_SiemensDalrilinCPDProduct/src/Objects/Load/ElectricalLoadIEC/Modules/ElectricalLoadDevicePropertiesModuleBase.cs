/*
 * Supplies the properties category for load devices. The title comes from the Cpd_Properties text,
 * and the module is visible for any non-null device. OnShow returns no view model, so OnChange and
 * OnHide have nothing to act on.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;


namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Modules
{
    public abstract class ElectricalLoadDevicePropertiesModuleBase : CustomDevicePropertiesModule
    {
        public override string Category => "properties";

        public override string GetTitle(System.Globalization.CultureInfo culture)
        {
            return TextProvider.GetText("Cpd_Properties", culture);
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return device != null;
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            return null;
        }
    }
}
