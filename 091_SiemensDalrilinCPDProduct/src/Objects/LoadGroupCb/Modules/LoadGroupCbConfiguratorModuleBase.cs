/*
 * A configurator group module titled with the localized "Configure" text and visible for every
 * group. It supplies no view model, and its change and hide handlers do nothing.
 */
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;
using Cyravex.Plugin;
using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.Modules
{
    public class LoadGroupCbConfiguratorModuleBase : PluginGroupModule
    {
        public override string GetTitle(CultureInfo culture) => TextProvider.GetText("Configure", culture);

        public override bool IsVisible(IReadOnlyExtensibleGroup group) => true;

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group) => null;
    }
}
