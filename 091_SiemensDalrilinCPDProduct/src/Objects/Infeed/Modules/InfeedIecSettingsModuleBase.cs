/*
 * Settings group module titled from the InfeedSettings text, always visible, with no view model
 * from OnShow and no work on change or hide. Unlike the UL settings module, its constructor is
 * public, so it can be created directly.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules
{
    public class InfeedIecSettingsModuleBase : PluginGroupModule
    {
        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("InfeedSettings", culture);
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
