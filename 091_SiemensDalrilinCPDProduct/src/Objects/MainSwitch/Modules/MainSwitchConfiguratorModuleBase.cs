/*
 * Configurator module titled by the "Configure" text and visible for every group, including null.
 * OnShow returns no view model, and OnChange and OnHide do nothing.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules
{
    public class MainSwitchConfiguratorModuleBase : PluginGroupModule
    {
        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("Configure", culture);
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return true;
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        { }

        public override void OnHide(INotifyPropertyChanged viewModel)
        { }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            return null;
        }
    }
}
