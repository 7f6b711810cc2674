/*
 * Base device module in the "configurator" category whose title is the localized
 * "AccessoriesArticleOverview" text. It is visible for every device, but OnShow returns no view
 * model and the change and hide handlers do nothing. Its protected constructor means only derived
 * types create instances.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules
{
    public class FuseIecArticleOverviewModuleBase : PluginDeviceModule
    {
        public override string Category { get; } = "configurator";

        protected FuseIecArticleOverviewModuleBase()
        {
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("AccessoriesArticleOverview", culture);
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

        /// <summary>
        /// Returning null means the base supplies no view model.
        /// </summary>
        public override INotifyPropertyChanged? OnShow(IReadOnlyDevice device)
        {
            return null;
        }
    }
}
