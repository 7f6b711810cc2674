using System.Linq;

using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Messaging;

using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

/// <summary>
/// Update Command for <see cref="MotionControllerModel" /> of Sinumerik MC
/// </summary>
internal class SetMcMotionControllerCommand : UpdateCommandBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SetMcMotionControllerCommand"/> class.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="device">The device.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="solutionGraphAppComponent">The SolutionGraph AppComponent.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="messenger">The message center.</param>
    public SetMcMotionControllerCommand(Device device, 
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
        return true;
    }

    /// <summary>
    /// Checks if execute is possible and change the given parameter otherwise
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
        // Unlike the 828D command, ApplyDefaultSoftwareArticlesSelection is not checked, so an
        // unchanged controller and disclaimer skip execution.
        var disclaimerAccepted = device.GetKeyValueAsBool("SinumerikDisclaimerWarning");
        
        return
            currentPpu.Mlfb != _model.SelectedController ||
            _model.DisclaimerAccepted != disclaimerAccepted;
    }

    /// <summary>
    /// Executes the command without transaction.
    /// </summary>
    public override void ExecuteWithoutTransaction()
    {
        Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", true);

        if (_model.DisclaimerAccepted)
        {
            Device.SetProperty("SinumerikDisclaimerWarning", true);
        }

        var ppuContainer = GetOrCreateContainer("Ppu");

        _motionControllerService.CreateOrChangePpu(ppuContainer, _model.SelectedController, Device);

        // Panels are kept on a controller change. Ipc, CncSoftware, Periphery and Software are
        // removed.
        if (_model.SelectedController != _oldModel.SelectedController)
        {
            RemoveContainer("Ipc");
            RemoveContainer("CncSoftware");
            RemoveContainer("Periphery");
            RemoveContainer("Software");
        }
    }
        
    #region Fields private

    private readonly MotionControllerService _motionControllerService;
    private readonly MotionControllerModel _model;
    private readonly MotionControllerModel _oldModel;
    #endregion
}
