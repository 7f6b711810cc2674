/*
 * Properties module in the properties category, titled from the Cpd_Properties text, visible for
 * any non-null group and not showing devices. OnShow returns no view model, and change and hide do
 * nothing. Its public default constructor lets InfeedUlExtensibleGroupType create one directly on
 * each enumeration.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules
{
    public class InfeedGroupPropertiesModuleBase : CustomGroupPropertiesModule
    {
        public override string Category => "properties";
        public override string GetTitle(CultureInfo culture) => TextProvider.GetText("Cpd_Properties", culture);

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return group != null;
        }

        public override bool ShowDevices => false;

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            return null;
        }
    }
}
