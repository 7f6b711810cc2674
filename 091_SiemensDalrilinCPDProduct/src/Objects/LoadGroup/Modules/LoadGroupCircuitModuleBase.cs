/*
 * Supplies base program modules for load groups. The circuit module is visible for every group and
 * does nothing on change or hide. The properties module sits in the "properties" category, hides
 * devices, is visible whenever a group is present and supplies no view model.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.Modules
{
    public abstract class LoadGroupCircuitModuleBase : PluginGroupModule
    {
        public override string GetTitle(CultureInfo culture) => TextProvider.GetText("CircuitModuleTitle", culture);

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group) => true;
    }


    public class LoadgroupGroupPropertiesModuleBase : CustomGroupPropertiesModule
    {
        public override string Category => "properties";
        public override bool ShowDevices => false;

        /// <summary>
        /// Protected, so only derived modules can create an instance of this class.
        /// </summary>
        protected LoadgroupGroupPropertiesModuleBase()
        {
        }

        public override string GetTitle(CultureInfo culture) => TextProvider.GetText("Cpd_Properties", culture);

        public override bool IsVisible(IReadOnlyExtensibleGroup group) => group != null;


        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) { }

        public override void OnHide(INotifyPropertyChanged viewModel) { }
        public override INotifyPropertyChanged? OnShow(IReadOnlyExtensibleGroup group)
        {
            // Returning null means no view model is created for this module, so OnChange and
            // OnHide have nothing to act on.
            return null;
        }
    }
}
