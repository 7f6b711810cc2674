/*
 * Gives every UL feeder group the same group details, with the equipment identifier entered
 * manually.
 */
#pragma warning disable SA1402
#pragma warning disable SA1649

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Modules
{
    using Cyravex.Plugin;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Models;

    public class FeederUlGroupPropertiesModule : FeederUlGroupPropertiesModuleBase
    {
        public static FeederUlGroupPropertiesModule ReferenceInstance { get; } = new FeederUlGroupPropertiesModule();

        /// <summary>
        /// The group argument is not read, and a new GroupDetails is returned each time.
        /// </summary>
        public override IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup group)
        {
            IGroupDetails groupDetails = new GroupDetails
            {
                EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.ManualInsertion,
            };

            return groupDetails;
        }
    }
}
