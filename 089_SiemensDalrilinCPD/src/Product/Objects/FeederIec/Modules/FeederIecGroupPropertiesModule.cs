/*
 * Supplies group properties for IEC feeder groups: no view model is shown, and the group details
 * ask for the equipment identifier to be entered manually.
 */
#pragma warning disable SA1402
#pragma warning disable SA1649

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederIec.Modules
{
    using System.ComponentModel;
    using Cyravex.Plugin;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Models;

    public class FeederIecGroupPropertiesModule : FeederIecGroupPropertiesModuleBase
    {
        public static FeederIecGroupPropertiesModule ReferenceInstance { get; } = new FeederIecGroupPropertiesModule();

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // No view model is created for any group.
            return null;
        }

        public override IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup group)
        {
            // A new GroupDetails is built on each call without reading the group argument, so
            // every IEC feeder group gets the same ManualInsertion mode.
            IGroupDetails groupDetails = new GroupDetails
            {
                EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.ManualInsertion,
            };

            return groupDetails;
        }
    }
}
