/*
 * Properties panel module in the "properties" category, shown for any non-null group and titled by
 * the "SpecialProductProperties" text. OnShow supplies no view model, and OnChange and OnHide do
 * nothing, so the module adds only its title and group details.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules
{
    public class LoadGroupCbGroupPropertiesModuleBase : CustomGroupPropertiesModule
    {
        public override string Category => "properties";

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return group != null;
        }

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("SpecialProductProperties", culture);
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        { }

        public override void OnHide(INotifyPropertyChanged viewModel)
        { }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            return null;
        }

        public override IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup group)
        {
            // Hides the equipment identifier for the group.
            return new GroupDetails
            {
                EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.None
            };
        }
    }
}
