/*
 * Supplies the sensor-cable variant of the communication module cable action. Unlike the power and
 * Profibus variants, its accessory, plug, preassembled cable and unassembled cable lists never
 * call the base. They come only from the context-specific mapping under SensorCable keys. It also
 * overrides ShouldHide to return true and lets every MLFB pass IsNotAllowed.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class CommunicationModuleSensorCables : CommunicationModuleCablesBase
    {
        public CommunicationModuleSensorCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        protected override string AccessoryArticleGroup => "SensorCableAccessory";

        protected override string CableArticleGroup => "SensorCable";

        protected override string PlugArticleGroup => "SensorPlug";

        /// <summary>
        /// Only the mapping result is returned; the base accessory list is not consulted.
        /// </summary>
        protected override IEnumerable<string> GetAccessories(IGraph model, string readerMlfb, string communicationModuleMlfb)
        {
            return ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "SensorCable.Accessory");
        }

        protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
        {
            return CommonStructureHelper.GetSensorCableGroup(model);
        }

        /// <summary>
        /// As with accessories, the base plug list is replaced rather than extended.
        /// </summary>
        protected override IEnumerable<string> GetPlugs(IGraph model, string readerMlfb,
            string communicationModuleMlfb)
        {
            return ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "SensorCable.Unassembled.Plug");
        }

        protected override IEnumerable<string> GetPreassembledCables(IGraph model, string readerMlfb,
            string communicationModuleMlfb)
        {
            return ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "SensorCable.Preassembled.Cable");
        }

        protected override IEnumerable<string> GetUnassembledCables(IGraph model, string readerMlfb,
            string communicationModuleMlfb)
        {
            return ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "SensorCable.Unassembled.Cable");
        }

        /// <summary>
        /// This variant answers true in every case; the power and Profibus variants keep the base
        /// answer.
        /// </summary>
        protected override bool ShouldHide()
        {
            return true;
        }

        /// <summary>
        /// No MLFB is excluded for any module.
        /// </summary>
        protected override bool IsNotAllowed(string mlfb, string communicationModuleMlfb)
        {
            return false;
        }
    }
}
