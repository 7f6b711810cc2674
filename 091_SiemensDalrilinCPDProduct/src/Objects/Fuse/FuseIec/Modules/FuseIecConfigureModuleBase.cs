/*
 * Base device module in the "configurator" category titled by the localized "Configure" text. It
 * is visible for every device, yet shows no view model and ignores change and hide events. The
 * protected constructor limits creation to derived types.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules
{
    public class FuseIecConfigureModuleBase : PluginDeviceModule
    {
        public override string Category { get; } = "configurator";

        protected FuseIecConfigureModuleBase()
        {
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("Configure", culture);
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }

        public override INotifyPropertyChanged? OnShow(IReadOnlyDevice device)
        {
            return null;
        }
    }
}
