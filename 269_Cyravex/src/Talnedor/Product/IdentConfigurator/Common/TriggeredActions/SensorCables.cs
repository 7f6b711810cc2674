/*
 * Hides the sensor cable group and all of its lists when no communication module is shown or
 * chosen. Unlike the other cable actions here, it derives from IdentTriggeredActionBase and takes
 * no solution graph or device.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class SensorCables : IdentTriggeredActionBase
    {
        #region Constructors

        public SensorCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper,
            modelInitializer)
        {
        }

        #endregion

        #region Properties

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "ConnectionBlockMlfb";
                yield return "SensorCableGroup";
                yield return "UsePreassembledCable";
            }
        }

        #endregion

        #region Methods

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var cableGroup = CommonStructureHelper.GetSensorCableGroup(model);

            var commModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            // Either a hidden module option or a missing value hides the group. When the module is
            // visible and set, Execute returns without changing anything.
            if (!commModuleMlfbOption.Visible || !commModuleMlfbOption.HasValue)
            {
                // The lists are hidden before the group itself.
                HideAllListsOfCableGroup(model, cableGroup);

                cableGroup.Visible = false;

                return;
            }
        }

        #endregion
    }
}
