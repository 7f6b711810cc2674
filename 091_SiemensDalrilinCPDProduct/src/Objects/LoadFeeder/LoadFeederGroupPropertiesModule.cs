/*
 * Base properties module for load feeder groups. It shows under the properties category with a
 * localized title, is visible for any non-null group, and hides devices.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public abstract class LoadFeederGroupPropertiesModule : CustomGroupPropertiesModule
    {
        public override string Category => "properties";

        public override bool ShowDevices => false;

        protected LoadFeederGroupPropertiesModule()
        {
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("SpecialProductProperties", culture);
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return group != null;
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        /// <summary>
        /// No view model is produced, and change and hide events are ignored at this level.
        /// </summary>
        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            return null;
        }
    }
}
