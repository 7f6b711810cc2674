/*
 * Group module titled from the CircuitModuleTitle text for the requested culture. It is always
 * visible, OnShow supplies no view model, and OnChange and OnHide do nothing. The protected
 * constructor means only derived classes can create instances.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;


namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules
{
    public class InfeedCircuitModuleBase : PluginGroupModule
    {
        protected InfeedCircuitModuleBase()
        {
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("CircuitModuleTitle", culture);
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return true;
        }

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
