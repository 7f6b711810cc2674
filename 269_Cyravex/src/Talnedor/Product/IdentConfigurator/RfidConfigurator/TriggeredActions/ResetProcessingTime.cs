using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    /// <summary>
    /// Resets processing times.
    /// </summary>
    /// <seealso cref="Cyravex.Talnedor.Product.IdentConfigurator.Core.IdentTriggeredActionBase" />
    internal class ResetProcessingTime : IdentTriggeredActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResetProcessingTime"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        public ResetProcessingTime(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) //ctor
        {
        }

        /// <summary>
        /// Properties wich triggers the action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "SelectedTarget";
                yield return "Speed";
                yield return "DataVolume";
            }
        }

        /// <summary>
        /// Executes logic when action is triggered.
        /// </summary>
        /// <param name="model">The graph wich containes the data.</param>
        /// <param name="changedOptions">The options which have been been changed by user or other actions.</param>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var givenDataOption = RfidStructureHelper.GetGivenDataOption(model);
            var speedOption = RfidStructureHelper.GetSpeedOption(model);
            var dataVolumeOption = RfidStructureHelper.GetDataVolumeOption(model);

            // With speed as the target and a speed entered, the processing times are left
            // unchanged.
            if (givenDataOption.ValueIsEqualTo("RfidConfigurator.FieldData.Target.Speed") && speedOption.HasValue)
            {
                return;
            }

            // With data volume as the target and a volume entered, the processing times are also
            // kept.
            if (givenDataOption.ValueIsEqualTo("RfidConfigurator.FieldData.Target.DataVolume") && dataVolumeOption.HasValue)
            {
                return;
            }

            // In every other case both times are reset to 0. This includes a chosen target whose
            // input is still empty.
            RfidStructureHelper.GetProcessingTimeReadOption(model).Value = 0;
            RfidStructureHelper.GetProcessingTimeWriteOption(model).Value = 0;
        }
    }
}
