using System.Linq;

using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

using Cyravex.Messaging;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

/// <summary>
/// Update Command for <see cref="FilterSoftwareModel808DA" /> of Sinumerik 808DA
/// </summary>
internal class Set808DAFilterPropertiesCommand : SetSoftwareFilterPropertiesCommand
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Set808DAFilterPropertiesCommand"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="newFilterModel">The model.</param>
    /// <param name="oldFilterModel">The old model.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="solutionGraphAppComponent">The SolutionGraph AppComponent.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="messenger">The message center.</param>
    public Set808DAFilterPropertiesCommand(Device device, FilterSoftwareModel808DA newFilterModel, FilterSoftwareModel808DA oldFilterModel, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger)
        : base(device, newFilterModel, oldFilterModel)
    {
        // Kept as typed fields because the base class only sees the general filter model type.
        _newFilterModel = newFilterModel;
        _oldFilterModel = oldFilterModel;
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
        return CanExecuteInternal();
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
        return CanExecuteInternal();
    }

    /// <summary>
    /// Checks the execute condition.
    /// </summary>
    /// <returns>
    /// True if we should execute else false.
    /// </returns>
    protected override bool CanExecuteInternal()
    {
        // Without a Ppu container or a Ppu article there is nothing to compare, so the command
        // always runs and creates one.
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
        // Properties are stored as strings, so the enum values are compared through ToString. A
        // missing property is null and always counts as changed.
        string actualMainAxes = device.GetProperty("Filter.MainAxes") as string;
        string actualBaseApplication = device.GetProperty("Filter.ApplicationArea") as string;
        string actualBaseLayout = device.GetProperty("Filter.Layout") as string;
        string actualMountingPosition = device.GetProperty("Filter.MountingPosition") as string;
        bool disclaimer = device.GetKeyValueAsBool("SinumerikDisclaimerWarning");

        return currentPpu.Mlfb != _newFilterModel.SelectedPpu ||
               actualMainAxes != _newFilterModel.RequiredAxes.ToString() ||
               actualBaseApplication != _newFilterModel.ApplicationArea.ToString() ||
               actualBaseLayout != _newFilterModel.Layout.ToString() ||
               actualMountingPosition != _newFilterModel.MountingPosition.ToString() ||
               disclaimer != _newFilterModel.DisclaimerAccepted ||
               SoftwareChanged() ||
               CncSoftwareChanged();
    }

    /// <summary>
    /// Executes the command without transaction.
    /// </summary>
    public override void ExecuteWithoutTransaction()
    {
        // The property writes happen before the container changes, all in the same command.
        if (MarkAsNonDefault)
        {
            Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", false);
        }

        Device.SetProperty("Filter.ApplicationArea", _newFilterModel.ApplicationArea.ToString());
        Device.SetProperty("Filter.Layout", _newFilterModel.Layout.ToString());
        Device.SetProperty("Filter.MainAxes", _newFilterModel.RequiredAxes.ToString());
        Device.SetProperty("Filter.MountingPosition", _newFilterModel.MountingPosition.ToString());

        // The disclaimer is only ever set to true here. Turning it off in the model leaves the
        // stored flag as it was.
        if (_newFilterModel.DisclaimerAccepted)
        {
            Device.SetProperty("SinumerikDisclaimerWarning", true);
        }

        var ppuContainer = GetOrCreateContainer("Ppu");

        CreateOrChangePpu(ppuContainer);

        // This must run after the PPU is swapped. Control panels are dropped whenever the selected
        // PPU differs from the old model.
        if (ShouldRemoveControlPanels())
        {
            RemoveContainer("ControlPanels");
        }

        // The model list is cleared too, so CreateOrChangeSoftware below rebuilds an empty
        // Software container instead of restoring the removed articles.
        if (ShouldRemoveSoftware())
        {
            RemoveContainer("Software");
            _newFilterModel.SelectedSoftwareWithCount.Clear();
        }
        var softwareContainer = GetOrCreateContainer("Software");

        CreateOrChangeSoftware(softwareContainer, _newFilterModel.SelectedSoftwareWithCount);

        // The CncSoftware selection is not cleared here, so the container is refilled from the
        // model after its removal.
        if (ShouldRemoveCncSoftware())
        {
            RemoveContainer("CncSoftware");
        }
        var cncSoftwareContainer = GetOrCreateContainer("CncSoftware");
        
        CreateOrChangeSoftware(cncSoftwareContainer, _newFilterModel.SelectedCncSoftwareWithCount);
    }
    
    /// <summary>
    /// Compares the two models, not the graph. An unchanged selection keeps the panels even if the
    /// graph differs.
    /// </summary>
    private bool ShouldRemoveControlPanels()
    {
        return _newFilterModel.SelectedPpu != _oldFilterModel.SelectedPpu;
    }

    #region Fields private

    private readonly FilterSoftwareModel808DA _newFilterModel;
    private readonly FilterSoftwareModel808DA _oldFilterModel;
    #endregion

}
