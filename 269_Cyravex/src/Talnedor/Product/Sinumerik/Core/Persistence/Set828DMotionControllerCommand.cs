using System.Linq;

using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Messaging;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

/// <summary>
/// Update Command for <see cref="MotionControllerModel" /> of Sinumerik 828D
/// </summary>
internal class Set828DMotionControllerCommand : UpdateCommandBase
{
    /// <summary>
    /// Builds its own MotionControllerService from the graph and product service given here.
    /// </summary>
    public Set828DMotionControllerCommand(Device device,
        MotionControllerModel model,
        MotionControllerModel oldModel,
        ISolutionGraph solutionGraph,
        ISolutionGraphAppComponent solutionGraphAppComponent,
        IProductService productService,
        IMessenger messenger) : base(device)
    {
        _motionControllerService = new MotionControllerService(solutionGraph, productService);
        _model = model;
        _oldModel = oldModel;

        SolutionGraph = solutionGraph;
        SolutionGraphAppComponent = solutionGraphAppComponent;
        ProductService = productService;
        Messenger = messenger;
    }

    /// <summary>
    /// Gets a value that defines the command action context.
    /// </summary>
    protected override string CommandActionContext => "Sinumerik.UpdatePPU";

    /// <summary>
    /// Checks the execute condition.
    /// </summary>
    /// <param name="parameter">The execution command parameter.</param>
    /// <returns>
    /// True if we should execute else false.
    /// </returns>
    protected override bool CanExecuteInternal(object parameter)
    {
        // Always true, so the real decision is made in CheckExecuteParameter.
        return true;
    }

    /// <summary>
    /// Checks if execute is possible and change the given parameter otherwise.
    /// </summary>
    /// <param name="parameter">Parameter which was passed to <see cref="UpdateCommandBase.Execute(object)" /> </param>
    /// <returns>
    ///   <c>true</c> if parameter was true <see cref="UpdateCommandBase.CanExecuteInternal()" />; otherwise, <c>false</c>.
    /// </returns>
    protected override bool CheckExecuteParameter(object parameter)
    {
        if (!CanExecuteInternal(parameter))
            return false;

        var ppuContainer = GetContainer("Ppu");

        // A missing Ppu container or article means the controller still has to be created, so the
        // command runs.
        if (ppuContainer == null)
        {
            return true;
        }

        var currentPpu = SolutionGraph.GetDirectChildren<Article>(ppuContainer).FirstOrDefault();

        if (currentPpu == null)
        {
            return true;
        }

        var device = Device;
        var selectDefault = device.GetProperty("ApplyDefaultSoftwareArticlesSelection");
        var disclaimerAccepted = device.GetProperty("SinumerikDisclaimerWarning");

        // The command also runs when default selection is off, so saving restores defaults even if
        // the controller is unchanged.
        return
            selectDefault.IsFalsy() ||
            disclaimerAccepted.IsTruthy() != _model.DisclaimerAccepted ||
            currentPpu.Mlfb != _model.SelectedController;
    }

    /// <summary>
    /// Executes the command without transaction.
    /// </summary>
    public override void ExecuteWithoutTransaction()
    {
        // Choosing a controller always turns default software selection back on.
        Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", true);

        if (_model.DisclaimerAccepted)
        {
            Device.SetProperty("SinumerikDisclaimerWarning", true);
        }

        var ppuContainer = GetOrCreateContainer("Ppu");

        _motionControllerService.CreateOrChangePpu(ppuContainer, _model.SelectedController, Device);

        // Dependent containers are removed only when the controller actually changes. This list
        // includes Panels, which the MC command does not remove.
        if (_model.SelectedController != _oldModel.SelectedController)
        {
            RemoveContainer("Ipc");
            RemoveContainer("CncSoftware");
            RemoveContainer("Periphery");
            RemoveContainer("Panels");

            RemoveContainer("Software");

        }
    }
        
    #region Fields private

    private readonly MotionControllerService _motionControllerService;
    private readonly MotionControllerModel _model;
    private readonly MotionControllerModel _oldModel;

    #endregion

}
