/*
 * Settings group module titled from the same InfeedSettings text as the Iec one, always visible,
 * with no view model and empty change and hide handlers. Its protected constructor limits creation
 * to derived classes, so the configure module passed to InfeedUlExtensibleGroupType is a derived
 * instance.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules
{
    public class InfeedUlSettingsModuleBase : PluginGroupModule
    {
        protected InfeedUlSettingsModuleBase()
        {
        }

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
