/*
 * Writes the controller chosen in a MotionControllerModel into the device's "Ppu" container and
 * clears the dependent containers when the choice differs from the previous model.
 * CheckExecuteParameter compares the first article in the graph's Ppu container, and two device
 * flags, against the new model. ExecuteWithoutTransaction sets those flags and passes the
 * container and selected controller to MotionControllerService. It then removes five containers
 * when SelectedController differs between the new and old model. The base class calls
 * ExecuteWithoutTransaction and returns the device as the result fact.
 */
using System.Linq;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

internal class SetOneMotionControllerCommand : UpdateCommandBase
{
    /// <summary>
    /// The selection to apply; its SelectedController and DisclaimerAccepted drive both the execute
    /// check and the writes.
    /// </summary>
    private readonly MotionControllerModel _model;
    /// <summary>
    /// The selection before the edit, read only to decide whether the dependent containers must be
    /// dropped.
    /// </summary>
    private readonly MotionControllerModel _oldModel;
    private readonly MotionControllerService _motionControllerService;

    public SetOneMotionControllerCommand(Device device, MotionControllerModel model, MotionControllerModel oldModel, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger) : base(device)
    {
        // The service is built from the same solution graph and product service that this command
        // reads, so the Ppu article it writes is the one CheckExecuteParameter later inspects.
        _motionControllerService = new MotionControllerService(solutionGraph, productService);
        _model = model;
        _oldModel = oldModel;
        // These inherited members must be set before any container helper runs, because
        // GetContainer and GetOrCreateContainer read SolutionGraph.
        SolutionGraph = solutionGraph;
        SolutionGraphAppComponent = solutionGraphAppComponent;
        ProductService = productService;
        Messenger = messenger;
    }

    protected override string CommandActionContext { get; } = "Sinumerik.UpdatePPU";

    protected override bool CanExecuteInternal(object? parameter)
    {
        return true;
    }

    /// <summary>
    /// Returns true whenever the graph cannot be shown to match the model: no Ppu container, an
    /// empty container, a falsy default-selection flag, or a disclaimer flag unlike the model's;
    /// otherwise true only if the stored Mlfb differs, e.g. stored "A", model "A", flags matching
    /// gives false.
    /// </summary>
    protected override bool CheckExecuteParameter(object? parameter)
    {
        if (!CanExecuteInternal(parameter))
        {
            return false;
        }

        var ppuContainer = GetContainer("Ppu");

        if (ppuContainer == null)
        {
            return true;
        }

        // Only the first direct child article is compared; any further articles in the container
        // are ignored here.
        var ppu = SolutionGraph.GetDirectChildren<Article>(ppuContainer, false).FirstOrDefault();

        if (ppu == null)
        {
            return true;
        }

        if (Device.GetProperty("ApplyDefaultSoftwareArticlesSelection").IsFalsy())
        {
            return true;
        }

        if (Device.GetProperty("SinumerikDisclaimerWarning").IsTruthy() != _model.DisclaimerAccepted)
        {
            return true;
        }

        return ppu.Mlfb != _model.SelectedController;
    }

    public override void ExecuteWithoutTransaction()
    {
        Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", true, true);
        if (_model.DisclaimerAccepted)
        {
            Device.SetProperty("SinumerikDisclaimerWarning", true, true);
        }

        var ppu = GetOrCreateContainer("Ppu");
        _motionControllerService.CreateOrChangePpu(ppu, _model.SelectedController, Device);

        // The comparison uses the old model, not the graph, so an unchanged controller keeps the
        // previously chosen IPC, software, periphery and panel articles.
        if (_model.SelectedController != _oldModel.SelectedController)
        {
            RemoveContainer("Ipc");
            RemoveContainer("CncSoftware");
            RemoveContainer("Periphery");
            RemoveContainer("Panels");
            RemoveContainer("Software");
        }
    }
}
