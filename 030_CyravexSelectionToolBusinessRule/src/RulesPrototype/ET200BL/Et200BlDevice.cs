/*
 * Adapts a solution-graph device for the ET200BL rules. It runs the load-group calculation on the
 * device and lists its racks, its interface modules and all modules plugged into its racks, each
 * wrapped by the base class for the rules. Racks and interface modules are computed on first read
 * and then kept for the object's lifetime. PluggedModules queries the graph again on every
 * enumeration, so it sees later changes.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL
{
    internal sealed class Et200BlDevice : DeviceBase, IEt200BlDevice
    {
        private readonly Device _device;
        private IReadOnlyList<IPluggedModule> _interfaceModules;
        private IReadOnlyList<IRack> _racks;


        public Et200BlDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper)
        {
            _device = device;
        }

        public DataTable CalculateDataTable()
        {
            return CalculationService.CalculateDataTable("Limits.LoadGroupCurrent", _device, SolutionGraph);
        }

        /// <summary>
        /// Interface modules are the plugged modules whose order number belongs to the
        /// "Interfacemodule" article group.
        /// </summary>
        public IReadOnlyList<IPluggedModule> PluggedInterfaceModules =>
            _interfaceModules ??= _device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Where(iM => ProductService.IsMemberOfArticleGroup(iM.Mlfb, "Interfacemodule"))
                .Select(ToPluggedModule).ToList();

        public IReadOnlyList<IRack> Racks
        {
            get
            {
                return _racks ??= SolutionGraph.GetRacks(_device).Select(ToRack).ToList();
            }
        }

        public IEnumerable<IPluggedModule> PluggedModules =>
            _device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Select(ToPluggedModule);
    }

}
