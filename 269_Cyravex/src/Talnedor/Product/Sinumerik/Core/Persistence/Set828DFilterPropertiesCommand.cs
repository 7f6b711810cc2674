using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Messaging;

using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

/// <summary>
/// Update Command for <see cref="FilterSoftwareModel828D" /> of Sinumerik 828D
/// </summary>
internal class Set828DFilterPropertiesCommand : SetSoftwareFilterPropertiesCommand
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Set828DFilterPropertiesCommand"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="filterModel">The model.</param>
    /// <param name="oldFilterModel">The old model.</param>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="solutionGraphAppComponent">The SolutionGraph AppComponent.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="messenger">The message center.</param>
    public Set828DFilterPropertiesCommand(Device device, 
        FilterSoftwareModel828D filterModel, 
        FilterSoftwareModel828D oldFilterModel,
        ISolutionGraph solutionGraph,
        ISolutionGraphAppComponent solutionGraphAppComponent, 
        IProductService productService,
        IMessenger messenger) : base(device, filterModel, oldFilterModel)
    {
        _newFilterModel = filterModel;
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
        string actualBaseApplication = Device.GetProperty("Filter.ApplicationArea") as string;
        // This reads Filter.MountingPosition, although the variable name says layout.
        string actualBaseLayout = Device.GetProperty("Filter.MountingPosition") as string;
        string actualSoftware = Device.GetProperty("Filter.SoftwarePackage") as string;

        return actualBaseApplication != _newFilterModel.ApplicationArea.ToString() ||
               actualBaseLayout != _newFilterModel.MountingPosition.ToString() ||
               actualSoftware != _newFilterModel.SoftwarePackage.ToString() ||
               CncSoftwareChanged() ||
               SoftwareChanged();
    }
        
    /// <summary>
    /// Executes the command without transaction.
    /// </summary>
    public override void ExecuteWithoutTransaction()
    {
        var resetBaseApplication = false;

        if (MarkAsNonDefault)
        {
            Device.SetProperty("ApplyDefaultSoftwareArticlesSelection", false);
        }

        if (_newFilterModel.DisclaimerAccepted)
        {
            Device.SetProperty("SinumerikDisclaimerWarning", true);
        }

        // A mounting position change never resets Periphery. Only the application area or software
        // package do.
        SetEnum("Filter.MountingPosition", _newFilterModel.MountingPosition, MountingPosition.None);
        resetBaseApplication |= SetEnum("Filter.ApplicationArea", _newFilterModel.ApplicationArea, ApplicationArea.None);
        resetBaseApplication |= SetEnum("Filter.SoftwarePackage", _newFilterModel.SoftwarePackage, SoftwarePackage.None);

        // Periphery is removed when the application area or software package property actually
        // changed, including when it was cleared.
        if (resetBaseApplication)
        {
            RemoveContainer("Periphery");
        }

        // Both software lists are cleared so the recreate calls below leave the containers empty
        // after a reset.
        if (ShouldRemoveSoftware())
        {
            RemoveContainer("Software");
            _newFilterModel.SelectedSoftwareWithCount.Clear();

            RemoveContainer("CncSoftware");
            _newFilterModel.SelectedCncSoftwareWithCount.Clear();

            RemoveContainer("Documentation");
        }
            
        var cncSoftwareContainer = GetOrCreateContainer("CncSoftware");

        CreateOrChangeSoftware(cncSoftwareContainer, _newFilterModel.SelectedCncSoftwareWithCount);

        var softwareContainer = GetOrCreateContainer("Software");

        CreateOrChangeSoftware(softwareContainer, _newFilterModel.SelectedSoftwareWithCount);
    }

    /// <summary>
    /// Writes an enum property as a string and returns true only if the stored value changed.
    /// Selecting noneValue removes the key. For example, a stored "Lathe" with a new None removes
    /// the key and returns true; a missing key with None returns false.
    /// </summary>
    private bool SetEnum<T>(string key, T value, T noneValue)
    {
        bool noneSelected = Equals(value, noneValue);
        
        if (Device.TryGetValue(key, out var existingValue))
        {
            // Compared as strings because the stored value may be a string while value is an enum.
            if (existingValue?.ToString() == value?.ToString())
            {
                return false;
            }

            if (noneSelected)
            {
                Device.RemoveProperty(key);
            }
            else
            {
                Device.SetProperty(key, value?.ToString());
            }

            return true;
        }
        
        if (noneSelected)
        {
            return false;
        }
            
        Device.SetProperty(key, value?.ToString());
        return true;

    }
    #region Fields private

    private readonly FilterSoftwareModel828D _newFilterModel;
    private readonly FilterSoftwareModel828D _oldFilterModel;

    /// <summary>
    /// Returns true to remove software on changes in:
    /// <see cref="UpdateCommandBase.ShouldRemoveSoftware"/> or
    /// ApplicationArea or SoftwarePackage
    /// </summary>
    /// <returns>True if the software should be removed.</returns>
    public override bool ShouldRemoveSoftware()
    {
        return base.ShouldRemoveSoftware() ||
               _newFilterModel.ApplicationArea != _oldFilterModel.ApplicationArea ||
               _newFilterModel.SoftwarePackage != _oldFilterModel.SoftwarePackage;
    }
    #endregion

}
