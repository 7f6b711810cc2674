/*
 * Wraps a solution module as a CPU for the rule engine, adding a memory card lookup and a 4D-plus
 * kinematics capability check to the general Module base. MotionControlSolutionAdapter creates
 * instances and passes itself in, so the memory card is also built through that adapter. The
 * product service and graph given here are the same ones the base class receives.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Module;
using SolutionModel = Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

internal class Cpu : Module, ICpu
{
    private readonly Article _module;
    private readonly IProductService _productService;
    private readonly IMotionControlService _motionControlService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IMotionControlSolutionAdapter _solutionAdapter;

    public Cpu(SolutionModel.Module module, IProductService productService, IMotionControlService motionControlService,
        ISolutionGraph solutionGraph, IMotionControlSolutionAdapter solutionAdapter,
        IDeviceModifier deviceModifier) : base(
        module, productService, solutionGraph, solutionAdapter.BaseSolutionAdapter, deviceModifier)
    {
        _module = module;
        _productService = productService;
        _motionControlService = motionControlService;
        _solutionGraph = solutionGraph;
        _solutionAdapter = solutionAdapter;
    }

    public IMemoryCard MemoryCard
    {
        get
        {
            // _module is kept as an Article, so the pattern check confirms it is a solution Module
            // before its accessories are queried; otherwise there is no card.
            if (_module is not SolutionModel.Module module) return null;

            // The first accessory whose article number is in the MemoryCard group is taken; if
            // several are plugged, any others are ignored.
            var inputModuleAccessory = _solutionGraph.GetAccessories(module)
                .FirstOrDefault(a => _productService.IsMemberOfArticleGroup(a.Mlfb, "MemoryCard"));

            if (inputModuleAccessory != null)
            {
                return _solutionAdapter.CreateMemoryCard(inputModuleAccessory);
            }

            return null;
        }
    }

    /// <summary>
    /// Mlfb comes from the Module base, and the capability answer comes entirely from the motion
    /// control service.
    /// </summary>
    public bool IsKinematic4DPlusCapable =>
        _motionControlService.IsArticleExtendedWithMoreThan4DCapable(_productService, Mlfb);
}
